// Stand-in for UnityEngine.Screen and Resolution: a phone screen of 1080 x 1920 at 60 Hz.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;

        public static Rect safeArea
        {
            // Always the whole screen in this stub; Unity's safeArea leaves out notches and
            // rounded corners.
            get { return new Rect(0f, 0f, width, height); }
        }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }
    }
}
