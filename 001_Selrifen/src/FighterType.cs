// Deploy.Fighter values: what a deploy puts on the board.
public static class FighterType
{
    public const int 玩家单位 = 1;
    public const int 法术或诡计 = 2;
}
