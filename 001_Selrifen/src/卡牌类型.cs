public enum 卡牌类型
{
    单位 = 0,
    辅助,
    神瞬,
    亡语,
}
