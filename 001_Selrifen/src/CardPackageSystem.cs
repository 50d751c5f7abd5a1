/*
 * Tracks the card packs the player can open and how many times each has been bought or opened,
 * keyed by pack id. Initialization builds one PackStruc per card-shop table entry.
 * InitCardPackinfo takes the pack info sent by the server: it records it, prunes or updates the
 * matching PackStruc, and sets both counters. BuyPackCallback takes a purchase result, applies the
 * rewards, adjusts the counters and broadcasts UI refresh events. UnInitialization empties every
 * collection, so Initialization has to run again before the pack list is used.
 */
using UnityEngine;
using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 卡包系统
/// </summary>
public class CardPackageSystem
{
    /// <summary>
    /// One entry per card-shop table row, added by Initialization; InitCardPack removes entries
    /// whose purchase limit has been reached.
    /// </summary>
    List<PackStruc> packStrucs = new List<PackStruc>();

    #region  抽卡次数相关
    /// <summary>
    /// 玩家已打开的卡包次数
    /// </summary>
    Map<int, int> packPayTimes = new Map<int, int>();
    /// <summary>
    /// 玩家可打开卡包次数
    /// </summary>
    Map<int, int> packTimes = new Map<int, int>();

    public Map<int, int> PackPayTimes
    {
        get { return packPayTimes; }
    }

    public Map<int, int> PackTimes
    {
        get { return packTimes; }
    }
    #endregion 

    #region GetNew


    public List<PackStruc> PackStrucs
    {
        get
        {
            return packStrucs;
        }
    }
    #endregion

    #region 卡包信息
    /// <summary>
    /// 玩家可打开的卡包总信息
    /// </summary>
	Map<int, CardPackageInfo> m_DicPackages = new Map<int, CardPackageInfo>();
    List<CardPackageInfo> packages = new List<CardPackageInfo>();

    public Map<int, CardPackageInfo> M_DicPackages
    {
        get { return m_DicPackages; }
        set { m_DicPackages = value; }
    }

    public List<CardPackageInfo> Packages
    {
        get { return packages; }
        set { packages = value; }
    }
    #endregion 

    /// <summary>
    /// 构造方法
    /// </summary>
    public CardPackageSystem()
    {
    }

    /// <summary>
    /// Clears the list first, so calling it again rebuilds the list instead of adding duplicate
    /// rows.
    /// </summary>
    public void Initialization()
    {
        packStrucs.Clear();
        for (int i = 0; i < SrcFactory.t_cardshopContainer.GetList.Count; i++)
        {
            PackStruc packStruc = new PackStruc();
            packStruc.cardBean = SrcFactory.t_cardshopContainer.GetList[i];
            packStrucs.Add(packStruc);
        }
    }

    public void UnInitialization()
    {
        packStrucs.Clear();
        packPayTimes.Clear();
        packTimes.Clear();
        m_DicPackages.Clear();
        packages.Clear();
    }
    #region 卡包内容

    /// <summary>
    /// 获取玩家已开卡包次数
    /// </summary>
    /// <param name="packageId"></param>
    /// <param name="payTimes"></param>
    public void GetPackPayTimes(int packageId, int payTimes)
    {
        // Inserts or overwrites, so the latest server value always replaces the stored one.
        if (packPayTimes.ContainsKey(packageId))
        {
            packPayTimes[packageId] = payTimes;
        }
        else
        {
            packPayTimes.Add(packageId, payTimes);
        }
    }

    /// <summary>
    /// 初始化可购买次数
    /// </summary>
    /// <param name="packageId"></param>
    /// <param name="payTimes"></param>
    public void InitPackTimes(int packageId, int payTimes)
    {
        if (packTimes.ContainsKey(packageId)) { packTimes[packageId] = payTimes; }
        else { packTimes.Add(packageId, payTimes); }
    }

