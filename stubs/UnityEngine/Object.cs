// Stand-in for the Unity engine's Object (not Unity's code): the base of engine objects. A destroyed object
// compares equal to null; Instantiate copies, Destroy is deferred to the end of the frame.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] string m_name;

        public virtual string name { get => m_name; set => m_name = value; }

        static bool Alive(Object o) => (object)o != null && !o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool x = Alive(a), y = Alive(b);
            return x && y ? ReferenceEquals(a, b) : x == y;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Copies a GameObject tree (or the tree of a component, returning the copied component) into the scene.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
        public static void Destroy(Object obj) => Engine.DestroyLater(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

        /// <summary>The first component of type T on an object active in the hierarchy, in hierarchy order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.Hierarchy())
                if (go.activeInHierarchy)
                    foreach (var c in go.m_components)
                        if (c is T t) return t;
            return null;
        }
    }
}
