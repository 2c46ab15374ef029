// Stand-in for the Unity engine's GameObject (not Unity's code): a named, activatable node holding components;
// its first component is always its RectTransform.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where a new GameObject gets a plain Transform, every object here gets a
    /// RectTransform, and activation changes through Engine only call Awake or stop coroutines,
    /// never OnEnable or OnDisable.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal RectTransform m_transform;
        [NonSerialized] internal bool m_active = true;
        [NonSerialized] internal bool m_asset; // root of a prefab asset, or of a tree still being built
        [NonSerialized] internal bool m_kept;  // root that is DontDestroyOnLoad

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) Engine.s_sceneRoots.Add(this);
        }

        public Transform transform => m_transform;
        public bool activeSelf => m_active;
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_active) return false;
                var p = m_transform.m_parent;
                return p != null ? p.gameObject.activeInHierarchy : !m_asset;
            }
        }

        public Scene scene
        {
            get
            {
                var root = m_transform.root.gameObject;
                if (root.m_asset) return default;
                return new Scene(root.m_kept ? "DontDestroyOnLoad" : Engine.s_sceneName);
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = activeInHierarchy;
            m_active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !value) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
            var c = Engine.CreateComponent(this, type);
            if (c is Behaviour b && activeInHierarchy) Engine.Awake(b);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>Self first, then children depth first; objects active in the hierarchy only.</summary>
        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_components)
                if (c is T t) list.Add(t);
            foreach (var child in go.m_transform.m_children)
                Collect(child.gameObject, list);
        }
    }
}
