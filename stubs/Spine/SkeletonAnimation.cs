// Stand-in for the Spine runtime's SkeletonAnimation component (Spine.Unity): it keeps the animation
// set on each track; its animation name, skeleton and re-initialising, and the lower-case `state`
// accessor used by the end-of-level screen (EndGame), which is the same AnimationState.
namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();

        public AnimationState state
        {
            get { return AnimationState; }
        }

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
}
