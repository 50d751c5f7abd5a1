// Where the effect number comes from; TriggeredEvent.记录触发时数据 reads it when the event triggers.
public enum 效果数据
{
    固定数值,
    主体攻击力,
    主体生命,
    主体本轮受到伤害,
    本轮死亡数,
    我方生物数,
    敌方生物数,
    我方手牌数,
    敌方手牌数,
    冰封格数
}
