// Stand-in for the Unity engine: the frame driver. Only hosts (the example program and tests) call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal sealed class InvokeEntry
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float rate;
            internal double next;
            internal bool cancelled;

            // rate < 0: once; otherwise repeating.
            internal InvokeEntry(MonoBehaviour owner, string method, double next, float rate)
            {
                this.owner = owner;
                this.method = method;
                this.next = next;
                this.rate = rate;
            }
        }

        internal static readonly List<GameObject> s_Live = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();
        static readonly List<(Object obj, double due)> s_Destroys = new List<(Object, double)>();
        static bool s_InFrame;

        public const float defaultDeltaTime = 1f / 30f;

        // One frame: Time advances, pending async loads complete, then Start, Update, coroutines,
        // invokes and the deferred destroys.
        public static void RunFrame(float deltaTime = defaultDeltaTime)
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("PlayerLoop.RunFrame is already running.");
            }
            s_InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                foreach (AsyncOperation op in s_Pending.ToArray())
                {
                    s_Pending.Remove(op);
                    op.Complete();
                }
                List<MonoBehaviour> all = s_Live.ToArray().SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour mb in all)
                {
                    if (!mb.m_Destroyed && mb.m_OnEnableCalled && !mb.m_Started)
                    {
                        mb.m_Started = true;
                        if (Lifecycle.Call(mb, "Start") is IEnumerator routine && mb.isActiveAndEnabled)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
                // Update is the only per-frame message this stub sends, after Start. Unity also
                // sends FixedUpdate and LateUpdate, so scripts that rely on those get nothing
                // here.
                CallEach(all, "Update");
                RunCoroutines();
                RunInvokes();
                RunDestroys();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        public static void RunFrames(int n, float deltaTime = defaultDeltaTime)
        {
            for (int i = 0; i < n; i++)
            {
                RunFrame(deltaTime);
            }
        }

        // Runs frames until the condition holds (checked before each frame); false if it never did.
        // Between frames it sleeps a millisecond so worker threads (WWW, sockets) can finish.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                RunFrame();
                Thread.Sleep(1);
            }
            return condition();
        }

        // Runs frames until that much game time has passed.
        public static void RunSeconds(float seconds, float deltaTime = defaultDeltaTime)
        {
            double end = Time.s_Time + seconds;
            while (Time.s_Time < end - 1e-4)
            {
                RunFrame(deltaTime);
            }
        }

        // Destroys every live object at once (OnDisable/OnDestroy run), clears PlayerPrefs, Debug.logs,
        // the Resources cache and AndroidJavaObject.calls, and resets Time.
        public static void Reset()
        {
            s_Destroys.Clear();
            s_Pending.Clear();
            // rounds, so objects made in an OnDestroy (a singleton asked for again) go too
            for (int round = 0; round < 10 && s_Live.Count > 0; round++)
            {
                foreach (GameObject go in s_Live.Where(g => g.m_Transform.m_Parent is null).ToArray())
                {
                    Object.DestroyNow(go);
                }
            }
            s_Live.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Pending.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Resources.ClearCache();
            AndroidJavaObject.ResetHost();
            Input.mousePosition = Vector3.zero;
            lock (Debug.logs)
            {
                Debug.logs.Clear();
            }
        }

        internal static void Register(GameObject go)
        {
            s_Live.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            s_Live.Remove(go);
        }

        static void CallEach(List<MonoBehaviour> all, string method)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.m_Destroyed && mb.m_OnEnableCalled && mb.m_Started)
                {
                    Lifecycle.Call(mb, method);
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done)
                {
                    continue;
                }
                if (!c.OwnerAlive)
                {
                    c.Stop();
                }
                else if (c.Ready())
                {
                    c.Run();
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (ReferenceEquals(c.m_Owner, owner) && (methodName == null || c.m_MethodName == methodName))
                {
                    c.Stop();
                }
            }
        }

        // An invoke whose time has come runs; a repeating one catches up if the frame was long.
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                int guard = 0;
                while (!e.cancelled && Time.s_Time >= e.next - 1e-4 && guard++ < 10000)
                {
                    if (e.owner.m_Destroyed)
                    {
                        e.cancelled = true;
                        break;
                    }
                    MethodInfo m = Lifecycle.Find(e.owner.GetType(), e.method, 0);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                        e.cancelled = true;
                        break;
                    }
                    bool once = e.rate < 0f;
                    e.cancelled |= once;
                    e.next = e.rate > 0f ? e.next + e.rate : Time.s_Time + 1e-3;
                    Lifecycle.Invoke(e.owner, m, null);
                    if (e.rate == 0f)
                    {
                        break;
                    }
                }
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (methodName == null || e.method == methodName))
                {
                    e.cancelled = true;
                }
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_Destroys.Add((obj, Time.s_Time + Math.Max(delay, 0f)));
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = s_Destroys.Where(d => d.due <= Time.s_Time + 1e-4).ToList();
                if (due.Count == 0)
                {
                    return;
                }
                s_Destroys.RemoveAll(d => d.due <= Time.s_Time + 1e-4);
                foreach (var d in due)
                {
                    Object.DestroyNow(d.obj);
                }
            }
        }
    }
}
