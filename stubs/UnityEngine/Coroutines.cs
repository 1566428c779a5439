// Stand-in for the Unity engine: coroutines and the things they can yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // Waits while keepWaiting is true, checked once a frame.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    // Done on a later frame (the frame driver completes it).
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;

        /// <summary>
        /// Unity's AsyncOperation also has allowSceneActivation and priority; this stub has
        /// neither, so code that sets them will not compile against it.
        /// </summary>
        public bool isDone { get; private set; }
        public float progress { get; internal set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value(this);
                }
                else
                {
                    m_Completed += value;
                }
            }
            remove { m_Completed -= value; }
        }

        internal AsyncOperation()
        {
            PlayerLoop.s_Pending.Add(this);
        }

        internal virtual void Complete()
        {
            if (isDone)
            {
                return;
            }
            progress = 1f;
            isDone = true;
            Action<AsyncOperation> handlers = m_Completed;
            m_Completed = null;
            handlers?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal bool m_Done;
        internal object m_Wait;

        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        int m_WaitFrame;
        double m_WaitUntil;
        bool m_Running;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal bool OwnerAlive
        {
            get { return !m_Owner.m_Destroyed && !m_Owner.m_GameObject.m_Inert && m_Owner.m_GameObject.activeInHierarchy; }
        }

        // Runs the body until it yields something to wait for, or ends.
        internal void Run()
        {
            if (m_Running)
            {
                return;
            }
            m_Running = true;
            try
            {
                Advance();
            }
            finally
            {
                m_Running = false;
            }
        }

        void Advance()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    Finish();
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    // Another IEnumerator runs nested to completion.
                    m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other)
                {
                    if (other.m_Done)
                    {
                        continue;
                    }
                    other.m_Waiters.Add(this);
                }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    m_WaitUntil = Time.s_Time + w.m_Seconds;
                }
                return;
            }
        }

        // Whether the yielded value lets the body go on.
        internal bool Ready()
        {
            if (m_Wait is Coroutine c)
            {
                return c.m_Done;
            }
            if (Time.frameCount <= m_WaitFrame)
            {
                return false;
            }
            try
            {
                switch (m_Wait)
                {
                    case WaitForSeconds _:
                        return Time.s_Time >= m_WaitUntil - 1e-4;
                    case AsyncOperation op:
                        return op.isDone;
                    case CustomYieldInstruction ci:
                        return !ci.keepWaiting;
                    default:
                        return true;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Stop();
                return false;
            }
        }

        void Finish()
        {
            m_Done = true;
            foreach (Coroutine w in m_Waiters.ToArray())
            {
                if (!w.m_Done && ReferenceEquals(w.m_Wait, this) && w.OwnerAlive)
                {
                    w.m_Wait = null;
                    w.Run();
                }
            }
            m_Waiters.Clear();
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
        }
    }
}
