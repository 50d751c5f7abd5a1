public class Define
{
    public static string channelName = "Android";
    public static string UmengDataAppID = "YOUR_UMENG_APP_ID";
}
