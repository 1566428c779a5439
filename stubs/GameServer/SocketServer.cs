// Stand-in for the game's socket server: TcpListener on 127.0.0.1 with a free port. It reads the
// client's frames (ClientNetwork's layout), records them, answers the login, the heartbeat, the girl
// info, the player info, the guide save and the work/study/task finish requests from its small
// state, and lets a test or the example push any server message to the last client that connected.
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
        public uint ticket = 20002;
        public byte loginType = 1;
        // two girls, the first unlocked and one day in; a role with no name yet
        public STC_GirlInfo girls = new STC_GirlInfo { GirlInfo_List = { new ProtoLogin.GirlInfo { Day = 1, Lock = 1, Girl_Feeling = 20 }, new ProtoLogin.GirlInfo { Girl_Feeling = 5 } } };
        public RoleData role = new RoleData { Name = "", Gold = 100, Gem = 10 };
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
                        Push(new STC_Login { type = loginType, uid = uid, ticket = ticket }, module, (int)Network_Login.STC_Login_Response);
                    }
                    else if (module == (int)Network_Cmd.Login && id == (int)Network_Login.CTS_Heartbeat)
                    {
                        Push(new STC_Heartbeat(), module, (int)Network_Login.STC_Heartbeat);
                    }
                    else if (module == (int)Network_Cmd.Login && id == (int)Network_Login.CTS_GirlInfo)
                    {
                        Push(girls, module, (int)Network_Login.STC_GirlInfo);
                    }
                    else if (module == (int)Network_Cmd.Login && id == (int)Network_Login.CTS_PlayerInfo)
                    {
                        // the role, then the chosen girl's data
                        CTS_PlayerInfo info = new CTS_PlayerInfo();
                        Serializer.Deserialize(info, data._data);
                        role.Uid = uid;
                        Push(role, module, (int)Network_Login.STC_PlayerInfo);
                        Push(new GirlBinaryData { GirlId = info.girlid }, module, (int)Network_Login.STC_GirlData);
                    }
                    else if (module == (int)Network_Cmd.Main && id == (int)Network_Main.CTS_SaveNewbie)
                    {
                        // the guide step is kept: its value comes back
                        ProtoMain.CTS_SaveNewbie save = new ProtoMain.CTS_SaveNewbie();
                        Serializer.Deserialize(save, data._data);
                        Push(new ProtoMain.STC_SaveNewbie { value = save.value }, module, (int)Network_Main.STC_SaveNewbie);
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
