using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到的一天
/// </summary>
public class UISignItemForm : MonoBehaviour
{
    public Button ItemClick;
    public Image OutBg;
    public Image InBg;
    public Image Icon;
    public Text NumText;
    public Text DayText;
    public GameObject SignedObj;

    /// <summary>
    /// reward: [奖励类型, 数量, 卡牌id...]
    /// </summary>
    public void Resfresh(JSONNode reward, int day, Sprite outBg, Sprite inBg, bool isSigned)
    {
        DayText.text = LanguageTool.GetTextByKey("第{0}天", day);
        Icon.sprite = UITool.获得奖励图标((奖励类型)reward[0].AsInt);
        NumText.text = "x" + reward[1].AsInt;
        OutBg.sprite = outBg;
        InBg.sprite = inBg;
        SignedObj.SetActive(isSigned);
    }

    public void PlayGetAward(Sprite outBg, Sprite inBg)
    {
        OutBg.sprite = outBg;
        InBg.sprite = inBg;
        SignedObj.SetActive(true);
    }
}
