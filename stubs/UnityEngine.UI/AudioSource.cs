// Stand-in for the Unity engine's AudioSource (not Unity's code): plays nothing audible but records the
// name of every clip it was asked to play, in order, in Played (for the host to print and tests to read).
// isPlaying is true while a clip plays: a looping clip until Stop, others for the clip's length (1 s when
// the clip has none) of virtual time, one-shots overlapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public List<string> Played = new List<string>();
        float m_clipEnd = -1f, m_oneShotEnd = -1f;

        public bool isPlaying { get { return Time.time < m_clipEnd || Time.time < m_oneShotEnd; } }

        public void Play()
        {
            if (clip == null) return;
            Played.Add(clip.name);
            m_clipEnd = loop ? float.PositiveInfinity : Time.time + Length(clip);
        }

        public void PlayOneShot(AudioClip shot)
        {
            if (shot == null) return;
            Played.Add(shot.name);
            m_oneShotEnd = Mathf.Max(m_oneShotEnd, Time.time + Length(shot));
        }

        public void Stop() { m_clipEnd = m_oneShotEnd = -1f; }

        static float Length(AudioClip c) { return c.length > 0f ? c.length : 1f; }
    }
}
