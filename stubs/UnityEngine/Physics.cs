// Stand-in for the Unity engine: rigidbodies, sphere colliders and the queries over them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A body of mass 1 and no drag: what AddForce and AddTorque add in a frame changes its velocity
    /// and spin, which the frame step applies.
    /// </summary>
    public class Rigidbody : Component
    {
        Vector3 velocity, angularVelocity, force, torque;

        public void AddForce(Vector3 f) => force += f;

        public void AddTorque(Vector3 t) => torque += t;

        /// <summary>
        /// Unity's Rigidbody also falls under gravity by default and slows its spin with an angular
        /// drag of 0.05; this step applies neither, so a body keeps the velocity and spin it has
        /// been given.
        /// </summary>
        internal void Step(float deltaTime)
        {
            velocity += force * deltaTime;
            angularVelocity += torque * deltaTime;
            force = torque = default;
            transform.position += velocity * deltaTime;
            float radiansPerSecond = angularVelocity.magnitude;
            if (radiansPerSecond > 0)
            {
                transform.rotation = Quaternion.AngleAxis(radiansPerSecond * deltaTime * 180 / (float)Math.PI, angularVelocity) * transform.rotation;
            }
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Vector3 ClosestPoint(Vector3 position);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return offset.magnitude <= radius ? position : transform.position + offset.normalized * radius;
        }
    }

    public class Collision
    {
        public Transform transform;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static IEnumerable<SphereCollider> Colliders(int layerMask) => Engine.All<SphereCollider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) =>
            Colliders(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

        /// <summary>
        /// The nearest sphere that the ray enters within maxDistance; one that holds the origin is
        /// not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 unit = direction.normalized;
            foreach (SphereCollider c in Colliders(layerMask))
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, unit);
                float squaredHalfChord = c.radius * c.radius - Vector3.Dot(toCentre, toCentre) + along * along;
                float distance = along - (float)Math.Sqrt(squaredHalfChord);
                if (toCentre.magnitude > c.radius && squaredHalfChord >= 0 && distance >= 0 && distance <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, distance = distance };
                }
            }
            return hitInfo.collider is not null;
        }
    }
}
