/*
 * Keeps a pool of BattleItem objects, created from the "PrefabBattle" prefab, whose size matches
 * the stage count of the assigned map, and parents each one under this transform. Refresh grows or
 * shrinks the pool and does nothing while map is null. PlayUnlockEffect passes the same delay to
 * every pooled item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PveTourMap : MonoBehaviour
{

    public Image ImageBG;
    GameObject PrefabBattleItem;

    public int WarMapID = 0;

    public 战役地图 map;


    public List<活动特殊关卡> 活动关卡列表;

    List<BattleItem> listBattleItems = new List<BattleItem>();
    // Use this for initialization
    void Start()
    {

    }

    public void PlayUnlockEffect(float delay)
    {
        foreach (BattleItem item in listBattleItems)
        {
            item.PlayUnlockEffect(delay);
        }
    }

    public void Refresh()
    {
        if (map == null) return;

        if (PrefabBattleItem == null)
        {
            PrefabBattleItem = CustomResources.GetPrefabByName("PrefabBattle");
        }

        // Grows the pool by the shortfall. For example, 5 stages and 3 items create 2 new
        // instances.
        if (listBattleItems.Count < map.关卡列表.Count)
        {
            int num = map.关卡列表.Count - listBattleItems.Count;
            for (int i = 0; i < num; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(PrefabBattleItem);
                listBattleItems.Add(go.GetComponent<BattleItem>());
            }
        }
        else if (listBattleItems.Count > map.关卡列表.Count)
        {
            for (int i = map.关卡列表.Count; i < listBattleItems.Count; i++)
            {
                UnityEngine.Object.Destroy(listBattleItems[i].gameObject);
            }
            // Destroy only queues the objects for removal, so their references are dropped here.
            // For example, 7 items and 5 stages remove 2 entries starting at index 5.
            listBattleItems.RemoveRange(map.关卡列表.Count, listBattleItems.Count - map.关卡列表.Count);
        }
        for (int i = 0; i < map.关卡列表.Count; i++)
        {
            BattleItem item = listBattleItems[i];
            item.transform.SetParent(transform);
            item.transform.localScale = Vector3.one;
        }
    }
}
