// Stand-in for the engine's Screen (the display's size in pixels and its safe area), the Rect
// members and the RectTransform anchors the menu layout reads. Nothing is drawn: the display is
// one fixed landscape window whose safe area is the whole screen.
namespace UnityEngine
{
    public sealed partial class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public partial class RectTransform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }

    public partial struct Rect
    {
        public Vector2 position
        {
            get { return new Vector2(m_XMin, m_YMin); }
            set { m_XMin = value.x; m_YMin = value.y; }
        }

        public static bool operator ==(Rect a, Rect b)
        {
            return a.m_XMin == b.m_XMin && a.m_YMin == b.m_YMin && a.m_Width == b.m_Width && a.m_Height == b.m_Height;
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Rect && this == (Rect)other;
        }

        public override int GetHashCode()
        {
            return m_XMin.GetHashCode() ^ m_YMin.GetHashCode() << 2 ^ m_Width.GetHashCode() >> 2 ^ m_Height.GetHashCode();
        }
    }
}
