// Stand-in for the engine's renderers (Renderer, SpriteRenderer, LineRenderer, TrailRenderer): they
// hold what the scripts set and read; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        /// <summary>Size of the drawn art; nothing is loaded, so it is what was set.</summary>
        public Vector3 size;
        public Material material = new Material();

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(value, 0)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        public void Clear()
        {
            positions = new Vector3[0];
        }
    }
}
