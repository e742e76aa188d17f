// Stand-in for the Unity engine (not the engine): plain physics. Bodies move by their velocity (mass
// 1, no gravity); colliders are spheres of their radius around the object, or boxes; a pair that
// starts touching gets OnTriggerEnter or OnCollisionEnter. The only collision response is a wall's:
// a solid box with no body stops a moving body's solid collider at its face.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange,
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool isKinematic { get; set; }
        public float maxDepenetrationVelocity { get; set; }
        public float drag { get; set; }

        private Vector3 pending;

        /// <summary>Force adds F·dt, Impulse and VelocityChange add F, at the next step; a kinematic body takes none.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            pending += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        private Vector3 Frozen(Vector3 v) => new Vector3(
            (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : v.x,
            (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : v.y,
            (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : v.z);

        internal void Step(float dt)
        {
            if (isKinematic)
            {
                return;
            }
            velocity = Frozen(velocity + pending) * (1f / (1f + drag * dt));
            pending = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public LayerMask excludeLayers { get; set; }

        internal virtual float Reach => 0f;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        /// <summary>The point of this collider's core nearest the point: a sphere's centre, a box's clamped point.</summary>
        internal virtual Vector3 Closest(Vector3 point) => transform.position;

        internal bool Touches(Vector3 center, float radius) => Vector3.Distance(Closest(center), center) <= Reach + radius;

        internal bool Excludes(Collider other) => (excludeLayers.value & (1 << other.gameObject.layer)) != 0;
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Reach => radius;
    }

    /// <summary>An axis-aligned box of that size around the object's position plus center.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override Vector3 Closest(Vector3 point)
        {
            Vector3 middle = transform.position + center;
            return new Vector3(
                System.Math.Clamp(point.x, middle.x - size.x / 2f, middle.x + size.x / 2f),
                System.Math.Clamp(point.y, middle.y - size.y / 2f, middle.y + size.y / 2f),
                System.Math.Clamp(point.z, middle.z - size.z / 2f, middle.z + size.z / 2f));
        }

        /// <summary>Sets an overlapping body back to touching this wall's face and drops its velocity into it.</summary>
        internal void Stop(Collider other, Rigidbody body)
        {
            Vector3 away = other.transform.position - Closest(other.transform.position);
            float distance = away.magnitude;
            if (distance == 0f || distance >= other.Reach)
            {
                return;
            }
            Vector3 normal = away / distance;
            body.transform.position += normal * (other.Reach - distance);
            float into = body.velocity.x * normal.x + body.velocity.y * normal.y + body.velocity.z * normal.z;
            if (into < 0f)
            {
                body.velocity -= normal * into;
            }
        }
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Enabled colliders on active objects in the mask whose sphere touches this one.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            Engine.Live<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Touches(position, radius)).ToArray();

        /// <summary>Moves the bodies, sets them back out of the walls, then tells each pair that started touching.</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                body.Step(Time.deltaTime);
            }
            List<Collider> colliders = Engine.Live<Collider>().Where(c => c.enabled).ToList();
            var moving = colliders.Where(c => !c.isTrigger).Select(c => (collider: c, body: c.attachedRigidbody)).Where(m => m.body != null && !m.body.isKinematic).ToList();
            foreach (BoxCollider wall in colliders.OfType<BoxCollider>().Where(w => !w.isTrigger && w.attachedRigidbody == null))
            {
                foreach ((Collider collider, Rigidbody body) in moving)
                {
                    wall.Stop(collider, body);
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null) || !a.Touches(b.Closest(a.transform.position), b.Reach))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendMessage(a.gameObject, "OnTriggerEnter", b);
                        Engine.SendMessage(b.gameObject, "OnTriggerEnter", a);
                    }
                    else if (!a.Excludes(b) && !b.Excludes(a))
                    {
                        Engine.SendMessage(a.gameObject, "OnCollisionEnter", new Collision(b));
                        Engine.SendMessage(b.gameObject, "OnCollisionEnter", new Collision(a));
                    }
                }
            }
            touching = now;
        }
    }
}
