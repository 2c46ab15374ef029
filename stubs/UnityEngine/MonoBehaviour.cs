// Stand-in for the Unity engine's MonoBehaviour (not Unity's code): the base of the game's scripts. The engine
// calls Awake, Start, FixedUpdate, Update, LateUpdate and OnDestroy (found by reflection) and runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(routine);
            m_coroutines.Add(co);
            co.Step();
            if (co.m_done) m_coroutines.Remove(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in m_coroutines) co.m_done = true;
            m_coroutines.Clear();
        }
    }
}
