// Stand-in for the Spine runtime (Spine and Spine.Unity): the skeleton components keep the
// animation that was set on each track and the ones queued after it; nothing is animated or drawn,
// so no animation ends and no keyed event fires. No skeleton data is loaded, so it has no events.
// Also the [SpineEvent] inspector attribute and the Spine 3.7 Skeleton.FlipX. SkeletonAnimation is in
// SkeletonAnimation.cs.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
        public float Delay;
        public int TrackIndex;
        /// <summary>The entry queued to play after this one, or null.</summary>
        public TrackEntry Next;
    }

    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public float Time { get; private set; }
        public EventData Data { get; private set; }

        public override string ToString()
        {
            return Data != null ? Data.Name : base.ToString();
        }
    }

    public class SkeletonData
    {
        public List<EventData> Events { get; } = new List<EventData>();

        /// <summary>The event with this name, or null when the skeleton has none.</summary>
        public EventData FindEvent(string eventDataName)
        {
            return Events.Find(e => e.Name == eventDataName);
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }
        public bool FlipX;
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Called for each keyed event an animation reaches.</summary>
        public event TrackEntryEventDelegate Event;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = animationName, Loop = loop, TrackIndex = trackIndex };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Queues the animation after the last one of the track; on an empty track it starts now.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last;
            if (!tracks.TryGetValue(trackIndex, out last) || last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.Delay = delay;
                return first;
            }
            while (last.Next != null) last = last.Next;
            last.Next = new TrackEntry { Animation = animationName, Loop = loop, Delay = delay, TrackIndex = trackIndex };
            return last.Next;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            tracks.TryGetValue(trackIndex, out entry);
            return entry;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public AnimationState AnimationState { get; } = new AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton(new SkeletonData());
    }

    /// <summary>Marks a string field as the name of a Spine event (inspector only).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute
    {
        public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
        }
    }

    public class SkeletonDataAsset
    {
        /// <summary>Drops the loaded skeleton data; nothing is loaded here.</summary>
        public void Clear()
        {
        }
    }
}
