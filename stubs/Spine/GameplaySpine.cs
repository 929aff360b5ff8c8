// Stand-in for the Spine members the gameplay scripts use: the [SpineEvent] inspector attribute,
// SkeletonAnimation's animation name, skeleton and re-initialising, and the Spine 3.7 Skeleton.FlipX.
using System;

namespace Spine
{
    public partial class Skeleton
    {
        public bool FlipX;
    }

    public partial class AnimationState
    {
        public void ClearTracks()
        {
            tracks.Clear();
        }
    }
}

namespace Spine.Unity
{
    /// <summary>Marks a string field as the name of a Spine event (inspector only).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public partial class SpineEvent : Attribute
    {
        public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }

    public partial class SkeletonAnimation
    {
        public Skeleton Skeleton { get; } = new Skeleton(new SkeletonData());

        /// <summary>Setting it plays the animation looping on track 0; reading it gives track 0's animation.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = AnimationState.GetCurrent(0);
                return entry != null ? entry.Animation : null;
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                AnimationState.SetAnimation(0, value, loop);
            }
        }

        public bool loop = true;
        public SkeletonDataAsset SkeletonDataAsset = new SkeletonDataAsset();

        /// <summary>Rebuilds the skeleton state: with overwrite, the tracks are cleared.</summary>
        public void Initialize(bool overwrite)
        {
            if (overwrite) AnimationState.ClearTracks();
        }
    }

    public partial class SkeletonDataAsset
    {
        /// <summary>Drops the loaded skeleton data; nothing is loaded here.</summary>
        public void Clear()
        {
        }
    }
}
