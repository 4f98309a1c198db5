// Stand-in for Unity's Camera, colliders and ray maths (the engine is not rebuilt here): a simple perspective
// camera at its transform on a fixed portrait screen; box and plane-shaped colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin { get; set; }
        public Vector3 direction { get => dir; set => dir = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + dir * distance;
        public override string ToString() => $"Origin: {origin}, Dir: {dir}";
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public Plane(Vector3 inNormal, float d) { normal = inNormal.normalized; distance = d; }
        public bool Raycast(Ray ray, out float enter)
        {
            float denominator = Vector3.Dot(ray.direction, normal);
            float numerator = -Vector3.Dot(ray.origin, normal) - distance;
            if (Math.Abs(denominator) < 1e-6f) { enter = 0; return false; }
            enter = numerator / denominator;
            return enter > 0;
        }
    }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        public void Encapsulate(Vector3 p) { Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p); center = (lo + hi) * 0.5f; extents = (hi - lo) * 0.5f; }
        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }

    public struct LayerMask
    {
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>Built-in layers keep Unity's numbers; other names get a stable number from 8 up.</summary>
        public static int NameToLayer(string name)
        {
            int i = Array.IndexOf(builtin, name);
            if (i >= 0) return i;
            if (string.IsNullOrEmpty(name)) return -1;
            // A name that is not a built-in layer gets a number from 8 to 31 computed from its
            // characters here. Unity instead looks the name up in the project's layer list and
            // returns -1 for a name it lacks.
            return 8 + (int)((uint)name.Aggregate(17, (h, c) => h * 31 + c) % 24);
        }
    }


    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                .SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        /// <summary>
        /// Here aspect is always the Screen width over its height, e.g. a 1080 by 1920 screen gives
        /// 0.5625, and it has no setter. Unity's Camera.aspect can be assigned.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        // camera-space point (x right, y up, z forward) for a viewport point and depth
        Vector3 ViewToLocal(float vx, float vy, float z)
        {
            float nx = vx * 2 - 1, ny = vy * 2 - 1;
            float t = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(nx * t * aspect * z, ny * t * z, z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation * ViewToLocal(v.x, v.y, v.z);
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float t = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * t * aspect) + 1) / 2, (l.y / (z * t) + 1) / 2, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!enabled || !gameObject.activeInHierarchy) return false;
            // work in local space (scale included), then map the hit back to the world
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            if (!LocalHit(o, d, out float t, out Vector3 n)) return false;
            Vector3 p = transform.TransformPoint(o + d * t);
            float dist = Vector3.Distance(ray.origin, p);
            if (dist > maxDistance) return false;
            hit = new RaycastHit { point = p, distance = dist, collider = this, normal = transform.TransformDirection(n).normalized };
            return true;
        }
        internal virtual bool LocalHit(Vector3 o, Vector3 d, out float t, out Vector3 n) { t = 0; n = Vector3.up; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
        internal override bool LocalHit(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            float tmin = 0, tmax = float.MaxValue;
            n = Vector3.up;
            for (int a = 0; a < 3; a++)
            {
                if (Math.Abs(d[a]) < 1e-9f) { if (o[a] < lo[a] || o[a] > hi[a]) { t = 0; return false; } continue; }
                float t1 = (lo[a] - o[a]) / d[a], t2 = (hi[a] - o[a]) / d[a];
                Vector3 nn = Vector3.zero; nn[a] = t1 < t2 ? -1 : 1;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; n = nn; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { t = 0; return false; }
            }
            t = tmin;
            return true;
        }
    }

    /// <summary>Treated as a plane through its transform with normal transform.up (the game uses it for the ground).</summary>
    public class MeshCollider : Collider
    {
        /// <summary>
        /// These bounds are a fixed 1000 by 0 by 1000 box at the transform position, whatever the
        /// rotation or scale. Unity computes a MeshCollider's bounds from its mesh in world space.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, new Vector3(1000, 0, 1000));
        internal override bool LocalHit(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            n = Vector3.up;
            t = Math.Abs(d.y) < 1e-9f ? -1 : -o.y / d.y;
            return t >= 0;
        }
    }
}
