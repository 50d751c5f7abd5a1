// The number is how many targets are picked at random; 0 takes every target (BattleState.修正费用 reads it so).
public enum 范围使用方式
{
    范围内全部 = 0,
    范围内随机1 = 1,
    范围内随机2 = 2,
    范围内随机3 = 3
}
