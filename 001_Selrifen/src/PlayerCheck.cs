/*
 * Singleton that owns one player-card form, built from the UI/Social/UIPlayerCheckForm prefab on
 * first use and reused afterwards. Show moves it under the requested parent, makes it visible and
 * fills it with the player's ShowInfo and id.
 */
using System;
using UnityEngine;

public class PlayerCheck : Singleton<PlayerCheck>
{
    UIPlayerCheckForm m_uiForm = null;

    public void LoadPrefab(Transform parent = null)
    {
        if (m_uiForm == null)
        {
            GameObject prefab = CustomResources.GetPrefabByName("UI/Social/UIPlayerCheckForm");
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            if (parent == null)
            {
                go.transform.parent = GameMain.Instance.GameMainCanvasObj.transform;
            }
            else
            {
                go.transform.parent = parent;
            }
            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset afterwards to place the form at the parent's origin at unit size.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            m_uiForm = go.GetComponent<UIPlayerCheckForm>();
        }
    }

    public void Show(Transform parent, ShowInfo data, Int64 playerID)
    {
        // 不弹出自己
        if(playerID == Player.PlayerData.PlayerId)
        {
            return;
        }

        if (m_uiForm == null)
        {
            LoadPrefab();
        }

        if (parent != null)
        {
            m_uiForm.transform.parent = parent;
        }
        m_uiForm.Show(true);
        m_uiForm.Refresh(data, playerID);
    }
}
