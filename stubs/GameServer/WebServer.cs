// Stand-in for the game's web server: an HttpListener on 127.0.0.1 that answers each path from
// answers (path without the leading "/" → JSON text) or, failing that, from the files under root
// (a Range "bytes=N-" gets 206 and the rest), and records each request. The channels' sign paths
// are answered from what was posted (ChannelAnswer).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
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
            // dates a day per VIP level 0-7, and the server's Unix time (taken when the server is made)
            { "vip/time", "{\"code\":0,\"data\":[3,4,5,6,7,8,9,10]}" },
            { "server/time", "{\"code\":0,\"data\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}" },
            // the subscription: 0 days (unpaid) unless a test sets it, no voucher; a voucher claim
            { "user/subscribe", "{\"code\":0,\"data\":{\"days\":0,\"voucher\":0,\"had_try\":0}}" },
            { "subscribe/voucher/state", "{\"code\":0,\"data\":0}" },
            { "subscribe/voucher", "{\"code\":0,\"data\":1}" },
            // the hot update's version-pack POST (its own server, at the root)
            { "", "{\"url\":\"myasset/pack.o\",\"name\":\"pack\"}" },
        };

        public readonly List<Request> requests = new List<Request>();

        public string url { get; private set; }

        // Folder of files served by path (chinamovie/…, myasset/…, ch_normal/assets/…); set by a test.
        public string root;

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
                _ = Task.Run(() => Answer(ctx));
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
            text = text ?? ChannelAnswer(req);
            string file = root == null ? null : Path.Combine(root, req.path);
            if (text == null && file != null && File.Exists(file))
            {
                ServeFile(ctx, File.ReadAllBytes(file));
                return;
            }
            ctx.Response.StatusCode = text == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            ctx.Response.ContentType = "application/json; charset=utf-8";
            // headers and body in one send: no wait on the client's delayed ACK
            ctx.Response.Close(bytes, false);
        }

        // The sign a channel's server makes: MD5 of the posted fields sorted by name, "k=v&k=v".
        public static string Sign(NameValueCollection form)
        {
            string text = string.Join("&", form.AllKeys.OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + form[k]));
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        // "<channel>/login/sign": the SDK token's user is "u_" + the first posted value;
        // "<channel>/pay/sign": the sign and the order ids (its first 16 digits) each channel reads.
        static string ChannelAnswer(Request req)
        {
            if (req.path == "ali/game_info")
            {
                return "{\"code\":0}";
            }
            string[] p = req.path.Split('/');
            if (p.Length != 3 || p[2] != "sign")
            {
                return null;
            }
            string sign = Sign(req.form), id = sign.Substring(0, 16);
            Dictionary<string, object> data;
            if (p[1] == "login")
            {
                string user = "u_" + req.form[0];
                data = new Dictionary<string, object> { { "accountId", user }, { "openid", user }, { "id", user }, { "access_token", sign } };
            }
            else
            {
                data = new Dictionary<string, object> { { "sign", sign }, { "accessKey", sign }, { "order_token", sign }, { "token_id", id }, { "order_id", id },
                    { "orderNumber", id }, { "cpOrderId", id }, { "cp_order_id", id }, { "create_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() },
                    { "orderInfo", new Dictionary<string, string> { { "order_no", id }, { "sign", sign } } } };
            }
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "code", 0 }, { "data", data } });
        }

        static void ServeFile(HttpListenerContext ctx, byte[] bytes)
        {
            int from = 0;
            string range = ctx.Request.Headers["Range"];
            if (range != null)
            {
                from = int.Parse(range.Substring("bytes=".Length).TrimEnd('-'));
                ctx.Response.StatusCode = 206;
                ctx.Response.AddHeader("Content-Range", "bytes " + from + "-" + (bytes.Length - 1) + "/" + bytes.Length);
            }
            ctx.Response.ContentLength64 = bytes.Length - from;
            try
            {
                ctx.Response.OutputStream.Write(bytes, from, bytes.Length - from);
                ctx.Response.Close();
            }
            catch (Exception)
            {
                // the client may close once it has read the length
            }
        }
    }
}
