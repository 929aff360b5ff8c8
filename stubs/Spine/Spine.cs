// Stand-in for the Spine runtime (Spine and Spine.Unity): the skeleton components keep the
// animation that was set on each track; nothing is animated or drawn.
using System.Collections.Generic;

namespace Spine
{
    public partial class TrackEntry
    {
        public string Animation;
        public bool Loop;
    }

    public partial class EventData
    {
    }

    public partial class Event
    {
    }

    public partial class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = animationName, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public partial class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public AnimationState AnimationState { get; } = new AnimationState();
    }

    public partial class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();
    }
}
