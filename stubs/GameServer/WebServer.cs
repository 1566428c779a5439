// Stand-in for the game's web server: an HttpListener on 127.0.0.1 that answers each path from
// answers (path without the leading "/" → JSON text) and records each request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public class WebServer : IDisposable
    {
        public class Request
        {
            public string path;
            public NameValueCollection query;
            public NameValueCollection form;
        }

        readonly HttpListener m_Listener = new HttpListener();

        public readonly Dictionary<string, string> answers = new Dictionary<string, string>
        {
            { "announcement/android", "{\"code\":0,\"data\":\"欢迎来到游戏, 祝您游戏愉快!\"}" },
            { "street", "{\"code\":0,\"data\":{\"clothes\":[{\"id\":1001,\"clothes_id\":2001}],\"npc\":[{\"girlid\":1}]}}" },
            { "mobile/trigger_events", "{\"code\":0,\"data\":{\"messages\":[{\"npc_id\":1,\"state\":1}],\"missed_call\":0,\"events\":[{\"npc_id\":1}]}}" },
        };

        public readonly List<Request> requests = new List<Request>();

        public string url { get; private set; }

        public WebServer()
        {
            url = "http://127.0.0.1:" + FreePort() + "/";
            m_Listener.Prefixes.Add(url);
        }

        // A port no one listens on now.
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Start()
        {
            m_Listener.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        async Task Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await m_Listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(ctx);
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            Request req = new Request { path = ctx.Request.Url.AbsolutePath.TrimStart('/'), query = ctx.Request.QueryString };
            using (StreamReader body = new StreamReader(ctx.Request.InputStream))
            {
                req.form = HttpUtility.ParseQueryString(body.ReadToEnd());
            }
            string text;
            lock (requests)
            {
                requests.Add(req);
                answers.TryGetValue(req.path, out text);
            }
            ctx.Response.StatusCode = text == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
