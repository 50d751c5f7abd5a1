// The test TriggeredEvent.符合条件 runs when the event resolves.
public enum 效应条件
{
    无,
    主体为新进单位,
    主体本轮受过伤害,
    本轮有单位死亡,
    我方生命少于敌方,
    我方手牌少于敌方,
    战场有冰封格
}
