using UnityEngine;
using RalsaRa;

public class ClientSetting {

#if UNITY_IOS
    public static LanguageEnum Language = LanguageEnum.Language_JP;
#else
    public static LanguageEnum Language = LanguageEnum.Language_EN;
#endif

    public static string Account;
    public static int ServerId;
    public static string ServerName;
    public static string AndroidId;

    public static string PlatformType;
    public static string SystemVersion;
    public static string PhoneModel;
    public static string Country;
    public static string PhoneLanguage;
    public static string PlatformID;
    public static string AdvertisingId;
}
