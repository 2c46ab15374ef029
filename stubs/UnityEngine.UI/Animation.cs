// Stand-in for the Unity engine's Animation (not Unity's code): plays one of its clips for the clip's length
// of virtual time. The clips hold no curves: while one plays, the object's anchoredPosition is sampled each
// frame (before LateUpdate) at the clip's rest pose, zero, the relative motion CardAnim offsets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip clip;
        float m_end = -1f;

        public bool isPlaying { get { return Time.time < m_end; } }

        public AnimationClip GetClip(string name) { return clips.Find(c => c.name == name); }

        public bool Play()
        {
            if (clip == null) return false;
            m_end = Time.time + clip.length;
            return true;
        }

        void Update()
        {
            if (isPlaying) ((RectTransform)transform).anchoredPosition = Vector2.zero;
        }
    }
}
