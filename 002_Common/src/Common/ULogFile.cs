using System;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Log sink of the common library; writes through UnityEngine.Debug.
    /// </summary>
    public class ULogFile : DORDAVIO.Singleton<ULogFile>
    {
        public void Log(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }

        public void LogError(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
