/*
 * MonoBehaviour that exposes the Text 赛事名称; its Start and Update do nothing.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class EditTournament : MonoBehaviour
{
	public Text 赛事名称;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
