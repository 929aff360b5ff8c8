// Stand-in for UnityEngine.Input and KeyCode on a touch screen. There is no keyboard: no key is
// ever down. The caller (a host or a test) is the screen: SetTouch gives the one finger's position
// and phase, which the finger's frames read as a touch and as mouse button 0, as a phone gives it.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static Vector2 position;
        private static TouchPhase phase = TouchPhase.Canceled;
        private static int phaseFrame = -1;

        /// <summary>
        /// The finger (or the mouse) at position: Began as it goes down, Moved, Ended as it is lifted.
        /// The next frame reads the phase given; later frames read a finger still down as
        /// Stationary and a lifted one as gone.
        /// </summary>
        public static void SetTouch(Vector2 at, TouchPhase touchPhase)
        {
            position = at;
            phase = touchPhase;
            phaseFrame = Time.frameCount + 1;
        }

        internal static void Reset()
        {
            position = Vector2.zero;
            phase = TouchPhase.Canceled;
            phaseFrame = -1;
        }

        private static bool IsDown
        {
            get { return phase != TouchPhase.Ended && phase != TouchPhase.Canceled; }
        }

        private static bool IsPhaseFrame
        {
            get { return Time.frameCount == phaseFrame; }
        }

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && IsPhaseFrame && phase == TouchPhase.Began;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && IsDown;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && IsPhaseFrame && !IsDown;
        }

        public static int touchCount
        {
            get { return IsDown || IsPhaseFrame ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new System.ArgumentException("Index out of bounds.");
            }
            return new Touch { position = position, phase = IsPhaseFrame || !IsDown ? phase : TouchPhase.Stationary };
        }

        public static Touch[] touches
        {
            get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; }
        }
    }
}
