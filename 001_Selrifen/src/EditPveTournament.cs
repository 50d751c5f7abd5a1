/*
 * Editor for event level libraries held in the static 活动关卡库 and keyed by 关卡库索引. Refresh merges the
 * level data of every PveTourItemInfo object in the scene into the selected library, destroys
 * those objects, and rebuilds one object per entry of 当前关卡库. 删除关卡后刷新 rebuilds the same way but
 * skips the merge. In both cases the object at position 关卡索引 is stored in the static 当前关卡Obj.
 */
using System;
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EditPveTournament : MonoBehaviour
{
	public static bool bLoaded = false;

	public static List<活动特殊关卡> 当前关卡库 = new List<活动特殊关卡>();

	public static int 关卡索引 = 0;

	public static int 关卡库索引 = 0;

	public static int 固定关卡索引 = 0;

	public static Dictionary<int, List<活动特殊关卡>> 活动关卡库 = new Dictionary<int, List<活动特殊关卡>>();

	public Image 地图背景图;

	public static GameObject 当前关卡Obj;

	public Transform parTrans;

	public Transform 地图Trans;

	public GameObject prefabPveTourItem;

	public List<PveTourItem> 固定关卡 = new List<PveTourItem>();

	public List<int> 岛屿所属关卡库表 = new List<int>();

	public static string 当前关卡库包含关卡 = string.Empty;

	private void Start()
	{
	}

	public void init()
	{
	}

	public void Refresh()
	{
		PveTourItemInfo[] array = UnityEngine.Object.FindObjectsOfType<PveTourItemInfo>();
		// Returns before anything is destroyed, so the existing scene items stay.
		if (活动关卡库 == null)
		{
			return;
		}
		// A missing or null library is created empty. In this branch 当前关卡库 still refers to the
		// list it held before.
		if (!活动关卡库.ContainsKey(关卡库索引) || 活动关卡库[关卡库索引] == null)
		{
			活动关卡库[关卡库索引] = new List<活动特殊关卡>();
		}
		else
		{
			当前关卡库 = 活动关卡库[关卡库索引];
		}
		for (int i = 0; i < array.Length; i++)
		{
			// Contains keeps duplicates out of the library when the same level is merged again on
			// a later Refresh.
			if (!活动关卡库[关卡库索引].Contains(array[i]._关卡))
			{
				活动关卡库[关卡库索引].Add(array[i]._关卡);
			}
			UnityEngine.Object.DestroyImmediate(array[i].gameObject);
		}
		for (int j = 0; j < 当前关卡库.Count; j++)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PveTourItemInfo"));
			GameObject gameObject = obj as GameObject;
			PveTourItemInfo component = gameObject.GetComponent<PveTourItemInfo>();
			// 当前关卡Obj is assigned before the component check, so it is set even for an instance
			// that lacks PveTourItemInfo.
			if (j == 关卡索引)
			{
				当前关卡Obj = gameObject;
			}
			if (component == null)
			{
				continue;
			}
			component.transform.SetParent(parTrans);
			component._关卡 = 当前关卡库[j];
			// The default icon name is written into the level data itself, so the change stays in
			// the library, not just on screen.
			if (component._关卡.图标名称.Equals(string.Empty))
			{
				component._关卡.图标名称 = "warmap_map0_boss";
			}
			// Objects are named 关卡库<index>_<编号>; for example, library 2 with 编号 5 gives 关卡库2_5.
			gameObject.name = "关卡库" + 关卡库索引 + "_" + component._关卡.编号;
			component.transform.localPosition = new Vector2(component._关卡.坐标X, component._关卡.坐标Y);
			component.transform.localScale = Vector3.one;
			component.imageIcon.sprite = CustomResources.GetSpriteByName(component._关卡.图标名称);
			component.imageIcon.SetNativeSize();
		}
	}

	public void 删除关卡后刷新()
	{
		// Skips the merge step of Refresh, so a level just removed from 当前关卡库 is not added back
		// from its leftover scene object.
		PveTourItemInfo[] array = UnityEngine.Object.FindObjectsOfType<PveTourItemInfo>();
		PveTourItemInfo[] array2 = array;
		foreach (PveTourItemInfo item in array2)
		{
			UnityEngine.Object.DestroyImmediate(item.gameObject);
		}
		for (int i = 0; i < 当前关卡库.Count; i++)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PveTourItemInfo"));
			GameObject gameObject = obj as GameObject;
			PveTourItemInfo component = gameObject.GetComponent<PveTourItemInfo>();
			if (i == 关卡索引)
			{
				当前关卡Obj = gameObject;
			}
			if (component == null)
			{
				continue;
			}
			component.transform.SetParent(parTrans);
			component._关卡 = 当前关卡库[i];
			if (component._关卡.图标名称.Equals(string.Empty))
			{
				component._关卡.图标名称 = "warmap_map0_boss";
			}
			gameObject.name = "关卡库" + 关卡库索引 + "_" + component._关卡.编号;
			component.transform.localPosition = new Vector2(component._关卡.坐标X, component._关卡.坐标Y);
			component.transform.localScale = Vector3.one;
			component.imageIcon.sprite = CustomResources.GetSpriteByName(component._关卡.图标名称);
			component.imageIcon.SetNativeSize();
		}
	}
}
