/*
 * Displays fragment rewards as card tiles and removes them on close. Show clones the m_cardItem
 * template under m_itemParent for each entry whose 领取类型 is 2, scales each clone by 1.3 and fills
 * its card and count text. CloseFragment hides the form, shows the shop and the main canvas, and
 * destroys the clones.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Selrifen.NetWorker;


public class UIGetFragmentForm : MonoBehaviour
{
    public GameObject m_cardItem;
    public Transform m_itemParent;

	// Use this for initialization
	void Start () {
	
	}

    public void CloseFragment()
    {
        gameObject.SetActive(false);      
        ShopControl.Instance.Show();
        GameMain.Instance.GameMainCanvasObj.SetActive(true);
        for (int i = 0; i < m_itemParent.childCount; i++)
        {
            Transform t = m_itemParent.GetChild(i);
            // Clones made by Instantiate get a "(Clone)" suffix, so only a child still named
            // exactly like the template is kept.
            if (t.name == m_cardItem.name)
            {
                continue;
            }
            Destroy(t.gameObject);
        }        
    }

    public void Show(List<领取结果> rewardList)
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (rewardList[i].领取类型 == 2)
            {
                GameObject go = GameObject.Instantiate(m_cardItem);
                go.transform.parent = m_itemParent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one * 1.3f;
                go.SetActive(true);
                go.GetComponent<UICardCommonForm>().Refresh(rewardList[i].ID ,0);
                go.transform.Find("Text").GetComponent<Text>().text = LanguageTool.GetTextByKey("碎片数量", UITool.getCardNameWithColor(rewardList[i].ID), rewardList[i].数量);
            }
        }
    }
}
