// Stand-in for UnityEngine.Application. Platform: WindowsEditor (isEditor, not mobile), which sends the code's start path to
// Application.streamingAssetsPath and skips the remote update download. Paths: persistentDataPath = $UNITY_PERSISTENT_DATA_PATH
// or ~/.selrifen; streamingAssetsPath = $UNITY_STREAMING_ASSETS_PATH or <repo>/001_Selrifen/Assets/StreamingAssets,
// <repo> being found by walking up from the program's folder, else from the current folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        internal static void Raise(string msg, string stack, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(msg, stack, type);
            logMessageReceived?.Invoke(msg, stack, type);
        }

        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static bool isEditor => true;
        public static bool isMobilePlatform => false;
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = 30;
        public static string version => "1.0.0";

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".selrifen");
                Directory.CreateDirectory(p);
                return p.Replace('\\', '/');
            }
        }
        public static string streamingAssetsPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH");
                return string.IsNullOrEmpty(p) ? dataPath + "/StreamingAssets" : p.Replace('\\', '/');
            }
        }
        public static string dataPath
        {
            get
            {
                foreach (var start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "001_Selrifen")))
                            return Path.Combine(d.FullName, "001_Selrifen", "Assets").Replace('\\', '/');
                return Path.Combine(AppContext.BaseDirectory, "Assets").Replace('\\', '/');
            }
        }

        public static void Quit() { Engine.IsQuitting = true; }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French,
        German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown, Hungarian = 18
    }
}
