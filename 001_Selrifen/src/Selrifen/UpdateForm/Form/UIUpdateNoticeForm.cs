/*
 * Drives a download-status panel with two stacked progress bars that slide in and out from above,
 * and a centered confirm box. Open picks a mode from its argument: an UpdateInfo shows the confirm
 * box for a scene download, while null shows only the background base-resource bar, unless that
 * download is already complete. OnFirstShow must bind the child widgets before Open is used.
 * Update polls UpdateSystem once a second for speed and sizes. It swaps from the scene bar to the
 * base bar when the scene download finishes, and it slides the base bar away when that download
 * finishes too. The _showCurSceneProgress and _showBaseResProgress flags decide which bar the poll
 * refreshes, and animation callbacks flip them as slides begin.
 */
#region

using Selrifen.Code.Logic;
using Selrifen.Update.Common;
using Selrifen.UpdateForm.Center;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Selrifen.UpdateForm.Form
{
    public class UIUpdateNoticeForm : MonoBehaviour
    {
        // ReSharper disable once InconsistentNaming
        public const string MyUpdateNoticeUIPath = "Default/UpdateUI/UIUpdateNoticeForm";
        /// <summary>
        /// Widgets of the centered confirm box, found under "Center" by OnFirstShow; they stay null
        /// until it runs.
        /// </summary>
        private Button _okBtn;
        private Button _noBtn;
        private Text _msgLabel;
        private Text _noLabel;
        private Text _returnLabel;
        private Text _4GNoticeLabel;
        private Transform _centerTrans;

        /// <summary>
        /// Widgets of the current-scene bar under "Top/CurSceneProgress"; PositionAnim slides its
        /// transform between local y 0 (shown) and y 100 (hidden).
        /// </summary>
        private Text _curPgrLabel;
        private Image _curNoticeIcon;
        private Text _curPgrValue;
        private Image _curPgrBar;
        private Transform _curPgrTrans;

        /// <summary>
        /// Widgets of the base-resource bar; play and stop are shown one at a time, and the notice
        /// icon both spins and toggles the ValueBG detail strip.
        /// </summary>
        private Text _basePgrLabel;
        private Image _basePgrBar;
        private Button _stopBtn;
        private Button _playBtn;
        private Button _baseNoticeBtn;

        private Image _baseNoticeIcon;

        private Text _baseNoticeLabel;

        private Transform _basePrgTrans;
        private Transform _baseValueBGTrans;
        private Transform _topTrans;

        private UpdateInfo _updateInfo;
        /// <summary>
        /// Which bar the once-a-second poll refreshes; the scene flag is checked first, so only one
        /// bar is acted on per poll.
        /// </summary>
        private bool _showCurSceneProgress;
        private bool _showBaseResProgress;
        /// <summary>
        /// True while the base bar's detail strip is shown; _autoHideDetail counts the seconds it
        /// has been shown and hides it at AUTO_HIDE_LIMIT.
        /// </summary>
        private bool _showBaseResDetail = true;
        private float _autoHideDetail = 0;
        private const float AUTO_HIDE_LIMIT = 10f;
        /// <summary>
        /// Seconds since the last poll; RefreshProgress reads UpdateSystem only when this reaches
        /// one.
        /// </summary>
        private float _timeDelta = 0f;
        /// <summary>
        /// Icon angle in degrees and spin rate in degrees per second; each poll resets the rate to
        /// a fifth of the download speed.
        /// </summary>
        private float _rotateDeltaZ = 0f;
        private float _rotateSpeed = 30f;
        /// <summary>
        /// Last polled download speed, shown by the labels as KB/s or MB/s.
        /// </summary>
        private int _speedPerS = 0;
        /// <summary>
        /// Debounce for play and stop: a click clears _clickEnable, and
        /// UpdatePlayAndStopBtnClickable sets it again after two seconds.
        /// </summary>
        private bool _clickEnable = true;
        private float _clickEnableTimeDown = 0;

        /// <summary>
        /// Set once OnFirstShow has bound the widgets; Update does nothing before then, so it never
        /// reads unbound fields.
        /// </summary>
        private bool _firstShowed;
        private static UIUpdateNoticeForm _instance;

        public static UIUpdateNoticeForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    UpdateCenter.LoadPrefabFromResources(MyUpdateNoticeUIPath, "UIUpdateNoticeForm");
                    _instance.OnFirstShow();
                    _instance.Close();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stores this component in the static field that Instance returns as soon as Unity wakes
        /// it.
        /// </summary>
        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Shows the form for one download. An UpdateInfo means a scene download that needs
        /// confirming. Anything else, null or another type after the as cast, means background base
        /// resources, and the call returns without showing anything if the downloaded total already
        /// reaches the base total. For example, when both are zero, 0 &gt;= 0 holds and nothing is
        /// shown.
        /// </summary>
        public void Open(object obj)
        {
            _updateInfo = obj as UpdateInfo;
            bool doUpdate = true;
            if (_updateInfo == null)
            {
                Debug.LogError("UIUpdateNoticeForm:OnOpen -> updateInfo is null!!");
                int totalBaseRes = UpdateSystem.Instance.GetBaseResTotalSize();
                int totalDownload = UpdateSystem.Instance.GetTotalDownloadedSize();
                if (totalDownload >= totalBaseRes)
                {
                    doUpdate = false;
                }
            }
            if (!doUpdate)
            {
                return;
            }
            gameObject.SetActive(true);
            // Base mode exactly when no UpdateInfo was given; the confirm box is hidden in that
            // mode and shown with its message otherwise.
            _showBaseResProgress = _updateInfo == null;
            ResetMsgBoxPos();
            HideMsgBox(_showBaseResProgress);
            // Starts with the scene bar inactive and its flag cleared, so at first only the base
            // bar, and only in base mode, is refreshed.
            HideCurProgress(true);
            // _updateInfo is read only outside base mode, where it is non-null; a NoAction swaps
            // the cancel caption for the return-to-login caption.
            ShowReturnToLoginLabel(!_showBaseResProgress && _updateInfo.NoAction != null);
            SetPlayAndPauseBtnVisible();
            ShowBaseResProgress();
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        protected void OnFirstShow()
        {
            _msgLabel = FindUI<Text>("Center/MsgLabel");
            _noLabel = FindUI<Text>("Center/NoBtn/Cancel");
            _returnLabel = FindUI<Text>("Center/NoBtn/Return");
            _4GNoticeLabel = FindUI<Text>("Center/WarningLabel");
            _okBtn = FindUI<Button>("Center/OkBtn");
            _noBtn = FindUI<Button>("Center/NoBtn");

            _curPgrLabel = FindUI<Text>("Top/CurSceneProgress/ProgressLabel");
            _curNoticeIcon = FindUI<Image>("Top/CurSceneProgress/Sprite");
            _curPgrBar = FindUI<Image>("Top/CurSceneProgress/ValueBG/ProgressBar");
            _curPgrValue = FindUI<Text>("Top/CurSceneProgress/ValueBG/Label");
            _curPgrTrans = transform.Find("Top/CurSceneProgress");

            _basePgrLabel = FindUI<Text>("Top/BaseResProgress/ValueBG/Label");
            _basePgrBar = FindUI<Image>("Top/BaseResProgress/ValueBG/ProgressBar");
            _stopBtn = FindUI<Button>("Top/BaseResProgress/ValueBG/StopPlay/Stop");
            _playBtn = FindUI<Button>("Top/BaseResProgress/ValueBG/StopPlay/Play");
            _baseNoticeIcon = FindUI<Image>("Top/BaseResProgress/NoticeIcon");
            _baseNoticeLabel = FindUI<Text>("Top/BaseResProgress/NoticeIcon/Label");
            _baseNoticeBtn = _baseNoticeIcon.transform.GetComponent<Button>();

            _basePrgTrans = transform.Find("Top/BaseResProgress");
            _baseValueBGTrans = transform.Find("Top/BaseResProgress/ValueBG");
            _topTrans = transform.Find("Top");
            _centerTrans = transform.Find("Center");

            _okBtn.onClick.AddListener(() => { OnClickOkBtn(); });
            _noBtn.onClick.AddListener(() => { OnClickNoBtn(); });
            _playBtn.onClick.AddListener(() => { OnClickPlayBtn(); });
            _stopBtn.onClick.AddListener(() => { OnClickStopBtn(); });
            _baseNoticeBtn.onClick.AddListener(() => { OnClickNoticeIconBtn(); });

            _firstShowed = true;
        }

        private void Update()
        {
            if (!_firstShowed)
            {
                return;
            }
            RefreshProgress();
            UpdateNoticeIconRotate();
            UpdatePlayAndStopBtnClickable();
        }

        /// <summary>
        /// Same steps as Open, except that it does not activate the game object.
        /// </summary>
        private void OnOpen(object obj)
        {
            _updateInfo = obj as UpdateInfo;
            bool doUpdate = true;
            if (_updateInfo == null)
            {
                Debug.LogError("UIUpdateNoticeForm:OnOpen -> updateInfo is null!!");
                int totalBaseRes = UpdateSystem.Instance.GetBaseResTotalSize();
                int totalDownload = UpdateSystem.Instance.GetTotalDownloadedSize();
                if (totalDownload >= totalBaseRes)
                {
                    doUpdate = false;
                }
            }
            if (!doUpdate)
            {
                return;
            }
            _showBaseResProgress = _updateInfo == null;
            ResetMsgBoxPos();
            HideMsgBox(_showBaseResProgress);
            HideCurProgress(true);
            ShowReturnToLoginLabel(!_showBaseResProgress && _updateInfo.NoAction != null);
            SetPlayAndPauseBtnVisible();
            ShowBaseResProgress();
        }

        /// <summary>
        /// Confirm stops base-bar polling, resumes paused downloads and hides the box. It then
        /// parks the scene bar active at the hidden height, so the queued slides can raise the base
        /// bar and drop the scene bar. Scene polling restarts as the second slide begins.
        /// </summary>
        private void OnClickOkBtn()
        {
            _showBaseResProgress = false;
            if (UpdateSystem.Instance.IsPaused())
            {
                UpdateSystem.Instance.ResumeAll();
            }
            HideMsgBox(true);
            SetPositionOffScreen(_curPgrTrans);
            PositionAnimQueue(_basePrgTrans.gameObject, _curPgrTrans.gameObject, () => { _showCurSceneProgress = true; });
            if (_updateInfo.OkAction != null)
            {
                _updateInfo.OkAction();
            }
            // Fills the scene bar at once with the last polled speed instead of waiting up to a
            // second for the next poll.
            SetCurProgressInfo();
            SetPlayAndPauseBtnVisible();
        }

        /// <summary>
        /// Cancel runs NoAction when one is set and hides the box; download state is left
        /// untouched.
        /// </summary>
        private void OnClickNoBtn()
        {
            if (_updateInfo.NoAction != null)
            {
                _updateInfo.NoAction();
            }
            HideMsgBox(true);
        }

        /// <summary>
        /// Play and stop resume or pause every download and flip the visible button directly rather
        /// than re-reading the pause state; more clicks are ignored for two seconds.
        /// </summary>
        private void OnClickPlayBtn()
        {
            if (!_clickEnable)
            {
                return;
            }
            UpdateSystem.Instance.ResumeAll();
            SetPlayAndPauseBtnVisible(false);
            _clickEnable = false;
        }

        private void OnClickStopBtn()
        {
            if (!_clickEnable)
            {
                return;
            }
            UpdateSystem.Instance.PauseAll();
            SetPlayAndPauseBtnVisible(true);
            _clickEnable = false;
        }

        /// <summary>
        /// Tapping the icon slides a hidden detail strip back in; when the strip is already shown,
        /// the tap sets the counter to the limit so the next frame's RefreshProgress hides it.
        /// </summary>
        private void OnClickNoticeIconBtn()
        {
            if (!_showBaseResDetail)
            {
                _showBaseResDetail = true;
                PositionAnim(_baseValueBGTrans.gameObject, true);
            }
            else
            {
                _autoHideDetail = AUTO_HIDE_LIMIT;
            }
        }

        private void OnTweenFinish()
        {
            HideMsgBox(true);
            HideCurProgress(false);
        }

        /// <summary>
        /// Shows the play button when either the whole download or the base download reports
        /// paused, and the stop button otherwise.
        /// </summary>
        private void SetPlayAndPauseBtnVisible()
        {
            bool isPauseVisible = UpdateSystem.Instance.IsPaused();
            isPauseVisible |= UpdateSystem.Instance.IsBaseResPaused();
            SetPlayAndPauseBtnVisible(isPauseVisible);
        }

        private void SetPlayAndPauseBtnVisible(bool isPaused)
        {
            _playBtn.gameObject.SetActive(true == isPaused);
            _stopBtn.gameObject.SetActive(false == isPaused);
        }

        private void UpdateNoticeIconRotate()
        {
            // Example: at 120 degrees per second and 60 frames per second the angle grows 2
            // degrees a frame; at 360 it resets to 0, and the negated angle turns the icon
            // clockwise.
            _rotateDeltaZ += _rotateSpeed * Time.deltaTime;
            if (_rotateDeltaZ >= 360f)
            {
                _rotateDeltaZ = 0;
            }
            _baseNoticeIcon.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -_rotateDeltaZ));
        }

        private void RefreshProgress()
        {
            _timeDelta += Time.deltaTime;
            if (_timeDelta >= 1f)
            {
                _speedPerS = UpdateSystem.Instance.GetDownloadSpeed();
                // Integer division: 600 gives 120 degrees per second, and any speed below 5 stops
                // the spin.
                _rotateSpeed = _speedPerS / 5;
                // Reset to zero rather than reduced by one, so polls land at least one second
                // apart.
                _timeDelta = 0;
                if (_showCurSceneProgress)
                {
                    SetCurProgressInfo();
                    // When the scene finishes, the detail strip is put back at its shown position,
                    // the scene bar slides up, then the base bar slides down, and base polling
                    // with a visible detail strip resumes as that second slide starts.
                    if (UpdateSystem.Instance.IsCurSceneDownloadFinish())
                    {
                        _showCurSceneProgress = false;
                        _baseValueBGTrans.localPosition = Vector3.zero;
                        PositionAnimQueue(_curPgrTrans.gameObject, _basePrgTrans.gameObject, () =>
                        {
                            _showBaseResProgress = true;
                            _showBaseResDetail = true;
                        });
                        Debug.Log("当前场景资源下载完成");
                    }
                }
                else if (_showBaseResProgress)
                {
                    // A scene bar still at the shown height y 0 is slid up first, so both bars are
                    // not left showing together.
                    if (_curPgrTrans.localPosition.y == 0)
                    {
                        PositionAnim(_curPgrTrans.gameObject, false); // 静默下载与场景下载交替出现
                    }
                    SetBaseProgressInfo();
                    // On completion base polling stops and the bar slides away; nothing in this
                    // method restarts it.
                    if (UpdateSystem.Instance.IsBaseResDownloadFinish())
                    {
                        _showBaseResProgress = false;
                        PositionAnim(_basePrgTrans.gameObject, false);
                        Debug.Log("静默更新下载完成");
                    }
                }
            }
            // Auto-hide runs every frame, not once per poll: the detail strip hides 10 seconds
            // after the counter was last reset.
            if (_showBaseResProgress)
            {
                if (_showBaseResDetail)
                {
                    _autoHideDetail += Time.deltaTime;
                    if (_autoHideDetail >= AUTO_HIDE_LIMIT)
                    {
                        _autoHideDetail = 0;
                        _showBaseResDetail = false;
                        PositionAnim(_baseValueBGTrans.gameObject, false);
                    }
                }
            }
        }

        /// <summary>
        /// Accumulates frame time while clicks are blocked; at 30 fps about 60 frames pass before
        /// play or stop respond again.
        /// </summary>
        private void UpdatePlayAndStopBtnClickable()
        {
            if (!_clickEnable)
            {
                _clickEnableTimeDown += Time.deltaTime;
                if (_clickEnableTimeDown >= 2)
                {
                    _clickEnable = true;
                    _clickEnableTimeDown = 0;
                }
            }
        }

        private void HideCurProgress(bool hide)
        {
            // Deactivating the bar also clears the flag, so the poll stops refreshing it.
            _curPgrTrans.gameObject.SetActive(!hide);
            _showCurSceneProgress = !hide;
        }

        private void HideBaseProgress(bool hide)
        {
            _basePrgTrans.gameObject.SetActive(!hide);
            _showCurSceneProgress = !hide;
        }

        /// <summary>
        /// Exactly one of the two captions on the cancel button is shown.
        /// </summary>
        private void ShowReturnToLoginLabel(bool show)
        {
            _returnLabel.gameObject.SetActive(show);
            _noLabel.gameObject.SetActive(!show);
        }

        /// <summary>
        /// Clears any move or scale left on the confirm box from an earlier showing.
        /// </summary>
        private void ResetMsgBoxPos()
        {
            _centerTrans.localPosition = Vector3.zero;
            _centerTrans.localScale = Vector3.one;
        }

        /// <summary>
        /// Slides the base bar in when no scene bar is being shown. When one is shown, it either
        /// queues base-up then scene-down or just hides the base bar. Open clears the scene flag
        /// just before calling this, so from Open the base bar always slides in.
        /// </summary>
        private void ShowBaseResProgress()
        {
            if (_showCurSceneProgress)
            {
                if (_updateInfo != null)
                {
                    PositionAnimQueue(_basePrgTrans.gameObject, _curPgrTrans.gameObject);
                }
                else
                {
                    PositionAnim(_basePrgTrans.gameObject, false);
                }
                SetPlayAndPauseBtnVisible();
            }
            else
            {
                PositionAnim(_basePrgTrans.gameObject, true);
            }
        }

        private void Check4GNetNotice()
        {
            _4GNoticeLabel.gameObject.SetActive(UpdateSystem.Instance.Is4G());
        }

        /// <summary>
        /// Local y 0 is the shown spot and y 100 the hidden one. Moving down first snaps to y 100,
        /// so every slide-in starts from the same height, while moving up tweens from wherever the
        /// panel is; x and z are kept. The 0.7-second tween is returned so callers can attach a
        /// Callback.
        /// </summary>
        private MyTweenPosition PositionAnim(GameObject go, bool moveDown)
        {
            MyTweenPosition tween;
            var pos = go.transform.localPosition;
            Vector3 targetPos;
            if (moveDown)
            {
                targetPos = new Vector3(pos.x, 0, pos.z);
                go.transform.localPosition = new Vector3(pos.x, 100, pos.z);
            }
            else
            {
                targetPos = new Vector3(pos.x, 100, pos.z);
            }
            tween = MyTweenPosition.Create(go, targetPos, 0.7f);
            return tween;
        }

        /// <summary>
        /// Chains two slides: moveUp leaves first, and moveDown starts only when that tween calls
        /// back. The action runs as the second slide starts, about 0.7 seconds after the call, not
        /// when that slide ends.
        /// </summary>
        private void PositionAnimQueue(GameObject moveUp, GameObject moveDown, System.Action action = null)
        {
            var tween = PositionAnim(moveUp, false);
            tween.Callback = () =>
            {
                var tween2 = PositionAnim(moveDown, true);
                tween2.Callback = null;
                if (action != null)
                {
                    action();
                }
            };
        }

        /// <summary>
        /// Places a panel at the hidden height and activates it, since HideCurProgress may have
        /// deactivated it.
        /// </summary>
        private void SetPositionOffScreen(Transform trans)
        {
            Vector3 pos = trans.localPosition;
            trans.localPosition = new Vector3(pos.x, 100, pos.z);
            trans.gameObject.SetActive(true);
        }

        /// <summary>
        ///     隐藏提示框
        /// </summary>
        /// <param name="hide"></param>
        private void HideMsgBox(bool hide)
        {
            // The message and the carrier-data warning are refreshed only when the box is shown
            // and an UpdateInfo is present.
            _centerTrans.gameObject.SetActive(!hide);
            if (!hide && _updateInfo != null)
            {
                _msgLabel.text = _updateInfo.Message;
                Check4GNetNotice();
            }
        }

        /// <summary>
        ///     当前场景进度信息
        /// </summary>
        private void SetCurProgressInfo()
        {
            if (_updateInfo != null)
            {
                long total;
                long downloaded;
                _updateInfo.GetCurSceneProgress(out total, out downloaded);
                // Percent to one decimal place, so 5 MB of 20 MB gives "25.0%"; a zero total shows
                // 0 instead of dividing by zero.
                _curPgrLabel.text = string.Format("{0:F1}%", total > 0 ? (float) downloaded / total * 100f : 0f);
                int speed = _speedPerS;
                // Speeds above 1000 are shown in MB/s after division by 1024, so 2500
                // reads "2.4MB/s"; smaller speeds read as whole KB/s.
                if (speed > 1000)
                {
                    _curPgrValue.text = string.Format("{0:F1}MB/{1:F1}MB ({2:F1}MB/s)", downloaded / 1024f / 1024f,
                                                      total / 1024f / 1024f, speed / 1024f);
                }
                else
                {
                    _curPgrValue.text = string.Format("{0:F1}MB/{1:F1}MB ({2:F0}KB/s)", downloaded / 1024f / 1024f,
                                                      total / 1024f / 1024f, speed);
                }
                _curPgrBar.fillAmount = total > 0 ? (float) downloaded / total : 0;
            }
        }

        /// <summary>
        ///     基础分包信息
        /// </summary>
        private void SetBaseProgressInfo()
        {
            // Int sizes shown in MB; the bar fills by their ratio and the icon label shows the
            // truncated percent, so a fill of 0.456 shows 45.
            int total = UpdateSystem.Instance.GetBaseResTotalSize();
            int downloaded = UpdateSystem.Instance.GetTotalDownloadedSize();
            int speed = _speedPerS;
            if (speed > 1000)
            {
                _basePgrLabel.text = string.Format("{0:F1}MB/{1:F1}MB ({2:F1}MB/s)", downloaded / 1024f / 1024f,
                                                   total / 1024f / 1024f, speed / 1024f);
            }
            else
            {
                _basePgrLabel.text = string.Format("{0:F1}MB/{1:F1}MB ({2:F0}KB/s)", downloaded / 1024f / 1024f,
                                                   total / 1024f / 1024f, speed);
            }
            _basePgrBar.fillAmount = total > 0 ? (float) downloaded / total : 0;
            _baseNoticeLabel.text = string.Empty + (int) (_basePgrBar.fillAmount * 100f);
        }

        /// <summary>
        /// Looks up a descendant of this form's own transform by path.
        /// </summary>
        public T FindUI<T>(string name) where T : Component
        {
            return FindUI<T>(transform, name);
        }

        /// <summary>
        /// Looks up a descendant by path relative to transInst. A missing node logs an error and
        /// returns null, while a found node without T gets one added, so the result is non-null
        /// whenever the node exists.
        /// </summary>
        public T FindUI<T>(Transform transInst, string name) where T : Component
        {
            T findComponent = null;
            Transform t = transInst.Find(name);
            if (t == null)
            {
                Debug.LogError("找不到节点 " + name);
            }
            else
            {
                findComponent = t.GetComponent<T>();
                if (findComponent == null)
                {
                    findComponent = t.gameObject.AddComponent<T>();
                }
            }
            return findComponent;
        }
    }
}
