/*
 * Shows a recommendation panel for one card: a localised comment, up to three suggested companion
 * cards, and the player's battle count, win rate and damage figures for that card. Init builds the
 * three card slots and the slide-in tween once. RefreshInfo fills the panel, and PlayTween
 * refreshes it and replays the slide.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UICardRecommendForm : MonoBehaviour
{
    public Text RecommendText;
    private UICardCommonForm[] UICardCommonFormArray;
    public Tweener CommentTweener;
    public Transform CommentFace;
    public Transform[] CardArrayTran;

    public Text CardBattleCount;
    public Text CardWinRate;
    public Text CardHurt;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Guarded by the array being null, so the tween and the three slot objects are created only on
    /// the first call.
    /// </summary>
    public void Init()
    {
        if(UICardCommonFormArray != null) return;
        // Slides the comment face to local x 235 over 0.4 seconds; PlayTween restarts this tweener
        // on every call.
        CommentTweener = CommentFace.DOLocalMoveX(235, 0.4F, false).SetAutoKill(false);
        UICardCommonFormArray = new UICardCommonForm[3];
        for (int i = 0; i < 3; i++)
        {
            UICardCommonFormArray[i] = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), CardArrayTran[i]).GetComponent<UICardCommonForm>();
        }
    }

    public void PlayTween(int Card)
    {
        RefreshInfo(Card);
        CommentTweener.Restart(true, -1F);
        CommentTweener.PlayForward();
    }

    public void RefreshInfo(int Card)
    {
        Init();
        string words = LanguageTool.GetTextByKey("Recommend" + Card);
        // Blank or whitespace-only text for the Recommend key falls back to the generic
        // recommendation text.
        RecommendText.text = string.IsNullOrEmpty(words.Trim()) ? LanguageTool.GetTextByKey("推荐搭配") : words;

        T_cardshowBean _cardShopdata = SrcFactory.t_cardshowContainer.GetBean(Card);
        UICardCommonFormArray[0].Refresh(_cardShopdata.One, 0);
        UICardCommonFormArray[1].Refresh(_cardShopdata.Two, 0);
        UICardCommonFormArray[2].Refresh(_cardShopdata.Three, 0);
        // A companion id of 0 or less hides its slot, so a card with fewer than three partners
        // shows fewer slots.
        UICardCommonFormArray[0].gameObject.SetActive(_cardShopdata.One > 0);
        UICardCommonFormArray[1].gameObject.SetActive(_cardShopdata.Two > 0);
        UICardCommonFormArray[2].gameObject.SetActive(_cardShopdata.Three > 0);

        卡牌数据 mcarddata = Player.获得卡牌数据(Card);


        CardBattleCount.text = mcarddata.参战次数.ToString();
        // Dividing by 1 when there are no battles avoids a division by zero. For example, 3 wins
        // in 8 battles shows 37.50%.
        CardWinRate.text = ((float)mcarddata.胜利次数 / (float)(mcarddata.参战次数 > 0 ? mcarddata.参战次数 : 1) * 100F).ToString("F2") + "%";
        CardHurt.text = mcarddata.对玩家造成伤害.ToString();
    }
}
