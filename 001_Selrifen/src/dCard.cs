/// <summary>
/// 卡牌模版：dCard_Unit 与 dCard_Other 各自声明这些成员（protobuf 字段）
/// </summary>
public interface dCard
{
    int ID { get; }
    string Name { get; }
    int Cost { get; }
    费用修正类型 费用修正 { get; }
    卡牌稀有度 稀有度 { get; }
    卡牌类型 类型 { get; set; }
    种族枚举 种族 { get; }
    string 图片精灵 { get; }
    float ICON偏移X { get; }
    float ICON偏移Y { get; }
    float ICON缩放比例 { get; }
}
