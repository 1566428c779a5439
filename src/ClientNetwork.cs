/*
 * Connects to the game server over TCP and moves length-prefixed frames both ways. Send packs a
 * serialized message into one frame on the caller's thread. A background thread reads frames and
 * queues them, and a coroutine hosted on ManagerScript empties the queue each frame on the main
 * thread, calling the handler registered for each frame's type. Connect must run before Send, and
 * frames whose type has no handler are dropped.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ProtocolBuffer;
using UnityEngine;

/// <summary>
/// 与游戏服务器的socket连接. 帧: Int32 传输长度(含头) + UInt16 协议类型(module << 8 | id) + 消息
/// </summary>
public class ClientNetwork
{
    /// <summary>
    /// Four bytes of length plus two bytes of type; the length field counts these six bytes as
    /// well.
    /// </summary>
    public const int HEAD_SIZE = 6;
    private const int BUFF_SIZE = 65536;

    private Socket m_Socket;
    /// <summary>
    /// The receive thread fills this queue and Recv empties it on the main thread, so it must stay
    /// thread-safe.
    /// </summary>
    private ConcurrentQueue<sEvent_NetMessageData> m_RecvQueue = new ConcurrentQueue<sEvent_NetMessageData>();
    internal Dictionary<UInt16, ExecuteFunction> m_CmdFuncs = new Dictionary<UInt16, ExecuteFunction>();

    //后台连接, 结果以10000/10001交给MessageCenter, 同时开始接收
    public void Connect(string ip, int port)
    {
        MessageCenter center = MonoSingletion<MessageCenter>.Instance;
        Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        m_Socket = socket;
        // The callback runs on a pool thread; a connect error is caught here and reported as 10001
        // with its message instead of being thrown.
        socket.BeginConnect(ip, port, (ar) =>
        {
            try
            {
                socket.EndConnect(ar);
                new Thread(() => ReceiveThread(socket)) { IsBackground = true }.Start();
                center.PushMessage(10000, null);
            }
            catch (Exception e)
            {
                center.PushMessage(10001, e.Message);
            }
        }, null);
        // Recv starts at once, before the connect finishes, and captures the socket stored in
        // m_Socket above.
        ManagerScript.Instance.StartCoroutine(Recv());
    }

    //登录时传false, 这里不区分
    public void Send(IExtensible msg, int module, int id, bool bFlag = true)
    {
        byte[] bytes = SocketDataToBytes(msg, module, id);
        m_Socket.Send(bytes);
    }

    public void RegisterCmd(ExecuteFunction func, int module, int id)
    {
        // Same key as the frame type: module 2, id 1 gives 0x0201. Registering the same pair again
        // replaces the handler.
        m_CmdFuncs[(UInt16)(module << 8 | id)] = func;
    }

    //主线程里把收到的消息交给注册的处理函数, 换了连接就结束
    public IEnumerator Recv()
    {
        Socket socket = m_Socket;
        // A later Connect replaces m_Socket, which ends this loop, so only the newest coroutine
        // dispatches.
        while (socket == m_Socket)
        {
            sEvent_NetMessageData msg;
            while (m_RecvQueue.TryDequeue(out msg))
            {
                ExecuteFunction func;
                if (m_CmdFuncs.TryGetValue(msg._eventCmd, out func))
                {
                    func(msg._eventData);
                }
            }
            yield return null;
        }
    }

    private void ReceiveThread(Socket socket)
    {
        try
        {
            NetworkStream stream = new NetworkStream(socket);
            // Runs until a read throws, for example when the peer closes and ReadExactly reaches
            // end of stream.
            while (true)
            {
                sSocketData data = BytesToSocketData(stream);
                m_RecvQueue.Enqueue(new sEvent_NetMessageData { _eventCmd = data._protocallType, _eventData = data._data });
            }
        }
        catch (Exception e)
        {
            Debug.Log("socket断开:" + e.Message);
        }
    }

    public static byte[] SocketDataToBytes(IExtensible msg, int module, int id)
    {
        sSocketData data = new sSocketData();
        data._data = new byte[BUFF_SIZE];
        // The message must fit in the 65536-byte buffer; Serializer sets _buffLength to the number
        // of bytes written.
        Serializer.Serialize(msg, data._data, ref data._buffLength);
        data._protocallType = (UInt16)(module << 8 | id);
        // Example: a 10-byte message makes a 16-byte frame. Bytes 0–3 hold 16 and bytes 4–5 hold
        // the type, both in the machine's byte order through BitConverter.
        data._dataLength = data._buffLength + HEAD_SIZE;
        byte[] bytes = new byte[data._dataLength];
        BitConverter.GetBytes(data._dataLength).CopyTo(bytes, 0);
        BitConverter.GetBytes(data._protocallType).CopyTo(bytes, 4);
        Array.Copy(data._data, 0, bytes, HEAD_SIZE, data._buffLength);
        return bytes;
    }

    //读一帧, _data是消息(含消息头), 处理函数直接Deserialize
    public static sSocketData BytesToSocketData(Stream stream)
    {
        byte[] head = new byte[HEAD_SIZE];
        // ReadExactly blocks until every byte arrives or throws at end of stream, so a frame is
        // never returned half read.
        stream.ReadExactly(head, 0, HEAD_SIZE);
        sSocketData data = new sSocketData();
        data._dataLength = BitConverter.ToInt32(head, 0);
        data._protocallType = BitConverter.ToUInt16(head, 4);
        // A received length below 6 makes this size negative, and the allocation below throws,
        // which ends the receive thread.
        data._buffLength = data._dataLength - HEAD_SIZE;
        data._data = new byte[data._buffLength];
        stream.ReadExactly(data._data, 0, data._buffLength);
        return data;
    }
}
