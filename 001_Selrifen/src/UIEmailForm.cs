using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 邮件系统
/// </summary>
public class UIEmailForm : MonoBehaviour {

    public static UIEmailForm Instance
    {
        get
        {
            return _Instance;
        }

    }

    public Text mEmail_Content;
    public Text mEmail_Title;
    public Text mEmail_Addresser;
    public Text mEmail_Time;
    public GameObject[] mItems;
   
    public Image[] mItem_Icons;
    public Text[] mItem_Nums;
    public GameObject[] mEmailC;
    public UIEmailCard[] mEmailCard;
    public Transform EmailTran;
    public GameObject mEmailItem;
    public Delegate ItemClick;
    public GameObject DelectBtn;
    public GameObject RecBtn;
    public GameObject MailRewardRecevied;
    private static UIEmailForm _Instance = null;
    public RectTransform scrollTrans;
    public GameObject UnEmail;
    public GameObject UnEmailTitle;
    public RectTransform EmailCanvas;
    List<GameObject> Objs = new List<GameObject>();
    Map<long, UIEmailItem> m_dicMailItem = new Map<long, UIEmailItem>();
    private Dictionary<int, MailReward> 邮件卡牌奖励列表 = new Dictionary<int, MailReward>();
    void Awake()
    {
        _Instance = this;
    }

