// Stand-in for UnityEngine.Gizmos, the editor's drawing; nothing is drawn.
namespace UnityEngine
{
    /// <summary>Editor drawing; nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f);

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
