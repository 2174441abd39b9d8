// Stand-in for the Unity engine (UnityEngine): the world-space shape of a collider (sphere,
// capsule, oriented box) and the geometry the physics queries use: ray tests, closest points and
// overlap tests with a contact point and normal.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Geometry for collider queries. Each collider's GetShape produces a world-space value here:
    /// spheres and capsules are a point or segment core widened by radius, and boxes are a centre,
    /// rotation and half extents. Raycast uses sphere and cylinder tests for rounded shapes and a
    /// slab test in the box's local frame for boxes. Overlap pairs a closest point on each shape
    /// (segment-to-segment, or a ternary search along a segment against a box) and compares the gap
    /// with the summed radii; box against box uses a separating-axis test over 15 axes. Bounds and
    /// BoundsTouch give quick axis-aligned checks, and Moved offsets a shape by a given vector.
    /// </summary>
    internal enum ShapeKind { Sphere, Capsule, Box }

    /// <summary>
    /// A sphere is a point core and a capsule a segment core (a to b), both widened by radius; a
    /// box is centred on a with the given rotation and half extents (radius 0).
    /// </summary>
    internal struct PhysicsShape
    {
        public ShapeKind kind;
        public Vector3 a, b;
        public float radius;
        public Quaternion rotation;
        public Vector3 half;

        public static PhysicsShape Sphere(Vector3 centre, float radius)
        {
            return new PhysicsShape { kind = ShapeKind.Sphere, a = centre, b = centre, radius = radius, rotation = Quaternion.identity };
        }

        public static PhysicsShape Capsule(Vector3 a, Vector3 b, float radius)
        {
            return new PhysicsShape { kind = ShapeKind.Capsule, a = a, b = b, radius = radius, rotation = Quaternion.identity };
        }

        public static PhysicsShape Box(Vector3 centre, Quaternion rotation, Vector3 half)
        {
            return new PhysicsShape { kind = ShapeKind.Box, a = centre, b = centre, rotation = rotation, half = half };
        }

        public PhysicsShape Moved(Vector3 offset)
        {
            PhysicsShape s = this;
            s.a += offset;
            s.b += offset;
            return s;
        }

        /// <summary>Smallest thickness of the shape (sets the sub-step length of sweeps).</summary>
        public float Thickness
        {
            get { return kind == ShapeKind.Box ? 2f * Math.Min(half.x, Math.Min(half.y, half.z)) : 2f * radius; }
        }

        public Bounds Bounds
        {
            get
            {
                Vector3 ext;
                if (kind == ShapeKind.Box)
                {
                    Vector3 ax = rotation * Vector3.right, ay = rotation * Vector3.up, az = rotation * Vector3.forward;
                    ext = new Vector3(
                        Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y + Math.Abs(az.x) * half.z,
                        Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y + Math.Abs(az.y) * half.z,
                        Math.Abs(ax.z) * half.x + Math.Abs(ay.z) * half.y + Math.Abs(az.z) * half.z);
                    return new Bounds(a, ext * 2f);
                }
                Vector3 d = b - a;
                ext = new Vector3(Math.Abs(d.x) * 0.5f + radius, Math.Abs(d.y) * 0.5f + radius, Math.Abs(d.z) * 0.5f + radius);
                return new Bounds((a + b) * 0.5f, ext * 2f);
            }
        }

        Vector3 ToLocal(Vector3 p) { return Transform.Inverse(rotation) * (p - a); }

        /// <summary>The point of the shape (surface or inside) nearest to p; p itself when inside.</summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            if (kind == ShapeKind.Box)
            {
                Vector3 l = ToLocal(p);
                return a + rotation * new Vector3(Clamp(l.x, half.x), Clamp(l.y, half.y), Clamp(l.z, half.z));
            }
            Vector3 core = ClosestOnSegment(a, b, p);
            Vector3 d = p - core;
            return d.sqrMagnitude <= radius * radius ? p : core + d.normalized * radius;
        }

        /// <summary>Ray (unit direction) against the surface; no hit when the origin is inside, as in Unity.</summary>
        public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            if (kind == ShapeKind.Box) return RaycastBox(origin, dir, maxDistance, out distance, out normal);
            Vector3 core = ClosestOnSegment(a, b, origin);
            if ((origin - core).sqrMagnitude < radius * radius) return false;
            float best = float.PositiveInfinity, t;
            if (RaySphere(origin, dir, a, radius, out t)) best = t;
            if (kind == ShapeKind.Capsule && RaySphere(origin, dir, b, radius, out t) && t < best) best = t;
            if (kind == ShapeKind.Capsule && RayCylinder(origin, dir, out t) && t < best) best = t;
            if (best > maxDistance) return false;
            Vector3 point = origin + dir * best;
            distance = best;
            normal = (point - ClosestOnSegment(a, b, point)).normalized;
            return true;
        }

        bool RaycastBox(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 lo = ToLocal(origin), ld = Transform.Inverse(rotation) * dir;
            float[] o = { lo.x, lo.y, lo.z }, d = { ld.x, ld.y, ld.z }, h = { half.x, half.y, half.z };
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = d[i] > 0f ? -1f : 1f; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f || tmin > maxDistance) return false;
            distance = tmin;
            normal = rotation * (Axis(axis) * sign);
            return true;
        }

        static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
        {
            t = 0f;
            Vector3 m = o - c;
            float bq = Vector3.Dot(m, d), cq = m.sqrMagnitude - r * r;
            float disc = bq * bq - cq;
            if (disc < 0f) return false;
            t = -bq - (float)Math.Sqrt(disc);
            return t >= 0f;
        }

        bool RayCylinder(Vector3 o, Vector3 d, out float t)
        {
            t = 0f;
            Vector3 axis = b - a;
            float len = axis.magnitude;
            if (len < 1e-6f) return false;
            Vector3 u = axis / len, m = o - a;
            Vector3 dp = d - u * Vector3.Dot(d, u), mp = m - u * Vector3.Dot(m, u);
            float qa = dp.sqrMagnitude, qb = 2f * Vector3.Dot(mp, dp), qc = mp.sqrMagnitude - radius * radius;
            float disc = qb * qb - 4f * qa * qc;
            if (qa < 1e-12f || disc < 0f) return false;
            t = (-qb - (float)Math.Sqrt(disc)) / (2f * qa);
            float s = Vector3.Dot(m + d * t, u);
            return t >= 0f && s >= 0f && s <= len;
        }

        /// <summary>
        /// Whether s and o overlap (touching counts). point lies on o's surface, normal points from
        /// o towards s.
        /// </summary>
        public static bool Overlap(PhysicsShape s, PhysicsShape o, out Vector3 point, out Vector3 normal)
        {
            point = normal = Vector3.zero;
            if (s.kind == ShapeKind.Box && o.kind == ShapeKind.Box) return BoxBox(s, o, out point, out normal);
            Vector3 ps, po;
            if (o.kind == ShapeKind.Box)
            {
                ps = o.ClosestOnSegmentToBox(s.a, s.b);
                po = o.ClosestPoint(ps);
            }
            else if (s.kind == ShapeKind.Box)
            {
                po = s.ClosestOnSegmentToBox(o.a, o.b);
                ps = s.ClosestPoint(po);
            }
            else ClosestSegmentSegment(s.a, s.b, o.a, o.b, out ps, out po);

            Vector3 d = ps - po;
            float dist = d.magnitude, reach = s.radius + o.radius;
            if (dist > reach) return false;
            if (dist > 1e-6f) normal = d / dist;
            else if (o.kind == ShapeKind.Box) normal = o.FaceNormal(ps);
            else if (s.kind == ShapeKind.Box) normal = -s.FaceNormal(po);
            else normal = Vector3.up;
            point = po + normal * o.radius;
            return true;
        }

        /// <summary>Outward normal of the box face nearest to a point inside the box.</summary>
        Vector3 FaceNormal(Vector3 p)
        {
            Vector3 l = ToLocal(p);
            float[] v = { l.x, l.y, l.z }, h = { half.x, half.y, half.z };
            int best = 0;
            for (int i = 1; i < 3; i++)
                if (h[i] - Math.Abs(v[i]) < h[best] - Math.Abs(v[best])) best = i;
            return rotation * (Axis(best) * (v[best] < 0f ? -1f : 1f));
        }

        /// <summary>Point of segment p-q nearest to this box (distance to a convex set is convex: ternary search).</summary>
        Vector3 ClosestOnSegmentToBox(Vector3 p, Vector3 q)
        {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                Vector3 p1 = p + (q - p) * m1, p2 = p + (q - p) * m2;
                if ((p1 - ClosestPoint(p1)).sqrMagnitude <= (p2 - ClosestPoint(p2)).sqrMagnitude) hi = m2;
                else lo = m1;
            }
            return p + (q - p) * ((lo + hi) * 0.5f);
        }

        /// <summary>Separating-axis test of two oriented boxes; the normal is the axis of least penetration.</summary>
        static bool BoxBox(PhysicsShape s, PhysicsShape o, out Vector3 point, out Vector3 normal)
        {
            point = normal = Vector3.zero;
            Vector3[] sa = { s.rotation * Vector3.right, s.rotation * Vector3.up, s.rotation * Vector3.forward };
            Vector3[] oa = { o.rotation * Vector3.right, o.rotation * Vector3.up, o.rotation * Vector3.forward };
            Vector3[] axes = new Vector3[15];
            for (int i = 0; i < 3; i++)
            {
                axes[i] = sa[i];
                axes[3 + i] = oa[i];
                for (int j = 0; j < 3; j++) axes[6 + 3 * i + j] = Vector3.Cross(sa[i], oa[j]);
            }
            Vector3 between = s.a - o.a;
            float least = float.PositiveInfinity;
            foreach (Vector3 raw in axes)
            {
                if (raw.sqrMagnitude < 1e-8f) continue;
                Vector3 l = raw.normalized;
                float rs = s.half.x * Math.Abs(Vector3.Dot(sa[0], l)) + s.half.y * Math.Abs(Vector3.Dot(sa[1], l)) + s.half.z * Math.Abs(Vector3.Dot(sa[2], l));
                float ro = o.half.x * Math.Abs(Vector3.Dot(oa[0], l)) + o.half.y * Math.Abs(Vector3.Dot(oa[1], l)) + o.half.z * Math.Abs(Vector3.Dot(oa[2], l));
                float dist = Vector3.Dot(between, l);
                float depth = rs + ro - Math.Abs(dist);
                if (depth < 0f) return false;
                if (depth < least)
                {
                    least = depth;
                    normal = dist < 0f ? -l : l;
                }
            }
            point = (o.ClosestPoint(s.a) + s.ClosestPoint(o.a)) * 0.5f;
            return true;
        }

        internal static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1e-12f) return a;
            float t = Vector3.Dot(p - a, ab) / len2;
            return a + ab * (t < 0f ? 0f : t > 1f ? 1f : t);
        }

        /// <summary>Closest points of segments p1-q1 and p2-q2 (either may be a single point).</summary>
        static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1e-12f && e < 1e-12f) { s = t = 0f; }
            else if (a < 1e-12f) { s = 0f; t = Sat(f / e); }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-12f) { t = 0f; s = Sat(-c / a); }
                else
                {
                    float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
                    s = denom > 1e-12f ? Sat((b * f - c * e) / denom) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f) { t = 0f; s = Sat(-c / a); }
                    else if (t > 1f) { t = 1f; s = Sat((b - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        static float Sat(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }

        static float Clamp(float v, float h) { return v < -h ? -h : v > h ? h : v; }

        static Vector3 Axis(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        internal static bool BoundsTouch(Bounds p, Bounds q)
        {
            Vector3 pmin = p.min, pmax = p.max, qmin = q.min, qmax = q.max;
            return pmin.x <= qmax.x && qmin.x <= pmax.x && pmin.y <= qmax.y && qmin.y <= pmax.y && pmin.z <= qmax.z && qmin.z <= pmax.z;
        }
    }
}
