/*
 * Hands messages posted from any thread to per-command callbacks on the main thread. PushMessage
 * enqueues into a concurrent queue, and Update drains the whole queue each frame, calling the
 * callback registered for each message's command.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

/// <summary>
/// 任意线程投递的消息, 在主线程每帧交给注册的回调
/// </summary>
public class MessageCenter : MonoSingletion<MessageCenter>
{
    private Dictionary<int, Callback_GameLogic_Handle> m_Callbacks = new Dictionary<int, Callback_GameLogic_Handle>();
    private ConcurrentQueue<sEvent_ObjMessageData> m_Messages = new ConcurrentQueue<sEvent_ObjMessageData>();

    public void AddParseMessageCallback(int cmd, Callback_GameLogic_Handle callback)
    {
        // Assigning through the indexer replaces any earlier callback for the same cmd instead of
        // throwing, so each command keeps one callback.
        m_Callbacks[cmd] = callback;
    }

    public void ReleaseParseMessageCallback(int cmd)
    {
        // m_Callbacks is a plain Dictionary that Update reads, so register and release callbacks
        // from the main thread.
        m_Callbacks.Remove(cmd);
    }

    public void PushMessage(int cmd, object data)
    {
        m_Messages.Enqueue(new sEvent_ObjMessageData { _eventCmd = cmd, _eventData = data });
    }

    void Update()
    {
        sEvent_ObjMessageData msg;
        while (m_Messages.TryDequeue(out msg))
        {
            Callback_GameLogic_Handle callback;
            // A message whose cmd has no callback is dropped and is not kept for later.
            if (m_Callbacks.TryGetValue(msg._eventCmd, out callback))
            {
                callback(msg._eventData);
            }
        }
    }
}
