// Stand-in for UI Extensions components: the UI line renderer, the paged horizontal scroll snap,
// the fancy scroll view and its position controller, the cooldown button and the soft alpha mask.
// They keep their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        // The line's points in the rect's space; Points hands out this same array.
        public Vector2[] m_points = new Vector2[0];
        private float resolution;
        private bool useNativeSize;

        public Vector2[] Points
        {
            get { return m_points; }
            set { m_points = value ?? new Vector2[0]; }
        }

        // Spelt as in the package.
        public float Resoloution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        public bool UseNativeSize
        {
            get { return useNativeSize; }
            set { useNativeSize = value; }
        }
    }

    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int CurrentPage;

        public void GoToScreen(int screenIndex)
        {
            CurrentPage = screenIndex;
        }
    }

    public class ScrollPositionController : MonoBehaviour
    {
        [System.Serializable]
        public class UpdatePositionEvent : UnityEvent<float>
        {
        }

        public UpdatePositionEvent OnUpdatePosition = new UpdatePositionEvent();
        public int DataCount;

        public void SetDataCount(int dataCount)
        {
            DataCount = dataCount;
        }
    }

    public class FancyScrollView<TData> : MonoBehaviour
    {
        protected List<TData> cellData = new List<TData>();
        protected float currentPosition;

        protected virtual void Awake()
        {
        }

        protected void UpdateContents()
        {
            UpdatePosition(currentPosition);
        }

        protected void UpdatePosition(float position)
        {
            currentPosition = position;
        }
    }

    public class CooldownButton : MonoBehaviour
    {
        public float CooldownTimeout;
        public float CooldownTimeElapsed;
    }

    public class SoftMaskScript : MonoBehaviour
    {
        public float CutOff;
    }
}
