// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through HttpClient. A WWW is yielded in a coroutine
// as an IEnumerator that keeps waiting until the request has finished.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, byte[]>> m_Files = new List<KeyValuePair<string, byte[]>>();
        readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { m_Files.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }

        // Url-encoded fields, or multipart form data once binary data is added.
        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_Files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + m_Boundary + "\"";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (m_Files.Count == 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, string> f in m_Fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                MemoryStream ms = new MemoryStream();
                foreach (KeyValuePair<string, string> f in m_Fields)
                    Write(ms, "--" + m_Boundary + "\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                foreach (KeyValuePair<string, byte[]> f in m_Files)
                {
                    Write(ms, "--" + m_Boundary + "\r\nContent-Type: application/octet-stream\r\nContent-disposition: form-data; name=\"" + f.Key + "\"; filename=\"" + f.Key + ".dat\"\r\n\r\n");
                    ms.Write(f.Value, 0, f.Value.Length);
                    Write(ms, "\r\n");
                }
                Write(ms, "--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }

        static void Write(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }

    public sealed class WWW : IEnumerator, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        readonly object m_Lock = new object();
        bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        long m_Received;
        long m_Length = -1;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            HttpRequestMessage request;
            try
            {
                // GAME_HOST points the URL at this machine (see GameHostUrl).
                string target = GameHostUrl.Apply(url);
                request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
                return;
            }
            EngineHost.RunHttp(() => Run(request));
        }

        async Task Run(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                {
                    m_Length = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream body = new MemoryStream();
                    using (Stream s = await response.Content.ReadAsStreamAsync(m_Cancel.Token))
                    {
                        byte[] buffer = new byte[16384];
                        int n;
                        while ((n = await s.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token)) > 0)
                        {
                            body.Write(buffer, 0, n);
                            Interlocked.Add(ref m_Received, n);
                        }
                    }
                    string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    Finish(body.ToArray(), error);
                }
            }
            catch (OperationCanceledException)
            {
                Finish(null, "Aborted");
            }
            catch (Exception e)
            {
                Finish(null, e.InnerException != null ? e.InnerException.Message : e.Message);
            }
        }

        void Finish(byte[] body, string error)
        {
            lock (m_Lock)
            {
                if (m_Done) return;
                if (body != null) m_Bytes = body;
                m_Error = error;
                m_Done = true;
            }
        }

        public string url { get; }

        public bool isDone { get { lock (m_Lock) return m_Done; } }

        // null while running and after a good answer.
        public string error { get { lock (m_Lock) return m_Error; } }

        public float progress
        {
            get
            {
                if (isDone) return 1f;
                long length = Interlocked.Read(ref m_Length);
                return length > 0 ? Math.Min(1f, (float)Interlocked.Read(ref m_Received) / length) : 0f;
            }
        }

        public byte[] bytes { get { lock (m_Lock) return m_Bytes; } }

        // The body as UTF-8, without a byte order mark.
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public Texture2D texture
        {
            get
            {
                // If the bytes are neither PNG nor JPEG, this 2x2 texture is returned unchanged,
                // while Unity gives a small question-mark image in that case. Either way the
                // pixels stay blank here.
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>
        /// In this stub this is the same readable texture as texture; Unity's version cannot be
        /// read back on the CPU.
        /// </summary>
        public Texture2D textureNonReadable { get { return texture; } }

        // Bundles cannot be read headless.
        public AssetBundle assetBundle { get { return null; } }

        public AudioClip audio { get { return GetAudioClip(); } }
        /// <summary>
        /// No sound is decoded in this stub: the clip only carries the url's file name without its
        /// extension, while Unity decodes the downloaded audio.
        /// </summary>
        public AudioClip GetAudioClip() { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }

        public void Dispose() { m_Cancel.Cancel(); }

        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !isDone; }
        void IEnumerator.Reset() { }
    }
}
