// Stand-in for UnityEngine.Input's touches (the offer book's swipe): the one finger that
// Input.SetTouch gives, while it is down and on the frame it is lifted.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public partial struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static partial class Input
    {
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
    }
}
