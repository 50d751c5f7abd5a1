using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of the war map: a BattleItem (prefab PrefabBattle) per barrier id ("battle_barrier") of the page,
/// placed at t_pve Pos_x/Pos_y. goLock covers the page that the next win unlocks.
/// </summary>
public class WarMapItem : MonoBehaviour
{
    public int m_subMapID;
    public GameObject goLock;
    private List<string> m_barrierIDs = new List<string>();
    private List<BattleItem> m_items = new List<BattleItem>();

    // barrierIDs null redraws the page with the player's current records.
    public void Refresh(List<string> barrierIDs, int subMapID)
    {
        if (barrierIDs != null)
        {
            m_barrierIDs = barrierIDs;
            m_subMapID = subMapID;
            GameObject prefab = CustomResources.GetPrefabByName("PrefabBattle");
            foreach (string id in barrierIDs)
            {
                T_pveBean t_pve = SrcFactory.t_pveContainer.GetBean(id);
                BattleItem item = UITool.生成对象(prefab, transform).GetComponent<BattleItem>();
                item.transform.localPosition = new Vector3(t_pve.Pos_x, t_pve.Pos_y - 375);
                m_items.Add(item);
            }
        }
        for (int i = 0; i < m_items.Count; i++)
        {
            string id = m_barrierIDs[i];
            m_items[i].Refresh(id, Player.获取玩家关卡记录(int.Parse(id.Split('_')[0]), id));
        }
    }

    public void unlockMap(bool locked)
    {
        goLock.SetActive(locked);
    }

    public void PlayUnlockEffect(float delay)
    {
        foreach (BattleItem item in m_items)
        {
            item.PlayUnlockEffect(delay);
        }
    }
}
