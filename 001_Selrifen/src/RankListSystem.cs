/*
 * Caches the latest ranking list for each rank type from server messages and tells the UI to
 * refresh. Readers get the cached lists through MapRankInfo, and UnInitialization empties the
 * cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankListSystem
{
    public int MyIndex = 0;
    private Map<int, List<RankInfo>> mapRankInfo = new Map<int, List<RankInfo>>();

    public Map<int, List<RankInfo>> MapRankInfo
    {
        get
        {
            return mapRankInfo;
        }
    }

    public void Initialization()
    {
    }

    public void RefreshRank(ResRanksMessage msg)
    {
        // A new message replaces the whole list stored for its type.
        if (mapRankInfo.ContainsKey(msg.RankType))
        {
            mapRankInfo[msg.RankType] = msg.Ranks;
        }
        else
        {
            mapRankInfo.Add(msg.RankType, msg.Ranks);
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIRankListRefresh, msg);

    }

    public void UnInitialization()
    {
        MapRankInfo.Clear();
    }

    public void Update(float delta)
    {
    }
}
