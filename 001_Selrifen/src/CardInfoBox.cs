/*
 * Shows a card detail panel. Start hides it and builds one UICardCommonForm under CardTran. 开启
 * shows the panel, refreshes that form with the card ID and fills the Abis slots with icons and
 * localized summaries of an optional unit's abilities. 关闭 only hides the panel; the form and slots
 * keep their contents until the next 开启.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CardInfoBox : MonoBehaviour
{
    public GameObject CardTran;
    UICardCommonForm Card;
    public BattleCardInfoAbi[] Abis;

    public Sprite redAbi;
    public Sprite greanAbi;
    // Use this for initialization


    void Start()
    {
        CardTran.gameObject.SetActive(false);
        if (Card != null) return;
        var c = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardTran.transform);
        // Scale 1.1 and the fixed local offset place the new form inside CardTran.
        c.transform.localScale = Vector3.one * 1.1f;
        c.transform.localPosition = new Vector3(-16, 108, 0f);
        Card = c.GetComponent<UICardCommonForm>();
    }

    internal void 关闭()
    {
        CardTran.gameObject.SetActive(false);
    }

    internal void 开启(dCard ca, Vector3 查询位置, 战场单位 UT = null)
    {
        var card = ca;
        // A new call first cancels any slide coroutine from the previous call; Vector3.zero or any
        // vector other than left or right starts none.
        StopAllCoroutines();
        if (查询位置 == Vector3.zero)
        {

        }
        else if (查询位置 == Vector3.left)
        {
            StartCoroutine(leftcardin());
        }
        else if (查询位置 == Vector3.right)
        {
            StartCoroutine(rightcardin());
        }
        else
        {

        }


        CardTran.gameObject.SetActive(true);

        // Card is created in Start, so 开启 relies on Start having run first.
        Card.Refresh(ca.ID, 0);
        // Every slot is hidden first, so a previous unit's abilities never linger; with no unit
        // the method ends with all slots hidden.
        foreach (var item in Abis)
        {
            item.hide();
        }
        if (UT == null) return;
        // index counts filled slots. Each ability with a positive value takes the next slot in
        // this fixed order, red for 守军 and 沉默 and green for the rest.
        int index = 0;
        if (UT.数据.先攻 > 0)
        {
            Abis[index].Show(Abis[index].先攻精灵, LanguageTool.GetTextByKey("异能简述_先攻"), greanAbi);
            index++;
        }
        if (UT.数据.协战 > 0)
        {
            Abis[index].Show(Abis[index].协战精灵, string.Format(LanguageTool.GetTextByKey("异能简述_协战"), UT.数据.协战), greanAbi);
            index++;
        }
        if (UT.数据.回命 > 0)
        {
            Abis[index].Show(Abis[index].回命精灵, LanguageTool.GetTextByKey("异能简述_回命"), greanAbi);
            index++;
        }
        if (UT.数据.守军 > 0)
        {
            Abis[index].Show(Abis[index].守军精灵, LanguageTool.GetTextByKey("异能简述_守军"), redAbi);
            index++;
        }
        if (UT.数据.普攻护甲 > 0)
        {
            Abis[index].Show(Abis[index].护甲精灵, string.Format(LanguageTool.GetTextByKey("异能简述_护甲"), UT.数据.普攻护甲), greanAbi);
            index++;
        }
        // From here on, remaining abilities are skipped once index passes 4. For example, with the
        // first five abilities all set, index is 5 and 沉默 is never checked.
        if (index > 4) return;
        if (UT.数据.沉默 > 0)
        {
            Abis[index].Show(Abis[index].沉默精灵, LanguageTool.GetTextByKey("异能简述_沉默"), redAbi);
            index++;
        }
        if (index > 4) return;
        if (UT.数据.践踏 > 0)
        {
            Abis[index].Show(Abis[index].践踏精灵, LanguageTool.GetTextByKey("异能简述_践踏"), greanAbi);
            index++;

        }
        if (index > 4) return;
        if (UT.数据.辟邪 > 0)
        {
            Abis[index].Show(Abis[index].辟邪精灵, LanguageTool.GetTextByKey("异能简述_辟邪"), greanAbi);
            index++;
        }
        if (index > 4) return;
        if (UT.数据.额外攻击次数 > 0)
        {
            // One extra attack is displayed as 2.
            Abis[index].Show(Abis[index].连击精灵, string.Format(LanguageTool.GetTextByKey("异能简述_连击"), UT.数据.额外攻击次数 + 1), greanAbi);
            index++;
        }
        if (index > 4) return;
        if (UT.数据.传承 > 0)
        {
            Abis[index].Show(Abis[index].传承精灵, string.Format(LanguageTool.GetTextByKey("异能简述_传承"), UT.数据.传承), greanAbi);
            index++;
        }
    }

    private IEnumerator rightcardin()
    {
        yield return 0;
    }

    private IEnumerator leftcardin()
    {
        yield return 0;
    }
}
