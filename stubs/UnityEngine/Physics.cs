// A stand-in for the Unity engine's physics: gravity onto the ground plane y = 0, and triggers
// between sphere colliders. There are no collisions between solid colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool freezeRotation;

        // The mass is 1, so an impulse adds straight to the velocity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            this.velocity = this.velocity + force;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    static class Physics
    {
        const float Gravity = 9.81f;
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Live<Rigidbody>().Where(b => !b.isKinematic))
            {
                bool falling = body.transform.position.y > 0;
                body.velocity.y -= Gravity * deltaTime;
                Vector3 next = body.transform.position + body.velocity * deltaTime;
                if (next.y <= 0)
                {
                    // A falling body comes to rest on the ground; one on it keeps its sideways speed.
                    next.y = 0;
                    body.velocity = falling ? Vector3.zero : new Vector3(body.velocity.x, 0, body.velocity.z);
                }
                body.transform.position = next;
            }

            // A trigger hears Enter when another enabled collider starts to overlap it, Stay on every
            // step while it does, and Exit when it stops; a collider disabled or destroyed drops out
            // without Exit.
            List<Collider> colliders = Live<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    if (Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.radius + other.radius)
                    {
                        now.Add((trigger, other));
                        if (!touching.Contains((trigger, other)))
                        {
                            Scene.Send(trigger.gameObject, "OnTriggerEnter", other);
                        }
                        Scene.Send(trigger.gameObject, "OnTriggerStay", other);
                    }
                }
            }
            foreach ((Collider trigger, Collider other) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Scene.Send(trigger.gameObject, "OnTriggerExit", other);
            }
            touching = now;
        }

        static IEnumerable<T> Live<T>()
        {
            return Scene.live.SelectMany(o => o.components).OfType<T>().ToList();
        }
    }
}
