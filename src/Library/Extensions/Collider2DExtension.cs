using UnityEngine;
namespace Library.Extensions
{
    public static class Collider2DExtension
    {
        /// <summary>
        /// Destination must match the source's collider type, or the cast gives null and the
        /// assignment throws. Other collider types copy only the offset.
        /// </summary>
        public static void CopyFrom(this Collider2D destCollider, Collider2D sourceCollider)
        {
            // copy collider shape
            if (sourceCollider is BoxCollider2D)
            {
                (destCollider as BoxCollider2D).size = (sourceCollider as BoxCollider2D).size;
            }
            else if (sourceCollider is PolygonCollider2D)
            {
                (destCollider as PolygonCollider2D).points = (sourceCollider as PolygonCollider2D).points;
            }
            else if (sourceCollider is CircleCollider2D)
            {
                (destCollider as CircleCollider2D).radius = (sourceCollider as CircleCollider2D).radius;
            }
            destCollider.offset = sourceCollider.offset;
        }
        /// <summary>
        /// Checks whether the bounds of this collider overlap the other collider's bounds, ignoring depth.
        /// </summary>
        /// <param name="thisCollider">Collider to test.</param>
        /// <param name="otherCollider">To overlap with this object.</param>
        /// <returns>True if objects are overlapping.</returns>
        public static bool IsOverlapping(this Collider2D thisCollider, Collider2D otherCollider)
        {
            var bounds = thisCollider.bounds;
            var otherBounds = otherCollider.bounds;
            // Stretches only this collider's depth to -999..999, so z differences inside that span
            // never block the intersection.
            bounds.SetMinMax(bounds.min.SetZ(-999), bounds.max.SetZ(999));
            return bounds.Intersects(otherBounds);
        }
    }
}
