// Plain stand-in of the Unity engine's physics (boxes, rays, rigid bodies, collisions) and camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1,
        Acceleration = 5
    }

    public class Collider : Component
    {
        /// <summary>The box in world space: axis-aligned, size 1 times the product of the local scales.</summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = transform.position - half;
            max = transform.position + half;
        }

        internal bool Intersect(Ray ray, out float distance)
        {
            Bounds(out Vector3 min, out Vector3 max);
            double near = 0, far = double.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ray.direction[i]) < 1e-9)
                {
                    if (ray.origin[i] < min[i] || ray.origin[i] > max[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                double t1 = (min[i] - ray.origin[i]) / ray.direction[i];
                double t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = (float)near;
            return near <= far;
        }
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// Unit mass and inertia; Impulse adds the torque to the spin, Acceleration adds torque x deltaTime; a kinematic
    /// body takes none. Unity's defaults: the spin stays within maxAngularVelocity and angularDrag slows it.
    /// </summary>
    public class Rigidbody : Component
    {
        internal const float maxAngularVelocity = 7;
        internal const float angularDrag = 0.05f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            if (!isKinematic)
            {
                angularVelocity = Capped(angularVelocity + transform.rotation * (mode == ForceMode.Impulse ? torque : torque * Time.deltaTime));
            }
        }

        internal static Vector3 Capped(Vector3 spin)
        {
            return spin.magnitude > maxAngularVelocity ? spin * (maxAngularVelocity / spin.magnitude) : spin;
        }

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode)
        {
            AddRelativeTorque(new Vector3(x, y, z), mode);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<long> touching = new HashSet<long>();

        /// <summary>The nearest hit within maxDistance among the colliders of active objects.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(ray))
            {
                if (hit.distance <= maxDistance && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Every hit, in no order of distance (the colliders' order), as in Unity.</summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (collider.Intersect(ray, out float distance))
                {
                    hits.Add(new RaycastHit { collider = collider, distance = distance, point = ray.GetPoint(distance) });
                }
            }
            return hits.ToArray();
        }

        /// <summary>Moves non-kinematic bodies, then sends OnCollisionEnter to both objects of each pair of boxes that begin to overlap.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                if (body.isKinematic)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += gravity * deltaTime;
                }
                body.transform.position += body.velocity * deltaTime;
                body.angularVelocity = Rigidbody.Capped(body.angularVelocity * Math.Max(0, 1 - deltaTime * Rigidbody.angularDrag));
                float speed = body.angularVelocity.magnitude;
                if (speed > 0)
                {
                    body.transform.rotation = Quaternion.AngleAxis((float)(speed * deltaTime * 180 / Math.PI), body.angularVelocity) * body.transform.rotation;
                }
            }
            Object[] colliders = Object.FindObjectsOfType(typeof(Collider));
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = (Collider)colliders[i], b = (Collider)colliders[j];
                    if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null) || !Overlap(a, b))
                    {
                        continue;
                    }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter");
                        b.gameObject.SendMessage("OnCollisionEnter");
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 aMin, out Vector3 aMax);
            b.Bounds(out Vector3 bMin, out Vector3 bMax);
            for (int i = 0; i < 3; i++)
            {
                if (aMax[i] < bMin[i] || bMax[i] < aMin[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>A perspective camera with a 60 degree vertical field of view, looking along its forward.</summary>
    public class Camera : Behaviour
    {
        const double HalfFieldOfView = Math.PI / 6;

        /// <summary>The first camera of an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType(typeof(Camera)))
                {
                    if (camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = (float)Math.Tan(HalfFieldOfView);
            Vector3 direction = new Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }

        /// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float t = (float)Math.Tan(HalfFieldOfView);
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / local.z / (t * Screen.width / Screen.height) + 1) / 2 * Screen.width,
                (local.y / local.z / t + 1) / 2 * Screen.height,
                local.z);
        }
    }
}
