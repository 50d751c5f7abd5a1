/*
 * Declares protobuf contracts for the shop and payment flow: a product as shown in the store, a
 * request to deliver an iOS order with its receipt, an order record kept locally, a purchase
 * request naming product and channel, and the transaction data used to verify an iOS order. None
 * of these types has logic; they only fix field numbers and types.
 */
using ProtoBuf;



[ProtoContract]
public class 商品信息
{
    [ProtoMember(1)]
    public string ProductID; //后端用于定位商品的字符串标识

    [ProtoMember(2)]
    public string ProductName; //商品名称，黑箱里展示的标题

    [ProtoMember(3)]
    public string BgName; //商品背景图片

    [ProtoMember(4)]
    public string IconName; //商品图标，黑箱中间主要展示物的图片

    [ProtoMember(5)]
    public string DescText; //商品文字描述(目前用不到)，描述也暂时不做多语言，不排除后续需求发生变化

    [ProtoMember(6)]
    public int Price; //商品价格，单位是美分，购买时传商品价格和商品ID到SDK层

    [ProtoMember(7)]
    public int Diamond; //商品所得钻石数量，备用

    [ProtoMember(8)]
    public int UnlockPackIndex; //解锁的卡包编号，备用

    [ProtoMember(9)]
    public int UnlockPackNum; //解锁的卡包数量，备用

    [ProtoMember(10)]
    public string DiscountIcon; //折扣小黄鸭图标
}


[ProtoContract]
public class 消息_IOS请求订单发货
{
    /// <summary>
    /// 订单编号 identifies the order to deliver, and 支付凭证 carries its payment proof.
    /// </summary>
    [ProtoMember(1)]
    public string 订单编号;

    [ProtoMember(2)]
    public string 支付凭证;
}




/// <summary>
/// 本地存档用的一个订单
/// </summary>
[ProtoContract]
public class 订单信息
{
    [ProtoMember(1)]
    public string 订单编号;

    /// <summary>
    /// 也叫ProductID
    /// </summary>
    [ProtoMember(2)]
    public string 商品标识;
    /// <summary>
    /// 消息商城里 红象！1000X能量水晶 绿色藤蔓2000X灵魂宝石，都不是正确的商品名
    /// ※以后改成按ProductID来读显示数据 静态
    /// 假如商品名改了 就找不到对应的商城静态数据了
    /// </summary>
    [ProtoMember(3)]
    public string 商品名称;
    /// <summary>
    /// 单位是美分
    /// 客户端下单时 玩家选择了某商品
    /// 根据商品名称查找商城静态数据中的玩家价格 传到游戏服中
    /// go服根据商品名从配置表中对应的价格转到玩家价格的数值 存在本地订单中 传给客户端
    /// 客户端向FB下单时传的价格是使用的后台传来的数值
    /// </summary>
    [ProtoMember(4)]
    public int 价格数量;

    [ProtoMember(5)]
    public string 渠道名称;

    [ProtoMember(6)]
    public string IOS商品标识;

    [ProtoMember(7)]
    public string 额外信息;

    [ProtoMember(8)]
    public string accountId;

    [ProtoMember(9)]
    public string 支付时间;

    [ProtoMember(10)]
    public JFT jft;
}





[ProtoContract]
public class 消息_购买商品
{
    [ProtoMember(1)]
    public string 商品标识;

    [ProtoMember(2)]
    public string 渠道名称;

    [ProtoMember(3)]
    public string 额外数据;
}

[ProtoContract]
public class 消息_验证IOS订单信息
{
    /// <summary>
    /// The two fields hold the iOS transaction identifier and its receipt, with 商品类型 giving the
    /// 付费类型枚举 value of the item being checked.
    /// </summary>
    [ProtoMember(1)]
    public string transactionIdentifier;

    [ProtoMember(2)]
    public string receipt;

    [ProtoMember(3)]
    public 付费类型枚举 商品类型;
}
