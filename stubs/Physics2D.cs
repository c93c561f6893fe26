// Plain stand-in for the Unity engine: 2D physics with axis-aligned boxes, push-out and bounce.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool freezeRotation;
        internal Vector2 force;

        public void AddForce(Vector2 f)
        {
            force += f;
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();

        internal abstract Vector2 HalfSize { get; }

        internal float Bounciness => sharedMaterial ? sharedMaterial.bounciness : 0;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize => Vector3.Scale(size, transform.lossyScale) / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Circles collide as axis-aligned squares with sides twice the radius here, unlike Unity,
        /// which tests the actual circle.
        /// </summary>
        internal override Vector2 HalfSize => new Vector2(radius, radius) * Mathf.Abs(transform.lossyScale.x);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        static bool Dynamic(Collider2D c) => c.attachedRigidbody && !c.attachedRigidbody.isKinematic;

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Active<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    body.velocity += gravity * body.gravityScale * dt + body.force * (0.02f / body.mass);
                }
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var colliders = Engine.Active<Collider2D>().ToArray();
            var nowTouching = new HashSet<(Collider2D, Collider2D)>();
            var nowOverlapping = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<(GameObject, string, object)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.gameObject == b.gameObject)
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        if ((a.attachedRigidbody || b.attachedRigidbody) && Penetration(a, b, out _) > 0)
                        {
                            nowOverlapping.Add((a, b));
                            if (!overlapping.Contains((a, b)))
                            {
                                // Triggers report only entry: this stub never sends
                                // OnTriggerStay2D or OnTriggerExit2D, which Unity does.
                                messages.Add((a.gameObject, "OnTriggerEnter2D", b));
                                messages.Add((b.gameObject, "OnTriggerEnter2D", a));
                            }
                        }
                    }
                    else if (Dynamic(a) || Dynamic(b))
                    {
                        // When both colliders are dynamic, only the first is pushed out and
                        // bounced, and the second keeps its place and velocity, unlike Unity,
                        // which separates both bodies.
                        var body = Dynamic(a) ? a : b;
                        var other = body == a ? b : a;
                        float depth = Penetration(body, other, out Vector2 normal);
                        // A contact begins with an overlap and lasts while they still touch.
                        if (depth < -0.001f || depth <= 0 && !touching.Contains((a, b)))
                        {
                            continue;
                        }
                        if (depth > 0)
                        {
                            body.transform.position += (Vector3)(normal * depth);
                            var rb = body.attachedRigidbody;
                            float along = Vector2.Dot(rb.velocity, normal);
                            if (along < 0)
                            {
                                rb.velocity -= normal * along * (1 + Mathf.Max(body.Bounciness, other.Bounciness));
                            }
                        }
                        nowTouching.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            messages.Add((body.gameObject, "OnCollisionEnter2D", Contact(other, normal)));
                            messages.Add((other.gameObject, "OnCollisionEnter2D", Contact(body, -normal)));
                        }
                    }
                }
            }
            // Unity also sends OnCollisionStay2D on each step of a contact; this stub sends only
            // enter and exit.
            foreach (var (a, b) in touching.Where(p => !nowTouching.Contains(p) && p.Item1 && p.Item2))
            {
                messages.Add((a.gameObject, "OnCollisionExit2D", Contact(b, Vector2.zero)));
                messages.Add((b.gameObject, "OnCollisionExit2D", Contact(a, Vector2.zero)));
            }
            touching = nowTouching;
            overlapping = nowOverlapping;
            foreach (var (go, message, arg) in messages)
            {
                Engine.Broadcast(go, message, arg);
            }
        }

        static Collision2D Contact(Collider2D other, Vector2 normal)
        {
            return new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { normal = normal } } };
        }

        // How deep the boxes overlap along the shallower axis, and the normal that pushes a out of b.
        static float Penetration(Collider2D a, Collider2D b, out Vector2 normal)
        {
            Vector2 d = a.transform.position - b.transform.position;
            Vector2 reach = a.HalfSize + b.HalfSize;
            float dx = reach.x - Mathf.Abs(d.x);
            float dy = reach.y - Mathf.Abs(d.y);
            normal = dx < dy ? new Vector2(Mathf.Sign(d.x), 0) : new Vector2(0, Mathf.Sign(d.y));
            return Mathf.Min(dx, dy);
        }
    }
}
