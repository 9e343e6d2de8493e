// Stand-in for the engine's physics (UnityEngine): Rigidbody bodies moved each step under gravity,
// sphere and box colliders following their transforms, trigger and collision messages on first
// overlap (also to disabled scripts, as the engine sends them), a plain bounce off solid contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        // Closest point of the collider's volume to p, and whether p lies inside.
        internal virtual Vector3 Closest(Vector3 p, out bool inside) { inside = false; return transform.position; }
        internal virtual float Radius { get { return 0; } }
        internal virtual Vector3 WorldCenter { get { return transform.position; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override Vector3 Closest(Vector3 p, out bool inside)
        {
            Vector3 d = p - WorldCenter; float r = Radius;
            inside = d.sqrMagnitude <= r * r;
            return inside ? p : WorldCenter + d.normalized * r;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal override Vector3 Closest(Vector3 p, out bool inside)
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            Quaternion r = transform.rotation;
            Vector3 l = Quaternion.Inverse(r) * (p - WorldCenter);
            Vector3 c = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
            inside = c == l;
            return WorldCenter + r * c;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>
        /// Every solid contact reflects the inward speed by this fixed factor, unlike Unity, which
        /// combines the bounciness of the two colliders' physic materials, zero by default.
        /// </summary>
        public const float Restitution = 0.5f;
        static readonly HashSet<long> sIgnored = new HashSet<long>();
        static HashSet<long> sTouching = new HashSet<long>();

        static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) ^ (y & 0xffffffffL) : (y << 32) ^ (x & 0xffffffffL);
        }
        public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) sIgnored.Add(Key(a, b)); else sIgnored.Remove(Key(a, b));
        }

        // One step: bodies move (in sub-steps short enough that a ball cannot pass through a thin
        // volume), then every sphere body is tested against every other collider.
        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Component c in World.Components.ToArray())
            {
                if (c.mDestroyed || !c.gameObject.activeInHierarchy) continue;
                Collider col = c as Collider;
                if (col != null && col.enabled) colliders.Add(col);
                Rigidbody rb = c as Rigidbody;
                if (rb != null && !rb.isKinematic) bodies.Add(rb);
            }
            HashSet<long> touching = new HashSet<long>();
            foreach (Rigidbody rb in bodies)
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                // Only a SphereCollider on the body's own object takes part in contacts, so a body
                // with just a box collider, or with colliders on children, passes through
                // everything, unlike Unity.
                SphereCollider own = rb.GetComponent<SphereCollider>();
                float r = own != null ? Mathf.Max(own.Radius, 0.01f) : 0.1f;
                int steps = Mathf.Clamp(Mathf.CeilToInt(rb.velocity.magnitude * dt / (r * 0.5f)), 1, 20);
                float h = dt / steps;
                for (int i = 0; i < steps && rb; i++)
                {
                    rb.transform.position += rb.velocity * h;
                    if (rb.angularVelocity.sqrMagnitude > 0)
                        rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * h * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
                    if (own != null && own.enabled) Contacts(rb, own, colliders, touching);
                }
            }
            sTouching = touching;
        }

        static void Contacts(Rigidbody rb, SphereCollider own, List<Collider> colliders, HashSet<long> touching)
        {
            foreach (Collider other in colliders)
            {
                if (other == own || !other || !own || other.attachedRigidbody == rb) continue;
                long key = Key(own, other);
                if (sIgnored.Contains(key) || touching.Contains(key)) continue;
                Vector3 c = own.WorldCenter;
                bool inside;
                Vector3 p = other.Closest(c, out inside);
                float reach = own.Radius + other.Radius;
                Vector3 d = c - (other is SphereCollider ? other.WorldCenter : p);
                bool overlap = other is SphereCollider ? d.magnitude <= reach : inside || (c - p).sqrMagnitude <= own.Radius * own.Radius;
                if (!overlap) continue;
                touching.Add(key);
                // Only Enter messages are sent, on the step a pair starts to overlap; Unity also
                // sends Stay and Exit messages, which this stub never sends.
                bool first = !sTouching.Contains(key);
                if (own.isTrigger || other.isTrigger)
                {
                    if (first) { Send(own.gameObject, "OnTriggerEnter", other); Send(other.gameObject, "OnTriggerEnter", own); }
                    continue;
                }
                Vector3 n = other is SphereCollider ? d.normalized : inside ? (c - other.WorldCenter).normalized : (c - p).normalized;
                if (n.sqrMagnitude < 0.5f) n = Vector3.up;
                float vn = Vector3.Dot(rb.velocity, n);
                // Only this body's velocity and position change; another body it hits is not
                // pushed back, unlike Unity, which shares the impulse between the bodies by mass.
                if (vn < 0) rb.velocity -= (1f + Restitution) * vn * n;
                Vector3 surface = other is SphereCollider ? other.WorldCenter + n * reach : p + n * own.Radius;
                if (!inside || other is SphereCollider) rb.transform.position += surface - c;
                else rb.transform.position += (p - c) + n * own.Radius;
                if (first)
                {
                    Send(own.gameObject, "OnCollisionEnter", new Collision { collider = other });
                    Send(other.gameObject, "OnCollisionEnter", new Collision { collider = own });
                }
            }
        }

        // Collision and trigger messages reach disabled scripts too, as the engine sends them.
        static void Send(GameObject go, string message, object arg)
        {
            if (!go) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.mDestroyed && mb.mAwoken) Messages.Call(mb, message, arg, true);
            }
        }
    }
}
