/*
 * Puts the update manager singleton behind UpdateSystem, a lazily created object whose methods
 * mostly forward to Singleton<UpdateManager>, and UpdateInfo, the message and button actions
 * handed to the download form. InitialBackDownload starts background base-resource downloads once:
 * at once when the connection is up, not on carrier data and not paused, and otherwise only after
 * the player confirms a size prompt. CheckSceneResExist gates scene loading. It starts a
 * current-scene download for missing data, reports the remaining size, and runs the caller's
 * continuation either at once or through the form's confirm action. Sizes are shown in MB after
 * dividing by 1024 twice.
 */
#region

using System;
using Selrifen.Update.Delegate;
using Selrifen.Update.Enum;
using Selrifen.Update.Log;
using Selrifen.Update.Manager;
using Selrifen.UpdateForm.Form;
using UnityEngine;
using RuntimePlatform = Selrifen.Update.Platform.MyRuntimePlatform;

#endregion

namespace Selrifen.Code.Logic
{
    /// <summary>
    /// Data for one prompt; OkAction and NoAction back the form's confirm and cancel buttons, which
    /// skip an action that is null.
    /// </summary>
    public class UpdateInfo
    {
        public UpdateInfo()
        {
        }

        public Action OkAction { get; set; }

        public Action NoAction { get; set; }

        public string Message { get; set; }

        public long TotalSize { get; set; }

        public bool ReturnToLogin { get; set; }

        /// <summary>
        /// Reads live figures from UpdateSystem on every call instead of storing them, so the
        /// form's once-a-second poll sees progress.
        /// </summary>
        public void GetCurSceneProgress(out long total, out long downloaded)
        {
            UpdateSystem.Instance.GetCurSceneTotalResSize(out total, out downloaded);
        }
    }

    public class UpdateSystem
    {
        private static UpdateSystem _instance;

        /// <summary>
        /// Hooks this class's three log methods into the manager, so creating the instance through
        /// Instance routes update logs to Unity's console.
        /// </summary>
        public UpdateSystem()
        {
            Singleton<UpdateManager>.Instance.RegisterLog(DebugUpdateLog, WarnUpdateLog, ErrorUpdateLog);
        }

        public static UpdateSystem Instance
        {
            // Created on first access and reused afterwards.
            get { return _instance ?? (_instance = new UpdateSystem()); }
        }

        public bool IsResValid(string absPath)
        {
            return Singleton<UpdateManager>.Instance.IsValid(absPath);
        }

        /// <summary>
        /// Static, so once set it stays set for the life of the process.
        /// </summary>
        private static bool _initialize = false;

        /// <summary>
        /// The first call starts background downloads. Later calls only reopen the form, and only
        /// while the base total is above zero and not yet reached, for example 40 MB of 100 MB.
        /// </summary>
        public void InitialBackDownload()
        {
            if (_initialize)
            {
                int baseTotalSize = GetBaseResTotalSize();
                int totalDownload = GetTotalDownloadedSize();
                if (baseTotalSize > 0 && totalDownload < baseTotalSize)
                {
                    OpenUI(null);
                }
                return;
            }
            // Only a connected, non-carrier, unpaused state starts at once; no network, carrier
            // data or a paused manager all go through the prompt below.
            if (IsNetworkEnable() && !Is4G() && !IsPaused())
            {
                Singleton<UpdateManager>.Instance.BackDownloadSceneData(1112, false, false);
                Singleton<UpdateManager>.Instance.BackDownloadSceneData(1, false, false);
                Singleton<UpdateManager>.Instance.BackDownloadTotalData();
                Instance.OpenUI(null);
                _initialize = true;
            }
            else
            {
                Debug.Log("当前安卓非wifi或者暂停中");
                // Pauses everything before queuing the base download, so nothing transfers until
                // the player confirms.
                bool wasPaused = IsPaused();
                PauseAll();
                Singleton<UpdateManager>.Instance.BackDownloadTotalData();
                //提示玩家开始静默更新
                int total = GetBaseResTotalSize();
                // With nothing to fetch no prompt is shown; only a pause made here is undone, and
                // a later call tries again.
                if (total > 0)
                {
                    string tip = string.Format("游戏过程中需要下载{0:F1}MB资源", (total/1024f/1024f));
                    if (Is4G())
                    {
                        tip += "([ff0000]当前不是WIFI网络，请注意流量[-])";
                    }
                    // The first callback queues the two scene downloads, resumes and shows the
                    // form; the second quits the application.
                    UIMsgBoxForm.Open(tip, "确定", null,
                        () =>
                        {
                            Singleton<UpdateManager>.Instance.BackDownloadSceneData(1112, false, false);
                            Singleton<UpdateManager>.Instance.BackDownloadSceneData(1, false, false);
                            ResumeAll();
                            Instance.OpenUI(null);
                        }, () =>
                        {
                            Application.Quit();
                        });
                    _initialize = true;
                }
                else if (!wasPaused)
                {
                    ResumeAll();
                }
            }
        }

