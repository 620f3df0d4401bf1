// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour (scene graph, components, Unity null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class UnityException : Exception { public UnityException(string m) : base(m) { } }

    public class Object
    {
        [SerializeField] internal string m_Name = "";
        internal bool destroyed;
        static int next_id;
        readonly int id = ++next_id;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => id;
        internal Object clone_plain() => (Object)MemberwiseClone();

        static bool is_null(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => is_null(a) || is_null(b) ? is_null(a) && is_null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !is_null(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>Removes the object at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (!is_null(obj)) EngineHost.destroy_later(obj, t); }
        public static void DontDestroyOnLoad(Object target) => EngineHost.dont_destroy(target);

        public static Object Instantiate(Object original) => EngineHost.instantiate(original, null);
        /// <summary>Under parent, keeping the original's local position, rotation and scale (worldPositionStays false).</summary>
        public static Object Instantiate(Object original, Transform parent) => EngineHost.instantiate(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        /// <summary>Components of the type on active objects of the loaded scenes.</summary>
        public static Object[] FindObjectsOfType(Type type) => EngineHost.all_objects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(c => type.IsInstanceOfType(c)).ToArray<Object>();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        /// <summary>
        /// Only components are searched, so asking for GameObject finds nothing here; in Unity,
        /// FindObjectsOfType&lt;GameObject&gt; returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        [SerializeField] internal bool m_IsActive = true;
        [SerializeField] internal string m_Tag = "Untagged";
        internal int scene_handle;     // of a root: scene handle, EngineHost.ASSET or EngineHost.DDOL
        Transform m_Transform;

        internal GameObject(string name, bool detached) { m_Name = name; attach_transform(new Transform()); }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { EngineHost.created(this); }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            if (components.Any(t => typeof(RectTransform).IsAssignableFrom(t))) to_rect();
            EngineHost.created(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal void attach_transform(Transform t) { t.m_GameObject = this; m_Transform = t; comps.Insert(0, t); }
        internal RectTransform to_rect()
        {
            if (m_Transform is RectTransform rt) return rt;
            Transform old = m_Transform;
            rt = new RectTransform();
            rt.copy_from(old);
            rt.m_Parent = old.m_Parent; rt.children.AddRange(old.children);
            foreach (Transform c in rt.children) c.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
            comps.Remove(old); old.destroyed = true;
            attach_transform(rt);
            return rt;
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept here; Unity only accepts layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws a UnityException when the tag is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool CompareTag(string t) => m_Tag == t;
        public bool activeSelf => m_IsActive;
        public bool activeInHierarchy => m_IsActive && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);

        /// <summary>Activation runs Awake/OnEnable (first time) or OnDisable down the hierarchy at once.</summary>
        public void SetActive(bool value)
        {
            if (m_IsActive == value) return;
            bool before = activeInHierarchy;
            m_IsActive = value;
            EngineHost.active_changed(this, before);
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return typeof(RectTransform).IsAssignableFrom(type) ? to_rect() : m_Transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            comps.Add(c);
            EngineHost.component_added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => comps.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        public T[] GetComponents<T>() => comps.OfType<T>().Where(c => !((Component)(object)c).destroyed).ToArray();

        internal IEnumerable<GameObject> tree(bool include_inactive)
        {
            if (!include_inactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in m_Transform.children.ToArray())
                foreach (GameObject g in c.m_GameObject.tree(include_inactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type t, bool includeInactive = false) => GetComponentsInChildren(t, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => tree(includeInactive).SelectMany(g => g.GetComponents(t)).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform p = m_Transform; p != null; p = p.m_Parent)
                if (p.gameObject.activeInHierarchy && p.gameObject.GetComponent<T>() is T found && found != null) return found;
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined yields an empty array here, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.all_objects().Where(g => g.m_Tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        /// <summary>Enabling/disabling an awake component on an active object calls OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; EngineHost.enabled_changed(this); }
        }
        public bool isActiveAndEnabled => m_Enabled && !destroyed && m_GameObject.activeInHierarchy;
    }

    /// <summary>Script base: lifecycle messages (Awake, OnEnable, Start, Update...) are found by name, as the engine does.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enable_called, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.start_coroutine(this, routine);

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void Invoke(string methodName, float time) => EngineHost.invoke(this, methodName, time);
    }
}
