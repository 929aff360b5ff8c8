// Stand-in for the Unity engine members the gameplay scripts use: cameras, renderers, 2D colliders
// and bodies, a geometric Physics2D.Raycast over the enabled colliders, the screen and the device.
// Nothing is drawn and no body is simulated: these hold what the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents
        {
            get { return size * 0.5f; }
        }

        public Vector3 min
        {
            get { return center - extents; }
        }

        public Vector3 max
        {
            get { return center + extents; }
        }
    }

    public partial struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public partial class Camera : Behaviour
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

    public partial class Renderer : Component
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

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public partial class LineRenderer : Renderer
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

    public partial class TrailRenderer : Renderer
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

    public partial class Collider2D : Behaviour
    {
        public Vector2 offset;

        public Bounds bounds
        {
            get { return new Bounds((Vector2)transform.position + offset, Extent() * 2f); }
        }

        internal virtual Vector3 Extent()
        {
            return Vector3.zero;
        }

        internal virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }

        /// <summary>The outward direction of the surface nearest the point.</summary>
        internal virtual Vector2 Normal(Vector2 point)
        {
            Vector2 d = point - ((Vector2)transform.position + offset);
            return d.sqrMagnitude > 0f ? d.normalized : Vector2.up;
        }
    }

    public partial class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector3 Extent()
        {
            float r = radius * Mathf.Abs(transform.lossyScale.x);
            return new Vector3(r, r, 0f);
        }

        internal override bool OverlapPoint(Vector2 point)
        {
            Vector2 center = (Vector2)transform.position + offset;
            return Vector2.Distance(point, center) <= radius * Mathf.Abs(transform.lossyScale.x);
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector3 Extent()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector3(size.x * Mathf.Abs(scale.x) / 2f, size.y * Mathf.Abs(scale.y) / 2f, 0f);
        }

        internal override Vector2 Normal(Vector2 point)
        {
            Vector2 d = point - ((Vector2)transform.position + offset);
            Vector3 e = Extent();
            float nx = e.x > 0f ? d.x / e.x : 0f;
            float ny = e.y > 0f ? d.y / e.y : 0f;
            if (Mathf.Abs(nx) >= Mathf.Abs(ny)) return new Vector2(nx >= 0f ? 1f : -1f, 0f);
            return new Vector2(0f, ny >= 0f ? 1f : -1f);
        }

        internal override bool OverlapPoint(Vector2 point)
        {
            Vector2 center = (Vector2)transform.position + offset;
            Vector3 scale = transform.lossyScale;
            return Mathf.Abs(point.x - center.x) <= size.x * Mathf.Abs(scale.x) / 2f
                && Mathf.Abs(point.y - center.y) <= size.y * Mathf.Abs(scale.y) / 2f;
        }
    }

    public partial class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool simulated = true;
    }

    public partial struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static partial class Physics2D
    {
        /// <summary>Marches along the ray in small steps; the first enabled collider (not on layer 2, "Ignore Raycast") it touches.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var hit = new RaycastHit2D();
            if (direction.sqrMagnitude <= 0f) return hit;
            Vector2 dir = direction / direction.magnitude;
            float reach = float.IsInfinity(distance) ? 1000f : distance;
            List<Collider2D> colliders = EngineLoop.FindObjects(typeof(Collider2D)).Cast<Collider2D>()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.layer != 2).ToList();
            const float step = 0.05f;
            for (float d = 0f; d <= reach; d += step)
            {
                Vector2 point = origin + dir * d;
                foreach (Collider2D c in colliders)
                {
                    if (!c.OverlapPoint(point)) continue;
                    hit.collider = c;
                    hit.point = point;
                    hit.normal = c.Normal(point);
                    hit.distance = d;
                    return hit;
                }
            }
            return hit;
        }
    }

    public partial struct ParticleCollisionEvent
    {
        public Vector3 normal;
        public Vector3 velocity;
    }

    public partial class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string clipName { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public bool Play(string animation)
        {
            clipName = animation;
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public partial class GameObject
    {
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.LiveObjects().Where(go => go.activeInHierarchy && go.CompareTag(tag)).ToArray();
        }
    }

    public static partial class EngineLoop
    {
        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(go => !go.destroyed).ToList();
        }
    }

    public partial struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static partial class Screen
    {
        public static int width = 1080;
        public static int height = 1920;

        public static Rect safeArea
        {
            get { return new Rect(0f, 0f, width, height); }
        }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }
    }

    public static partial class SystemInfo
    {
        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }
    }

    public partial class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public partial class Transform
    {
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * turn;
            else rotation = turn * rotation;
        }
    }

    public partial class Animator
    {
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public partial class ParticleSystem
    {
        public partial struct MainModule
        {
            internal ParticleSystem system;

            public float duration
            {
                get { return system != null ? system.mainDuration : 5f; }
            }
        }

        internal float mainDuration = 5f;

        public MainModule main
        {
            get { return new MainModule { system = this }; }
        }
    }

    /// <summary>Editor drawing; nothing is drawn.</summary>
    public static partial class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f);

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public partial struct Color
    {
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
    }

    public partial struct Rect
    {
        public Vector2 position
        {
            get { return new Vector2(x, y); }
            set { x = value.x; y = value.y; }
        }

        public static bool operator ==(Rect a, Rect b)
        {
            return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Rect r && this == r;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, width, height);
        }
    }

    public partial struct Vector2
    {
        public void Normalize()
        {
            Vector2 n = normalized;
            x = n.x;
            y = n.y;
        }

        public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal)
        {
            return inDirection - 2f * Dot(inNormal, inDirection) * inNormal;
        }
    }

    public partial struct Vector3
    {
        public static Vector3 Normalize(Vector3 value)
        {
            return value.normalized;
        }
    }

    public partial struct Quaternion
    {
        /// <summary>The rotation whose forward (z) is the given direction and whose up is as near upwards as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.sqrMagnitude == 0f) return identity;
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f) return FromToRotation(Vector3.forward, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return q;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return SlerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        private static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            if (dot > 0.9995f) return Lerp(a, b, t);
            double theta = Math.Acos(Math.Min(dot, 1f));
            float wa = (float)(Math.Sin((1 - t) * theta) / Math.Sin(theta));
            float wb = (float)(Math.Sin(t * theta) / Math.Sin(theta));
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w), 1f);
            return (float)(Math.Acos(dot) * 2.0 * 180.0 / Math.PI);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0f) return to;
            return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }
    }
}
