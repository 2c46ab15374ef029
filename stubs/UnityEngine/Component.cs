// Stand-in for the Unity engine's Component and Behaviour (not Unity's code): a part of a GameObject; its
// lookups forward to the GameObject. A Behaviour can be enabled or disabled; the engine calls the life cycle
// methods (Awake, Start, Update ...) of every Behaviour, the stand-in's own ones included.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.m_transform;
        public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool m_awoken, m_started;

        public bool enabled { get => m_enabled; set => m_enabled = value; }
        public bool isActiveAndEnabled => m_enabled && m_gameObject.activeInHierarchy;
    }
}
