/*
 * Routes the four SDK hooks to the current Unity Android activity. The constructor reads
 * UnityPlayer.currentActivity once and keeps it. Each hook then calls a Java method on that
 * activity, named ClientToSDK, SetDatas, LogMark or StatisticEvent, with the enum member's name as
 * the first argument, so the Java side matches operations by name.
 */
using UnityEngine;

namespace Selrifen.SelrifenSDK
{
    public class SelrifenSDKAndroid : SelrifenSDK
    {
        private const string JAVA_CLASS = "com.unity3d.player.UnityPlayer";
        private AndroidJavaClass _javaClass;
        private AndroidJavaObject _context;

        public SelrifenSDKAndroid()
        {
            _javaClass = new AndroidJavaClass(JAVA_CLASS);
            // Fetched once; every later call reuses this activity reference.
            _context = _javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }

        protected override void CallFunc(RequestOptType funcType, params string[] args)
        {
            if (_javaClass == null)
            {
                return;
            }

            // args travels as a single string-array argument after the operation name.
            _context.Call("ClientToSDK",  funcType.ToString(), args);
        }


        protected override void CallSetDatas(DataTypes funcType, string jsonParam)
        {
            if (_javaClass == null)
            {
                return;
            }

            _context.Call("SetDatas",  funcType.ToString(), jsonParam);
        }
        protected override void CallLogMark(GameInfoCollect CollectType, string jsonParam)
        {
            if (_javaClass == null)
            {
                return;
            }

            _context.Call("LogMark",  CollectType.ToString(), jsonParam);
        }

        protected override void CallStatistics(StatisticsType funcType, params string[] args)
        {
            if (_javaClass == null)
            {
                return;
            }

            _context.Call("StatisticEvent",  funcType.ToString(), args);
        }
    }
}
