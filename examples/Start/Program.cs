// The start command: starts the web and socket stand-ins on 127.0.0.1, points the game's settings and
// data folder at them, loads the start-up view, runs frames until the login panel shows, then logs in as
// a guest and prints what happened.
using System;
using System.IO;
using GameServer;
using ProtoLogin;
using UnityEngine;
using Object = UnityEngine.Object;

class Program
{
    static int Main()
    {
        using WebServer web = new WebServer();
        using SocketServer socket = new SocketServer();
        web.Start();
        CurrentBundleVersion.webGameServerIp = web.url;
        CurrentBundleVersion.serverport = socket.port;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
        Debug.writeToConsole = false;

        Object.Instantiate(Resources.Load("LoginCamera")).name = "LoginCamera";
        LoginPanel panel = Object.FindObjectOfType<LoginPanel>();
        bool shown = PlayerLoop.RunUntil(() => LoginMain.m_InitSuccess && Commons.Instance.VipTime.Count > 0, 3000);
        Console.WriteLine("login panel shown: " + shown + ", tip: " + Object.FindObjectOfType<LoginMain>().Tips.text);

        panel.OnClickVisitor();
        bool sent = PlayerLoop.RunUntil(() => socket.Received<CTS_Login>(2, 1) != null, 3000);
        PlayerLoop.RunFrames(5);
        lock (Debug.logs)
        {
            Console.WriteLine(string.Join(Environment.NewLine, Debug.logs));
        }
        CTS_Login login = socket.Received<CTS_Login>(2, 1);
        Console.WriteLine(sent ? "guest login sent: channel " + login.channel + ", uid " + login.channel_uid : "guest login not sent");
        Console.WriteLine("web requests: " + string.Join(", ", web.requests.ConvertAll(r => r.path)));
        return shown && sent ? 0 : 1;
    }
}