        /// <summary>
        /// Returns whether the manager judged the path valid and invokes callback when the scene
        /// can load now. In the editor and on standalone builds the check is skipped,
        /// isValidPath stays true and callback runs immediately.
        /// </summary>
        public bool CheckSceneResExist(int mapID, string sceneAbsPath, Action callback = null,
                                       Action returnToLogin = null)
        {
            bool existed = false;
            bool isValidPath = true;
            RuntimePlatform rtp = Singleton<UpdateManager>.Instance.GetRuntimePlatform();
            if (rtp > RuntimePlatform.Standalone)
            {
                string path = sceneAbsPath;
                Debug.LogError("CheckSceneResExist: " + path);
                isValidPath = Singleton<UpdateManager>.Instance.IsExist(path, out existed);
                // For missing scene data, starts its download with the second flag set, unlike the
                // background scene downloads, then measures what remains; a 30 MB total with 10 MB
                // done gives "20.00MB".
                if (!isValidPath && !existed)
                {
                    DownloadCurSceneRes(mapID);
                    long total;
                    long downloaded;
                    GetCurSceneTotalResSize(out total, out downloaded);
                    long needSize = total - downloaded;
                    string msg = string.Format("下一场景资源有{0:F2}MB需要下载，是否继续!", needSize/1024f/1024f);
                    if (IsPaused())
                    {
                        msg += "([FFFF00]将取消暂停下载状态[-])";
                    }
                    if (needSize > 0)
                    {
                        var info = new UpdateInfo();
                        info.TotalSize = total;
                        info.Message = msg;
                        info.OkAction = () =>
                        {
                            ResumeAll();
                            if (callback != null)
                            {
                                callback();
                            }
                        };
                        info.NoAction = returnToLogin;
                        // When downloads are not paused the prompt only informs: both actions are
                        // cleared and the continuation runs now. When paused, confirming resumes
                        // all downloads before continuing, and cancel runs returnToLogin.
                        if (!IsPaused())
                        {
                            info.OkAction = null;
                            info.NoAction = null;
                            if (callback != null)
                            {
                                callback();
                            }
                        }
                        OpenUI(info);
                        Debug.LogWarning("Scene res is not exist, wait for download: " + sceneAbsPath);
                    }
                    else
                    {
                        // A zero remaining size still lets the caller continue.
                        if (callback != null)
                        {
                            callback();
                        }
                        Debug.LogWarning("Need download scene res is zero , please check SceneConfig file!!!");
                    }
                }
            }
            // Either flag being set means the resource can be used now; the missing-data path
            // above has already dealt with the continuation.
            if (isValidPath || existed)
            {
                if (callback != null)
                {
                    callback();
                }
            }
            return isValidPath;
        }

        public bool DownloadRes(string path, UpdateAction<string, bool, object> callback, object obj)
        {
            return Singleton<UpdateManager>.Instance.DownloadResource(path, callback, obj);
        }

