// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through one HttpClient, and local file reads.
using System;
using System.Collections.Generic;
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
    // GET without a form, POST with one; a local path or file:// URL reads the file.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Requests give up after 30 seconds with the error "Request timeout"; Unity's WWW sets no
        /// timeout of its own.
        /// </summary>
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        string m_Text;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            byte[] postData = form?.data;
            Task.Run(() => Fetch(url, postData));
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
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

        async Task Fetch(string address, byte[] postData)
        {
            try
            {
                if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address))
                    {
                        if (postData != null)
                        {
                            req.Content = new ByteArrayContent(postData);
                            req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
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
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }
    }

    // application/x-www-form-urlencoded.
    public class WWWForm
    {
        readonly List<(string name, string value)> m_Fields = new List<(string, string)>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add((fieldName, value ?? ""));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(f.value)))); }
        }
    }
}
