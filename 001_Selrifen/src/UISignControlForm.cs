/*
 * Builds the sign-in panel for the current round and plays the claim sequence. RefreshAward
 * creates one item per reward in the round's config, then starts a coroutine. The coroutine
 * animates the current day, sends the claim request and shows the rewards held in
 * GameCenter.gameMainSystem.signInfo. OnClose does nothing until that claim has happened.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJSON;
using Selrifen.NetWorker;


public class UISignControlForm : MonoBehaviour
{
    public Sprite SignInBgSprite;
    public Sprite SignOutBgSprite;
    public Sprite NoSignInBgSprite;
    public Sprite NoSignOutBgSprite;

    public Transform UpGroupTran;
    public Transform DownGroupTran;
    GameObject PrefabSignItem;
    public Text TitleText;

    public GameObject ShowAwardObj;
    public GameObject ShowCardObj;
    public Text AwardObjNumText;
    public UICardCommonForm UICardCommonForm;
    public Image AwardObjIcon;

    UISignItemForm _SignItemCache;

    /// <summary>
    /// Set once the claim has been sent; until then OnClose keeps the panel open.
    /// </summary>
    bool _hasGetAward = false;
    void Start()
    {

    }

    //刷新奖励
    public void RefreshAward()
    {

        int solt = GameCenter.signSystem.SignRounds;
        int SignTimes = GameCenter.signSystem.SignTimes;
        if (PrefabSignItem == null)
        {
            PrefabSignItem = CustomResources.GetPrefabByName("UI/UISignItemForm");
        }
        TitleText.text = LanguageTool.GetTextByKey(string.Format("第{0}轮七日签到标题", solt));
        //根据槽位获取签到配置表中的数据
        T_signinBean bean = SrcFactory.t_signinContainer.GetBean(solt);

        // With no config for this round, no items are built and no coroutine starts, so
        // _SignItemCache stays unset.
        if (bean == null)
        {
            return;
        }
        //根据配置表中的物品奖励数组获取该轮签到的物品奖励信息
        JSONArray tempAra = JSONNode.Parse(bean.Reward).AsArray;
        // Items 0 to 3 go in the upper group and the rest in the lower one. With SignTimes 3,
        // items 0 and 1 get the signed sprites, while item 2 keeps the unsigned ones and is cached
        // for the claim animation. With SignTimes 0, item 0 is cached.
        for (int i = 0; i < tempAra.Count; i++)
        {

            GameObject ItemObj = GameObject.Instantiate(PrefabSignItem);
            //0~3 放在上面
            ItemObj.transform.SetParent(i < 4 ? UpGroupTran : DownGroupTran);

            //根据滚年槽位中已签到次数给签到物体赋值
            UISignItemForm SignItem = ItemObj.GetComponent<UISignItemForm>();
            if (i < SignTimes - 1)
            {
                SignItem.Resfresh(tempAra[i], i + 1, SignOutBgSprite, SignInBgSprite, true);
            }
            else
            {
                SignItem.Resfresh(tempAra[i], i + 1, NoSignOutBgSprite, NoSignInBgSprite, false);
            }

            if (i == (SignTimes - 1 >= 0 ? SignTimes - 1 : 0))
            {
                _SignItemCache = SignItem;
            }

            SignItem.transform.localScale = Vector2.one;

        }

        StartCoroutine(ShowAwarDialog());
        UITool.RegisterCurrentForm(OnClose);
    }

    public void ShowSignReward(List<Reward> awardResult)
    {
        List<Reward> tempAwardList = awardResult;

        List<string> messageList = new List<string>();
        messageList.Add(LanguageTool.GetTextByKey("恭喜你获得签到奖励"));
        MessageBox.ShowReward(tempAwardList, messageList, null, true);
    }

    public void WeekDayButton()
    {
        GameObject obj = CustomResources.GetPrefabByName("UI/UISignWeekRewardForm");
        GameObject panelObj = GameObject.Instantiate(obj);
        UISignWeekRewardForm panel = panelObj.GetComponent<UISignWeekRewardForm>();
    }
    /// <summary>
    /// Waits 1 s, animates the cached item into its signed state, waits 1.2 s more, then claims.
    /// </summary>
    IEnumerator ShowAwarDialog()
    {
        //签到动画
        yield return new WaitForSeconds(1f);
        _SignItemCache.PlayGetAward(SignOutBgSprite, SignInBgSprite);
        yield return new WaitForSeconds(1.2f);
        ShowSignAwardFace();
    }

    public void ShowSignAwardFace()
    {
        UITool.RegisterCurrentForm(OnClose);
        RefeshSignInfo();

        // The reward list is read from signInfo, after which signInfo is set to null. So this
        // sequence needs signInfo to be filled beforehand, and it can run only once for each fill.
        ReqDealSignMessage req = new ReqDealSignMessage();
        Networker.Instance.SendMessage(req, req.GetId());
        _hasGetAward = true;
        ShowSignReward(GameCenter.gameMainSystem.signInfo.Rewards);
        GameCenter.gameMainSystem.signInfo = null;
    }

    public void RefeshSignInfo()
    {

    }

    public void OnClose()
    {
        if (!_hasGetAward)
        {
            return;
        }
        Destroy(this.gameObject, 1);
    }
}
