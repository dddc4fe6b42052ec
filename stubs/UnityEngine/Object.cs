// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): only what the scripts call, with the engine's own rules
// for null checks, cloning and the script callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int serials;
        internal readonly int serial = ++serials;
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>An object reads as null once destroyed, and a component that no GameObject holds.</summary>
        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => serial;
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) => original.Clone(null);

        /// <summary>
        /// Destruction takes effect at once, so the object reads as null straight after the call,
        /// unlike Unity, which destroys it at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.DestroyTree();
            else if (obj is Component c && c.gameObject is not null)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj is not null)
                obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool inScene;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene)
                Scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (parent is null || parent.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable runs here, unlike Unity, which calls them when the active state
        /// changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) =>
            Scene.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that nothing carries gives null here, unlike Unity, which throws when the tag is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Scene.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are searched here, unlike Unity, whose default leaves out components
        /// on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Awake is not called on the new component here, unlike Unity, which runs it at once on an
        /// active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));

        internal void SetParent(GameObject newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        internal GameObject Clone(GameObject newParent)
        {
            var copy = new GameObject(newParent is null ? name + "(Clone)" : name, true) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components)
                copy.components.Add(c.CopyTo(copy));
            foreach (var child in children)
                child.Clone(copy).SetParent(copy);
            if (newParent is null)
                foreach (var o in copy.Tree())
                    Scene.Awaken(o);
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (var o in Tree().ToList())
            {
                o.destroyed = true;
                Scene.Remove(o);
            }
            parent?.children.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }
        internal override bool Alive => !destroyed && gameObject is not null && gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int startedFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(string methodName)
        {
            var result = Scene.Call(this, methodName);
            return result is IEnumerator routine ? StartCoroutine(routine) : null;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this, startedFrame = Time.frameCount };
            return co.routine.MoveNext() ? Scene.Run(co) : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
