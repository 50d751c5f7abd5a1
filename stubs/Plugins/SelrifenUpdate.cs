// Stand-in for the resource-updater library (Selrifen.Update.*): no update server exists, so the update
// reports the local version as current, downloads nothing and finishes with success on the next tick.
using System;
using UnityEngine;
using Selrifen.Update.Delegate;
using Selrifen.Update.Enum;
using Selrifen.Update.Flow;
using Selrifen.Update.Platform;

namespace Selrifen.Update
{
    public static class PathUtil
    {
        public static string GetStreamingAssetsPath()
        {
            return Application.streamingAssetsPath;
        }

        public static string GetLocalversionPathInApp()
        {
            return Application.streamingAssetsPath + "/LocalVersion.xml";
        }
    }
}

namespace Selrifen.Update.Delegate
{
    public delegate void UpdateAction<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
}

namespace Selrifen.Update.Enum
{
    public enum FlowEnum
    {
        Flow1TransResource = 1,
        Flow2LocalXml = 2,
        Flow3RemoteXml = 3,
        Flow4DownloadClient = 4,
        Flow8CheckResource = 8,
        Flow9RepairResource = 9,
    }

    public static class CodeDefine
    {
        public static string GetErrorMsg(int code)
        {
            return "code " + code;
        }
    }
}

namespace Selrifen.Update.Flow
{
    public abstract class BaseFlow
    {
        public abstract void Resume(bool goOn);
    }
}

namespace Selrifen.Update.Log
{
    public static class UpdateLog
    {
        public static void INFO_LOG(string msg)
        {
            Debug.Log(msg);
        }
    }
}

namespace Selrifen.Update.Platform
{
    public enum PlatformType
    {
        Windows,
        Android,
        IOS,
    }

    public enum MyRuntimePlatform
    {
        AndroidEditor,
        IOSEditor,
        StandaloneEditor,
        Standalone,
        Android,
        IOS,
    }
}

namespace Selrifen.Update.Trans
{
    public static class TransAndroidResource
    {
        public static bool ForTest;
    }
}

namespace Selrifen.Update.Manager
{
    public class UpdateManager : Singleton<UpdateManager>
    {
        private Action<string> _log = Debug.Log;
        private Action<bool, int> _finish;
        private Action<object> _flowBegin;
        private bool _running;

        public int RetryCount { get; set; } = 1;

        // No flow ever runs: there is nothing to transfer, fetch or repair.
        public BaseFlow CurrentFlow { get { return null; } }

        public MyRuntimePlatform GetRuntimePlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return MyRuntimePlatform.Android;
                case RuntimePlatform.IPhonePlayer: return MyRuntimePlatform.IOS;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.LinuxEditor: return MyRuntimePlatform.StandaloneEditor;
                default: return MyRuntimePlatform.Standalone;
            }
        }

        public void Initialize(string remoteVersionPath, string inAppLocalXmlPath, string inAppPath, string storeDir, bool isAndroid, int threadCount, bool useBackupCdn)
        {
        }

        public void RegisterLog(Action<string> log, Action<string> warn, Action<string> error)
        {
            _log = log;
        }

        public void SetImeiOrMacOrIdfa(string id) { }
        public void SetBackupCdn(string[] cdns) { }
        public void SetClientDownClientFunc(Action<bool> onClientDownload, Action onCancel) { }
        public void SetDownloadNoticeFunc(Action<int> onNotice) { }
        public void SetSceneReferenceResConfigPath(string path) { }
        public void SetSpecialFileConfigPath(string path) { }
        public void SetPreloadTotal(int total) { }
        public void SetPreloadedCount(int count) { }

        public void SetOnFlowBeginCallback(Action<object> callback)
        {
            _flowBegin = callback;
        }

        public void SetFinishCallback(Action<bool, int> callback)
        {
            _finish = callback;
        }

        public bool Running()
        {
            return _running;
        }

        public void StartUpdate()
        {
            _log("UpdateManager: no update server, local version " + Application.version + " is current");
            _running = true;
        }

        public void Restart()
        {
            StartUpdate();
        }

        public void AbortFlows()
        {
            _running = false;
        }

        public void Update()
        {
            if (!_running)
            {
                return;
            }
            _running = false;
            if (_flowBegin != null)
            {
                _flowBegin(CurrentFlow);
            }
            if (_finish != null)
            {
                _finish(true, 0);
            }
        }

        public void GetVersionInfo(out string appVersion, out string resVersion)
        {
            appVersion = Application.version;
            resVersion = Application.version;
        }

        public string GetRemoteAppVersion() { return Application.version; }
        public string GetRemoteResVersion() { return Application.version; }
        public string GetClientUrl() { return string.Empty; }
        public string GetLanguage() { return Application.systemLanguage.ToString(); }
        public FlowEnum GetCurFlowType() { return FlowEnum.Flow2LocalXml; }

        public void GetDownloadInfo(out string downloadedSizeFormat, out int totalKb, out int finishKb, out bool useDownload)
        {
            downloadedSizeFormat = string.Empty;
            totalKb = 0;
            finishKb = 0;
            useDownload = false;
        }

        public bool IsValid(string absPath) { return true; }

        public bool IsExist(string path, out bool existed)
        {
            existed = true;
            return true;
        }

        public bool DownloadResource(string path, UpdateAction<string, bool, object> callback, object obj)
        {
            return false;
        }

        public void BackDownloadSceneData(int mapId, bool isCurScene, bool force) { }
        public void BackDownloadTotalData() { }
        public void PauseAll() { }
        public void ResumeAll() { }
        public void PauseBaseDownload() { }
        public void ResumeBaseDownload() { }
        public void PauseCurSceneDownload() { }
        public void ResumeCurSceneDownload() { }
        public bool IsPaused() { return false; }
        public bool IsBaseResPaused() { return false; }
        public bool IsCurScenePaused() { return false; }
        public bool IsCurSceneDownloadFinish() { return true; }
        public bool IsBaseResDownloadFinish() { return true; }
        public int GetTotalBaseResSize() { return 0; }
        public int GetTotalDownloadedSize() { return 0; }
        public int GetDownloadSpeed() { return 0; }

        public void GetCurSceneTotalResSize(out long total, out long downloaded)
        {
            total = 0;
            downloaded = 0;
        }
    }
}
