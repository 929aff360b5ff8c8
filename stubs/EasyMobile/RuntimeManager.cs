// Stand-in for Easy Mobile's RuntimeManager (the mobile services kit's start-up): Init marks the kit
// started; its services are the other stand-ins (ads, billing, sign-in).
namespace EasyMobile
{
    public static class RuntimeManager
    {
        private static bool isInitialized;

        public static bool IsInitialized()
        {
            return isInitialized;
        }

        public static void Init()
        {
            isInitialized = true;
        }
    }
}
