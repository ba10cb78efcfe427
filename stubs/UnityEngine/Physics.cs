// A stand-in for the Unity engine: unit boxes for colliders, rays, and bodies moved by their forces.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        /// <summary>
        /// Unity's hit also gives point, normal and collider; here only distance is filled.
        /// </summary>
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest collider box the ray meets within maxDistance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 unit = direction.normalized;
            foreach (GameObject gameObject in FrameLoop.objects)
            {
                if (!gameObject.live || gameObject.GetComponent<Collider>() == null) continue;
                Vector3 center = gameObject.transform.position;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float low = center[i] - 0.5f - origin[i], high = center[i] + 0.5f - origin[i];
                    inside &= low <= 0 && high >= 0;
                    if (Math.Abs(unit[i]) < 1e-8f)
                    {
                        if (low > 0 || high < 0) far = -1;
                        continue;
                    }
                    near = Math.Max(near, Math.Min(low / unit[i], high / unit[i]));
                    far = Math.Min(far, Math.Max(low / unit[i], high / unit[i]));
                }
                if (!inside && near <= far && near < hitInfo.distance) hitInfo.distance = near;
            }
            return hitInfo.distance <= maxDistance;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>Moves by the forces it gets each physics step; it does not spin.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity, centerOfMass;
        Vector3 force;

        public void AddRelativeForce(Vector3 relativeForce) => force += transform.rotation * relativeForce;
        public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;
        public void AddRelativeTorque(Vector3 torque) { }

        internal void Move(float step)
        {
            // Only the added forces move the body; Unity also applies gravity unless useGravity is
            // off.
            velocity += force / mass * step;
            transform.position += velocity * step;
            force = Vector3.zero;
        }
    }
}
