// Stands in for Unity's physics and camera: Collider/BoxCollider (world box from center and size, rotation ignored), Physics.Raycast and Camera projection.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds
        {
            get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public static class Physics
    {
        // Nearest active, enabled BoxCollider the ray enters (slab test); a ray starting inside a box does not hit it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit(); bool hit = false;
            foreach (BoxCollider c in Engine.Colliders())
            {
                Bounds b = c.bounds; float near = float.NegativeInfinity, far = float.PositiveInfinity; bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z, d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                    float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || near < 0 || near > maxDistance || (hit && near >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) }; hit = true;
            }
            return hit;
        }
    }

    // A perspective (or, for a UI camera, orthographic) camera looking along its transform's forward, over the whole Screen.
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;   // half the screen's height in world units
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject g in Engine.Scene())
                    foreach (Component c in g.comps)
                        if (c is Camera cam && cam.enabled) { if (g.tag == "MainCamera") return cam; if (first is null) first = cam; }
                // Falls back to the first enabled camera with any tag, while Unity returns null
                // when no enabled camera is tagged MainCamera.
                return first;
            }
        }
        float Focal => Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position); float f = Focal;
            // This is always a perspective projection over the full Screen, unlike Unity, which
            // also honours orthographic, rect and targetTexture.
            return new Vector3(Screen.width * 0.5f + v.x * f / v.z, Screen.height * 0.5f + v.y * f / v.z, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float k = orthographic ? orthographicSize * 2f / Screen.height : s.z / Focal;
            return transform.position + transform.rotation * new Vector3((s.x - Screen.width * 0.5f) * k, (s.y - Screen.height * 0.5f) * k, s.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            float f = Focal;
            // Rays always start at the camera position, even for an orthographic camera, whose
            // rays in Unity start at the screen point and run parallel.
            return new Ray(transform.position, transform.rotation * new Vector3((s.x - Screen.width * 0.5f) / f, (s.y - Screen.height * 0.5f) / f, 1f));
        }
        public void Render() { }
    }
}
