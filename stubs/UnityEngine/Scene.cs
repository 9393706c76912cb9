// A stand-in for the Unity engine: what the engine does for a host, which lays out a scene and
// plays it frame by frame. Messages go by name to the scripts' methods, private ones included.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        // The live objects, for the host to look at.
        public static IReadOnlyList<GameObject> objects
        {
            get { return live; }
        }

        // Starts a new scene: these objects and their children become live and are sent Awake.
        // Objects not handed in, such as prefabs, stay out of it.
        public static void Load(params GameObject[] roots)
        {
            live.Clear();
            destroyed.Clear();
            Physics.touching.Clear();
            Input.axes.Clear();
            Input.keysDown.Clear();
            Time.time = 0;
            MakeLive(roots);
        }

        // One frame: Start where it has not run, FixedUpdate, the physics step, Update, then the
        // objects destroyed during the frame are removed.
        public static void Play(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Send("FixedUpdate");
            Physics.Step(deltaTime);
            Send("Update");
            foreach (GameObject root in destroyed)
            {
                root.transform.parent = null;
                foreach (GameObject gone in Hierarchy(root))
                {
                    gone.live = false;
                    live.Remove(gone);
                }
            }
            destroyed.Clear();
            Input.keysDown.Clear();
        }

        // Copies the original's hierarchy, components and public fields; a field that points inside
        // the original points inside the copy. The copy is live and has had Awake when it returns.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            MakeLive(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            return value is Object reference && copies.TryGetValue(reference, out Object copy) ? copy : value;
        }

        static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(c => Hierarchy(c.gameObject)));
        }

        static void MakeLive(params GameObject[] roots)
        {
            List<GameObject> added = roots.SelectMany(Hierarchy).ToList();
            foreach (GameObject o in added)
            {
                o.live = true;
            }
            live.AddRange(added);
            foreach (GameObject o in added)
            {
                Send(o, "Awake");
            }
        }

        // Newest objects first, so children hear a message before their parents.
        static void Send(string message)
        {
            foreach (MonoBehaviour script in live.AsEnumerable().Reverse().ToList().SelectMany(o => o.components).OfType<MonoBehaviour>())
            {
                if (!script.enabled || !script.gameObject.live)
                {
                    continue;
                }
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
                Call(script, message);
            }
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, message, args);
            }
        }

        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(script, args);
        }
    }
}
