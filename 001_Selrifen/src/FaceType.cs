public enum FaceType
{
    Main,
    pve,
    uiworldmap,
    goBattleDesc,
    UICardManagerForm,
    pvp,
    shop,
    achievement,
}