    /// <summary>
    /// Walks the list backwards so that removing an entry does not skip the one after it. A pack is
    /// dropped once PayNumber reaches its Num and Num is positive; for example, Num 3 with
    /// PayNumber 3 removes it, while PayNumber 2 only sets extractNum to 2. A Num of 0 or less
    /// never removes the pack.
    /// </summary>
    public void InitCardPack(int PackageId, int PayNumber)
    {
        for (int i = packStrucs.Count - 1; i >= 0; i--)
        {
            if (packStrucs[i].cardBean.Id == PackageId)
            {
                if (PayNumber >= packStrucs[i].cardBean.Num && packStrucs[i].cardBean.Num > 0)
                {
                    packStrucs.Remove(packStrucs[i]);
                }
                else { packStrucs[i].extractNum = PayNumber; }

            }
        }
        InitPackTimes(PackageId, PayNumber);
    }
    #endregion


    #region 请求返回接口

    /// <summary>
    /// 请求返回
    /// 收到的卡包总信息
    /// </summary>
    /// <param name="cardpackInfo"></param>
    public void InitCardPackinfo(CardPackageInfo cardpackInfo)
    {
        
        if (!m_DicPackages.ContainsKey(cardpackInfo.PackageId))
        {
            m_DicPackages.Add(cardpackInfo.PackageId, cardpackInfo);
        }
        else
        {
            m_DicPackages[cardpackInfo.PackageId] = cardpackInfo;
        }
        // Uses TotalTimes for the pack list and for packTimes, and PayTimes for packPayTimes.
        InitCardPack(cardpackInfo.PackageId, cardpackInfo.TotalTimes);
        GetPackPayTimes(cardpackInfo.PackageId, cardpackInfo.PayTimes);
    }

    /// <summary>
    /// 购买卡包返回
    /// </summary>
    /// <param name="msg"></param>
    public void BuyPackCallback(ResBuyCardPackageMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        CardPack.isOpening = false;

        if (msg.Result == 0)
        {
            // Points come from the shop table's Mark for the bought pack, looked up by
            // msg.PackageId.
            Player.PlayerData.PackageNumber += msg.PayTimes;
            Player.PlayerData.Points += SrcFactory.t_cardshopContainer.GetBean(msg.PackageId).Mark;
            Player.AddRewards(msg.Cards);
            for (int i = 0; i < packStrucs.Count; i++)
            {
                if (packStrucs[i].cardBean.Id == msg.PackageId)
                {
                    packStrucs[i].extractNum = msg.PayTimes;
                }
            }
        }
        // AddPackNum must run before GetPackPayTimes, because it subtracts the stored pay count
        // that GetPackPayTimes then overwrites.
        AddPackNum(msg.PackageId, msg.PayTimes);
        GetPackPayTimes(msg.PackageId, msg.PayTimes);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UICardPackage_Buy, msg);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVE_Refresh);
    }

    #endregion

    /// <summary>
    /// Swaps the old pay count for the new one: with packTimes 5, a stored pay count of 2 and
    /// payTimes 3, the result is 5 - 2 + 3 = 6.
    /// </summary>
    private void AddPackNum(int packageId, int payTimes)
    {
        if (packTimes.ContainsKey(packageId))
        {
            packTimes[packageId] = packTimes[packageId] - TodayNum(packageId) + payTimes;
        }
        else
        {
            packTimes.Add(packageId, payTimes);
        }
    }

    /// <summary>
    /// Returns 0 for a pack with no recorded pay count.
    /// </summary>
    public int TodayNum(int packageId)
    {
        if (packPayTimes.ContainsKey(packageId))
        {
            return packPayTimes[packageId];
        }
        return 0;
    }

    /// <summary>
    /// Adds up the packTimes value of every pack, walking the map with Begin/Next; an empty map
    /// gives 0.
    /// </summary>
    public int PackNum()
    {
        int num = 0;
        packTimes.Begin();
        while (packTimes.Next())
        {
            num += packTimes.Value;
        }

        return num;
    }

    public void Update()
    {

    }

}
