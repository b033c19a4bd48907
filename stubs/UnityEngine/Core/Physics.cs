// Stand-in for the Unity engine: plain physics - sphere/box colliders, rigidbody velocity, trigger messages and ray/box casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Collision" };

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        // Kept as state only: with no contact solver, nothing would hold a falling body up.
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            var w = transform.rotation * torque;
            // Torque acts as angular acceleration, with mass and inertia tensor taken as one:
            // Force and Acceleration add torque times deltaTime, while Impulse and VelocityChange
            // add it whole. In Unity, Force and Impulse are divided by the inertia tensor first.
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) w = w * Time.deltaTime;
            var v = angularVelocity + w;
            float m = v.magnitude;
            angularVelocity = m > maxAngularVelocity ? v * (maxAngularVelocity / m) : v;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { for (var t = go.tr; t != null; t = t.parentT) { var rb = t.go.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
        }

        public Bounds bounds { get { Box(out var min, out var max); return new Bounds((min + max) * 0.5f, max - min); } }

        internal abstract void Box(out Vector3 min, out Vector3 max);
        internal abstract bool Ray(Vector3 origin, Vector3 direction, out float distance);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal void World(out Vector3 c, out float r)
        {
            go.tr.World(out _, out _, out var s);
            c = go.tr.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override void Box(out Vector3 min, out Vector3 max)
        {
            World(out var c, out var r);
            min = c - new Vector3(r, r, r);
            max = c + new Vector3(r, r, r);
        }

        internal override bool Ray(Vector3 o, Vector3 d, out float t)
        {
            World(out var c, out var r);
            var m = o - c;
            float b = m.x * d.x + m.y * d.y + m.z * d.z, q = m.x * m.x + m.y * m.y + m.z * m.z - r * r;
            t = 0f;
            if (q <= 0f) return false;
            float disc = b * b - q;
            if (b > 0f || disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override void Box(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                var corner = go.tr.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                min = Vector3.Min(min, corner);
                max = Vector3.Max(max, corner);
            }
        }

        // The ray mapped into the box's own space (an affine map, so the ray parameter stays the world distance).
        internal override bool Ray(Vector3 o, Vector3 d, out float t)
        {
            var lo = go.tr.InverseTransformPoint(o);
            var ld = go.tr.InverseTransformPoint(o + d) - lo;
            return Physics.Slab(lo, ld, center - size * 0.5f, center + size * 0.5f, out t) && t > 0f;
        }

        internal bool Contains(Vector3 worldPoint, float radius)
        {
            var p = go.tr.InverseTransformPoint(worldPoint);
            var q = Vector3.Max(center - size * 0.5f, Vector3.Min(center + size * 0.5f, p));
            return Vector3.Distance(go.tr.TransformPoint(q), worldPoint) <= radius;
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { touching.Clear(); }

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (var go in Engine.objects)
                if (!go.destroyed && !go.pending && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        // Once per frame: bodies move by their velocity, then trigger pairs (one a trigger, one with a rigidbody) get Enter/Stay/Exit.
        internal static void Step(float dt)
        {
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || go.pending || !go.activeInHierarchy) continue;
                var rb = go.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic) continue;
                // Position simply advances by velocity. Drag and contacts never change velocity,
                // and solid colliders do not block motion, unlike in Unity's solver.
                go.tr.position = go.tr.position + rb.velocity * dt;
                if (!rb.freezeRotation && rb.angularVelocity.magnitude > 0f)
                    go.tr.rotation = Quaternion.Euler(rb.angularVelocity * (dt * 57.29578f)) * go.tr.rotation;
            }
            var all = Colliders();
            var boxes = new (Vector3 min, Vector3 max, Rigidbody rb)[all.Count];
            for (int i = 0; i < all.Count; i++) { all[i].Box(out var min, out var max); boxes[i] = (min, max, all[i].attachedRigidbody); }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (boxes[i].rb == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (j == i || (boxes[j].rb != null && j < i) || boxes[i].rb == boxes[j].rb) continue;
                    // Pairs of two solid colliders are skipped, so OnCollisionEnter, Stay and Exit
                    // are never sent, where Unity sends those for solid contacts involving a
                    // rigidbody.
                    if (!all[i].isTrigger && !all[j].isTrigger) continue;
                    if (!Apart(boxes[i].min, boxes[i].max, boxes[j].min, boxes[j].max) && Overlap(all[i], all[j]))
                        now.Add(all[i].GetInstanceID() < all[j].GetInstanceID() ? (all[i], all[j]) : (all[j], all[i]));
                }
            }
            var present = new HashSet<Collider>(all);
            foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && present.Contains(pair.Item1) && present.Contains(pair.Item2)) Send(pair, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            Notify(pair.a, pair.b, message);
            Notify(pair.b, pair.a, message);
        }

        static void Notify(Collider self, Collider other, string message)
        {
            Engine.SendTrigger(self.go, message, other);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.go != self.go) Engine.SendTrigger(rb.go, message, other);
        }

        // The enabled colliders of active objects that meet `reach` (enabled or not), by the same test as the trigger pairs.
        internal static List<Collider> Overlapping(Collider reach)
        {
            reach.Box(out var min, out var max);
            return Colliders().FindAll(c => { c.Box(out var cmin, out var cmax); return c != reach && !Apart(min, max, cmin, cmax) && Overlap(reach, c); });
        }

        static bool Apart(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y || amax.z < bmin.z || bmax.z < amin.z;
        }

        /// <summary>
        /// Box against box is only a bounds test, so rotated boxes whose bounds meet count as
        /// touching even when the boxes themselves do not; Unity tests the exact shapes.
        /// </summary>
        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa)
            {
                sa.World(out var ca, out var ra);
                if (b is SphereCollider sb) { sb.World(out var cb, out var rb); return Vector3.Distance(ca, cb) <= ra + rb; }
                if (b is BoxCollider bb) return bb.Contains(ca, ra);
            }
            else if (b is SphereCollider) return Overlap(b, a);
            return true;  // two boxes: their world bounds already meet
        }

        internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), lo = At(min, i), hi = At(max, i);
                if (Math.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) { t = 0f; return false; } continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far && far >= 0f;
        }

        static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        static bool Hits(int layerMask, Collider c) { return (layerMask & (1 << c.go.layer)) != 0; }

        // Hits along the ray, nearest first; a collider the ray starts inside is not reported.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var d = ray.direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
                if (Hits(layerMask, c) && c.Ray(ray.origin, d, out var t) && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, point = ray.origin + d * t, distance = t });
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
        }

        // The box swept along direction against each collider's world bounds; colliders it starts in come first, at distance 0.
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var d = direction.normalized;
            var e = Vector3.zero;
            for (int i = 0; i < 8; i++)
                e = Vector3.Max(e, orientation * Vector3.Scale(halfExtents, new Vector3((i & 1) * 2 - 1, ((i >> 1) & 1) * 2 - 1, ((i >> 2) & 1) * 2 - 1)));
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
            {
                if (!Hits(layerMask, c)) continue;
                c.Box(out var min, out var max);
                // Each collider is tested by its world bounds grown by the swept box's
                // axis-aligned half-size, not by its exact shape as in Unity. The reported point
                // is the swept center clamped into those bounds, not a point on the collider's
                // surface.
                if (!Slab(center, d, min - e, max + e, out var t) || t > maxDistance) continue;
                hits.Add(t <= 0f ? new RaycastHit { collider = c, point = Vector3.zero, distance = 0f }
                    : new RaycastHit { collider = c, point = Vector3.Max(min, Vector3.Min(max, center + d * t)), distance = t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
