// Plain stand-in for the Unity engine: the player loop that the host drives, one frame of 1/60 s a call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const double FrameTime = 1 / 60.0;
        internal const float FixedTime = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static Action clickAction;
        internal static int frame;
        internal static double time;
        static int fixedSteps;
        static bool loading;
        static int pendingScene = -1;
        static GameObject mouseOver;

        // A new run of the program: frame 0, the random numbers seeded anew, no input.
        internal static void Start(int index)
        {
            frame = fixedSteps = 0;
            pendingScene = -1;
            time = 0;
            // This stub seeds with 1 on every start, so each run draws the same numbers. Unity
            // seeds its generator differently on each launch.
            Random.generator = new System.Random(1);
            Application.quit = false;
            Input.Feed(new KeyCode[0], new Touch[0], "");
            Input.mousePosition = Vector3.zero;
            Load(index);
        }

        internal static void Load(int index)
        {
            foreach (var go in objects.ToArray())
            {
                Remove(go);
            }
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            mouseOver = null;
            SceneManager.active = index;
            loading = true;
            buildList[index].build();
            loading = false;
            foreach (var go in objects.ToArray())
            {
                Awaken(go);
            }
        }

        internal static void LoadLater(int index)
        {
            pendingScene = index;
        }

        // Marks an object built by the host as a prefab: outside the scene, it gets no messages.
        internal static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        internal static void Awaken(GameObject go)
        {
            if (loading || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var component in go.components.ToArray().Where(c => !c.awoken))
            {
                // Only Awake is sent here. Unity also sends OnEnable right after each Awake of an
                // enabled script.
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>())
                .Where(c => !(c is Behaviour b) || b.enabled).ToArray();
        }

        internal static void Frame()
        {
            frame++;
            time = frame * FrameTime;
            foreach (var script in Active<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            var click = clickAction;
            clickAction = null;
            EventSystems.EventSystem.pointerOverUI = click != null;
            click?.Invoke();
            Time.deltaTime = FixedTime;
            for (; fixedSteps < frame * 5 / 6; fixedSteps++)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step(FixedTime);
                Physics.Step(FixedTime);
            }
            Time.deltaTime = (float)FrameTime;
            Broadcast("Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!coroutine.stopped && coroutine.owner && frame >= coroutine.wakeFrame && time >= coroutine.wakeTime - 1e-6)
                {
                    Resume(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.stopped || !c.owner);
            foreach (var invoke in invokes.Where(i => time >= i.time - 1e-6).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.owner)
                {
                    Call(invoke.owner, invoke.method);
                }
            }
            Broadcast("LateUpdate");
            MouseOver();
            foreach (var obj in destroyQueue.ToArray())
            {
                DestroyNow(obj);
            }
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        static void MouseOver()
        {
            var cam = Camera.main;
            GameObject over = null;
            // Only 3D colliders are hit-tested here. Unity also sends the mouse-enter and
            // mouse-exit messages to objects with 2D colliders.
            if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                over = hit.collider.gameObject;
            }
            if (over != mouseOver)
            {
                if (mouseOver)
                {
                    Broadcast(mouseOver, "OnMouseExit", null);
                }
                if (over)
                {
                    Broadcast(over, "OnMouseEnter", null);
                }
                mouseOver = over;
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.stopped = true;
                Debug.LogError(e);
                return;
            }
            coroutine.wakeFrame = frame + 1;
            // Every yielded value other than WaitForSeconds waits just one frame here. Unity
            // instead waits for a yielded Coroutine to end or a WaitUntil condition to hold.
            coroutine.wakeTime = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed)
                {
                    return;
                }
                go.transform.parent?.children.Remove(go.transform);
                Remove(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Removed objects get no OnDisable or OnDestroy message here. Unity sends OnDestroy to the
        /// scripts of a destroyed object that was active.
        /// </summary>
        static void Remove(GameObject go)
        {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
            go.transform.children.ForEach(child => Remove(child.gameObject));
        }

        static void Broadcast(string message)
        {
            foreach (var script in Active<MonoBehaviour>())
            {
                if (script && script.started)
                {
                    Call(script, message);
                }
            }
        }

        // Sends a message to every script of an active object, with the argument where it takes one.
        internal static void Broadcast(GameObject go, string message, object arg)
        {
            if (go.activeInHierarchy)
            {
                foreach (var script in go.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray())
                {
                    Send(script, message, arg);
                }
            }
        }

        static bool Call(Component component, string message)
        {
            return Send(component, message, null);
        }

        internal static bool Send(Component component, string message, object arg)
        {
            var method = FindMethod(component.GetType(), message);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        // As the serializer leaves them: public fields that are null get "", an empty array or a new instance.
        internal static void SetSerializedDefaults(Component component)
        {
            // Only public fields of string, array, UnityEvent and AnimationCurve types are filled
            // here. Unity's serializer also covers fields marked SerializeField and creates empty
            // lists for null List fields.
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null || field.IsInitOnly)
                {
                    continue;
                }
                var type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(component, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (typeof(UnityEventBase).IsAssignableFrom(type) || type == typeof(AnimationCurve))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                Relink(component, map);
            }
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = original.tag;
            go.active = original.active;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            go.transform.SetParent(parent, false);
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.Copy();
                clone.awoken = clone.started = false;
                go.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        // Points references into the original at their copies; a UnityEvent keeps only its persistent listeners.
        static void Relink(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Object obj && map.TryGetValue(obj, out var copy))
                    {
                        field.SetValue(component, copy);
                    }
                    else if (value is Object[] array)
                    {
                        var relinked = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            relinked[i] = array[i] != null && map.TryGetValue(array[i], out var item) ? item : array[i];
                        }
                        field.SetValue(component, relinked);
                    }
                    else if (value is UnityEventBase unityEvent)
                    {
                        field.SetValue(component, unityEvent.CopyPersistent());
                    }
                }
            }
        }
    }
}
