/*
 * Builds the editor view of one map. Static 所有战役, warIndex and mapIndex pick the map. Refresh
 * swaps the background, removes the existing BattleItem objects, and then creates one PrefabBattle
 * item per level with its position, icon and progress text.
 */
using System;
using System.Runtime;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditBattle : MonoBehaviour
{
	public static bool bLoaded = false;

	public static List<战役> 所有战役 = new List<战役>();

	public static int warIndex = 0;

	public static int mapIndex = 0;

	public Image 地图背景图;

	private void Start()
	{
		Refresh();
	}

	private void Update()
	{
	}

	public void Refresh()
	{
		地图背景图.sprite = CustomResources.GetSpriteByName(所有战役[warIndex].地图列表[mapIndex].背景图精灵名);
		BattleItem[] array = UnityEngine.Object.FindObjectsOfType<BattleItem>();
		BattleItem[] array2 = array;
		foreach (BattleItem item in array2)
		{
			// DestroyImmediate removes the old items at once, unlike the deferred Destroy, so a
			// later FindObjectsOfType call in the same frame will not find them again.
			UnityEngine.Object.DestroyImmediate(item.gameObject);
		}
		for (int i = 0; i < 所有战役[warIndex].地图列表[mapIndex].关卡列表.Count; i++)
		{
			UnityEngine.Object obj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PrefabBattle"));
			GameObject gameObject = obj as GameObject;
			// Items become siblings of the background image, and 坐标X/坐标Y are applied as local
			// positions under that shared parent.
			gameObject.transform.SetParent(地图背景图.transform.parent);
			gameObject.name = 所有战役[warIndex].地图列表[mapIndex].关卡列表[i].名称;
			BattleItem component = gameObject.GetComponent<BattleItem>();
			component._关卡 = 所有战役[warIndex].地图列表[mapIndex].关卡列表[i];
			component.transform.localPosition = new Vector2(component._关卡.坐标X, component._关卡.坐标Y);
			component.transform.localScale = Vector3.one;
			component.imageIcon.sprite = CustomResources.GetSpriteByName("Islands/" + component._关卡.图标名称);
			component.imageIcon.SetNativeSize();
			// Progress starts at zero here, for example "0/3" when three clears are needed.
			component.完成次数.text = "0/" + component._关卡.完成所需通关次数;
			component.imageProgressBG.gameObject.SetActive(true);
		}
	}
}
