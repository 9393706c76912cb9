// A stand-in for the Unity engine: objects, components and transforms, as src/ and the start use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // As in the engine, an object reference tests as true when it is set.
        public static implicit operator bool(Object o)
        {
            // An object removed by Destroy still tests true here, unlike Unity, where a destroyed
            // object tests false.
            return !ReferenceEquals(o, null);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Scene.Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Scene.Instantiate(original, position, rotation);
        }

        // Removes the object and its children at the end of the frame.
        public static void Destroy(GameObject obj)
        {
            Scene.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool live;

        /// <summary>
        /// Unlike Unity, where a new GameObject joins the open scene at once, here it stays out of
        /// the scene and gets no messages until Scene.Load or Instantiate takes it in.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            this.AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return (Transform)this.components[0]; }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            // No Awake is sent on adding here, unlike Unity, which calls Awake at once on an
            // active object.
            Component component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Scene.live.FirstOrDefault(o => o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.live.FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return this.owner; }
        }

        public Transform transform
        {
            get { return this.owner.transform; }
        }

        public T GetComponent<T>()
        {
            return this.owner.GetComponent<T>();
        }

        // This object first, then its children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = this.GetComponent<T>();
            foreach (Transform child in this.transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        // This object first, then its parents.
        public T GetComponentInParent<T>()
        {
            T found = this.GetComponent<T>();
            Transform parent = this.transform.parent;
            return found != null || parent == null ? found : parent.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag)
        {
            return this.owner.tag == tag;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    // A child's position is its parent's position plus its localPosition; no rotation or scale applies.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
            set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return this.rotation.angles; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                Vector3 world = this.position;
                this.parentTransform?.children.Remove(this);
                this.parentTransform = value;
                value?.children.Add(this);
                this.position = world;
            }
        }
    }
}
