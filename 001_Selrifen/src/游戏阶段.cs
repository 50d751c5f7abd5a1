// FightStep on the wire is this enum as an int; the tutorial sends 30 (战斗开始阶段).
public enum 游戏阶段
{
    等待玩家加入阶段 = 20,
    战斗开始阶段 = 30,
    换牌阶段 = 40,
    回合开始阶段 = 50,
    部署阶段 = 60,
    己方结束部署等待对手阶段 = 70,
    对垒开始阶段 = 80,
    对垒动画阶段 = 90,
    对垒结束阶段 = 100,
    战斗结束阶段 = 110,
    房间关闭阶段 = 120
}
