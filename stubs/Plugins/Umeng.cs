// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): nothing is reported, every call is a no-op.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static void SetLogEnabled(bool value) { }
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { }
        public static void Event(string eventId) { }
        public static void Event(string eventId, string label) { }
        public static void Event(string eventId, Dictionary<string, string> attributes) { }
        public static void PageBegin(string pageName) { }
        public static void PageEnd(string pageName) { }
        public static void onPause() { }
        public static void onResume() { }
        public static void onKillProcess() { }
    }

    public class GA : Analytics
    {
        public enum BonusSource { }

        public enum PaySource { }

        public static void ProfileSignIn(string userId) { }
        public static void ProfileSignOff() { }
        public static void Bonus(string item, int amount, double price, BonusSource source) { }
        public static void Buy(string item, int amount, double price) { }
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { }
        public static void StartLevel(string level) { }
        public static void FinishLevel(string level) { }
        public static void FailLevel(string level) { }
    }
}
