/*
 * Runs the start-up update screen: it picks storage paths per platform, checks the network,
 * configures the update manager singleton with callbacks, and copies the packaged version XML to
 * the store directory before starting the update. Awake must run first, because it fills the paths
 * and the UI references that StartUpdate and the progress code read. Each frame, Update pumps the
 * manager and redraws progress. The manager then reports back through onFlowBeginCallback,
 * OnDownloadNotice, OnClientDownloadFinish and FinishCallback, which update the labels, ask the
 * player through message boxes, and either load the "Launch" scene or offer a retry.
 */
using DG.Tweening;
using Selrifen.Update;
using Selrifen.Update.Delegate;
using Selrifen.Update.Enum;
using Selrifen.Update.Flow;
using Selrifen.Update.Log;
using Selrifen.Update.Manager;
using Selrifen.Update.Platform;
using Selrifen.Update.Trans;
using System.Collections;
using System.IO;
using Selrifen.UpdateForm.Hardware;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Selrifen.UpdateForm.Form
{
    public class UIUpdateForm : MonoBehaviour
    {
        private Slider _Progress;
        private Text _AppVer;
        private Text _ResVer;
        private Text _ProgressMinToMaxLabel;
        private Text _StepLabel;
        private Text _PercentageLabel;

        /// <summary>
        /// Awake overwrites this value; Android is the result for any runtime platform the switch
        /// does not list.
        /// </summary>
        private PlatformType _pType = PlatformType.Windows;
        /// <summary>
        /// Directory that holds the downloaded or transferred resources. Awake sets it, and
        /// _localXmlAbsPath is built from it.
        /// </summary>
        private static string _storePath = string.Empty;

        private static string _localXmlAbsPath = string.Empty;
        private static string _localXmlRelativePath = "LocalVersion.xml";
        private static string _sceneConfigPath = "Assets/GameAssets/Resources/SceneConfig";
        private static string _specialFileConfig = "special.txt";

        /// <summary>
        /// Seconds counted since the last speed sample; UpdateUI sets it back to 0 each time it
        /// reaches 1.
        /// </summary>
        private float _perSecondTimer = 0;

        private int _speed = 0;
        /// <summary>
        /// The finishKb value at the last speed sample; 0 means no sample has been taken yet.
        /// </summary>
        private int _oldProgressValue = 0;

        /// <summary>
        /// Kept only so the static Close can hide the form; Awake sets it.
        /// </summary>
        private static UIUpdateForm Instance { get; set; }

        public static void Close()
        {
            if (Instance != null)
                Instance.gameObject.SetActive(false);
        }

        IEnumerator TransLocalversion(string storedPath, string inAppPath)
        {
            // A PlayerPrefs flag of 0 marks the first run, so any stale stored XML is deleted and
            // a fresh copy is taken from the app package.
            var isFirstInstance = PlayerPrefs.GetInt("isFirstInstance", 0);
            if (isFirstInstance == 0 && File.Exists(storedPath))
            {
                File.Delete(storedPath);
            }
            if (!File.Exists(storedPath))
            {
                UpdateLog.INFO_LOG("======= TransLocalversion 1");
                // Loading through WWW lets the packaged path be read as a URL rather than with
                // File APIs.
                WWW w = new WWW(inAppPath);
                yield return w;
                // If loading fails or returns no bytes, no file is written, but the flag is still
                // set and the update still starts below.
                if (w.error == null)
                {
                    UpdateLog.INFO_LOG("======= TransLocalversion 2");
                    if (w.bytes != null && w.bytes.Length > 0)
                    {
                        using (FileStream fs = File.Create(storedPath))
                        {
                            UpdateLog.INFO_LOG("======= TransLocalversion 3");
                            fs.Write(w.bytes, 0, w.bytes.Length);
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
                yield return null;
                w.Dispose();
                w = null;
                yield return null;
            }

            yield return null;
            PlayerPrefs.SetInt("isFirstInstance", 1);
            UpdateLog.INFO_LOG("======= TransLocalversion 4");
            // Runs only after the copy attempt, so the manager's flows see the stored XML if it
            // could be written.
            Singleton<UpdateManager>.Instance.StartUpdate();
        }
          
        // Use this for initialization
        void Awake()
        {
            Instance = this;
            _storePath = Application.persistentDataPath + "/StreamingAssets";
            _pType = PlatformType.Windows;

            // Editor targets read and write straight in streamingAssetsPath and switch resource
            // transfer into test mode; real devices use a writable copy under persistentDataPath.
            switch (Singleton<UpdateManager>.Instance.GetRuntimePlatform())
            {

                // 编辑器测试部分
                case MyRuntimePlatform.AndroidEditor:
                case MyRuntimePlatform.IOSEditor:
                case MyRuntimePlatform.StandaloneEditor:
                    _storePath = Application.streamingAssetsPath;
                    TransAndroidResource.ForTest = true;
                    break;

                // 真机
                case MyRuntimePlatform.Android:
                    _storePath = Application.persistentDataPath + "/StreamingAssets";
                    _pType = PlatformType.Android;
                    break;
                case MyRuntimePlatform.IOS:
                    _storePath = Application.persistentDataPath + "/StreamingAssets";
                    _pType = PlatformType.IOS;
                    break;
                case MyRuntimePlatform.Standalone:
                    _storePath = Application.streamingAssetsPath;
                    _pType = PlatformType.Windows;
                    break;
                default:
                    _pType = PlatformType.Android;
                    break;
            }

            // Built after the switch, since it depends on the chosen _storePath.
            _localXmlAbsPath = _storePath + "/" + _localXmlRelativePath;
            _Progress = transform.Find("Progress").GetComponent<Slider>();
            _AppVer = transform.Find("AppVer").GetComponent<Text>();
            _ResVer = transform.Find("ResVer").GetComponent<Text>();
            _ProgressMinToMaxLabel = transform.Find("Progress/ProgressMinToMaxLabel").GetComponent<Text>();
            _StepLabel = transform.Find("Progress/StepLabel").GetComponent<Text>();
            _PercentageLabel = transform.Find("Progress/PercentageLabel").GetComponent<Text>();


        }

        void Start()
        {
            CheckNetWork(()=> StartUpdate());
        }

        // Update is called once per frame
        void Update()
        {
            // The manager has no loop of its own here; its flows only advance while this form is
            // active and calls it each frame.
            Singleton<UpdateManager>.Instance.Update();
            // Runs after the manager step, so the bar shows this frame's download counters.
            UpdateUI(Time.deltaTime);
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                UIMsgBoxForm.Open("退出游戏？", "确定", "取消", () =>
                 {
                     Application.Quit();
                 }, null);
            }            
        }

        /// <summary>
        /// With no network it offers only quitting. On mobile data it asks first and runs callback
        /// only if the player continues. On any other reachable network it runs callback at once.
        /// </summary>
        void CheckNetWork(EventDelegate.Callback callback)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                {
                    UIMsgBoxForm.Open("当前不是WIFI网络，可能会产生流量，确定要继续吗？", "继续", "退出", callback, Application.Quit);
                }
                else
                {
                    callback();
                }
            }
            else
            {
                UIMsgBoxForm.Open("当前网络不可用，请检查网络", "退出", null, Application.Quit, null);
            }
        }
        public void StartUpdate()
        {

            DebugLog("StartUpdate++++");


            // Guard against a second run, for example when the network check callback fires again
            // while an update is already in progress.
            if (Singleton<UpdateManager>.Instance.Running())
            {
                return;
            }

            // The local XML path under the store directory is passed as the first argument to
            // Initialize and as the target of the copy in TransLocalversion.
            string remoteVersionPath = _localXmlAbsPath;
            string storeDir = _storePath;
            string imeiOrMacOrIdfa = HardwareManager.GetMacOrImeiOrIdfa();
            Debug.Log("imeiOrMacOrIdfa : " + imeiOrMacOrIdfa);
            string publicKey = "1";
            string inAppPath = PathUtil.GetStreamingAssetsPath();
            string inAppLocalXmlPath = PathUtil.GetLocalversionPathInApp();

            DebugLog(string.Format("localXmlPath={0} \ninAppLocalXmlPath={1} \nstoreDir={2}",
                remoteVersionPath,
                inAppLocalXmlPath,
                storeDir));

            // ---------------- 备份CDN ----------------
            string[] backupCDNs = null;

            // Half the core count, with a floor of 2, is passed to Initialize: 8 cores give 4, 3
            // cores give 1 and then 2, and an unknown count of 0 becomes 4 and then 2.
            int speedUpCount = SystemInfo.processorCount;
            if (speedUpCount <= 0)
            {
                speedUpCount = 4;
            }

            speedUpCount = speedUpCount / 2;
            if (speedUpCount <= 1)
            {
                speedUpCount = 2;
            }

            // ---------------- 更新管理 ----------------
            Singleton<UpdateManager>.Instance.Initialize(remoteVersionPath, inAppLocalXmlPath, inAppPath, storeDir, _pType == PlatformType.Android, speedUpCount, false);
            // All callbacks are registered before the coroutine below calls StartUpdate on the
            // manager, so no early flow event is lost.
            Singleton<UpdateManager>.Instance.RegisterLog(DebugLog, WarnLog, ErrorLog);
            Singleton<UpdateManager>.Instance.SetImeiOrMacOrIdfa(imeiOrMacOrIdfa);
            Singleton<UpdateManager>.Instance.SetBackupCdn(backupCDNs);
            Singleton<UpdateManager>.Instance.SetClientDownClientFunc(OnClientDownloadFinish, null);
            Singleton<UpdateManager>.Instance.SetDownloadNoticeFunc(OnDownloadNotice);
            Singleton<UpdateManager>.Instance.SetOnFlowBeginCallback(onFlowBeginCallback);
            Singleton<UpdateManager>.Instance.SetFinishCallback(FinishCallback);
            Singleton<UpdateManager>.Instance.SetSceneReferenceResConfigPath(_sceneConfigPath);
            Singleton<UpdateManager>.Instance.SetSpecialFileConfigPath(_specialFileConfig);

            StartCoroutine(TransLocalversion(remoteVersionPath, inAppLocalXmlPath));
        }
        public void UpdateUI(float delta)
        {
            // Once a full second has built up, the timer resets to 0, which tells refreshProgress
            // to take a new speed sample this frame.
            _perSecondTimer += delta;
            if (_perSecondTimer >= 1)
            {
                _perSecondTimer = 0;
            }

            if (Singleton<UpdateManager>.Instance.Running())
            {
                refreshProgress();
            }
        }

        void EnterGame()
        {
            // Sets the preload total to 0 right before the "Launch" scene replaces this screen.
            Singleton<UpdateManager>.Instance.SetPreloadTotal(0);
            SceneManager.LoadScene("Launch");
        }

        void onFlowBeginCallback(object obj)
        {
            refreshProgress();
            string appVer = string.Empty;
            string resVer = string.Empty;
            // Version texts are filled in before the null-flow check, so they show even when no
            // flow is current.
            Singleton<UpdateManager>.Instance.GetVersionInfo(out appVer, out resVer);
            _AppVer.text = appVer;
            _ResVer.text = resVer;


            if (Singleton<UpdateManager>.Instance.CurrentFlow == null)
            {
                return;
            }

            string flowLabel = string.Empty;
            FlowEnum flow = Singleton<UpdateManager>.Instance.GetCurFlowType();
            Debug.LogWarning("Cur flow : " + flow);
            // Flows not listed here fall back to a generic loading label. The client-download and
            // repair flows add the remote app or resource version to their label.
            switch (flow)
            {
                case FlowEnum.Flow1TransResource:
                    flowLabel = "转移资源（不消耗流量）";
                    break;

                case FlowEnum.Flow2LocalXml:
                case FlowEnum.Flow3RemoteXml:
                    flowLabel = "资源初始化";
                    break;
                case FlowEnum.Flow4DownloadClient:

                    string appVersion = Singleton<UpdateManager>.Instance.GetRemoteAppVersion();
                    flowLabel = "更新客户端版本(AppVer:" + appVersion + ")";
                    break;
                case FlowEnum.Flow8CheckResource:
                    flowLabel = "资源检查";
                    break;
                case FlowEnum.Flow9RepairResource:

                    string resVersion = Singleton<UpdateManager>.Instance.GetRemoteResVersion();
                    flowLabel = "资源更新(ResVer:" + resVersion + ")";
                    break;
                default:
                    flowLabel = "资源加载中";
                    break;
            }
            setFlowLabel(flowLabel);
        }

        void FinishCallback(bool result, int ret)
        {
            string msg = "整个更新流程结束  result=" + result + " ret = " + ret;
            DebugLog(msg);
            UpdateLog.INFO_LOG(msg);
            refreshProgress();

            if (result)
            {
                // The attempt number is recorded before the counter goes back to 1, so the next
                // full run counts from the start.
                string time = string.Format("第{0}次", Singleton<UpdateManager>.Instance.RetryCount);
                Singleton<UpdateManager>.Instance.RetryCount = 1;
                Selrifen.SelrifenSDK.SelrifenSDK.Instance.LogMark(GameInfoCollect.UpdateSucces, time);
                // A result code of 3 counts as success but leaves the player on this screen
                // without loading the game.
                if (ret == 3)
                {
                    return;

                }

                setFlowLabel("开始资源预加载...");
                setProgress(0, 0);
                EnterGame();
            }
            else
            {
                string time = string.Format("第{0}次 错误码:{1}", Singleton<UpdateManager>.Instance.RetryCount, ret .ToString());
                // Each failure raises the retry count that the next log entry will report.
                Singleton<UpdateManager>.Instance.RetryCount = Singleton<UpdateManager>.Instance.RetryCount + 1;
                Selrifen.SelrifenSDK.SelrifenSDK.Instance.LogMark(GameInfoCollect.UpdateFail, time);
                msg = string.Format("资源初始化失败({0})", CodeDefine.GetErrorMsg(ret));
                // A lost connection replaces the error-code message, since the code alone would
                // not point to the cause.
                if(Application.internetReachability == NetworkReachability.NotReachable)
                {
                    msg = "网络已断开，请检查网络后重试!";
                }
                UIMsgBoxForm.Open(msg, "重试", "退出游戏",
                    () => {
                        // A retry checks the network again before Restart, so a player still on
                        // mobile data is asked again.
                        CheckNetWork(() => { Singleton<UpdateManager>.Instance.Restart(); });
                    },
                   () => { Application.Quit(); });
            }
        }

        void OnClientDownloadFinish(bool success)
        {
            // The success flag is ignored; the player is always sent to the client URL the manager
            // provides.
            UIMsgBoxForm.Open("请前往下载最新版本", "前往", string.Empty, () => Application.OpenURL(Singleton<UpdateManager>.Instance.GetClientUrl()), null);
        }

        void OnDownloadNotice(int size)
        {
            // size is divided by 1024 twice for the MB figure: 5242880 shows as "5.0".
            string msg = string.Format("检测到有{0:F1}MB游戏资源需要更新!", size / 1024f / 1024f);
            UIMsgBoxForm.Open(msg, "确定", "退出",
                () => { Singleton<UpdateManager>.Instance.CurrentFlow.Resume(true); },
                () =>
                {
                    Debug.LogError("退出游戏");
                    Application.Quit();
                });
        }

        void DebugLog(string log)
        {
            Debug.Log(log);
        }

        void WarnLog(string log)
        {
            Debug.LogWarning(log);
        }
        void ErrorLog(string log)
        {
            Debug.LogError(log);
        }


        void refreshProgress()
        {
            string downloadedSizeFormat = string.Empty;
            int totalKb = 0;
            int finishKb = 0;
            bool useDownload = false;

            // Without a current flow there are no counters to read, so the bar is left as it is.
            BaseFlow curflow = Singleton<UpdateManager>.Instance.CurrentFlow;
            if (curflow == null)
            {
                return;
            }

            Singleton<UpdateManager>.Instance.GetDownloadInfo(out downloadedSizeFormat, out totalKb, out finishKb, out useDownload);

            //perSecondTimer内下载的首包
            if (_oldProgressValue == 0)
            {
                _oldProgressValue = finishKb;
            }

            if (_perSecondTimer == 0)
            {
                // Speed is the growth since the last sample divided by 1024: from 1048576 to
                // 3145728 gives 2048. A drop, such as counters starting again for a new flow, is
                // clamped to 0.
                _speed = _perSecondTimer == 0 ? (finishKb - _oldProgressValue) / 1024 : 0;
                _oldProgressValue = finishKb;

                if (_speed < 0)
                {
                    _speed = 0;
                }
            }

            // A total of 0 or less shows a full bar: finish 512 of 2048 gives 0.25, and a total of
            // 0 gives 1.0.
            float progress = totalKb <= 0 ? 1.0f : (float)finishKb / (float)totalKb;

            setProgress(progress, _speed, useDownload);
            setProgressMinToMax(finishKb, totalKb, useDownload);

        }

        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="useDownload">是否是下载进度</param>
        void setProgress(float percatage, int speed, bool useDownload = false)
        {
            // Only the slider is null-checked; the percentage label is assumed to exist once the
            // slider does.
            if (_Progress == null)
                return;

            // Clamped to [0,1] before the slider gets it; the label shows the same value times 100
            // with one decimal, for example 0.25 becomes "25.0%".
            if (percatage > 1.0f)
            {
                percatage = 1.0f;
            }

            if (percatage < 0.0f)
            {
                percatage = 0.0f;
            }
            _Progress.value = percatage;
            percatage *= 100.0f;
            //用下载文件大小计算下载进度
            if (useDownload)
            {
                _PercentageLabel.text = string.Format("{0:F1}% ({1} kb/s)", percatage, speed);
            }
            else
            {
                _PercentageLabel.text = string.Format("{0:F1}%", percatage);
            }
        }

        void setProgressMinToMax(int min, int max, bool useDownload = false)
        {
            // A total of 0 clears the label instead of showing "0/0".
            if (max == 0)
            {
                _ProgressMinToMaxLabel.text = string.Empty;
                return;
            }

            if (useDownload)
            {
                // In download mode both counters are divided by 1024 with integer division:
                // 3145728 shows as 3072.
                _ProgressMinToMaxLabel.text = string.Format("{0}kb/{1}kb", min / 1024, max / 1024);
            }
            else
            {
                _ProgressMinToMaxLabel.text = string.Format("{0}/{1}", min, max);
            }
        }

        void setFlowLabel(string str)
        {
            _StepLabel.text = str;
        }
    }
}
