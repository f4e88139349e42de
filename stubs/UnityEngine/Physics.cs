// Stand-in for the Unity engine's physics: a body with a sphere collider moves under its forces,
// gravity and drag each fixed step, rests on top of non-trigger boxes and falls where there is
// none; OnCollisionEnter is sent when a new contact begins and OnTriggerEnter when it enters a
// trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        public float drag, maxAngularVelocity;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
        Vector3 force;
        HashSet<Collider> contacts = new HashSet<Collider>(), triggers = new HashSet<Collider>();

        public void AddForce(Vector3 f) { force += f; }

        internal void Simulate(float dt)
        {
            if (constraints == RigidbodyConstraints.FreezeAll) velocity = Vector3.zero;
            else
            {
                velocity += (force + new Vector3(0, -9.81f, 0)) * dt;
                velocity = velocity * Math.Max(0f, 1f - drag * dt);
                transform.position += velocity * dt;
            }
            force = Vector3.zero;

            float r = GetComponent<SphereCollider>()?.radius ?? 0.5f;
            Vector3 p = transform.position;
            var touching = new HashSet<Collider>();
            var inside = new HashSet<Collider>();
            foreach (Collider c in Engine.Active<Collider>().Where(c => c.gameObject != gameObject))
            {
                if (c.isTrigger) { if (c.Distance(p) < r) inside.Add(c); continue; }
                // Spheres and the sides or bottoms of boxes never block the body, unlike Unity,
                // where colliders block from every side; only a box's top holds it up.
                if (!(c is BoxCollider box)) continue;
                Vector3 b = box.transform.position;
                float top = b.y + box.size.y / 2, bottom = p.y - r;
                if (Math.Abs(p.x - b.x) <= box.size.x / 2 && Math.Abs(p.z - b.z) <= box.size.z / 2 && bottom <= top + 0.01f && bottom >= top - 0.05f)
                {
                    transform.position = new Vector3(p.x, top + r, p.z);
                    if (velocity.y < 0) velocity.y = 0;
                    touching.Add(c);
                }
            }
            foreach (Collider c in touching.Except(contacts).ToList())
            {
                Engine.Send(gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
                Engine.Send(c.gameObject, "OnCollisionEnter", new Collision { gameObject = gameObject });
            }
            foreach (Collider c in inside.Except(triggers).ToList())
            {
                Engine.Send(gameObject, "OnTriggerEnter", c);
                Engine.Send(c.gameObject, "OnTriggerEnter", GetComponent<Collider>());
            }
            contacts = touching;
            triggers = inside;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual float Distance(Vector3 p) => Vector3.Distance(p, transform.position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float Distance(Vector3 p)
        {
            Vector3 c = transform.position;
            float Gap(float v, float centre, float half) => Math.Max(0, Math.Abs(v - centre) - half);
            return new Vector3(Gap(p.x, c.x, size.x / 2), Gap(p.y, c.y, size.y / 2), Gap(p.z, c.z, size.z / 2)).magnitude;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Distance(Vector3 p) => Math.Max(0, base.Distance(p) - radius);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}
