using System.Collections.Generic;
using UnityEngine;
using Umeng;

public class StatisticsSystem : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Umeng.Analytics.SetLogEnabled(false);
        Umeng.Analytics.StartWithAppKeyAndChannelId(Define.UmengDataAppID, Define.channelName);
    }

    #region 输入方法

    /// <summary>
    /// 开始跟踪玩家，初始化玩家信息
    /// </summary>
    /// <param name="账号">玩家的账号</param>
    public static void 初始化玩家信息(string 账号)
    {
        GA.ProfileSignIn(账号);
    }

    #region 自定义事件

    /// <summary>
    /// 统计自定义事件
    /// </summary>
    /// <param name="eventName">必须注册枚举流水内的名称,方法就会自动转换为对应的ID，注意，可自行添加枚举。</param>
    public static void 自定义事件(自定义统计事件 eventName)
    {
        Umeng.Analytics.Event(eventName.ToString());
    }

    /// <summary>
    /// 统计自定义事件
    /// </summary>
    /// <param name="eventName">必须注册枚举流水内的名称,方法就会自动转换为对应的ID，注意，可自行添加枚举。</param>
    /// <param name="事件名">此参数是 eventName中枚举的值</param>
    public static void 自定义事件(自定义统计事件 eventName, string 事件名)
    {
        Umeng.Analytics.Event(eventName.ToString(), 事件名);
    }

    /// <summary>
    /// 统计自定义事件
    /// </summary>
    /// <param name="eventName">必须注册枚举流水内的名称,方法就会自动转换为对应的ID，注意，可自行添加枚举。</param>
    /// <param name="dic">此参数是个字典参数，字典的key可以添加多个,并且key为string类型。</param>
    public static void 自定义事件(自定义统计事件 eventName, Dictionary<string, string> dic)
    {
        Umeng.Analytics.Event(eventName.ToString(), dic);
    }
    #endregion


    /// <summary>
    /// 进入页面
    /// </summary>
    /// <param name="页面名称">页面名称</param>
    public static void 进入页面(string 页面名称)
    {
        Umeng.Analytics.PageBegin(页面名称);
    }

    /// <summary>
    /// 退出页面
    /// </summary>
    /// <param name="页面名称">页面名称</param>
    public static void 退出页面(string 页面名称)
    {
        Umeng.Analytics.PageEnd(页面名称);
    }


    /// <summary>
    ///玩家获得游戏道具奖励的行为 
    /// </summary>
    /// <param name="itemName">玩家获得游戏币的类型</param>
    /// <param name="amount">游戏道具的数量（大于或等于0，如果是0，请用0.0表示，否则友盟无法识别）</param>
    /// <param name="price">游戏道具的单价，必须大于或者等于1</param>
    /// <param name="source">游戏道具的获取渠道，分别为金币任务,vip赠送，活动赠送，充值赠送，系统赠送，其它方式共6种方式</param>
    public static void 玩家获取道具奖励(string itemName, int amount, double price, GA.BonusSource source)
    {
        Umeng.GA.Bonus(itemName, amount, price, source);
    }

    /// <summary>
    ///  玩家购买道具的行为（注意：游戏币不算道具！！！，卡牌也不算道具）
    /// </summary>
    /// <param name="名称">玩家购买的道具名称</param>
    /// <param name="数量">该道具购买的数量</param>
    /// <param name="单价">该道具的单价</param>
    public static void 购买(string 名称 , int 数量 ,double 单价)
    {
        Umeng.GA.Buy(名称, 数量, 单价);
    }

    /// <summary>
    /// 玩家充值的行为
    /// </summary>
    /// <param name="金额">玩家充值的真实金额</param>
    /// <param name="支付类型">支付渠道，有5种，分别为支付宝，微支付，银联，苹果appstore，其它的支付渠道种。</param>
    /// <param name="商品名">玩家充值购买的商品名称</param>
    public static void 充值(double 金额 ,GA.PaySource 支付类型,string 商品名)
    {
        Umeng.GA.Pay(金额, 支付类型, 商品名, 1, 金额);
    }

    /// <summary>
    /// 玩家开始关卡的行为
    /// </summary>
    /// <param name="关卡名">玩家开始的关卡名称</param>
    public static void 开始关卡(string 关卡名)
    {
        Umeng.GA.StartLevel(关卡名);
    }

    /// <summary>
    /// 玩家完成关卡的行为
    /// </summary>
    /// <param name="关卡名">玩家完成的关卡名称</param>
    public static void 胜利关卡(string 关卡名)
    {
        Umeng.GA.FinishLevel(关卡名);
    }

    /// <summary>
    /// 玩家失败关卡的行为
    /// </summary>
    /// <param name="关卡名">玩家失败的关卡名称</param>
    public static void 失败关卡(string 关卡名)
    {
        Umeng.GA.FailLevel(关卡名);
    }
    #endregion

    #region 自定义用户计数器
    public static void Event(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }
    #endregion

    public void OnDestroy()
    {
        退出登录();
    }
    /// <summary>
    /// 结束账号跟踪
    /// </summary>
    public static void 退出登录()
    {
        GA.ProfileSignOff();
    }
}
