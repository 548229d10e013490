// Stand-in for Unity's engine, not Unity's code: colliders hit as their world bounds boxes, raycasts, and a simple rigidbody step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 extents)
        {
            this.center = center;
            this.extents = extents;
        }

        public Vector3 center { get; }
        public Vector3 extents { get; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public abstract class Collider : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        public override Bounds bounds => new Bounds(transform.position, size / 2);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;

        // Upright along y: turning about y leaves its box as it is.
        public override Bounds bounds => new Bounds(transform.position + transform.rotation * center, new Vector3(radius, Math.Max(height / 2, radius), radius));
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody : Component
    {
        // Unity's default contact offset: a body this close above a top rests on it.
        private const float ContactOffset = 0.01f;
        // Unity's default dynamic friction, slowing a body that slides on a top.
        private const float Friction = 0.6f;
        private Vector3 force;

        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        /// <summary>
        /// Stops only a falling body at a top face below it; sides, undersides and rising bodies
        /// pass through, whereas Unity's solver resolves every contact.
        /// </summary>
        internal void Step(float step, List<Collider> colliders)
        {
            velocity += (force / mass + Physics.gravity) * step;
            force = new Vector3();
            Bounds body = GetComponent<Collider>().bounds;
            Vector3 move = velocity * step;
            foreach (Collider collider in colliders)
            {
                Bounds other = collider.bounds;
                if (collider.gameObject != gameObject && velocity.y < 0 && Above(body, other) && body.min.y + move.y < other.max.y)
                {
                    move.y = other.max.y - body.min.y;
                    Vector3 slide = new Vector3(velocity.x, 0, velocity.z);
                    float speed = slide.magnitude;
                    // Friction here ignores physic materials; Unity combines both colliders'
                    // materials, averaging them by default.
                    velocity = speed == 0 ? slide : slide * Math.Max(1 + Friction * Physics.gravity.y * step / speed, 0);
                }
            }
            transform.position += move;
        }

        private static bool Above(Bounds body, Bounds other)
        {
            return body.min.y > other.max.y - ContactOffset && body.min.x <= other.max.x && body.max.x >= other.min.x
                && body.min.z <= other.max.z && body.max.z >= other.min.z;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// The default mask -1 takes every layer; Unity's default, Physics.DefaultRaycastLayers,
        /// leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = new RaycastHit();
            Vector3 unit = direction.normalized;
            foreach (Collider collider in GameObject.FindComponents<Collider>())
            {
                float? distance = EntryDistance(collider.bounds, origin, unit);
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && distance <= maxDistance
                    && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, distance = distance.Value };
                }
            }
            return hitInfo.collider != null;
        }

        // The host's: one physics step of every rigidbody in the scene.
        public static void Simulate(float step)
        {
            List<Collider> colliders = GameObject.FindComponents<Collider>();
            foreach (Rigidbody body in GameObject.FindComponents<Rigidbody>())
            {
                body.Step(step, colliders);
            }
        }

        // How far along the ray it enters the box; null where it misses it or starts inside it.
        private static float? EntryDistance(Bounds box, Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.MaxValue;
            bool inside = true;
            for (int axis = 0; axis < 3; axis++)
            {
                float start = Axis(origin, axis), step = Axis(direction, axis), min = Axis(box.min, axis), max = Axis(box.max, axis);
                inside &= start >= min && start <= max;
                if (step == 0 && (start < min || start > max))
                {
                    return null;
                }
                if (step != 0)
                {
                    near = Math.Max(near, Math.Min((min - start) / step, (max - start) / step));
                    far = Math.Min(far, Math.Max((min - start) / step, (max - start) / step));
                }
            }
            return inside || near > far ? null : near;
        }

        private static float Axis(Vector3 vector, int axis) => axis == 0 ? vector.x : axis == 1 ? vector.y : vector.z;
    }
}
