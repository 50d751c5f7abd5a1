/// <summary>
/// 成就细分类型,值为 t_task 的 Id
/// </summary>
public enum TaskSubdivideType
{
    CardGroupCombatCapability = 1,
    RoadOfTruthBattle,
    OverlordBattles,
    BattleOfArcadia,
    BattleOfBliss,
    AbyssBattle,
    ArmageddonMission,
    UltimateArtBattle,
    ImperialGloryCampaign,
    HaveParadiseCard,
    HaveStoneCard,
    HaveWithZenCard,
    HaveSecretCards,
    HaveEmpireCards,
    HaveAbyssCard,
    HaveWithWinterGodCards,
}
