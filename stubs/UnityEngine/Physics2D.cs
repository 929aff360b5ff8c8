// Stand-in for the engine's 2D physics: 2D colliders and bodies, and a geometric Physics2D.Raycast
// over the enabled colliders. No body is simulated: these hold what the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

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

    public class CircleCollider2D : Collider2D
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

    public class BoxCollider2D : Collider2D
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

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool simulated = true;
    }

    public struct RaycastHit2D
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

    public static class Physics2D
    {
        /// <summary>Marches along the ray in small steps; the first enabled collider (not on layer 2, "Ignore Raycast") it touches.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var hit = new RaycastHit2D();
            if (direction.sqrMagnitude <= 0f) return hit;
            Vector2 dir = direction / direction.magnitude;
            // An infinite distance is cut to 1000 units, so colliders farther away are never hit;
            // Unity's ray has no such limit.
            float reach = float.IsInfinity(distance) ? 1000f : distance;
            List<Collider2D> colliders = EngineLoop.FindObjects(typeof(Collider2D)).Cast<Collider2D>()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.layer != 2).ToList();
            // Points are only tested at multiples of 0.05 along the ray, so distance and point can
            // be off by up to one step and a collider thinner than a step can be passed over;
            // Unity finds the exact crossing. For example, a box whose near edge is 0.12 along the
            // ray gives a hit at distance 0.15.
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
}
