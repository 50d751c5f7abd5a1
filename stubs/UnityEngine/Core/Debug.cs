// Stand-in for UnityEngine.Debug: one line per message on standard output ("[Log] ", "[Warning] ", "[Error] ", "[Exception] "),
// and Application.logMessageReceived(Threaded) is raised.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();
        internal static void Write(LogType type, string msg, string stack = "")
        {
            string prefix = type == LogType.Log ? "[Log] " : type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : type == LogType.Assert ? "[Assert] " : "[Error] ";
            lock (s_Lock) Console.Out.WriteLine(prefix + msg?.Replace("\r", "").Replace("\n", "\\n"));
            Application.Raise(msg, stack, type);
        }
        public static void Log(object message) => Write(LogType.Log, Str(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception)
        {
            var st = exception.StackTrace ?? "";
            int nl = st.IndexOf('\n');
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message + (st.Length > 0 ? " | " + (nl < 0 ? st : st.Substring(0, nl)).Trim() : ""), st);
        }
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message)); }
        static string Str(object o) => o == null ? "Null" : o.ToString();
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
}
