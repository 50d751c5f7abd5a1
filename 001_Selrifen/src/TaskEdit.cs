/*
 * MonoBehaviour holding the serialized TaskConfig array 任务配置表; Start and Update are empty.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;

public class TaskEdit : MonoBehaviour
{
	[SerializeField]
	public TaskConfig[] 任务配置表;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
