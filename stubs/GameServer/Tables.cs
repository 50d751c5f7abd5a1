// Stand-in for the game server: the shipped data tables, read through the project's own SrcFactory / DataFileLoader,
// and the reward lists they hold ("[[type,number],[type,number,id],...]").
using System.Collections.Generic;
using System.Text.Json;

namespace LocalServer
{
    public static class Tables
    {
        static readonly object loadLock = new object();

        public static void Load()
        {
            lock (loadLock)
            {
                if (SrcFactory.t_headContainer.GetList.Count == 0)
                {
                    Singleton<SrcFactory>.Instance.Load("/StreamingAssets/Datas/", ".bytes");
                }
                // the rules engine's card, buff and event data (.pb), as the client's Launcher loads them
                if (GameDatas.Cards_Dic.Count == 0)
                {
                    GameDatas.初始化();
                    GameDatas.读取配置();
                }
                WordFilter.BuildTreeOfBlockInGame();
            }
        }

        public static List<Reward> Rewards(string json)
        {
            List<Reward> list = new List<Reward>();
            if (string.IsNullOrEmpty(json))
            {
                return list;
            }
            foreach (JsonElement e in JsonDocument.Parse(json).RootElement.EnumerateArray())
            {
                if (e.ValueKind != JsonValueKind.Array || e.GetArrayLength() < 2)
                {
                    continue;
                }
                list.Add(new Reward()
                {
                    RewardType = e[0].GetInt32(),
                    RewardNumber = e[1].GetInt32(),
                    RewardId = e.GetArrayLength() > 2 ? e[2].GetInt32() : 0
                });
            }
            return list;
        }

        public static List<int> Ints(string json)
        {
            List<int> list = new List<int>();
            if (!string.IsNullOrEmpty(json))
            {
                foreach (JsonElement e in JsonDocument.Parse(json).RootElement.EnumerateArray())
                {
                    list.Add(e.GetInt32());
                }
            }
            return list;
        }
    }
}
