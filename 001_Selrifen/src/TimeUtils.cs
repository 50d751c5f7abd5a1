using System;

/// <summary>
/// Unix-time helpers (seconds) and countdown texts measured against the server clock.
/// </summary>
public static class TimeUtils
{
    static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long GetNow()
    {
        return (long)(DateTime.UtcNow - Epoch).TotalSeconds;
    }

    /// <summary>
    /// Unix seconds given as text to a UTC DateTime.
    /// </summary>
    public static DateTime GetTime(string unixSeconds)
    {
        return Epoch.AddSeconds(long.Parse(unixSeconds));
    }

    public static int ConvertDateTimeInt(DateTime time)
    {
        return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    /// <summary>
    /// Time left until endTime (Unix seconds) as hours:minutes:seconds.
    /// </summary>
    public static string SplitTimeHour(long endTime)
    {
        long left = Math.Max(0, endTime - GameCenter.heartSystem.ServerTime);
        return string.Format("{0:00}:{1:00}:{2:00}", left / 3600, left / 60 % 60, left % 60);
    }

    /// <summary>
    /// Time left until endTime as days and hours:minutes.
    /// </summary>
    public static string SplitTimeMinutes(DateTime endTime)
    {
        long left = Math.Max(0, ConvertDateTimeInt(endTime) - GameCenter.heartSystem.ServerTime);
        string hm = string.Format("{0:00}:{1:00}", left / 3600 % 24, left / 60 % 60);
        return left >= 86400 ? left / 86400 + LanguageTool.GetTextByKey("天") + hm : hm;
    }
}
