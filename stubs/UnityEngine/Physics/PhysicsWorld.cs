// Stand-in for the Unity engine (UnityEngine): the physics step the host runs after each
// FixedUpdate round (rigidbody motion, then trigger and collision messages) and the collider
// gathering and shape sweeps the queries share.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        /// <summary>A live collider with its shape and what it is attached to, taken once per use.</summary>
        internal struct Entry
        {
            public Collider collider;
            public PhysicsShape shape;
            public Bounds bounds;
            public Rigidbody body;
            public bool hasBody;
            public bool dynamic;
            public Vector3 velocity;
        }

        /// <summary>An overlapping pair: point on b's surface, normal from b towards a.</summary>
        sealed class Contact
        {
            public Collider a, b;
            public Rigidbody bodyA, bodyB;
            public bool trigger;
            public Vector3 point, normal, velocityA, velocityB;
            public (int, int, bool) Key { get { return (a.m_id, b.m_id, trigger); } }
        }

        static List<Contact> s_contacts = new List<Contact>();

        /// <summary>Called on Host.Reset: forgets all overlaps (no messages) and restores gravity.</summary>
        internal static void Reset()
        {
            s_contacts = new List<Contact>();
            Physics.gravity = Physics.DefaultGravity;
        }

        internal static void Step(float dt)
        {
            MoveBodies(dt);

            List<Entry> entries = Entries();
            List<Contact> now = new List<Contact>();
            for (int i = 0; i < entries.Count; i++)
            {
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry p = entries[i], q = entries[j];
                    if (p.collider.gameObject == q.collider.gameObject || (p.body != null && p.body == q.body)) continue;
                    bool trigger = p.collider.m_isTrigger || q.collider.m_isTrigger;
                    if (trigger ? !(p.hasBody || q.hasBody) : !(p.dynamic || q.dynamic)) continue;
                    Vector3 point, normal;
                    if (!PhysicsShape.BoundsTouch(p.bounds, q.bounds) || !PhysicsShape.Overlap(p.shape, q.shape, out point, out normal)) continue;
                    now.Add(new Contact
                    {
                        a = p.collider, b = q.collider, bodyA = p.body, bodyB = q.body, trigger = trigger,
                        point = point, normal = normal, velocityA = p.velocity, velocityB = q.velocity
                    });
                }
            }

            List<Contact> before = s_contacts;
            s_contacts = now;
            HashSet<(int, int, bool)> beforeKeys = new HashSet<(int, int, bool)>(before.Select(c => c.Key));
            HashSet<(int, int, bool)> nowKeys = new HashSet<(int, int, bool)>(now.Select(c => c.Key));
            foreach (Contact c in now) Send(c, beforeKeys.Contains(c.Key) ? "Stay" : "Enter");
            foreach (Contact c in before)
                if (!nowKeys.Contains(c.Key)) Send(c, "Exit");
        }

        /// <summary>Integrates every awake rigidbody from its pose before the step; parents are placed before children.</summary>
        static void MoveBodies(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Component c in Host.LiveComponents)
            {
                Rigidbody rb = c as Rigidbody;
                if (rb != null && rb.gameObject.activeSelf) bodies.Add(rb);
            }
            var moves = new List<(Rigidbody body, Vector3 position, Quaternion rotation, bool turned)>();
            foreach (Rigidbody rb in bodies)
            {
                Vector3 position;
                Quaternion rotation;
                bool turned;
                if (rb.Integrate(dt, out position, out rotation, out turned)) moves.Add((rb, position, rotation, turned));
            }
            foreach (var m in moves.OrderBy(m => Depth(m.body.transform)))
            {
                m.body.transform.position = m.position;
                if (m.turned) m.body.transform.rotation = m.rotation;
            }
        }

        static int Depth(Transform t)
        {
            int depth = 0;
            for (Transform p = t.parent; p != null; p = p.parent) depth++;
            return depth;
        }

        static void Send(Contact c, string phase)
        {
            if (c.trigger)
            {
                Deliver(c.a, c.bodyA, "OnTrigger" + phase, c.b);
                Deliver(c.b, c.bodyB, "OnTrigger" + phase, c.a);
                return;
            }
            Deliver(c.a, c.bodyA, "OnCollision" + phase,
                new Collision(c.b, new[] { new ContactPoint(c.point, c.normal, c.a, c.b) }, c.velocityB - c.velocityA));
            Deliver(c.b, c.bodyB, "OnCollision" + phase,
                new Collision(c.a, new[] { new ContactPoint(c.point, -c.normal, c.b, c.a) }, c.velocityA - c.velocityB));
        }

        /// <summary>To the collider's object, and to its rigidbody's object when that is a parent.</summary>
        static void Deliver(Collider self, Rigidbody body, string message, object argument)
        {
            GameObject go = self.m_gameObject;
            if (go != null) Host.SendMessageTo(go, message, argument);
            if (body != null && !ReferenceEquals(body.m_gameObject, go)) Host.SendMessageTo(body.m_gameObject, message, argument);
        }

        /// <summary>Colliders that take part in queries and events (wheel colliders only cast their own ray).</summary>
        internal static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component c in Host.LiveComponents)
            {
                Collider col = c as Collider;
                if (col != null && col.IsLive && !(col is WheelCollider)) list.Add(col);
            }
            return list;
        }

        static List<Entry> Entries()
        {
            List<Entry> list = new List<Entry>();
            foreach (Collider col in LiveColliders())
            {
                Entry e = new Entry { collider = col };
                if (!col.GetShape(out e.shape)) continue;
                e.bounds = e.shape.Bounds;
                e.body = col.attachedRigidbody;
                CharacterController cc = col as CharacterController ?? col.gameObject.GetComponent<CharacterController>();
                e.hasBody = e.body != null || cc != null;
                e.dynamic = e.body != null && !e.body.m_isKinematic;
                e.velocity = e.body != null ? e.body.m_velocity : cc != null ? cc.m_velocity : Vector3.zero;
                list.Add(e);
            }
            return list;
        }

        /// <summary>
        /// Non-trigger colliders a shape moving by motion could run into: those near its path and
        /// not in the mover's own hierarchy. Those the shape already touches are left out (a sweep
        /// would stop at once); when touching is given they go there instead, as hits at distance 0
        /// with the normal pointing from them towards the shape.
        /// </summary>
        internal static List<Entry> Obstacles(PhysicsShape shape, Vector3 motion, Transform mover, List<RaycastHit> touching)
        {
            Bounds reach = shape.Bounds;
            float m = motion.magnitude;
            reach.extents += new Vector3(m, m, m);
            List<Entry> list = new List<Entry>();
            foreach (Collider col in LiveColliders())
            {
                Entry e = new Entry { collider = col };
                Vector3 point, normal;
                if (col.m_isTrigger || col.transform.IsChildOf(mover) || !col.GetShape(out e.shape)) continue;
                e.bounds = e.shape.Bounds;
                if (!PhysicsShape.BoundsTouch(reach, e.bounds)) continue;
                if (!PhysicsShape.Overlap(shape, e.shape, out point, out normal)) list.Add(e);
                else if (touching != null) touching.Add(new RaycastHit(col, point, normal, 0f));
            }
            return list;
        }

        /// <summary>
        /// Moves the shape along motion in sub-steps no longer than half its thickness, then narrows
        /// the first blocked sub-step down by bisection. The hit's distance is how far the shape can
        /// go without touching; point and normal come from the first touching position.
        /// </summary>
        internal static bool SweepHit(PhysicsShape shape, Vector3 motion, List<Entry> obstacles, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float length = motion.magnitude;
            if (length < 1e-6f || obstacles.Count == 0) return false;
            float step = Math.Max(0.01f, shape.Thickness * 0.5f);
            int count = Math.Min(200, Math.Max(1, (int)Math.Ceiling(length / step)));
            Vector3 point, normal;
            float free = 0f;
            for (int i = 1; i <= count; i++)
            {
                float blocked = (float)i / count;
                if (FirstOverlap(shape.Moved(motion * blocked), obstacles, out point, out normal) == null)
                {
                    free = blocked;
                    continue;
                }
                for (int k = 0; k < 14; k++)
                {
                    float mid = (free + blocked) * 0.5f;
                    if (FirstOverlap(shape.Moved(motion * mid), obstacles, out point, out normal) == null) free = mid;
                    else blocked = mid;
                }
                Collider c = FirstOverlap(shape.Moved(motion * blocked), obstacles, out point, out normal);
                hit = new RaycastHit(c, point, normal, length * free);
                return true;
            }
            return false;
        }

        static Collider FirstOverlap(PhysicsShape shape, List<Entry> obstacles, out Vector3 point, out Vector3 normal)
        {
            Bounds b = shape.Bounds;
            point = normal = Vector3.zero;
            foreach (Entry e in obstacles)
            {
                if (PhysicsShape.BoundsTouch(b, e.bounds) && PhysicsShape.Overlap(shape, e.shape, out point, out normal))
                    return e.collider;
            }
            return null;
        }
    }
}
