/*
 * MonoBehaviour whose only member is the public AIdatas field AI配置表.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;

public class AIEdit : MonoBehaviour
{
	public AIdatas AI配置表;
}
