// Stand-in for Unity's physics (UnityEngine.Collider, Physics, RaycastHit): every collider is a sphere; casts
// skip triggers and colliders they start inside; a trigger that starts to overlap a collider gets OnTriggerEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Colliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider col && col.enabled && !col.destroyed) all.Add(col);
            return all;
        }

        // Hits sorted by distance; a collider that the sphere already overlaps at the origin has distance 0.
        static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                // Triggers are always skipped, whereas Unity's casts hit triggers by default
                // through Physics.queriesHitTriggers.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 center = c.transform.position, m = origin - center;
                float reach = c.radius + radius, b = Vector3.Dot(m, d), e = Vector3.Dot(m, m) - reach * reach;
                if (e <= 0) { hits.Add(new RaycastHit { collider = c, point = origin }); continue; }
                float disc = b * b - e;
                if (b > 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t > maxDistance) continue;
                Vector3 sphereAt = origin + d * t;
                hits.Add(new RaycastHit { collider = c, distance = t, point = center + (sphereAt - center).normalized * c.radius });
            }
            hits.Sort((p, q) => p.distance.CompareTo(q.distance));
            return hits;
        }

        static bool First(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.Find(h => h.distance > 0);
            return hit.collider != null;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            First(Cast(origin, radius, direction, maxDistance, DefaultRaycastLayers), out hitInfo);

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) =>
            Cast(origin, radius, direction, maxDistance, DefaultRaycastLayers).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            First(Cast(origin, 0, direction, maxDistance, layerMask), out hitInfo);

        internal static void Step()
        {
            List<Collider> all = Colliders();
            foreach (Collider trigger in all)
            {
                if (!trigger.isTrigger) continue;
                foreach (Collider other in all)
                {
                    if (other.gameObject == trigger.gameObject) continue;
                    bool overlap = Vector3.Distance(trigger.transform.position, other.transform.position) <= trigger.radius + other.radius;
                    if (!overlap) touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other)) && !trigger.destroyed)
                        foreach (Component c in trigger.gameObject.components.ToArray())
                            if (c is MonoBehaviour) Engine.Send(c, "OnTriggerEnter", other);
                }
            }
        }

        internal static void Reset() => touching.Clear();
    }
}
