// Stand-in for the Unity engine: MonoBehaviour, whose lifecycle methods are called by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;

        // Awake once the object is active, then OnEnable / OnDisable to follow enabled and active.
        internal void SyncState()
        {
            if (m_Destroyed || m_GameObject.m_Inert)
            {
                return;
            }
            if (!m_Awoken)
            {
                if (!m_GameObject.activeInHierarchy)
                {
                    return;
                }
                m_Awoken = true;
                Lifecycle.Call(this, "Awake");
                if (m_Destroyed)
                {
                    return;
                }
            }
            bool want = enabled && m_GameObject.activeInHierarchy;
            if (want && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Lifecycle.Call(this, "OnEnable");
            }
            else if (!want)
            {
                Disable();
            }
        }

        internal void Disable()
        {
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Lifecycle.Call(this, "OnDisable");
            }
        }

        // OnDisable and OnDestroy for a behaviour being destroyed.
        internal void Shutdown()
        {
            Disable();
            if (m_Awoken && !m_Destroyed)
            {
                m_Awoken = false;
                Lifecycle.Call(this, "OnDestroy");
            }
            PlayerLoop.StopCoroutines(this, null);
            PlayerLoop.CancelInvokes(this, null);
        }

        // Coroutines: the body runs at once up to its first yield, then on later frames.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity also has StartCoroutine(string) and StartCoroutine(string, object); here a
            // routine can only be started from an IEnumerator.
            return StartCoroutine(routine, null);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine is null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Destroyed || m_GameObject.m_Inert || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            PlayerLoop.s_Coroutines.Add(c);
            c.Run();
            return c;
        }

        /// <summary>
        /// StopCoroutine(IEnumerator), StopCoroutine(string) and StopAllCoroutines, which Unity
        /// has, are absent here.
        /// </summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (!(routine is null) && ReferenceEquals(routine.m_Owner, this))
            {
                routine.Stop();
            }
        }

        // Invokes: the named method (no parameters, any visibility) after a delay of game time.
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.s_Invokes.Add(new PlayerLoop.InvokeEntry(this, methodName, Time.s_Time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.s_Invokes.Add(new PlayerLoop.InvokeEntry(this, methodName, Time.s_Time + time, Math.Max(repeatRate, 0f)));
        }

        /// <summary>
        /// Unity's parameterless CancelInvoke() and IsInvoking(), which cover every pending invoke,
        /// have no counterpart here.
        /// </summary>
        public void CancelInvoke(string methodName)
        {
            PlayerLoop.CancelInvokes(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoop.s_Invokes.Any(e => ReferenceEquals(e.owner, this) && !e.cancelled && e.method == methodName);
        }
    }

    // Finds and calls methods by name, logging exceptions as Unity does.
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method of that name with paramCount parameters, in the class or a base.
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((type, name, paramCount), out MethodInfo cached))
                {
                    return cached;
                }
                MethodInfo found = null;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; found == null && t != null && t != typeof(object); t = t.BaseType)
                {
                    found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition);
                }
                s_Cache[(type, name, paramCount)] = found;
                return found;
            }
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, null);
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m != null)
            {
                Invoke(mb, m, new[] { value });
                return true;
            }
            m = Find(mb.GetType(), name, 0);
            if (m != null)
            {
                Invoke(mb, m, null);
                return true;
            }
            return false;
        }
    }
}
