// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton components as data holders; animations are
// accepted but not played, so Complete never fires.
using UnityEngine.UI;

namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex;
        public string AnimationName;
        public bool Loop;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete { add { } remove { } }

        public float TimeScale { get; set; } = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            return SetAnimation(trackIndex, animationName, loop);
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            return SetAnimation(trackIndex, "<empty>", false);
        }

        public void ClearTracks()
        {
        }
    }

    public class Skeleton
    {
        public void SetToSetupPose()
        {
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();

        public Skeleton Skeleton { get; } = new Skeleton();
    }
}
