// Stand-in for the Unity engine's 2D physics: bodies keep their state, but nothing is simulated.
// The host moves bodies and reports contacts (Host.Contact).
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Rigidbody2D changes only its own stored velocity and position, and colliders answer point
    /// tests with box or circle geometry.
    /// </summary>
    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        internal bool Sleeping;

        public Vector2 position
        {
            get { return transform.position; }
            set { MovePosition(value); }
        }

        public void Sleep()
        {
            Sleeping = true;
        }

        public void WakeUp()
        {
            Sleeping = false;
        }

        public bool IsSleeping()
        {
            return Sleeping;
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            float scale = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            velocity = velocity + force * (scale / mass);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            float scale = mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
            angularVelocity += torque * scale / mass;
        }

        public void MovePosition(Vector2 position)
        {
            // Moves the transform at once, where Unity moves the body during the next physics
            // step.
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    // A unit box scaled by its object.
    public class Collider2D : Behaviour
    {
        internal virtual bool Covers(Vector2 point)
        {
            Vector3 c = transform.position;
            Vector3 s = transform.lossyScale;
            return Math.Abs(point.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(point.y - c.y) <= Math.Abs(s.y) / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool Covers(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            return d.magnitude <= radius * Math.Abs(transform.lossyScale.x);
        }
    }

    public class HingeJoint2D : Behaviour
    {
        public Vector2 anchor { get; set; }
    }

    public class Collision2D
    {
        public Collision2D(GameObject other, Vector2 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; private set; }
        public Vector2 relativeVelocity { get; private set; }
    }

    public static class Physics2D
    {
        // An enabled collider on an active object, on a layer in the mask, that covers the point.
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .FirstOrDefault(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.Covers(point));
        }
    }
}
