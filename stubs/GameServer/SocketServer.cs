// Stand-in for the game's socket server: TcpListener on 127.0.0.1 with a free port. It reads the
// client's frames (ClientNetwork's layout), records them, answers the login, the heartbeat and the
// work/study/task finish requests, and lets a test or the example push any server message to the
// last client that connected.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtocolBuffer;
using ProtoLogin;

namespace GameServer
{
    public class SocketServer : IDisposable
    {
        public readonly int port;
        public uint uid = 10001;
        public readonly List<(int module, int id, byte[] payload)> received = new List<(int, int, byte[])>();

        readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        NetworkStream m_Stream;

        public SocketServer()
        {
            m_Listener.Start();
            port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    NetworkStream stream = m_Listener.AcceptTcpClient().GetStream();
                    m_Stream = stream;
                    new Thread(() => Serve(stream)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        void Serve(NetworkStream stream)
        {
            try
            {
                while (true)
                {
                    sSocketData data = ClientNetwork.BytesToSocketData(stream);
                    int module = data._protocallType >> 8, id = data._protocallType & 0xFF;
                    lock (received)
                    {
                        received.Add((module, id, data._data));
                    }
                    if (module == (int)Network_Cmd.Login && id == (int)Network_Login.CTS_Login_Request)
                    {
                        Push(new STC_Login { type = 1, uid = uid }, module, (int)Network_Login.STC_Login_Response);
                    }
                    else if (module == (int)Network_Cmd.Login && id == (int)Network_Login.CTS_Heartbeat)
                    {
                        Push(new STC_Heartbeat(), module, (int)Network_Login.STC_Heartbeat);
                    }
                    else if ((module == (int)Network_Cmd.Work && id == (int)Network_Work.CTS_FilishWork) || (module == (int)Network_Cmd.Study && id == (int)Network_Study.CTS_FilishStudy) || (module == (int)Network_Cmd.Task && id == (int)Network_Task.CTS_FilishTask))
                    {
                        // a finish (a subscriber's at once) is granted: work, study and task replies are all num, type
                        ProtoWork.STC_FilishWork done = new ProtoWork.STC_FilishWork();
                        Serializer.Deserialize(done, data._data);
                        Push(done, module, id + 1);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        // The last message of that kind the client sent, read back, or null.
        public T Received<T>(int module, int id) where T : IExtensible, new()
        {
            lock (received)
            {
                (int module, int id, byte[] payload) last = received.FindLast(r => r.module == module && r.id == id);
                if (last.payload == null)
                {
                    return default(T);
                }
                T msg = new T();
                Serializer.Deserialize(msg, last.payload);
                return msg;
            }
        }

        public void Push(IExtensible msg, int module, int id)
        {
            byte[] bytes = ClientNetwork.SocketDataToBytes(msg, module, id);
            lock (m_Listener)
            {
                m_Stream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Dispose()
        {
            m_Listener.Stop();
            m_Stream?.Close();
        }
    }
}
