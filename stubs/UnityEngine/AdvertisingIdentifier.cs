// Stand-in for Unity's advertising identifier request (Application.RequestAdvertisingIdentifierAsync).
// This machine has no advertising id: the request is answered, as on a platform without one, with an
// empty id, tracking off and an error message.
namespace UnityEngine
{
    public static partial class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>
        /// Calls the delegate at once with an empty id, trackingEnabled false and an error; returns
        /// true because the delegate has been called.
        /// </summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            delegateMethod?.Invoke(string.Empty, false, "Advertising identifier is not available on this platform");
            return true;
        }
    }
}
