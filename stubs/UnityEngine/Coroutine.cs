// Stand-in for the Unity engine's Coroutine and yield instructions (not Unity's code): an iterator stepped once
// a frame; it waits on null (a frame), WaitForSeconds (virtual scaled time), WaitWhile, a nested IEnumerator
// or another Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitWhile : YieldInstruction
    {
        internal readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_resumeAt;
        int m_steppedFrame = -1;
        internal bool m_done;

        internal Coroutine(IEnumerator routine) { m_stack.Push(routine); }

        internal bool Ready()
        {
            if (m_steppedFrame == Time.frameCount) return false;
            switch (m_wait)
            {
                case WaitForSeconds _: return Time.time >= m_resumeAt - 1e-4f;
                case WaitWhile w: return !w.m_predicate();
                case Coroutine c: return c.m_done;
                default: return true;
            }
        }

        /// <summary>Runs the iterator up to its next yield; nested iterators run inside it.</summary>
        internal void Step()
        {
            m_steppedFrame = Time.frameCount;
            while (m_stack.Count > 0 && !m_done)
            {
                var top = m_stack.Peek();
                if (!top.MoveNext()) { m_stack.Pop(); continue; }
                m_wait = top.Current;
                if (m_wait is IEnumerator nested) { m_stack.Push(nested); continue; }
                if (m_wait is WaitForSeconds w) m_resumeAt = Time.time + w.m_seconds;
                return;
            }
            m_done = true;
        }
    }
}
