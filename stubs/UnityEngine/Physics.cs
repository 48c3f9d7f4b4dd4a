// Stand-in for the Unity engine: plain rigid bodies, box and sphere colliders, triggers and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>
        /// Setting position here writes the transform at once, unlike Unity, where a rigidbody's
        /// new position is applied at the next physics step.
        /// </summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size => extents * 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public class Collider : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal Vector3 WorldCenter(Vector3 center) => transform.position + Vector3.Scale(center, transform.lossyScale);
    }

    // Axis aligned: the rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(WorldCenter(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        public override Bounds bounds => new Bounds(WorldCenter(center), Vector3.one * (2f * WorldRadius));
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>
    /// Only point and collider are filled in; Unity's hit also reports distance, normal and more.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
        public static Vector3 gravity = DefaultGravity;

        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Reset() { gravity = DefaultGravity; touching.Clear(); }

        static IEnumerable<T> Live<T>() where T : Component =>
            GameObject.Live.SelectMany(g => g.components.OfType<T>()).ToArray();

        // One fixed step: move the bodies, then report new trigger overlaps and contacts.
        internal static void Step(float dt)
        {
            Collider[] fixedSolids = Live<Collider>()
                .Where(c => c.enabled && !c.isTrigger && (c.attachedRigidbody == null || c.attachedRigidbody.isKinematic)).ToArray();
            foreach (Rigidbody r in Live<Rigidbody>())
            {
                if (r.isKinematic) continue;
                if (r.useGravity) r.velocity += gravity * dt;
                // Bodies are only moved here and never pushed apart or bounced, and their velocity
                // is kept after a contact, unlike Unity, which resolves the contact.
                Move(r, r.velocity * dt, fixedSolids);
                float w = r.angularVelocity.magnitude;
                if (w > 0f) r.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, r.angularVelocity) * r.transform.rotation;
            }

            Collider[] all = Live<Collider>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(int, int)>();
            var events = new List<(Collider a, Collider b, bool trigger)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Trigger pairs go on to the overlap test even when neither collider has a
                    // rigidbody, unlike Unity, which sends trigger messages only when one of the
                    // pair has one.
                    if (!trigger && !(ra != null && !ra.isKinematic) && !(rb != null && !rb.isKinematic)) continue;
                    if (!Overlap(a, b)) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!touching.Contains(key)) events.Add((a, b, trigger));
                }
            touching.Clear();
            touching.UnionWith(now);

            // Only enter messages are sent; unlike Unity, this stub sends no Stay or Exit
            // messages.
            foreach (var (a, b, trigger) in events)
            {
                if (trigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                else
                {
                    Send(a, "OnCollisionEnter", new Collision { collider = b });
                    Send(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
        }

        // A fast body does not pass through a thin solid collider: it moves in short pieces and
        // stops where it first touches one; the contact is then reported.
        static void Move(Rigidbody r, Vector3 move, Collider[] fixedSolids)
        {
            Collider[] own = r.gameObject.GetComponentsInChildren<Collider>().Where(c => c.enabled && !c.isTrigger).ToArray();
            float reach = float.MaxValue;
            foreach (Collider c in own)
            {
                Vector3 s = c.bounds.size;
                reach = Mathf.Min(reach, Mathf.Min(s.x, Mathf.Min(s.y, s.z)) * 0.25f);
            }
            Collider[] others = fixedSolids.Where(c => c.attachedRigidbody != r).ToArray();
            int pieces = own.Length == 0 || others.Length == 0 || reach <= 0f ? 1
                : Mathf.Clamp(Mathf.CeilToInt(move.magnitude / reach), 1, 64);
            if (pieces > 1)
                others = others.Where(b => !own.Any(a => Overlap(a, b))).ToArray();   // not those it already touches
            for (int i = 0; i < pieces; i++)
            {
                r.transform.position += move / pieces;
                if (pieces > 1 && own.Any(a => others.Any(b => Overlap(a, b)))) return;
            }
        }

        // To the collider's object and, if elsewhere, to its rigidbody's object.
        static void Send(Collider to, string message, object arg)
        {
            if (to.destroyed || to.gameObject == null) return;
            Engine.SendEvent(to.gameObject, message, arg);
            Rigidbody r = to.attachedRigidbody;
            if (r != null && r.gameObject != to.gameObject) Engine.SendEvent(r.gameObject, message, arg);
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                float r = sa.WorldRadius + sb.WorldRadius;
                return (sa.bounds.center - sb.bounds.center).sqrMagnitude <= r * r;
            }
            if (a is SphereCollider s1) return SphereBox(s1, b.bounds);
            if (b is SphereCollider s2) return SphereBox(s2, a.bounds);
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x <= y.max.x && y.min.x <= x.max.x && x.min.y <= y.max.y && y.min.y <= x.max.y
                && x.min.z <= y.max.z && y.min.z <= x.max.z;
        }

        static bool SphereBox(SphereCollider s, Bounds box)
        {
            Vector3 c = s.bounds.center, min = box.min, max = box.max;
            Vector3 closest = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
            float r = s.WorldRadius;
            return (closest - c).sqrMagnitude <= r * r;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);

        // Nearest box collider (triggers too) on the mask's layers that the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            foreach (BoxCollider box in Live<BoxCollider>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                if (!RayBox(origin, d, box.bounds, out float t) || t > best) continue;
                best = t;
                found = true;
                hit = new RaycastHit { point = origin + d * t, collider = box };
            }
            return found;
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float tEnter)
        {
            tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, mn = { b.min.x, b.min.y, b.min.z }, mx = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(da[i]) < 1e-12f)
                {
                    if (oa[i] < mn[i] || oa[i] > mx[i]) return false;
                    continue;
                }
                float t1 = (mn[i] - oa[i]) / da[i], t2 = (mx[i] - oa[i]) / da[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tEnter) tEnter = t1;
                tExit = Mathf.Min(tExit, t2);
            }
            return tEnter <= tExit && tEnter >= 0f;
        }
    }
}
