// Stand-in for the KTPlay community SDK wrapper (KTPlayManager): the community is never available here, so the
// availability callback is told "false" at once and Show/LogOut do nothing.
using System;

public static class KTPlayManager
{
    public static void Show() { }

    public static void LogOut() { }

    public static void SetAvailabilityChangedDelegate(Action<bool> callback)
    {
        callback(false);
    }
}
