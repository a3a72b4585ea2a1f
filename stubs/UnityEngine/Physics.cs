// Stand-in for UnityEngine.Physics: sphere sweeps and trigger messages, on collider bounds only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Sweeps and triggers test each enabled, active collider's world box, not its shape.
    /// </summary>
    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _overlaps = new HashSet<(Collider, Collider)>();

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            Vector3 sweep = direction.normalized * maxDistance;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Live())
            {
                Bounds b = collider.bounds;
                System.Func<float, float> gap = t => Mathf.Sqrt(b.SqrDistance(origin + sweep * t));
                // The gap is convex along the sweep: find its lowest point, then the first touch before it.
                float lo = 0, hi = 1;
                for (int i = 0; i < 60; i++)
                {
                    float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
                    if (gap(m1) <= gap(m2)) hi = m2; else lo = m1;
                }
                if (gap(lo) > radius)
                {
                    continue;
                }
                float touch = gap(0) <= radius ? 0 : lo, before = 0;
                for (int i = 0; i < 40 && touch > 0; i++)
                {
                    float m = (before + touch) / 2;
                    if (gap(m) <= radius) touch = m; else before = m;
                }
                Vector3 center = origin + sweep * touch;
                hits.Add(new RaycastHit { collider = collider, point = b.ClosestPoint(center), distance = touch * sweep.magnitude });
            }
            return hits.ToArray();
        }

        // Sends OnTriggerEnter on a pair's first overlapping frame and OnTriggerStay after, to both objects.
        internal static void SimulateTriggers()
        {
            List<Collider> live = Live();
            List<Bounds> bounds = live.ConvertAll(c => c.bounds);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider, string)> messages = new List<(Collider, Collider, string)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && bounds[i].Intersects(bounds[j]))
                    {
                        if (a.GetInstanceID() > b.GetInstanceID()) (a, b) = (b, a);
                        now.Add((a, b));
                        messages.Add((a, b, _overlaps.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter"));
                    }
                }
            }
            // A pair that stops overlapping is just dropped, so no OnTriggerExit is sent; unlike
            // Unity, no Rigidbody is needed either.
            _overlaps = now;
            foreach ((Collider a, Collider b, string message) in messages)
            {
                if (a != null && b != null)
                {
                    a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private static List<Collider> Live()
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && c.gameObject.activeInHierarchy) live.Add(c);
            }
            return live;
        }
    }
}
