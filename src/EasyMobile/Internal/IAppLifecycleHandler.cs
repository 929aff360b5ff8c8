namespace EasyMobile.Internal
{
    /// <summary>
    /// Utilities for monitoring app lifecycle.
    /// This module is to decouple 3rd party SDK logic from
    /// EasyMobile's native backend service modules.
    /// </summary>
    public interface IAppLifecycleHandler
    {
        /// <summary>
        /// This method should be called from MonoBehaviour.OnApplicationFocus().
        /// </summary>
        /// <param name="isFocus">Is focus.</param>
        void OnApplicationFocus(bool isFocus);

        /// <summary>
        /// This method should be called from MonoBehaviour.OnApplicationPause(bool).
        /// </summary>
        /// <param name="isPaused">Is paused.</param>
        void OnApplicationPause(bool isPaused);

        /// <summary>
        /// This method should be called from MonoBehaviour.OnApplicationQuit().
        /// </summary>
        void OnApplicationQuit();
    }
}
