// Stands in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, a destroyed object compares equal to null and is false as a bool.
    /// </summary>
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Takes effect at the end of the frame. A destroyed component is removed from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        /// <summary>
        /// Keeps a root object (or the root object of a component) when a scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Component component = target as Component;
            GameObject go = component is null ? target as GameObject : component.gameObject;
            if (go is null || go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keep = true;
        }

        /// <summary>
        /// The active objects of that type, or the components of that type on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T match)
                {
                    found.Add(match);
                }
                foreach (Component component in go.components)
                {
                    if (component is T matchingComponent)
                    {
                        found.Add(matchingComponent);
                    }
                }
            }
            return found.ToArray();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return !(exists == null);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return (o is null && other != null) ? false : this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>activeInHierarchy as last applied to the components (Awake, OnEnable, OnDisable).</summary>
        internal bool activated = true;
        /// <summary>Marked by DontDestroyOnLoad.</summary>
        internal bool keep;
        bool _activeSelf = true;

        /// <summary>
        /// A new object is active and at the root.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Components that become active get Awake (once) and OnEnable; those that become inactive get
        /// OnDisable and lose their coroutines. Children follow.
        /// </summary>
        public void SetActive(bool value)
        {
            if (destroyed || _activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            Host.Activate(this);
        }

        /// <summary>
        /// Adds the components that its [RequireComponent] names first. On an active object the new
        /// component's Awake and then OnEnable run before this returns.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType is null)
            {
                throw new ArgumentNullException(nameof(componentType));
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
            {
                throw new ArgumentException("AddComponent asking for invalid type " + componentType.FullName);
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) is null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Host.InitFields(component, 0);
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour is not null && activeInHierarchy)
            {
                Host.Awaken(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return GetComponent(typeof(T)) is T found ? found : default(T);
        }

        /// <summary>
        /// This object first, then its children depth first; inactive objects are skipped.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>
        /// This object first, then its parents; inactive objects are skipped.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every MonoBehaviour of this object, as
        /// NGUI's clicks arrive. Inactive objects get nothing.
        /// </summary>
        public void SendMessage(string methodName)
        {
            if (destroyed || !activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                {
                    received |= Host.Message(behaviour, methodName, null);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// The first active object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.Find(go => go.activeInHierarchy && go.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// The name of the object it is on.
        /// </summary>
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// Parent and children only; enumerating it gives the children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Moving under an inactive parent (or out of one) disables (or enables) the moved objects.
        /// </summary>
        public void SetParent(Transform parent)
        {
            if (ReferenceEquals(parent, _parent))
            {
                return;
            }
            for (Transform t = parent; t is not null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    throw new InvalidOperationException("a transform cannot be its own ancestor");
                }
            }
            if (_parent is not null)
            {
                _parent.children.Remove(this);
            }
            _parent = parent;
            if (parent is not null)
            {
                parent.children.Add(this);
            }
            Host.Activate(gameObject);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        /// <summary>
        /// On an active object, enabling sends OnEnable and disabling OnDisable. Coroutines go on.
        /// </summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Host.Refresh(this);
                }
            }
        }
    }

    /// <summary>
    /// Its message methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationPause,
    /// OnApplicationQuit, and any SendMessage) are found by name, public or not; a subclass's own
    /// method hides its base's.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        /// <summary>OnEnable was sent and OnDisable not since.</summary>
        internal bool live;

        /// <summary>
        /// Runs the routine at once up to its first yield. Refused (null) on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.Stop(routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopAll(this);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Sends Awake and OnEnable, as Unity does when it creates or loads the asset.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            Host.InitFields(instance, 0);
            Host.Message(instance, "Awake", null);
            Host.Message(instance, "OnEnable", null);
            return instance;
        }
    }
}
