// Stand-in for UnityEngine's physics (Unity can't run here): Ray, RaycastHit, Physics.Raycast against Colliders as boxes, Collider and Rigidbody holding values; no simulation.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

        public Vector3 origin;
        public Vector3 direction { get => dir; }

        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        // Tests the ray against every enabled Collider on an active scene object, each a box of
        // size 1 (Unity's default box) around its transform's position, turned by its rotation and
        // scaled by its lossyScale. Triggers are hit too; a ray starting inside a box doesn't hit
        // it. The nearest hit within maxDistance wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            bool found = false;
            foreach (GameObject go in PlayerLoop.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    float t;
                    if (HitBox(ray, c.transform, out t) && t <= best)
                    {
                        best = t;
                        found = true;
                        hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(t), distance = t };
                    }
                }
            }
            return found;
        }

        static bool HitBox(Ray ray, Transform tr, out float tHit)
        {
            tHit = 0f;
            Vector3 scale = tr.lossyScale;
            Quaternion inv = Quaternion.Inverse(tr.rotation);
            Vector3 o = inv * (ray.origin - tr.position), d = inv * ray.direction;
            float[] oc = { o.x, o.y, o.z }, dc = { d.x, d.y, d.z }, sc = { scale.x, scale.y, scale.z };
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = MathF.Abs(sc[i]) * 0.5f;
                if (dc[i] == 0f)
                {
                    if (MathF.Abs(oc[i]) > half) return false;
                    continue;
                }
                float t1 = (-half - oc[i]) / dc[i], t2 = (half - oc[i]) / dc[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                tMin = MathF.Max(tMin, t1);
                tMax = MathF.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            if (tMin < 0f) return false;
            tHit = tMin;
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    // Forces do nothing: there is no physics simulation.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(float x, float y, float z) { }
        public void AddRelativeForce(float x, float y, float z) { }
        public void AddRelativeTorque(float x, float y, float z) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
    }
}
