// Stand-in for the engine's player loop: the scene, frames, messages, coroutines, delayed
// destroys, trigger enters, scene loads, and the hooks through which the host feeds input and
// clicks and reads what the GUI drew. Not part of the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Scene names by build index, and the host's function that builds a scene by index.
        /// </summary>
        public static string[] scenes = new string[0];
        public static Action<int> build;

        /// <summary>
        /// The objects in the scene; prefabs stay out of it.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The button text that the next OnGUI pass reports as clicked, a value for the next
        /// slider, and what the last OnGUI pass drew.
        /// </summary>
        public static string clicked;
        public static float? slider;
        public static readonly List<string> drawn = new List<string>();

        const float step = 0.02f;
        internal static int pendingLevel = -1;
        static int frameCount;
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly List<(Component owner, IEnumerator routine, float wake, int frame)> routines = new List<(Component, IEnumerator, float, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>
        /// Destroys every object in the scene and builds the scene of that index at once.
        /// </summary>
        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToList())
            {
                Kill(o);
            }
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index];
            build(index);
        }

        /// <summary>
        /// Takes the object and its children out of the scene, as an asset that Instantiate copies.
        /// </summary>
        public static GameObject Prefab(GameObject o)
        {
            foreach (Transform part in o.GetComponentsInChildren(typeof(Transform)))
            {
                objects.Remove(part.gameObject);
            }
            return o;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Unlike Unity, each frame is a fixed 0.02 s scaled by timeScale, FixedUpdate is never
        /// sent, and waiting coroutines resume after LateUpdate rather than between Update and
        /// LateUpdate.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = All<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            Call(live, "Update");
            Call(live, "LateUpdate");
            foreach (var r in routines.ToList())
            {
                if (r.frame < frameCount && r.wake <= Time.time)
                {
                    routines.Remove(r);
                    if (r.owner)
                    {
                        Advance(r.owner, r.routine);
                    }
                }
            }
            // Unity sends OnTriggerEnter in the physics step before Update and only when one of
            // the objects has a Rigidbody; here it comes after the coroutines and needs no
            // Rigidbody.
            Triggers();
            drawn.Clear();
            Call(live, "OnGUI");
            clicked = null;
            slider = null;
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
            Input.keys.Clear();
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Input.touches[i].phase = TouchPhase.Stationary;
                }
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        /// <summary>
        /// The scene's components of that type.
        /// </summary>
        internal static IEnumerable<T> All<T>()
        {
            return objects.SelectMany(o => o.components).OfType<T>();
        }

        public static void Press(KeyCode key)
        {
            Input.keys.Add(key);
        }

        public static void SetAxis(string axis, float value)
        {
            Input.axes[axis] = value;
        }

        /// <summary>
        /// The touches held from now on; none lifts every finger.
        /// </summary>
        public static void Touch(params Touch[] touches)
        {
            Input.touches = touches;
        }

        static void Call(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.enabled && behaviour.started && !behaviour.destroyed)
                {
                    Send(behaviour, message, null);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name on the component, public or not; one that returns
        /// IEnumerator starts as a coroutine. An exception is printed and play goes on.
        /// </summary>
        internal static void Send(Component component, string message, object value)
        {
            var key = (component.GetType(), message, value != null);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= (value != null ? 1 : 0));
                methods[key] = method;
            }
            // Unlike Unity's SendMessage, whose default needs a receiver and logs an error without
            // one, a missing method is skipped silently.
            if (method == null)
            {
                return;
            }
            object[] arguments = null;
            if (method.GetParameters().Length == 1)
            {
                Type type = method.GetParameters()[0].ParameterType;
                arguments = new[] { type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) };
            }
            try
            {
                if (method.Invoke(component, arguments) is IEnumerator routine)
                {
                    Advance(component, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(component.GetType().Name + "." + message, e.InnerException);
            }
        }

        static void Advance(Component owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Report(owner.GetType().Name + " coroutine", e);
                return;
            }
            // Only WaitForSeconds delays the resume; any other yielded value, a Coroutine
            // included, resumes after one frame, whereas Unity waits for a yielded Coroutine to
            // finish.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, Time.time + wait, frameCount));
        }

        static void Report(string where, Exception e)
        {
            Console.WriteLine("Error in " + where + ": " + e.GetType().Name + ": " + e.Message);
        }

        /// <summary>
        /// Both sides of each pair of boxes that began to overlap this frame, one of them a
        /// trigger, get OnTriggerEnter with the other's collider.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = All<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            touching = now;
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            List<Component> made = map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList();
            foreach (Component component in made)
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            foreach (Component component in made)
            {
                Send(component, "Awake", null);
            }
            return copy;
        }

        /// <summary>
        /// Copies the object, its components' field values and its children into the scene.
        /// </summary>
        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.tag = original.tag;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Skip(1))
            {
                var clone = (Component) component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = Copy(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        internal static void Destroy(Object target, float seconds)
        {
            destroys.Add((target, Time.time + seconds));
        }

        /// <summary>
        /// No OnDestroy or OnDisable message is sent here, unlike Unity.
        /// </summary>
        static void Kill(Object target)
        {
            target.destroyed = true;
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var o = (GameObject) target;
            foreach (Transform child in o.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
            foreach (Component part in o.components)
            {
                part.destroyed = true;
            }
            o.transform.parentTransform?.children.Remove(o.transform);
            objects.Remove(o);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
