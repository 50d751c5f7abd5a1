namespace RalsaRa
{
    /// <summary>
    /// 1-5 与 PlayerPrefs "systemLanguage" 及 LanguageTool.LanguageName 的下标一致
    /// </summary>
    public enum LanguageEnum
    {
        Language_CN = 1,
        Language_EN = 2,
        Language_FR = 3,
        Language_DE = 4,
        Language_RU = 5,
        Language_JP = 6,
    }
}
