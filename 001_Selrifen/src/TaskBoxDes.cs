/*
 * Fills a task description box with either plain text or an activity's rewards, parsed from its
 * Reward JSON. Both Show overloads first hide the two icon slots and the card panel, so each call
 * starts from the same empty layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskBoxDes : MonoBehaviour
{
    public GameObject[] IconObj;      
    public Image[] IconImage;      
    public Text[] IconText;
    public Text Title;
    public Text DesContent;
    public Text DesContent_2;
    public GameObject CardObj;
    public Image CardPng;
    public Image CardPiece;
    public Text CardNum;

    public void Show(string DesStr)
    {
        DesContent_2.gameObject.SetActive(true);
        DesContent.gameObject.SetActive(false);
        IconObj[0].SetActive(false);
        IconObj[1].SetActive(false);
        CardObj.SetActive(false);
        DesContent_2.text = DesStr;
    }

    public void Show(T_activeBean active)
    {
        DesContent.gameObject.SetActive(true);
        DesContent_2.gameObject.SetActive(false);
        IconObj[0].SetActive(false);
        IconObj[1].SetActive(false);
        CardObj.SetActive(false);

        List<int> type = new List<int>();
        List<int> num = new List<int>();
        List<int> ID = new List<int>();
        // Reward is a JSON array of entries, and entries with exactly three elements are skipped.
        // Other entries give the type from element 0 and the count from element 1, so kept entries
        // are renumbered. For example, if the second of three entries is skipped, the third fills
        // icon slot 1.
        SimpleJSON.JSONNode rewardNode = SimpleJSON.JSON.Parse(active.Reward);
        var info = rewardNode.AsArray;
        int Counts = info.Count;
        for (int i = 0; i < Counts; i++)
        {
            var data = info[i].AsArray;
            int count = data.Count;
            int t = 0;
            int n = 0;
            if (count == 3)
            {
                continue;
            }
            else
            {
                t = int.Parse((string)data[0]);
                n = int.Parse((string)data[1]);
            }
            type.Add(t);
            num.Add(n);
        }
        for (int i = 0; i < type.Count; i++)
        {
            // Types 21 and 22 switch to the single card panel and return at once, hiding any icon
            // slots already filled earlier in this loop.
            if (type[i] == 21 || type[i] == 22)
            {
                IconObj[0].SetActive(false);
                IconObj[1].SetActive(false);
                CardObj.SetActive(true);
                CardPng.sprite = UITool.获得奖励图标((奖励类型)type[i]);
                CardNum.text = "x" + num[i].ToString();
                return;
            }
            else
            {
                IconObj[i].SetActive(true);
                IconImage[i].sprite = UITool.获得奖励图标((奖励类型)type[i]);
                IconText[i].text = "x" + num[i].ToString();

            }
        }
    }
}
