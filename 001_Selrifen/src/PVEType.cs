// Campaign ids for Player.GetPVEPassCount: 0 counts every campaign.
public static class PVEType
{
    public const int 常规关卡 = 0;
}
