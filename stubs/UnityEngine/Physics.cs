// Plain stand-in for the Unity engine, not the engine: every collider is a sphere about its object's
// position, and casts find the nearest one along a ray.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        internal float size => radius * MathF.Max(MathF.Abs(transform.localScale.x), MathF.Max(MathF.Abs(transform.localScale.y), MathF.Abs(transform.localScale.z)));
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>Unity's layer matrix: colliders on an ignored pair of layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) => ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static bool Touch(Collider a, Collider b) =>
            !ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)))
            && (a.transform.position.n - b.transform.position.n).Length() < a.size + b.size;

        /// <summary>The nearest collider that a sphere moved along the ray meets, skipping any that the ray starts inside.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            N.Vector3 d = N.Vector3.Normalize(direction.n);
            foreach (Collider c in Engine.Live<Collider>())
            {
                N.Vector3 m = c.transform.position.n - origin.n;
                float r = c.size + radius, along = N.Vector3.Dot(m, d), aside = m.LengthSquared() - along * along;
                if (m.Length() < c.size || aside > r * r) continue;
                float distance = along - MathF.Sqrt(r * r - aside);
                if (distance < 0 || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo.collider = c;
                hitInfo.distance = distance;
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => SphereCast(origin, 0, direction, out hitInfo, maxDistance);
    }
}
