// Stand-in for the Unity engine: UnityWebRequest with its upload and download handlers. The request is real HTTP through
// HttpClient; Send gives an AsyncOperation that a coroutine can yield, done when the answer (or the failure) has come.
// A request that gets no answer (no server, no route, time-out) sets isError and error; an HTTP status is responseCode.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;

        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;

        // The body as UTF-8 text; null before anything was received.
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }

        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbPOST = "POST";

        static readonly HttpClient s_Client = new HttpClient();

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        AsyncOperation m_Operation;
        string m_Error;
        long m_ResponseCode;

        readonly string m_Url;
        readonly string m_Method;

        public UnityWebRequest(string url, string method)
        {
            m_Url = url;
            m_Method = method;
        }

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public bool isError { get { return m_Operation != null && m_Operation.isDone && m_Error != null && m_ResponseCode == 0; } }
        public string error { get { return m_Operation != null && m_Operation.isDone ? m_Error : null; } }
        public long responseCode { get { return m_Operation != null && m_Operation.isDone ? m_ResponseCode : 0; } }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

        // Starts the request (once); the operation turns done when it has finished, on whichever frame that is.
        public AsyncOperation Send()
        {
            if (m_Operation != null) return m_Operation;
            m_Operation = new AsyncOperation();
            AsyncOperation op = m_Operation;
            HttpRequestMessage request;
            try { request = BuildRequest(); }
            catch (Exception e) { m_Error = e.Message; op.Complete(); return op; }
            EngineHost.RunHttp(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (downloadHandler != null) downloadHandler.m_Data = body;
                        if ((int)response.StatusCode >= 400)
                            m_Error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        m_ResponseCode = (long)response.StatusCode;
                    }
                }
                catch (Exception e)
                {
                    m_Error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host (" + e.Message + ")";
                }
                finally
                {
                    request.Dispose();
                    System.Threading.Thread.MemoryBarrier();
                    op.Complete();
                }
            });
            return op;
        }

        HttpRequestMessage BuildRequest()
        {
            // GAME_HOST points the URL at this machine (see GameHostUrl).
            string target = GameHostUrl.Apply(m_Url);
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(m_Method), target);
            if (uploadHandler != null && uploadHandler.m_Data != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.m_Data);
                string type;
                if (m_Headers.TryGetValue("Content-Type", out type)) request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
            }
            foreach (KeyValuePair<string, string> h in m_Headers)
            {
                if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            return request;
        }

        public void Dispose()
        {
            if (uploadHandler != null) uploadHandler.Dispose();
            if (downloadHandler != null) downloadHandler.Dispose();
        }
    }
}
