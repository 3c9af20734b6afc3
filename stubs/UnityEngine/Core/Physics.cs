// Stand-in for UnityEngine's Collider, BoxCollider and Physics: ray casts against oriented boxes, no simulation.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of colliders: a shape that ray casts can hit while enabled.
    /// </summary>
    public class Collider : Component
    {
        /// <summary>Whether ray casts can hit this collider.</summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// A box collider: a box of size around center, in the local space of its transform.
    /// </summary>
    public class BoxCollider : Collider
    {
        /// <summary>Size of the box in local space.</summary>
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Centre of the box in local space.</summary>
        public Vector3 center { get; set; }

        /// <summary>Distance along the ray to where it enters the box, or -1 when it misses or starts inside.</summary>
        internal float Intersect(Ray ray)
        {
            Transform t = transform;
            Vector3 origin = t.InverseTransformPoint(ray.origin);
            Vector3 direction = t.InverseTransformPoint(ray.origin + ray.direction) - origin;
            origin = origin - center;
            Vector3 half = size * 0.5f;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h[i] || o[i] > h[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i];
                float t2 = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }
    }

    /// <summary>
    /// Ray casts against the enabled box colliders of active scene objects.
    /// </summary>
    public static class Physics
    {
        /// <summary>Casts the ray up to maxDistance; on a hit, hitInfo tells the nearest collider, point and distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled)
                    {
                        continue;
                    }
                    float distance = box.Intersect(ray);
                    if (distance >= 0f && distance <= maxDistance && distance < best)
                    {
                        best = distance;
                        hitInfo.collider = box;
                        hitInfo.distance = distance;
                        hitInfo.point = ray.GetPoint(distance);
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
