// A plain stand-in for the Unity engine API, written for this project: Camera projection
// (orthographic and perspective), colliders as boxes, Physics.Raycast, frustum tests and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Looks along its transform's +z; screen sizes come from EngineHost.ScreenWidth/ScreenHeight.
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        /// <summary>
        /// Fixed at 0.3 in this stub, with no setter, unlike Unity, whose nearClipPlane starts at
        /// 0.3 but can be set.
        /// </summary>
        public float nearClipPlane { get; } = 0.3f;
        internal float farClipPlane { get; set; } = 1000f;
        /// <summary>
        /// Always the whole screen's width over its height, with no setter, unlike Unity, whose
        /// camera aspect can be set.
        /// </summary>
        public float aspect { get { return (float)EngineHost.ScreenWidth / EngineHost.ScreenHeight; } }

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.ActiveObjects())
                {
                    if (go.tag != "MainCamera")
                        continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        // z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorld(position.x / EngineHost.ScreenWidth, position.y / EngineHost.ScreenHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / EngineHost.ScreenWidth, position.y / EngineHost.ScreenHeight, 0));
        }

        // The ray starts on the near plane.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorld(position.x, position.y, nearClipPlane);
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        // x and y in pixels, z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float halfWidth = halfHeight * aspect;
            float vx = (local.x / halfWidth + 1f) / 2f;
            float vy = (local.y / halfHeight + 1f) / 2f;
            return new Vector3(vx * EngineHost.ScreenWidth, vy * EngineHost.ScreenHeight, local.z);
        }

        internal Vector3 ViewportToWorld(float vx, float vy, float distance)
        {
            float halfHeight = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((2f * vx - 1f) * halfWidth, (2f * vy - 1f) * halfHeight, distance);
            return transform.position + transform.rotation * local;
        }
    }

    // Every collider is taken as the axis-aligned box of its world bounds.
    public class Collider : Component
    {
        /// <summary>
        /// Internal here, so game scripts cannot switch a collider off, as Unity's public
        /// Collider.enabled lets them.
        /// </summary>
        internal bool enabled { get; set; } = true;

        /// <summary>
        /// A plain collider here gives a zero-size box at its transform's position, unlike Unity,
        /// whose Collider.bounds is the collider's own world-space box; only BoxCollider overrides
        /// it in this stub.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        internal Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        // The box through the transform (position, rotation, scale), enclosed axis-aligned.
        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = -min;
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    Vector3 p = transform.TransformPoint(corner);
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // Every layer but "Ignore Raycast" (2), Unity's default.
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, distance, layerMask);
        }

        // The nearest enabled collider of an active scene object whose box the ray enters (a ray
        // starting inside a box does not hit it, as in Unity).
        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.Normalized();
            float best = float.PositiveInfinity;
            foreach (GameObject go in Scene.ActiveObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    if (col == null || !col.enabled)
                        continue;
                    float t;
                    // The ray is tested against the axis-aligned bounds, so a rotated BoxCollider
                    // can be hit in the empty corners around it, where Unity, testing the turned
                    // box itself, reports no hit.
                    if (!Enter(origin, d, col.bounds, out t) || t > maxDistance || t >= best)
                        continue;
                    best = t;
                    hitInfo = new RaycastHit { point = origin + d * t, collider = col };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Enter(Vector3 o, Vector3 d, Bounds b, out float enter)
        {
            enter = 0f;
            Vector3 min = b.min, max = b.max;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-12)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i])
                        return false;
                    continue;
                }
                double t1 = (mins[i] - os[i]) / (double)ds[i], t2 = (maxs[i] - os[i]) / (double)ds[i];
                if (t1 > t2)
                {
                    double s = t1;
                    t1 = t2;
                    t2 = s;
                }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax)
                    return false;
            }
            if (tmin < 0)
                return false;
            enter = (float)tmin;
            return true;
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near, far; normals point into the frustum.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            float n = camera.nearClipPlane, f = camera.farClipPlane;
            Vector3 nbl = camera.ViewportToWorld(0, 0, n), nbr = camera.ViewportToWorld(1, 0, n);
            Vector3 ntl = camera.ViewportToWorld(0, 1, n), ntr = camera.ViewportToWorld(1, 1, n);
            Vector3 fbl = camera.ViewportToWorld(0, 0, f), fbr = camera.ViewportToWorld(1, 0, f);
            Vector3 ftl = camera.ViewportToWorld(0, 1, f), ftr = camera.ViewportToWorld(1, 1, f);
            Vector3 inside = (nbl + nbr + ntl + ntr + fbl + fbr + ftl + ftr) * 0.125f;
            return new[]
            {
                Through(nbl, ntl, fbl, inside),
                Through(nbr, ntr, fbr, inside),
                Through(nbl, nbr, fbl, inside),
                Through(ntl, ntr, ftl, inside),
                Through(nbl, nbr, ntl, inside),
                Through(fbl, fbr, ftl, inside)
            };
        }

        // False only if the box lies wholly outside one of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center, e = bounds.extents;
            foreach (Plane p in planes)
            {
                float r = e.x * Math.Abs(p.normal.x) + e.y * Math.Abs(p.normal.y) + e.z * Math.Abs(p.normal.z);
                if (p.GetDistanceToPoint(c) + r < 0)
                    return false;
            }
            return true;
        }

        static Plane Through(Vector3 a, Vector3 b, Vector3 c, Vector3 inside)
        {
            Vector3 normal = Vector3.Cross(b - a, c - a);
            if (Vector3.Dot(normal, inside - a) < 0)
                normal = -normal;
            return new Plane(normal, a);
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers plus the project's own.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "UILayer", 8 },
            { "CamBoundary", 9 }
        };

        public int value { get; set; }

        // -1 for an unknown name.
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
