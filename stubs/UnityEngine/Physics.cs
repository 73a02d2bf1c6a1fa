// Stand-in for the Unity engine (UnityEngine): plain physics. Box and sphere colliders by their
// world bounds, raycasts, CheckSphere, trigger messages and rigidbodies that move by their velocity,
// fall and are stopped by solid colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal struct Box
    {
        public Vector3 min, max;

        public bool Overlaps(Box o) =>
            min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;

        public bool Contains(Vector3 p) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        public float DistanceTo(Vector3 p)
        {
            var d = new Vector3(Math.Max(0f, Math.Max(min.x - p.x, p.x - max.x)), Math.Max(0f, Math.Max(min.y - p.y, p.y - max.y)),
                Math.Max(0f, Math.Max(min.z - p.z, p.z - max.z)));
            return d.magnitude;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        internal abstract Vector3 extents { get; }
        internal Box Bounds(Vector3 offset)
        {
            Vector3 c = transform.position + center + offset;
            // Bounds ignore the transform's rotation and scale, so each collider here is an
            // axis-aligned box; in Unity a BoxCollider turns and scales with its transform.
            return new Box { min = c - extents, max = c + extents };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override Vector3 extents => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// A sphere is handled as the cube around it, so its corners count for rays, overlaps and
        /// CheckSphere in this stub, while Unity tests the real sphere.
        /// </summary>
        internal override Vector3 extents => new Vector3(radius, radius, radius);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;

        // The force acts for one fixed step, as ForceMode.Force does.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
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
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>
        /// Gravity is fixed in this stub, while Unity's Physics.gravity is public and can be set.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (var c in Engine.activeScene.components)
                if (c is Collider col && !c.destroyed && c.gameObject.activeInHierarchy) list.Add(col);
            return list;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest hit; a ray does not hit a collider that it starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Box b = c.Bounds(Vector3.zero);
                if (b.Contains(origin)) continue;
                float tMin = 0f, tMax = float.MaxValue;
                for (int i = 0; i < 3 && tMin <= tMax; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i]) tMin = float.MaxValue;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                }
                if (tMin <= tMax && tMin <= best)
                {
                    best = tMin;
                    found = true;
                    hitInfo = new RaycastHit { collider = c, distance = tMin, point = origin + d * tMin };
                }
            }
            return found;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (var c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Bounds(Vector3.zero).DistanceTo(position) <= radius) return true;
            return false;
        }

        internal static void Reset() => touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            foreach (var c in Engine.activeScene.components.ToArray())
                if (c is Rigidbody rb && !rb.destroyed && !rb.isKinematic && rb.gameObject.activeInHierarchy) Move(rb, colliders, dt);

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider t = colliders[i];
                if (!t.isTrigger) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider o = colliders[j];
                    if (o.gameObject == t.gameObject || (o.isTrigger && j < i)) continue;
                    if (t.GetComponent<Rigidbody>() == null && o.GetComponent<Rigidbody>() == null) continue;
                    if (t.Bounds(Vector3.zero).Overlaps(o.Bounds(Vector3.zero))) now.Add((t, o));
                }
            }
            foreach (var pair in now)
                Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Message(pair, "OnTriggerExit");
            touching = now;
        }

        static void Message((Collider, Collider) pair, string message)
        {
            foreach (var c in pair.Item1.gameObject.components.ToArray())
                if (c is MonoBehaviour) Engine.Send(c, message, pair.Item2);
            foreach (var c in pair.Item2.gameObject.components.ToArray())
                if (c is MonoBehaviour) Engine.Send(c, message, pair.Item1);
        }

        // Moves axis by axis; a move into a solid collider that the body did not already touch is stopped.
        static void Move(Rigidbody rb, List<Collider> colliders, float dt)
        {
            if (rb.useGravity) rb.velocity += gravity * dt;
            var own = new List<Collider>();
            var others = new List<Collider>();
            foreach (var c in colliders)
                if (!c.isTrigger) (c.gameObject == rb.gameObject ? own : others).Add(c);
            Vector3 offset = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                Vector3 step = Vector3.zero;
                step[axis] = rb.velocity[axis] * dt;
                if (step[axis] == 0f) continue;
                bool blocked = false;
                foreach (var mine in own)
                    foreach (var o in others)
                        if (mine.Bounds(offset + step).Overlaps(o.Bounds(Vector3.zero)) && !mine.Bounds(offset).Overlaps(o.Bounds(Vector3.zero)))
                            blocked = true;
                // A blocked axis only loses its velocity and the body stays put on that axis, with
                // none of the bounce, friction or push-out that Unity's solver applies.
                if (blocked)
                {
                    Vector3 v = rb.velocity;
                    v[axis] = 0f;
                    rb.velocity = v;
                }
                else offset += step;
            }
            rb.transform.position += offset;
        }
    }
}
