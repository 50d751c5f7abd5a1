// OperateInfo.OperateType on the wire is this enum as an int.
public enum 玩家操作记录类型
{
    使用卡牌,
    取消使用卡牌,
    烧卡,
    部署结束,
    部署阶段结束,
    投降,
    换卡,
    换卡结束
}
