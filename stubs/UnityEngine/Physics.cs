// A plain stand-in for Unity's 2D physics, not the engine: gravity, moving by velocity, stopping on solid
// colliders, triggers, casts on layers; circles and axis-aligned boxes only, joints hold their values.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None,
        FreezeAll
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyConstraints2D constraints;
        public bool isKinematic;

        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.deltaTime;
        }

        internal override string Show() => $"v {velocity}{(constraints == RigidbodyConstraints2D.FreezeAll ? " frozen" : "")}";
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Vector2 Center => transform.position;

        public abstract Bounds bounds { get; }

        public abstract Vector2 ClosestPoint(Vector2 position);

        public bool OverlapPoint(Vector2 point)
        {
            return ClosestPoint(point) == point;
        }

        internal bool Touches(Vector2 at, float radius)
        {
            return radius == 0 ? OverlapPoint(at) : (at - ClosestPoint(at)).magnitude < radius;
        }

        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D c)
            {
                return other.Touches(Center, c.radius);
            }
            if (other is CircleCollider2D)
            {
                return other.Overlaps(this);
            }
            Bounds a = bounds;
            Bounds b = other.bounds;
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        /// <summary>
        /// Neither the radius nor a box size is scaled by the transform, and neither collider has
        /// an offset; Unity applies the object's scale and an offset.
        /// </summary>
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds { min = Center - new Vector2(radius, radius), max = Center + new Vector2(radius, radius) };

        public override Vector2 ClosestPoint(Vector2 position)
        {
            Vector2 d = position - Center;
            return d.magnitude <= radius ? position : Center + d / d.magnitude * radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                float a = transform.eulerAngles.z % 180;
                Vector2 half = (a > 45 && a < 135 ? new Vector2(size.y, size.x) : size) / 2;
                return new Bounds { min = Center - half, max = Center + half };
            }
        }

        public override Vector2 ClosestPoint(Vector2 position)
        {
            Bounds b = bounds;
            return new Vector2(Math.Clamp(position.x, b.min.x, b.max.x), Math.Clamp(position.y, b.min.y, b.max.y));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return CircleCast(origin, 0, direction, distance, layerMask);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Collider2D[] colliders = Loop.Found<Collider2D>().Where(c => c.enabled && (layerMask >> c.gameObject.layer & 1) != 0).ToArray();
            // The path is sampled every 0.02 units, and the first listed collider touching a
            // sample is returned with only the collider filled in. Unity returns the nearest hit
            // with its point, normal and distance.
            for (float d = 0; d <= distance; d += 0.02f)
            {
                Vector2 at = d == 0 ? origin : origin + direction / direction.magnitude * d;
                Collider2D hit = colliders.FirstOrDefault(c => c.Touches(at, radius));
                if (hit)
                {
                    return new RaycastHit2D { collider = hit };
                }
            }
            return new RaycastHit2D();
        }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    public struct JointAngleLimits2D
    {
        public float min;
        public float max;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 connectedAnchor;
    }

    public class HingeJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public bool useMotor;
        public JointAngleLimits2D limits;
        public float jointAngle;
        public float referenceAngle;
    }

    public class FixedJoint2D : Joint2D
    {
    }
}
