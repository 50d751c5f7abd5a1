/// <summary>
/// Main-screen state shared between screens: the page a battle was started from, the guide and
/// PVE-map flags, and a sign-in award waiting to be shown.
/// </summary>
public class GameMainSystem
{
    public static 战斗前页面类型 战斗前页面 = 战斗前页面类型.None;

    public bool IsGetPlayerGuide;
    public bool IsInPveMap;
    public ResSigninRewardMessage signInfo;

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        战斗前页面 = 战斗前页面类型.None;
        IsGetPlayerGuide = false;
        IsInPveMap = false;
        signInfo = null;
    }

    public void Update()
    {
    }
}
