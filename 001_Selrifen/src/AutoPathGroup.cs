/*
 * Places this object's local transform between two matched sets of poses, one for a 4:3 screen and
 * one for 16:9, blending them by the screen aspect ratio clamped to that range. Entry i of each
 * list describes the same pose, and both lists are read with one shared index. Reset snaps the
 * transform straight to a pose. Setting CurrentIndex instead lets LateUpdate ease toward the new
 * pose each frame and call OnFinishListener when it arrives. The blend ratio is only re-read from
 * the screen inside Reset, so eased moves reuse the ratio from the last reset.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 自动布局微调
///
/// 整个游戏只限制一个游戏比例，
/// 目前16:9为默认，4:3为特殊处理情况
///
/// 为了特殊处理情况 以16:9为计算基准
///
/// 计算出目标位置，
/// 然后移动过去
///
///
/// </summary>
public class AutoPathGroup : MonoBehaviour {
    /// <summary>
    /// 存储信息的队列
    /// </summary>
    [SerializeField]
    List<AutoPathPoint> mAuto169List = new List<AutoPathPoint>();
    /// <summary>
    /// Poses for a 4:3 screen; this list needs at least as many entries as the 16:9 list, because
    /// both are read with the same index while Count comes from the 16:9 list.
    /// </summary>
    [SerializeField]
    List<AutoPathPoint> mAuto43List = new List<AutoPathPoint>();

    /// <summary>
    ///  4/3 与 16/9相差比例
    /// </summary>
    float mBeginToEndRatio = (16.0f / 9.0f - 4.0f / 3.0f);

    /// <summary>
    /// Builds a new array on every call, but it holds the live lists themselves (index 0 is 16:9,
    /// index 1 is 4:3), so edits through it change the stored poses.
    /// </summary>
    public List<AutoPathPoint>[] AutoPathListGroup {
        get {
            return new List<AutoPathPoint>[]{ mAuto169List,mAuto43List };
        }
    }
    /// <summary>
    /// 产生的目标点
    /// </summary>
    AutoPathPoint mTargetPath = new AutoPathPoint();

    /// <summary>
    /// PRC 目标的长宽比
    /// </summary>
    float mTargetRatio;

    public int CurrentIndex {
        get {
            return mCurrentIndex;
        }
        // Only records the requested index; LateUpdate sees it differ from mTargetIndex and starts
        // easing. Out-of-range values wrap: with 3 poses, 3 becomes 0 and -1 (or any negative)
        // becomes 2.
        set {
            if (value == mCurrentIndex) {
                return;
            }
            if (value < 0) {
                value = mAuto169List.Count - 1;
            }
            if (value >= mAuto169List.Count) {
                value = 0;
            }
            mCurrentIndex = value;
        }
    }

    public int Count {
        get {
            return mAuto169List.Count;
        }
    }
    private void Awake() {
        Reset();
    }
    /// <summary>
    /// 计算目标比例
    /// </summary>
    private float CalculateTargetRate() {
        // Clamped to [4/3, 16/9], so a 21:9 screen is treated as 16:9 and a 5:4 one as 4:3.
        float current = (float)Screen.width / Screen.height;
        current = Mathf.Clamp(current, (float)(4.0f / 3.0f), (float)(16.0f / 9.0f));
        return current;
    }
    /// <summary>
    /// 计算移动的目标点
    /// </summary>
    private void CalculateTargetPosition() {
        // Blend weight in [0,1]: 0 at 4:3 and 1 at 16:9. For 1440x900 the ratio is 1.6, giving
        // (1.6 - 1.333) / 0.444 = 0.6, so the pose lies 60% of the way toward the 16:9 pose.
        float alapha = (mTargetRatio - (4.0f / 3.0f)) / mBeginToEndRatio;

        AutoPathPoint p43Point = mAuto43List[mTargetIndex];
        AutoPathPoint p169Point = mAuto169List[mTargetIndex];

        // Which channels are applied, and the easing time below, come from the 4:3 pose only; the
        // 16:9 pose contributes values but not flags.
        mTargetPath.IsPositon = p43Point.IsPositon;
        mTargetPath.IsRotate = p43Point.IsRotate;
        mTargetPath.IsScale = p43Point.IsScale;

        if (mTargetPath.IsPositon) {
            mTargetPath.LocalPosition = Vector3.Lerp(p43Point.LocalPosition, p169Point.LocalPosition, alapha);
        }

        if (mTargetPath.IsRotate) {
            mTargetPath.LocalRotate = Quaternion.Lerp(p43Point.LocalRotate, p169Point.LocalRotate, alapha);
        }

        if (mTargetPath.IsScale) {
            mTargetPath.LocalScale = Vector3.Lerp(p43Point.LocalScale, p169Point.LocalScale, alapha);
        }

        mTargetPath.Time = p43Point.Time;
    }

    /// <summary>
    /// 加入新路径
    /// </summary>
    public AutoPathPoint AddPath() {
        // The same instance goes into both lists, so until one list's entry is replaced the 4:3
        // and 16:9 poses are one object and edits to either affect both.
        AutoPathPoint point = new AutoPathPoint();
        mAuto169List.Add(point);
        mAuto43List.Add(point);
        return point;
    }
    /// <summary>
    /// 获取路径
    /// </summary>
    public AutoPathPoint[] GetPath(int index) {
        AutoPathPoint[] point = new AutoPathPoint[] { mAuto169List[index], mAuto43List[index] };
        return point;
    }

    public void Reset() {
        // With an empty list mTargetIndex (0) is not below Count, so nothing is applied and Awake
        // on an object with no poses does nothing.
        if (mTargetIndex >= mAuto169List.Count) {
            return;
        }
        mTargetIndex = 0;
        mCurrentIndex = 0;
        Set();
    }

    public void Reset(int index) {
        index = Mathf.Clamp(index, 0, mAuto169List.Count - 1);
        // Giving both indices the same value keeps LateUpdate from starting an eased move, so the
        // pose is applied at once.
        mTargetIndex = index;
        mCurrentIndex = index;
        Set();
    }

    private void Set() {
        //先移动目标点
        mTargetRatio = CalculateTargetRate();
        CalculateTargetPosition();
        Bind(); //绑定一下位置
    }

    private void Bind() {

        // Only channels flagged on the computed pose are written; the others keep their current
        // transform values.
        if (mTargetPath.IsPositon) {
            transform.localPosition = mTargetPath.LocalPosition;
        }

        if (mTargetPath.IsRotate) {
            transform.localRotation = mTargetPath.LocalRotate;
        }

        if (mTargetPath.IsScale) {
            transform.localScale = mTargetPath.LocalScale;
        }
    }

    int mCurrentIndex;
    int mTargetIndex;


    bool mAnimationRunStatus = false;


    //------------ 回调------
    public delegate void FinishCallback(int index);

    public FinishCallback OnFinishListener;

    private void LateUpdate() {
        // A change made through CurrentIndex is picked up here once per frame; the new target is
        // blended with the ratio stored by the last Set.
        if (mTargetIndex != mCurrentIndex) {
            mTargetIndex = mCurrentIndex;
            CalculateTargetPosition();
            mAnimationRunStatus = true;
        }

        if (mAnimationRunStatus) {
            if (mTargetPath.IsPositon) {
                // Each frame covers the fraction deltaTime / Time of the remaining distance, so
                // the approach slows near the target. With Time 0.1 at 60 fps that is about 0.17
                // per frame; Lerp clamps a fraction above 1, which reaches the target in one step.
                transform.localPosition = Vector3.Lerp(transform.localPosition, mTargetPath.LocalPosition, Time.deltaTime / mTargetPath.Time);
            }
            if (mTargetPath.IsScale) {
                transform.localScale = Vector3.Lerp(transform.localScale, mTargetPath.LocalScale, Time.deltaTime / mTargetPath.Time);
            }
            if (mTargetPath.IsRotate) {
                transform.localRotation = Quaternion.Lerp(transform.localRotation, mTargetPath.LocalRotate, Time.deltaTime / mTargetPath.Time);
            }

            // Arrival means every active channel is within a squared distance of 0.0002 (about
            // 0.014 units) or, for rotation, equal under Unity's approximate quaternion
            // comparison. Bind then snaps to the exact target before the listener receives the
            // reached index.
            if ((!mTargetPath.IsPositon || (mTargetPath.LocalPosition - transform.localPosition).sqrMagnitude < 0.0002f)
                && (!mTargetPath.IsScale || (mTargetPath.LocalScale - transform.localScale).sqrMagnitude < 0.0002f)
                && (!mTargetPath.IsRotate || transform.localRotation == mTargetPath.LocalRotate)) {
                Bind();
                mAnimationRunStatus = false;
                if (OnFinishListener != null) {
                    OnFinishListener(mTargetIndex);
                }
            }
        }
    }
    /// <summary>
    /// 一个自动布局点
    /// </summary>
    [System.Serializable]
    public class AutoPathPoint {
        public bool IsPositon;
        public bool IsScale;
        public bool IsRotate;
        public Vector3 LocalPosition = Vector3.zero;
        public Vector3 LocalScale = Vector3.one;
        public Quaternion LocalRotate = Quaternion.identity;
        /// <summary>
        /// Divisor of the per-frame easing step in LateUpdate: smaller values move faster.
        /// </summary>
        public float Time = 0.1f;

        /// <summary>
        /// Each setter switches on its channel's flag and returns this so calls chain, e.g.
        /// AddPath().SetPosition(p).SetTimeRate(0.2f).
        /// </summary>
        public AutoPathPoint SetPosition(Vector3 position) {
            IsPositon = true;
            LocalPosition = position;
            return this;
        }

        public AutoPathPoint SetPositionX(float x) {
            IsPositon = true;
            LocalPosition = new Vector3(x, LocalPosition.y, LocalPosition.z);
            return this;
        }

        public AutoPathPoint SetPositionY(float y) {
            IsPositon = true;
            LocalPosition = new Vector3(LocalPosition.x, y, LocalPosition.z);
            return this;
        }

        public AutoPathPoint SetPositionZ(float z) {
            IsPositon = true;
            LocalPosition = new Vector3(LocalPosition.x, LocalPosition.y, z);
            return this;
        }

        public AutoPathPoint SetScale(Vector3 scale) {
            IsScale = true;
            LocalScale = scale;
            return this;
        }

        /// <summary>
        /// Takes Euler angles in degrees and stores them as a quaternion.
        /// </summary>
        public AutoPathPoint SetRotate(Vector3 rotate) {
            IsRotate = true;
            LocalRotate = Quaternion.Euler(rotate);
            return this;
        }

        public AutoPathPoint SetTimeRate(float timeRate) {
            Time = timeRate;
            return this;
        }

    }
}
