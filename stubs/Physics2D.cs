// Stand-in for Unity's 2D physics: collider shapes placed by their Transforms, and point, overlap and ray
// queries over every enabled Collider2D on an active GameObject (no bodies, no simulation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };

        // The project's layers are named "Layer_N"; an unknown name is -1, as in Unity.
        public static int NameToLayer(string layerName)
        {
            if (layerName != null && layerName.StartsWith("Layer_", StringComparison.Ordinal)
                && int.TryParse(layerName.Substring(6), out var layer) && layer >= 0 && layer < 32)
                return layer;
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                var layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public struct ContactFilter2D
    {
        public bool useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
            useLayerMask = true;
        }

        /// <summary>
        /// Only the layer mask is checked; Unity's ContactFilter2D can also filter by triggers,
        /// depth and normal angle, settings this stub does not have.
        /// </summary>
        internal bool Accepts(Collider2D collider) =>
            !useLayerMask || (layerMask.value & (1 << collider.gameObject.layer)) != 0;
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        /// <summary>
        /// Only point, distance and collider are kept; Unity's RaycastHit2D also reports the
        /// surface normal and fraction, which are absent here.
        /// </summary>
        public Collider2D collider { get; internal set; }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        // World box of the shape; empty (all zero) while the collider is disabled or its object inactive.
        public Bounds bounds
        {
            get
            {
                if (!isActiveAndEnabled) return default;
                return WorldBounds();
            }
        }

        public bool OverlapPoint(Vector2 point) => isActiveAndEnabled && Contains(point);

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            if (!isActiveAndEnabled) return 0;
            var own = bounds;
            int count = 0;
            foreach (var other in Physics2D.World())
            {
                if (count >= results.Length) break;
                if (other == this || !contactFilter.Accepts(other)) continue;
                var b = other.bounds;
                // Only the world boxes are compared, so two colliders whose boxes touch count as
                // overlapping even when their shapes do not, unlike Unity, which tests the shapes
                // themselves.
                if (own.min.x <= b.max.x && own.max.x >= b.min.x && own.min.y <= b.max.y && own.max.y >= b.min.y)
                    results[count++] = other;
            }
            return count;
        }

        // The shape's outline in local space (offset included); box and polygon share the queries below.
        internal abstract Vector2[] LocalOutline();

        internal Bounds WorldBounds()
        {
            var outline = LocalOutline();
            if (outline.Length == 0) return new Bounds(transform.TransformPoint(offset), Vector3.zero);
            var b = new Bounds(transform.TransformPoint(outline[0]), Vector3.zero);
            for (int i = 1; i < outline.Length; i++) b.Encapsulate(transform.TransformPoint(outline[i]));
            return b;
        }

        Vector2 ToLocal(Vector2 world) => transform.InverseTransformPoint(new Vector3(world.x, world.y, transform.position.z));

        internal bool Contains(Vector2 world) => LocalContains(ToLocal(world));

        // Even-odd rule over the outline.
        internal virtual bool LocalContains(Vector2 p)
        {
            var o = LocalOutline();
            bool inside = false;
            for (int i = 0, j = o.Length - 1; i < o.Length; j = i++)
            {
                if ((o[i].y > p.y) != (o[j].y > p.y)
                    && p.x < (o[j].x - o[i].x) * (p.y - o[i].y) / (o[j].y - o[i].y) + o[i].x)
                    inside = !inside;
            }
            return inside;
        }

        // Distance along a unit world direction to the shape; 0 when the origin is inside.
        // Worked in local space: the affine map keeps the ray parameter, so it is the world distance.
        internal bool Cast(Vector2 origin, Vector2 direction, out float distance)
        {
            distance = 0;
            var p = ToLocal(origin);
            if (LocalContains(p)) return true;
            var d = ToLocal(origin + direction) - p;
            var o = LocalOutline();
            distance = float.PositiveInfinity;
            for (int i = 0, j = o.Length - 1; i < o.Length; j = i++)
            {
                var e = o[i] - o[j];
                var denom = Cross(d, e);
                if (Math.Abs(denom) < 1e-9f) continue;
                var ap = o[j] - p;
                var t = Cross(ap, e) / denom;
                var u = Cross(ap, d) / denom;
                if (t >= 0 && u >= 0 && u <= 1 && t < distance) distance = t;
            }
            return !float.IsPositiveInfinity(distance);
        }

        static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2[] LocalOutline()
        {
            var h = size * 0.5f;
            return new[]
            {
                offset + new Vector2(-h.x, -h.y), offset + new Vector2(h.x, -h.y),
                offset + new Vector2(h.x, h.y), offset + new Vector2(-h.x, h.y),
            };
        }

        internal override bool LocalContains(Vector2 p)
        {
            var h = size * 0.5f;
            return Math.Abs(p.x - offset.x) <= Math.Abs(h.x) && Math.Abs(p.y - offset.y) <= Math.Abs(h.y);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        Vector2[] path = new Vector2[0];

        // Copied in and out, as Unity does.
        public Vector2[] points
        {
            get => (Vector2[])path.Clone();
            set => path = value == null ? new Vector2[0] : (Vector2[])value.Clone();
        }

        internal override Vector2[] LocalOutline()
        {
            var o = new Vector2[path.Length];
            for (int i = 0; i < path.Length; i++) o[i] = path[i] + offset;
            return o;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// The radius is ignored and the outline is empty, so a circle never contains a point or
        /// stops a ray, and its bounds shrink to a point at its offset, unlike Unity, where it is a
        /// disc of that radius.
        /// </summary>
        internal override Vector2[] LocalOutline() => new Vector2[0];
    }

    public static class Physics2D
    {
        // The physics world: every enabled collider on an active GameObject.
        internal static IEnumerable<Collider2D> World()
        {
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c && c.isActiveAndEnabled) yield return c;
        }

        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in World())
            {
                if (!contactFilter.Accepts(c) || !c.Cast(origin, direction, out var d)) continue;
                hits.Add(new RaycastHit2D { point = origin + direction * d, distance = d, collider = c });
            }
            var sorted = hits.OrderBy(h => h.distance).ToList(); // nearest first (stable)
            int count = Math.Min(sorted.Count, results.Length);
            for (int i = 0; i < count; i++) results[i] = sorted[i];
            return count;
        }
    }
}
