// Stand-in for Unity's physics (UnityEngine), plain: rigidbodies integrate velocity, gravity and
// angular velocity each fixed step with the ground at y = 0; sphere and box colliders; overlapping
// colliders send OnTriggerEnter (a trigger involved) or OnCollisionEnter plus a simple bounce.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    /// <summary>
    /// Unity's None, FreezeRotation and FreezeAll members are not defined here.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// Nothing in this stub reads centerOfMass, whereas Unity uses it in its simulation.
        /// </summary>
        public Vector3 centerOfMass;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        /// <summary>
        /// The velocity changes at once, even on a kinematic body. Unity ignores forces on
        /// kinematic bodies and applies Force and Acceleration during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // Here the torque is divided by mass, where Unity uses the inertia tensor.
            angularVelocity += Change(transform.rotation * torque, mode);
        }

        /// <summary>Pushes away from the blast, falling off linearly to nothing at radius.</summary>
        public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 d = position - from;
            float dist = d.magnitude;
            // With a radius of 0, any body not exactly at the blast gets no push here, whereas
            // Unity then applies the full force at any distance.
            if (dist > radius) return;
            Vector3 dir = dist > 1e-4f ? d / dist : Vector3.up;
            AddForce(dir * force * (1 - dist / radius), mode);
        }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        internal bool Dynamic { get { return !isKinematic && gameObject.activeInHierarchy; } }

        internal void ApplyConstraints()
        {
            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The stand-in's plain physic material: share of the closing speed kept on a bounce.</summary>
        public float bounciness;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        internal virtual float Bottom() { return transform.position.y; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
        internal override float Bottom() { return WorldCenter.y - WorldRadius; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal Vector3 HalfExtents
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f; }
        }
        /// <summary>Half extents of the rotated box's axis-aligned bounds.</summary>
        internal Vector3 AabbExtents
        {
            get
            {
                Vector3 h = HalfExtents;
                Quaternion r = transform.rotation;
                Vector3 x = r * new Vector3(h.x, 0, 0), y = r * new Vector3(0, h.y, 0), z = r * new Vector3(0, 0, h.z);
                return new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
            }
        }
        internal override float Bottom() { return WorldCenter.y - AabbExtents.y; }
    }

    /// <summary>
    /// This class has no contacts or relativeVelocity, both of which Unity's Collision has.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        /// <summary>The other body's object when it has a rigidbody, else the collider's, as in Unity.</summary>
        public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : collider.gameObject; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>Unity's built-in layers; any other name gets the next free user layer on first ask.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            // An unknown name is added as a new layer here, whereas Unity returns -1 for any layer
            // name that is not set up.
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly bool[,] ignored = new bool[32, 32];
        static readonly HashSet<long> touching = new HashSet<long>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        internal static void Reset()
        {
            Array.Clear(ignored, 0, ignored.Length);
            touching.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        internal static void Simulate(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody) bodies.Add((Rigidbody)c);
                    else if (c is Collider && ((Collider)c).enabled) colliders.Add((Collider)c);
                }
            }
            foreach (Rigidbody rb in bodies) if (!rb.isKinematic) Integrate(rb, dt);
            // The stub keeps every non-kinematic body above an implicit ground at y = 0. Unity has
            // no such plane, so bodies there fall until a collider stops them.
            foreach (Rigidbody rb in bodies) if (!rb.isKinematic) Ground(rb, colliders);

            List<KeyValuePair<GameObject, object>> messages = new List<KeyValuePair<GameObject, object>>();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    Contact(colliders[i], colliders[j], now, messages);
            touching.Clear();
            touching.UnionWith(now);
            // Only the Enter messages are sent. Unity also sends the Stay and Exit messages for
            // collisions and triggers.
            foreach (KeyValuePair<GameObject, object> m in messages)
                Engine.SendMessage(m.Key, m.Value is Collision ? "OnCollisionEnter" : "OnTriggerEnter", m.Value);
        }

        static void Integrate(Rigidbody rb, float dt)
        {
            if (rb.useGravity) rb.velocity += gravity * dt;
            rb.velocity *= Mathf.Max(0, 1 - rb.drag * dt);
            rb.angularVelocity *= Mathf.Max(0, 1 - rb.angularDrag * dt);
            rb.ApplyConstraints();
            Transform t = rb.transform;
            t.position += rb.velocity * dt;
            float w = rb.angularVelocity.magnitude;
            if (w > 1e-5f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity / w) * t.rotation;
        }

        static void Ground(Rigidbody rb, List<Collider> colliders)
        {
            float bottom = float.PositiveInfinity, bounce = 0;
            foreach (Collider c in colliders)
                if (!c.isTrigger && c.attachedRigidbody == rb)
                {
                    bottom = Mathf.Min(bottom, c.Bottom());
                    bounce = Mathf.Max(bounce, c.bounciness);
                }
            if (bottom >= 0) return;
            rb.transform.position += new Vector3(0, -bottom, 0);
            if (rb.velocity.y < 0) rb.velocity.y = -rb.velocity.y * bounce;
        }

        static void Contact(Collider a, Collider b, HashSet<long> now, List<KeyValuePair<GameObject, object>> messages)
        {
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (ra == null && rb == null || ra == rb) return;
            if (ignored[a.gameObject.layer & 31, b.gameObject.layer & 31]) return;
            bool trigger = a.isTrigger || b.isTrigger;
            bool da = ra != null && ra.Dynamic, db = rb != null && rb.Dynamic;
            if (!trigger && !da && !db) return;
            Vector3 normal;
            float depth;
            if (!Overlap(a, b, out normal, out depth)) return;
            long key = Math.Min(a.id, b.id) * 100000000L + Math.Max(a.id, b.id);
            now.Add(key);
            if (!trigger) Resolve(da ? ra : null, db ? rb : null, normal, depth, Mathf.Max(a.bounciness, b.bounciness));
            if (touching.Contains(key)) return;
            if (trigger)
            {
                Tell(messages, a, ra, b);
                Tell(messages, b, rb, a);
            }
            else
            {
                Tell(messages, a, ra, new Collision { collider = b, rigidbody = rb });
                Tell(messages, b, rb, new Collision { collider = a, rigidbody = ra });
            }
        }

        static void Tell(List<KeyValuePair<GameObject, object>> messages, Collider self, Rigidbody body, object arg)
        {
            messages.Add(new KeyValuePair<GameObject, object>(self.gameObject, arg));
            if (body != null && body.gameObject != self.gameObject) messages.Add(new KeyValuePair<GameObject, object>(body.gameObject, arg));
        }

        static void Resolve(Rigidbody a, Rigidbody b, Vector3 n, float depth, float bounce)
        {
            float ia = a != null ? 1 / a.mass : 0, ib = b != null ? 1 / b.mass : 0;
            if (ia + ib == 0) return;
            float share = depth / (ia + ib);
            if (a != null) a.transform.position -= n * (share * ia);
            if (b != null) b.transform.position += n * (share * ib);
            Vector3 va = a != null ? a.velocity : Vector3.zero, vb = b != null ? b.velocity : Vector3.zero;
            float closing = Vector3.Dot(vb - va, n);
            if (closing >= 0) return;
            float j = -(1 + bounce) * closing / (ia + ib);
            if (a != null) { a.velocity -= n * (j * ia); a.ApplyConstraints(); }
            if (b != null) { b.velocity += n * (j * ib); b.ApplyConstraints(); }
        }

        /// <summary>Overlap of two colliders, with the normal pointing from a to b.</summary>
        static bool Overlap(Collider a, Collider b, out Vector3 normal, out float depth)
        {
            SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
            BoxCollider ba = a as BoxCollider, bb = b as BoxCollider;
            if (sa != null && sb != null)
            {
                Vector3 d = sb.WorldCenter - sa.WorldCenter;
                float dist = d.magnitude, r = sa.WorldRadius + sb.WorldRadius;
                normal = dist > 1e-5f ? d / dist : Vector3.up;
                depth = r - dist;
                return dist < r;
            }
            if (ba != null && sb != null) return SphereBox(sb, ba, out normal, out depth);
            if (sa != null && bb != null)
            {
                bool hit = SphereBox(sa, bb, out normal, out depth);
                normal = -normal;
                return hit;
            }
            if (ba != null && bb != null) return Boxes(ba, bb, out normal, out depth);
            normal = Vector3.up;
            depth = 0;
            return false;
        }

        /// <summary>Sphere against an oriented box; the normal points from the box to the sphere.</summary>
        static bool SphereBox(SphereCollider s, BoxCollider box, out Vector3 normal, out float depth)
        {
            Quaternion r = box.transform.rotation;
            Vector3 h = box.HalfExtents;
            Vector3 local = Quaternion.Inverse(r) * (s.WorldCenter - box.WorldCenter);
            Vector3 clamped = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            Vector3 diff = local - clamped;
            float dist = diff.magnitude, radius = s.WorldRadius;
            normal = Vector3.up;
            depth = 0;
            if (dist >= radius) return false;
            if (dist > 1e-5f)
            {
                normal = r * (diff / dist);
                depth = radius - dist;
                return true;
            }
            float px = h.x - Mathf.Abs(local.x), py = h.y - Mathf.Abs(local.y), pz = h.z - Mathf.Abs(local.z);
            Vector3 n;
            if (px <= py && px <= pz) { n = new Vector3(Mathf.Sign(local.x), 0, 0); depth = px + radius; }
            else if (py <= pz) { n = new Vector3(0, Mathf.Sign(local.y), 0); depth = py + radius; }
            else { n = new Vector3(0, 0, Mathf.Sign(local.z)); depth = pz + radius; }
            normal = r * n;
            return true;
        }

        /// <summary>Two boxes as their axis-aligned bounds.</summary>
        static bool Boxes(BoxCollider a, BoxCollider b, out Vector3 normal, out float depth)
        {
            // Rotated boxes are compared by their axis-aligned bounds, so two boxes can touch here
            // where Unity's oriented boxes would not.
            Vector3 d = b.WorldCenter - a.WorldCenter, e = a.AabbExtents + b.AabbExtents;
            float px = e.x - Mathf.Abs(d.x), py = e.y - Mathf.Abs(d.y), pz = e.z - Mathf.Abs(d.z);
            normal = Vector3.up;
            depth = Mathf.Min(px, Mathf.Min(py, pz));
            if (px <= 0 || py <= 0 || pz <= 0) return false;
            if (depth == px) normal = new Vector3(Mathf.Sign(d.x), 0, 0);
            else if (depth == py) normal = new Vector3(0, Mathf.Sign(d.y), 0);
            else normal = new Vector3(0, 0, Mathf.Sign(d.z));
            return true;
        }
    }
}
