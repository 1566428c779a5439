// Stand-in for the Unity engine: UnityEvent and UnityAction (listeners added in code).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    // Listeners run in the order they were added.
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Unlike Unity, there is no RemoveListener or RemoveAllListeners and no persistent
        /// (inspector) listeners, here or in the one-argument event.
        /// </summary>
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction d in m_Listeners.ToArray())
            {
                d();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> d in m_Listeners.ToArray())
            {
                d(arg0);
            }
        }
    }
}
