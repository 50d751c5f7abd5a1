/*
 * MonoBehaviour holding the serialized CardPackConfig array 卡包配置表; Start and Update are empty.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;

public class PackDataEdit : MonoBehaviour
{
	[SerializeField]
	public CardPackConfig[] 卡包配置表;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
