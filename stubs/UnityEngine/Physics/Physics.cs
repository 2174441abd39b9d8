// Stand-in for the Unity engine (UnityEngine): scene queries against the colliders' shapes
// (raycasts, linecasts, sphere overlaps) and the gravity rigidbodies fall with. As in Unity 3,
// queries see trigger colliders too; the default layer mask skips layer 2 (Ignore Raycast).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity { get; set; } = DefaultGravity;

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            RaycastHit hit;
            return Cast(origin, direction, distance, DefaultRaycastLayers, out hit);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Cast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(origin, direction, distance, layerMask, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Cast(ray.origin, ray.direction, distance, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);
        }

        /// <summary>Every collider the ray crosses within distance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            List<RaycastHit> hits = CastAll(origin, direction, distance, DefaultRaycastLayers);
            // Sorting by distance gives an order that Unity's RaycastAll does not promise; Unity
            // returns the hits in no set order.
            hits.Sort((p, q) => p.distance.CompareTo(q.distance));
            return hits.ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, DefaultRaycastLayers);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 d = end - start;
            return Cast(start, d, d.magnitude, layerMask, out hitInfo);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, DefaultRaycastLayers);
        }

        /// <summary>Colliders (triggers included) whose shape reaches within radius of position.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            PhysicsShape sphere = PhysicsShape.Sphere(position, radius);
            List<Collider> found = new List<Collider>();
            foreach (Collider col in PhysicsWorld.LiveColliders())
            {
                PhysicsShape shape;
                Vector3 point, normal;
                if (InMask(col, layerMask) && col.GetShape(out shape) && PhysicsShape.Overlap(sphere, shape, out point, out normal))
                    found.Add(col);
            }
            return found.ToArray();
        }

        static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in CastAll(origin, direction, distance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance) hitInfo = hit;
                found = true;
            }
            return found;
        }

        static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return hits;
            foreach (Collider col in PhysicsWorld.LiveColliders())
            {
                RaycastHit hit;
                if (InMask(col, layerMask) && col.RaycastShape(origin, dir, distance, out hit)) hits.Add(hit);
            }
            return hits;
        }

        static bool InMask(Collider col, int layerMask)
        {
            return (layerMask & (1 << col.gameObject.layer)) != 0;
        }
    }
}
