// Stand-in for UnityEngine.Input's touches (the offer book's swipe). There is no touch screen
// here: no finger is ever down, so there is no touch to get.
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
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }
    }
}
