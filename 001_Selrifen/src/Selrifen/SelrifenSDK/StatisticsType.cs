namespace Selrifen.SelrifenSDK
{
    /// <summary>
    /// StatisticEvent types; no event is reported yet.
    /// </summary>
    public enum StatisticsType
    {
    }
}
