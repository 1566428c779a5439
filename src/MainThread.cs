/*
 * Queues actions from any thread and runs them in Update on the main thread.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 其他线程投递的工作在主线程的下一帧执行
/// </summary>
public class MainThread : MonoSingletion<MainThread>
{
    private static List<Action> m_Actions = new List<Action>();

    public static void Install()
    {
        Instance.enabled = true;
    }

    public static void RunOnMainThread(Action action)
    {
        lock (m_Actions)
        {
            m_Actions.Add(action);
        }
    }

    void Update()
    {
        List<Action> actions;
        lock (m_Actions)
        {
            // Copies and clears the list under the lock, then runs the actions outside it. An
            // action can therefore queue more work without deadlocking, and that work runs on the
            // next frame.
            actions = new List<Action>(m_Actions);
            m_Actions.Clear();
        }
        foreach (Action action in actions)
        {
            action();
        }
    }
}
