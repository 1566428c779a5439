// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through one HttpClient, and local file reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    // The request runs on a worker thread and sets isDone when finished, with or without frames.
    // GET without post data, POST with it; a local path or file:// URL reads the file.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        string m_Text;

        public WWW(string url) : this(url, (byte[])null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData, headers == null ? null : new Dictionary<string, string>(headers)));
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Done; }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        public float progress
        {
            get { return m_Done ? 1f : 0f; }
        }

        // Null on success; "404 Not Found" for an HTTP error; a message when the request failed.
        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get
            {
                if (!m_Done)
                {
                    return "";
                }
                return m_Text ?? (m_Text = Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'));
            }
        }

        async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address))
                    {
                        string contentType = "application/x-www-form-urlencoded";
                        foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
                        {
                            if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                            {
                                contentType = h.Value;
                            }
                            else
                            {
                                req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                        if (postData != null)
                        {
                            req.Content = new ByteArrayContent(postData);
                            req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                        }
                        using (HttpResponseMessage resp = await s_Client.SendAsync(req, m_Cancel.Token))
                        {
                            m_Bytes = await resp.Content.ReadAsByteArrayAsync();
                            if ((int)resp.StatusCode >= 400)
                            {
                                m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                            }
                        }
                    }
                }
                else
                {
                    string path = address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(address.Substring(7)) : address;
                    if (path.Length > 2 && path[0] == '/' && path[2] == ':')
                    {
                        path = path.Substring(1);
                    }
                    if (File.Exists(path))
                    {
                        m_Bytes = File.ReadAllBytes(path);
                    }
                    else
                    {
                        m_Error = "Couldn't open file " + path;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }

        public void Dispose()
        {
            m_Cancel.Cancel();
        }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        public static string EscapeURL(string s, Encoding e)
        {
            return HttpUtility.UrlEncode(s, e);
        }

        public static string UnEscapeURL(string s)
        {
            return UnEscapeURL(s, Encoding.UTF8);
        }

        public static string UnEscapeURL(string s, Encoding e)
        {
            return HttpUtility.UrlDecode(s, e);
        }
    }

    // application/x-www-form-urlencoded; multipart/form-data once binary data is added.
    public class WWWForm
    {
        readonly List<(string name, string value, byte[] binary, string fileName, string mime)> m_Fields = new List<(string, string, byte[], string, string)>();
        readonly string m_Boundary = "standin" + Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add((fieldName, value ?? "", null, null, null));
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            AddField(fieldName, value);
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", m_Multipart ? "multipart/form-data; boundary=" + m_Boundary : "application/x-www-form-urlencoded" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                if (!m_Multipart)
                {
                    return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(f.value))));
                }
                MemoryStream body = new MemoryStream();
                void Write(string s)
                {
                    byte[] b = Encoding.UTF8.GetBytes(s);
                    body.Write(b, 0, b.Length);
                }
                foreach (var f in m_Fields)
                {
                    Write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    if (f.binary == null)
                    {
                        Write("\r\n\r\n" + f.value + "\r\n");
                        continue;
                    }
                    Write("; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
                    body.Write(f.binary, 0, f.binary.Length);
                    Write("\r\n");
                }
                Write("--" + m_Boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }
}
