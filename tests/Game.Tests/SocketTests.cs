using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using ProtocolBuffer;
using ProtoLogin;
using UnityEngine;
using Xunit;

public class SocketTests
{
    [Fact]
    public void ConnectLoginAndHeartbeat()
    {
        PlayerLoop.Reset();
        using SocketServer server = new SocketServer();
        int mainThread = Thread.CurrentThread.ManagedThreadId;
        ClientNetwork net = ManagerScript.Instance.m_ClientNetwork;
        int connectThread = 0, loginThread = 0, heartbeats = 0;
        STC_Login login = null;
        // as LoginPanel does: on 10000 start the heartbeat and send the login
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10000, (data) =>
        {
            connectThread = Thread.CurrentThread.ManagedThreadId;
            WeakNetWork.instance.StartHeartBeat();
            net.Send(new CTS_Login { channel = "internal", channel_uid = "guid" }, 2, 1, false);
        });
        net.RegisterCmd((buffer) =>
        {
            loginThread = Thread.CurrentThread.ManagedThreadId;
            login = new STC_Login();
            Serializer.Deserialize(login, buffer, 0);
        }, 2, 2);
        net.RegisterCmd((buffer) => heartbeats++, 2, 13);
        net.Connect("127.0.0.1", server.port);

        Assert.True(PlayerLoop.RunUntil(() => login != null));
        Assert.Equal((mainThread, mainThread), (connectThread, loginThread));
        Assert.Equal((1, 10001u), (login.type, login.uid));
        Assert.Equal("guid", server.Received<CTS_Login>(2, 1).channel_uid);

        Assert.True(PlayerLoop.RunUntil(() => heartbeats == 1, 400));
        Assert.NotNull(server.Received<CTS_Heartbeat>(2, 0));
        WeakNetWork.instance.EndHeartBeat();
        Assert.False(ManagerScript.Instance.IsInvoking("Heartbeat"));
    }

    [Fact]
    public void ClosedPortGivesConnectFailure()
    {
        PlayerLoop.Reset();
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        int result = 0;
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10000, (data) => result = 10000);
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10001, (data) => result = 10001);
        ManagerScript.Instance.m_ClientNetwork.Connect("127.0.0.1", port);
        Assert.True(PlayerLoop.RunUntil(() => result != 0));
        Assert.Equal(10001, result);
    }
}
