/*
 * Implements every hook as a no-op, so each request SelrifenSDK builds is dropped; the Instance
 * getter never creates this class.
 */
using UnityEngine;

namespace Selrifen.SelrifenSDK
{
    public class SelrifenSDKDefault : SelrifenSDK
    {
        protected override void CallFunc(RequestOptType funcType, params string[] args)
        {
        }

        protected override void CallLogMark(GameInfoCollect CollectType, string jsonParam)
        {
        }

        protected override void CallSetDatas(DataTypes funcType, string jsonParam)
        {
        }

        protected override void CallStatistics(StatisticsType statisticsType, params string[] args)
        {
        }
    }
}