        public void DownloadNextSceneRes(int mapID)
        {
            Singleton<UpdateManager>.Instance.BackDownloadSceneData(mapID, false, false);
        }

        private void OnDownloadCallback(string path, bool result, object obj)
        {
        }

        private void DebugUpdateLog(string msg)
        {
            Debug.Log(msg);
        }

        private void WarnUpdateLog(string msg)
        {
            Debug.LogWarning(msg);
        }

        private void ErrorUpdateLog(string msg)
        {
            Debug.LogError(msg);
        }

        public void DownloadCurSceneRes(int mapID)
        {
            Singleton<UpdateManager>.Instance.BackDownloadSceneData(mapID, true, false);
        }

        public void PauseBaseResDownload()
        {
            Singleton<UpdateManager>.Instance.PauseBaseDownload();
        }

        public void PauseAll()
        {
            Singleton<UpdateManager>.Instance.PauseAll();
        }

        public void ResumeAll()
        {
            Singleton<UpdateManager>.Instance.ResumeAll();
        }

        public void ResumeBaseResDownload()
        {
            Singleton<UpdateManager>.Instance.ResumeBaseDownload();
        }

        public void PauseCurSceneDownload()
        {
            Singleton<UpdateManager>.Instance.PauseCurSceneDownload();
        }

        public void ResumeCurSceneDownload()
        {
            Singleton<UpdateManager>.Instance.ResumeCurSceneDownload();
        }

        public bool IsPaused()
        {
            return Singleton<UpdateManager>.Instance.IsPaused();
        }

        public bool IsBaseResPaused()
        {
            return Singleton<UpdateManager>.Instance.IsBaseResPaused();
        }

        public bool IsCurSceneDownloadFinish()
        {
            return Singleton<UpdateManager>.Instance.IsCurSceneDownloadFinish();
        }

        public bool IsBaseResDownloadFinish()
        {
            return Singleton<UpdateManager>.Instance.IsBaseResDownloadFinish();
        }

        public bool IsCurScenePaused()
        {
            return Singleton<UpdateManager>.Instance.IsCurScenePaused();
        }

        public void GetCurSceneTotalResSize(out long total, out long downloaded)
        {
            Singleton<UpdateManager>.Instance.GetCurSceneTotalResSize(out total, out downloaded);
        }

        /// <summary>
        /// Int counts, so totals are bounded by int.MaxValue.
        /// </summary>
        public int GetBaseResTotalSize()
        {
            int totalBaseRes = Singleton<UpdateManager>.Instance.GetTotalBaseResSize();
            return totalBaseRes;
        }

        public int GetTotalDownloadedSize()
        {
            return Singleton<UpdateManager>.Instance.GetTotalDownloadedSize();
        }

        public int GetDownloadSpeed()
        {
            return Singleton<UpdateManager>.Instance.GetDownloadSpeed();
        }

        public void SetPreloadTotal(int total)
        {
            Singleton<UpdateManager>.Instance.SetPreloadTotal(total);
        }

        public void SetPreloadedCount(int count)
        {
            Singleton<UpdateManager>.Instance.SetPreloadedCount(count);
        }

        /// <summary>
        /// UpdateSystem is not a MonoBehaviour, so Unity never calls this on its own; the manager
        /// gets this tick only when some caller invokes it.
        /// </summary>
        public void Update()
        {
            Singleton<UpdateManager>.Instance.Update();
        }

        public void AbortUpdate()
        {
            Singleton<UpdateManager>.Instance.AbortFlows();
        }

        /// <summary>
        /// Any reachability other than none counts, carrier data included.
        /// </summary>
        public bool IsNetworkEnable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>
        /// True for any mobile carrier connection, whatever its generation, going by Unity's
        /// reachability value.
        /// </summary>
        public bool Is4G()
        {
            return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
        }

        public bool IsSDKLogin()
        {
            return true;
        }

        public void OpenUI(object obj)
        {
        }

        public void CloseUI(object obj)
        {
        }
    }
}
