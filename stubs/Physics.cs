// Plain stand-in for the Unity engine: 3D bodies and boxes, raycasts, the camera and a straight-walking agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        internal Vector3 force;

        /// <summary>
        /// The position is ignored, so no torque results, and there is no mass: Step adds the
        /// summed force times the step time to velocity, as if the mass were 1, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            force += f;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Bounds are axis-aligned and ignore the transform's rotation, unlike Unity, whose box
        /// collider turns with its object.
        /// </summary>
        internal Vector3 Min => transform.TransformPoint(center) - HalfSize;
        internal Vector3 Max => transform.TransformPoint(center) + HalfSize;

        Vector3 HalfSize
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(BoxCollider, BoxCollider)> overlapping = new HashSet<(BoxCollider, BoxCollider)>();

        static bool HasBody(Component c) => c.GetComponent<Rigidbody>() != null;

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Active<Rigidbody>())
            {
                body.velocity += (body.useGravity ? gravity : Vector3.zero) * dt + body.force * dt;
                body.force = Vector3.zero;
                body.transform.position += body.velocity * dt;
            }
            var boxes = Engine.Active<BoxCollider>().ToArray();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            var messages = new List<(GameObject, string, object)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if ((a.isTrigger || b.isTrigger) && (HasBody(a) || HasBody(b)) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!overlapping.Contains((a, b)))
                        {
                            messages.Add((a.gameObject, "OnTriggerEnter", b));
                            messages.Add((b.gameObject, "OnTriggerEnter", a));
                        }
                    }
                }
            }
            foreach (var (a, b) in overlapping.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
            {
                messages.Add((a.gameObject, "OnTriggerExit", b));
                messages.Add((b.gameObject, "OnTriggerExit", a));
            }
            overlapping = now;
            foreach (var (go, message, arg) in messages)
            {
                Engine.Broadcast(go, message, arg);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        // The nearest solid box along the ray; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 dir = direction.normalized;
            // Triggers are skipped here, whereas Unity's raycasts hit triggers by default.
            foreach (var box in Engine.Active<BoxCollider>().Where(b => !b.isTrigger))
            {
                float near = 0, far = float.PositiveInfinity;
                Vector3 min = box.Min, max = box.Max;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = Get(origin, axis), d = Get(dir, axis);
                    float t1 = (Get(min, axis) - o) / d, t2 = (Get(max, axis) - o) / d;
                    if (d == 0)
                    {
                        t1 = o > Get(min, axis) && o < Get(max, axis) ? float.NegativeInfinity : float.NaN;
                        t2 = float.PositiveInfinity;
                    }
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                bool inside = near == 0;
                if (!inside && near <= far && near <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = box, point = origin + dir * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60, unlike Unity's settable fieldOfView, whose default is 60.
        /// </summary>
        const float fieldOfView = 60;

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = Mathf.Tan(fieldOfView * (float)Math.PI / 360) / (Screen.height / 2f);
            var dir = new Vector3((position.x - Screen.width / 2f) * t, (position.y - Screen.height / 2f) * t, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        bool hasPath;
        Vector3 target;

        public float speed = 3.5f;
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 value)
        {
            target = value;
            hasPath = true;
            return true;
        }

        // Walks straight at the destination each frame: no mesh, no obstacles.
        void Update()
        {
            Vector3 to = destination - transform.position;
            float step = speed * Time.deltaTime;
            velocity = to.magnitude > step ? to.normalized * speed : Vector3.zero;
            transform.position = to.magnitude > step ? transform.position + to.normalized * step : destination;
        }
    }
}
