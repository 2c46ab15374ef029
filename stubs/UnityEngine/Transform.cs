// Stand-in for the Unity engine's Transform (not Unity's code): the place of an object in the hierarchy
// (parent, ordered children), its scale and rotation. Every object here has the RectTransform subclass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent => m_parent;
        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        public abstract Vector3 position { get; set; }

        internal Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

        /// <summary>Moves this object under the parent (null: to the scene root), keeping its world position.</summary>
        public void SetParent(Transform parent)
        {
            var pos = position;
            var go = gameObject;
            bool was = go.activeInHierarchy;
            bool kept = root.gameObject.m_kept;
            if (m_parent != null) m_parent.m_children.Remove(this);
            else Engine.RemoveRoot(go);
            m_parent = parent;
            if (parent != null) parent.m_children.Add(this);
            else { go.m_kept = kept; go.m_asset = false; (kept ? Engine.s_keptRoots : Engine.s_sceneRoots).Add(go); }
            position = pos;
            if (!was && go.activeInHierarchy) Engine.Activate(go);
            else if (was && !go.activeInHierarchy) Engine.Deactivate(go);
        }

        /// <summary>Every child becomes a root object of the scene.</summary>
        public void DetachChildren()
        {
            foreach (var child in m_children.ToArray()) child.SetParent(null);
        }

        public void SetAsLastSibling()
        {
            var list = m_parent != null ? m_parent.m_children : null;
            if (list != null) { list.Remove(this); list.Add(this); }
            else
            {
                var roots = gameObject.m_kept ? Engine.s_keptRoots : Engine.s_sceneRoots;
                if (roots.Remove(gameObject)) roots.Add(gameObject);
            }
        }
    }
}