    long SelectMailID;
    int 邮件领取方式;
    int 邮件删除方式;
    public GameObject 是否已经领取物品;
    public GameObject 已领取图标;
    List<MailReward> 邮件奖励列表 = new List<MailReward>();
    
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIEmail_Refresh, RefreshAllEmail);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<List<Reward>>(UIEventDefine.UIEmail_Receive_Item, ShowReward);
    }

    void Start()
    {
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIEmail_Refresh, RefreshAllEmail);
        Singleton<EventManager>.Instance.RegisterEventHandle<List<Reward>>(UIEventDefine.UIEmail_Receive_Item, ShowReward);
    }

    public void ShowReward(List<Reward> rewards)
    {
        MessageBox.ShowReward(rewards, null, ()=> {
            CardShowTips(rewards);
        }, false);
        RefreshReceive();
        
    }
    public void CardShowTips(List<Reward> results) {
        List<int> cardList = new List<int>();
        List<int> numList = new List<int>();
        for (int i = 0; i < results.Count; i++)
        {
            if (results[i].ChangeNumber > 0)
            {
                cardList.Add(results[i].RewardId);
                numList.Add(results[i].RewardNumber);
            }
        }
        int dust = 0;
        string info = string.Empty;
        if (cardList.Count > 0)
        {
            int resultNum = Player.计算转换粉尘数量(cardList, numList);
            dust = Player.粉尘收益比例 * resultNum / 100;
            string more = "(+" + dust + ")";
            if (dust > 0)
            {
                info = resultNum.ToString() + UITool.添加颜色("", more);
            }
            else
            {
                info=resultNum.ToString();
            }
            string context = LanguageTool.GetTextByKey("卡牌超出上限提示", info);
            MessageBox.ShowMessage("提示", context);
        }
    }
    void RefreshReceive()
    {
        if (GameCenter.emailSystem.MailDataMap.ContainsKey(SelectMailID))
        {           
            DelectBtn.SetActive(GameCenter.emailSystem.MailDataMap[SelectMailID].MailGetItems > 0 ? true : false);
            RecBtn.SetActive(GameCenter.emailSystem.MailDataMap[SelectMailID].MailGetItems > 0 ? false : true);
            是否已经领取物品.SetActive(GameCenter.emailSystem.MailDataMap[SelectMailID].MailGetItems > 0 ? false : true);
            if (GameCenter.emailSystem.MailDataMap[SelectMailID].Items != string.Empty)
            {
                已领取图标.SetActive(GameCenter.emailSystem.MailDataMap[SelectMailID].MailGetItems > 0 ? true : false);
            }  
            else
            {
                已领取图标.SetActive(false);
            }

        }
        switch (邮件领取方式)
        {
            case 1:
                if (GameCenter.emailSystem.MailDataMap.ContainsKey(SelectMailID))
                {
                    m_dicMailItem[SelectMailID].mailData.MailGetItems = 1;
                    m_dicMailItem[SelectMailID].ShowEmail();
                }
                break;
            case 2:
                m_dicMailItem.Begin();
                while (m_dicMailItem.Next())
                {
                    UIEmailItem item=m_dicMailItem.Value;
                    item.mailData.MailGetItems = 1;
                    item.ShowEmail();
                }
                break;
            default:
                break;
        }
 
       
    }
    public void RefreshAllEmail()
    {
        UpdateItem();
    }

    public void ShowEmail()
    {
        UITool.RegisterCurrentForm(CloseEmail);
        EmailCanvas.gameObject.SetActive(true);
        UpdateItem();
    }

    public void EMailBtnClick(int index)
    {
        UnityEngine.Debug.LogError(index);
        if (邮件卡牌奖励列表.ContainsKey(index))
        {
            MessageBox.显示卡牌的弹窗(邮件卡牌奖励列表[index].cardId, 邮件卡牌奖励列表[index].type, 邮件卡牌奖励列表[index].num);
        }
    }

    /// <summary>
    /// 一键删除
    /// </summary>
    public void DelectAll()
    {
       if(GameCenter.emailSystem.HaveMailItemTips())
        {
            MessageBox.ShowMessage("提示", "一键删除只能删除无附件邮件");
        }
        ReqBatchDeleteMailMessage message = new ReqBatchDeleteMailMessage();
        Networker.Instance.SendMessage(message, message.GetId());
        邮件删除方式 = 2;
    }

    /// <summary>
    /// 一键领取
    /// </summary>
    public void RecAll()
    {
        ReqBatchGetMailItemsMessage message = new ReqBatchGetMailItemsMessage();
        Networker.Instance.SendMessage(message, message.GetId());
        邮件领取方式 = 2;
    }
    /// <summary>
    /// 删除邮件
    /// </summary>
    public void Delect_Email()
    {
         ReqDeleteMailMessage message = new ReqDeleteMailMessage();
         message.MailId = SelectMailID;
         Networker.Instance.SendMessage(message, message.GetId());
         GameCenter.emailSystem.RemoveEmail(SelectMailID);
         UpdateItem();
    }
    /// <summary>
    /// 领取邮件
    /// </summary>
    public void Rec_Email()
    {
        ReqGetMailItemsMessage message = new ReqGetMailItemsMessage();
        message.MailId = SelectMailID;     
        Networker.Instance.SendMessage(message, message.GetId());
        邮件领取方式 = 1;
    }

    public void CloseEmail()
    {
        GameMain.Instance.ShowAndHideMailTip(GameCenter.emailSystem.UpdateMailTips());
        EmailCanvas.gameObject.SetActive(false);
        GameMain.Instance.ShowMainUIAnima(true);
    }

    public void UpdateItem()
    {
        for (int i = 0; i < Objs.Count; i++)
        {
            Destroy(Objs[i]);
        }
        Objs.Clear();
        List<MailInfo> Infos = GameCenter.emailSystem.MailDatas;
        m_dicMailItem.Clear();
        for (int i = 0; i < Infos.Count; i++)
        {
            GameObject obj = Instantiate(mEmailItem);
            obj.transform.SetParent(scrollTrans);
            obj.transform.localScale = Vector3.one;
            UIEmailItem item=obj.GetComponent<UIEmailItem>();
            item.mailData = Infos[i];
            long id = Infos[i].MailId;
            item.MailBtn.onClick.AddListener(() => {
                MainItemClick(id);
            });
            Objs.Add(obj);
            item.ShowEmail();
            m_dicMailItem.Add(Infos[i].MailId,item);
        }
        scrollTrans.anchoredPosition = new Vector2(scrollTrans.anchoredPosition.x, 0f);
        if (Infos.Count != 0)
        {
            MainItemClick(Infos[0].MailId);
            ShowNullEmail(false);
        }
        else
        {
            ShowNullEmail(true);
        }
    }

    public void MailItemClick(int index)
    {
         if (邮件奖励列表[index].cardId != 0)
         {
            GameMain.Instance.ShowCardDetail(邮件奖励列表[index].cardId, mItem_Icons[index].transform.position);
         }
    }
    /// <summary>
    /// 左侧列表点击事件
    /// </summary>
    public void MainItemClick(long mailId)
    {
        mEmail_Content.transform.localPosition = new Vector3(mEmail_Content.transform.localPosition.x, 0f, mEmail_Content.transform.localPosition.z);
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i].SetActive(false);
        }
        for (int i = 0; i < mEmailC.Length; i++)
        {
            mEmailC[i].SetActive(false);
        }
        m_dicMailItem.Begin();
        while (m_dicMailItem.Next())
        {
            UIEmailItem item = m_dicMailItem.Value;
            if (mailId == item.mailData.MailId)
            {
                item.UpdateState(true);
            }
            else
            {
                item.UpdateState(false);
            }
        }
        邮件卡牌奖励列表.Clear();
        SelectMailID = mailId;
        ReqReadMailMessage message = new ReqReadMailMessage();
        message.MailId = mailId;
        Networker.Instance.SendMessage(message, message.GetId());
        mEmail_Content.text = GameCenter.emailSystem.GetEmailContent(mailId);
        mEmail_Title.text = GameCenter.emailSystem.GetEmailTitle(mailId);
        mEmail_Addresser.text = LanguageTool.GetTextByKey("发件人:") + GameCenter.emailSystem.GetEmailAddresser(mailId, false);
        mEmail_Time.text = GameCenter.emailSystem.GetExpireTiem(mailId)+LanguageTool.GetTextByKey("删除邮件");
        m_dicMailItem[mailId].ShowEmail();
        邮件奖励列表 = new List<MailReward>();
        List<MailReward> rewards = GameCenter.emailSystem.GetMailRewardList(mailId);
        邮件奖励列表 = rewards;
       
        if (rewards.Count == 0)
        {
            DelectBtn.SetActive(true);
            RecBtn.SetActive(false);
            已领取图标.SetActive(false);
        }
        else
        {
            int count=rewards.Count > 4 ? 4 : rewards.Count;
            for (int i =0; i < count; i++)
            {
                mItems[i].SetActive(true);
                if (rewards[i].type == 2)
                {
                    CardInfo cardInfo = UITool.GetCardInfo(DBtools.GetCardMod(rewards[i].cardId));
                    switch (cardInfo.dCardInfo.稀有度)
                    {
                        case 卡牌稀有度.普通:
                            SetIcon(奖励类型.随机普通卡牌, rewards[i].num, i);
                            break;
                        case 卡牌稀有度.稀有:
                            SetIcon(奖励类型.随机稀有卡牌, rewards[i].num, i);
                            break;
                        case 卡牌稀有度.史诗:
                            SetIcon(奖励类型.随机史诗卡牌, rewards[i].num, i);
                            break;
                        case 卡牌稀有度.传说:
                            SetIcon(奖励类型.随机传说卡牌, rewards[i].num, i);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    SetIcon((奖励类型)(rewards[i].type), rewards[i].num, i);
                }     
            }
            DelectBtn.SetActive(GameCenter.emailSystem.MailDataMap[mailId].MailGetItems > 0 ? true : false);
            RecBtn.SetActive(GameCenter.emailSystem.MailDataMap[mailId].MailGetItems > 0 ? false : true);
            是否已经领取物品.SetActive(GameCenter.emailSystem.MailDataMap[mailId].MailGetItems > 0 ? false : true);
            已领取图标.SetActive(GameCenter.emailSystem.MailDataMap[mailId].MailGetItems > 0 ? true : false);
        }
      
    }


    /// <summary>
    /// 邮件奖励显示
    /// </summary>
    public void SetIcon(奖励类型 类型, int num,int index)
    {

        mItem_Icons[index].sprite =UITool.获得奖励图标(类型);
        mItem_Nums[index].text = "X" + num.ToString();
    }

    /// <summary>
    /// 显示无邮件界面
    /// </summary>
    void ShowNullEmail(bool isShow)
    {
        UnEmailTitle.SetActive(isShow);
        UnEmail.SetActive(!isShow);
    }

}
