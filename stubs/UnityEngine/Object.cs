// A stand-in for the Unity engine: objects, components and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a GameObject with copies of its components; the template stands for a prefab, so the copy is active.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Anything but a GameObject throws here, where Unity also copies components. Children
            // are not copied, and fields that point into the template keep pointing there, unlike
            // Unity, which remaps them to the copy.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
                copy.Attach((Component)component.MemberwiseClone());
            return copy;
        }

        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            // Takes effect at once and leaves children alone; Unity destroys at the end of the
            // frame, together with the children, and also accepts a component.
            gameObject.destroyed = true;
            FrameLoop.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            FrameLoop.objects.Add(this);
        }

        internal bool live => active && !destroyed;

        public void SetActive(bool value)
        {
            active = value;
            if (value)
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                    FrameLoop.Awake(behaviour);
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
                if (active) FrameLoop.Awake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public Animation animation => GetComponent<Animation>();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            FrameLoop.objects.Where(o => o.active && o.tag == tag).ToArray();

        /// <summary>Calls the named method, public or not, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Nothing is reported when no behaviour has the method; Unity by default logs an
            // error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                FrameLoop.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() where T : Component =>
            transform.gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        public Animation animation => GetComponent<Animation>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
