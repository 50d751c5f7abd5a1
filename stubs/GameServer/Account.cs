// Stand-in for the game server: what the server keeps of one account, in memory (the project's beans hold the parts
// that go on the wire as they are).
using System;
using System.Collections.Generic;

namespace LocalServer
{
    public partial class Account
    {
        public string Login;
        public string Password;
        public string Name = "";
        public long PlayerId;
        public int Head = 1, Country, Level = 1, Exp;
        public int Gold = 1000, Diamond = 100, Dust = 500;
        public int Vitality, VitalityTime, BuyVitalityNum, Balloons, BalloonTime; // BalloonTime: when the next balloon comes
        public List<int> Rates = new List<int>();
        public Dictionary<int, HeadInfo> Heads = new Dictionary<int, HeadInfo>();
        public Dictionary<int, TaskInfo> Tasks = new Dictionary<int, TaskInfo>();
        public int DayLiveness, WeekLiveness;
        public HashSet<int> LivenessTaken = new HashSet<int>();
        public int SignTimes, SignRound = 1, SignDeal;
        public Dictionary<int, int> GiftDraws = new Dictionary<int, int>();
        public Dictionary<int, ResGoodsMessage> Shops = new Dictionary<int, ResGoodsMessage>();
        public Dictionary<int, int> Cards = new Dictionary<int, int>();
        public Dictionary<int, BattleInfo> Battles = new Dictionary<int, BattleInfo>();
        public long Score;
        public int MaxGrade, ScoreRewardTimes, WinStreak, YuleWinTimes, JinkuWin, JinkuFail;
        public List<long> Friends = new List<long>();
        public PlayerHonor Honor = new PlayerHonor();
        public Dictionary<string, int> Recharges = new Dictionary<string, int>();
        public HashSet<int> NoticesRead = new HashSet<int>();
        public DateTime Day = DateTime.Now.Date;
        public bool Dropped;
        public Session Session;
        public RalsaRa.LinkInClient GsLink;

        public ShowInfo Show()
        {
            return new ShowInfo() { Name = Name, Country = Country, Level = Level, Head = Head, DuanGrade = MaxGrade, Online = Session != null && !Session.Away ? 1 : 0 };
        }
    }
}
