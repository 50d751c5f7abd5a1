// FightType on the wire (ResEnterFight, ReqEnterPvp, ReqMatchPvp) is this enum as an int.
public enum FightType
{
    PVE战役 = 1,
    PVE星海,
    PVP积分赛,
    PVP娱乐赛,
    PVP金库,
    PVP周赛,
    PVP流星拳赛
}
