// Stand-in for UnityEngine.Camera: an orthographic view whose points the scripts convert; nothing is
// drawn.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;
        public float nearClipPlane = 0.3f;

        /// <summary>The enabled camera tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get { return EngineLoop.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        /// <summary>Viewport point (0..1 across the view, z the distance in front of the camera) of a world point.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x + halfWidth) / (2f * halfWidth), (position.y - c.y + halfHeight) / (2f * halfHeight), position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            Vector3 c = transform.position;
            return new Vector3(c.x - halfWidth + position.x * 2f * halfWidth, c.y - halfHeight + position.y * 2f * halfHeight, c.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }
}
