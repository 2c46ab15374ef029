// Stand-in for the Unity engine's UnityEvent and UnityEvent<T0> (not Unity's code): a list of listeners.
// Persistent listeners (the scene file's Inspector wiring) are kept apart and survive RemoveAllListeners,
// and run before the listeners added by code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<UnityAction> m_persistent = new List<UnityAction>();
        readonly List<UnityAction> m_calls = new List<UnityAction>();

        internal void AddPersistentListener(UnityAction call) { m_persistent.Add(call); }
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveAllListeners() { m_calls.Clear(); }

        public void Invoke()
        {
            foreach (var call in m_persistent.ToArray()) call();
            foreach (var call in m_calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_persistent = new List<UnityAction<T0>>();
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        internal void AddPersistentListener(UnityAction<T0> call) { m_persistent.Add(call); }
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void RemoveAllListeners() { m_calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in m_persistent.ToArray()) call(arg0);
            foreach (var call in m_calls.ToArray()) call(arg0);
        }
    }
}
