using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// A wave placed in the level that starts when it comes into view: on the first frame its
    /// position is below the top of the camera.
    /// </summary>
    public class PointWave : WaveManager
    {
        /// <summary>
        /// The scrolling speed of the level, set by whatever scrolls the background.
        /// </summary>
        public static ICanGetSpeed speedProvider;

        protected float topCamera
        {
            get { return SgkCamera.topRight.y; }
        }

        public override void OnSequenceStart()
        {
        }

        protected virtual void Update()
        {
            if (State == WaveState.NotStarted && transform.position.y < topCamera)
            {
                StartWave();
            }
        }
    }
}
