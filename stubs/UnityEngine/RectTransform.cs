// Stand-in for the Unity engine's RectTransform (not Unity's code): a rectangle placed in its parent's rectangle
// by anchors, pivot, anchoredPosition and sizeDelta. World space is screen pixels: a root's parent rectangle is
// the screen, from (0,0) at the bottom left to (Screen.width, Screen.height).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public float z; // the local z position

        internal RectTransform() { }

        Rect ParentRect => m_parent != null ? ((RectTransform)m_parent).rect : new Rect(0, 0, Screen.width, Screen.height);

        public Rect rect
        {
            get
            {
                var p = ParentRect;
                float w = p.width * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float h = p.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        // Where anchoredPosition (0,0) puts the pivot, in the parent's local space.
        Vector2 AnchorReference
        {
            get
            {
                var p = ParentRect;
                return new Vector2(p.x + p.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                                   p.y + p.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }

        public override Vector3 position
        {
            get
            {
                Vector3 local = AnchorReference + anchoredPosition;
                local.z = z;
                return m_parent == null ? local : m_parent.position + Vector3.Scale(m_parent.lossyScale, local);
            }
            set
            {
                var local = value;
                if (m_parent != null)
                {
                    var s = m_parent.lossyScale;
                    var d = value - m_parent.position;
                    local = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
                }
                anchoredPosition = (Vector2)local - AnchorReference;
                z = local.z;
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                var d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }
    }
}
