// Stand-in for the Unity engine's object model: objects that compare equal to null once destroyed,
// game objects holding components, and behaviours whose Awake runs when they are added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        internal bool destroyed;
        public string name { get; set; } = "";

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// t is ignored and the object reads as null at once. A destroyed game object takes only
        /// its own components with it. Unity waits t, finishes at the frame's end and destroys
        /// child objects too.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            obj.destroyed = true;
            if (obj is GameObject go)
                foreach (var c in go.components) c.destroyed = true;
            if (obj is Component comp) comp.gameObject?.components.Remove(comp);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Unlike Unity, the copy keeps the original name with no (Clone) added. It gets no
            // children or transform values, and its behaviours get neither Awake nor Update.
            if (original is GameObject go) return go.Clone() as T;
            return (T)original.Copy();
        }

        internal Object Copy()
        {
            var copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Behaviours.OfType<T>().FirstOrDefault(b => b != null);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type);
    }

    public partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var comp = (Component)Activator.CreateInstance(type);
            comp.gameObject = this;
            comp.name = name;
            components.Add(comp);
            if (comp is MonoBehaviour mb) Engine.Register(mb);
            return comp;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponent<T>();

        internal GameObject Clone()
        {
            var copy = new GameObject(name);
            foreach (var c in components)
            {
                var componentCopy = (Component)c.Copy();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
            }
            return copy;
        }
    }

    public partial class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public partial class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get; set; }
        public List<Transform> children { get; } = new List<Transform>();
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(routine);
        /// <summary>
        /// Stops nothing here, unlike Unity. Routines are also not tied to their behaviour, so
        /// destroying the behaviour leaves them running.
        /// </summary>
        public void StopAllCoroutines() { }
    }
}
