// Stand-in for Unity's engine (UnityEngine): Physics.Raycast, Rigidbody, colliders, joints, Collision. No simulation. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Cast(origin, direction, float.PositiveInfinity, ~(1 << 2), out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);
        }

        // Tests the enabled colliders of active scene objects; the nearest hit wins.
        static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var dir = direction.normalized;
            bool found = false;
            foreach (var c in Engine.comps)
            {
                var col = c as Collider;
                if (col == null || !col.enabled || !col.go.inScene || !col.go.activeSelf || (layerMask & (1 << col.go.layer)) == 0) continue;
                float t = col.Hit(origin, dir);
                if (t < 0 || t > distance) continue;
                distance = t;
                found = true;
                hitInfo = new RaycastHit { collider = col, distance = t, point = origin + dir * t };
            }
            return found;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Rigidbody : Component
    {
        bool sleeping = true;

        public float mass = 1;
        public bool isKinematic;
        public bool detectCollisions = true;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// Force calls here only wake the body and move nothing, since nothing is simulated; Unity
        /// applies the force in its physics step.
        /// </summary>
        public void AddForce(Vector3 force) { sleeping = false; }
        public void AddForce(float x, float y, float z) { sleeping = false; }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { sleeping = false; }
        public bool IsSleeping() { return sleeping; }
        public void WakeUp() { sleeping = false; }
        public void Sleep() { sleeping = true; }
    }

    public class ConstantForce : Behaviour
    {
        /// <summary>
        /// Only stored here and never applied, while Unity adds this force to the attached
        /// Rigidbody every physics step.
        /// </summary>
        public Vector3 force;
    }

    // A plain Collider (and a BoxCollider or MeshCollider) is an axis-aligned box: centre at the
    // transform's position, size its localScale.
    public class Collider : Component
    {
        public bool enabled = true;
        public PhysicMaterial material;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.rigidbody; if (r != null) return r; }
                return null;
            }
        }

        internal virtual float Hit(Vector3 o, Vector3 d)
        {
            Vector3 c = transform.position, s = transform.localScale;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float ci = i == 0 ? c.x : i == 1 ? c.y : c.z, h = Math.Abs(i == 0 ? s.x : i == 1 ? s.y : s.z) / 2;
                if (Math.Abs(di) < 1e-9f) { if (oi < ci - h || oi > ci + h) return -1; continue; }
                float t1 = (ci - h - oi) / di, t2 = (ci + h - oi) / di;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                near = Math.Max(near, t1);
                far = Math.Min(far, t2);
            }
            if (near > far || near < 0) return -1;
            return near;
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider
    {
        public bool smoothSphereCollisions;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Hit(Vector3 o, Vector3 d)
        {
            var s = transform.localScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            var oc = o - transform.position;
            float b = Vector3.Dot(oc, d), disc = b * b - (Vector3.Dot(oc, oc) - r * r);
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) return -1;
            return t;
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction, staticFriction, bounciness;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public class FixedJoint : Joint { }

    public class HingeJoint : Joint { }

    // Filled in by the host, which delivers OnCollisionEnter itself.
    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
        public Rigidbody rigidbody;
        public Collider collider;
        public GameObject gameObject;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider, otherCollider;
    }
}
