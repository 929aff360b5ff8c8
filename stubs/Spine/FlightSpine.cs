// Stand-in for the Spine runtime's lower-case `state` accessor of SkeletonAnimation, used by the
// end-of-level screen (EndGame); it is the same AnimationState.
namespace Spine.Unity
{
    public partial class SkeletonAnimation
    {
        public AnimationState state
        {
            get { return AnimationState; }
        }
    }
}
