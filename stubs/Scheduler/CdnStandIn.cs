// Stand-in for the game's download server (the soft-update CDN under RPS_ProjectSettings.softUpdateUrl, reached
// through GAME_HOST as an origin such as "http://127.0.0.1:18080"): a static file server on 127.0.0.1 that answers
// each GET with the file at the request's path under cdn/ beside this assembly,
// and 404 when there is none. It serves files only; what the login reads from it is in cdn/.
using System;
using System.IO;
using System.Net;
using System.Threading;

public class CdnStandIn
{
    // The shipped files, copied to the output beside Scheduler.dll.
    static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "cdn");

    HttpListener m_Listener;

    public void Start(int port)
    {
        string root = Path.GetFullPath(Folder);
        m_Listener = new HttpListener();
        m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        m_Listener.Start();
        HttpListener listener = m_Listener;
        Thread thread = new Thread(() => Serve(listener, root)) { IsBackground = true, Name = "CdnStandIn" };
        thread.Start();
    }

    public void Stop()
    {
        if (m_Listener == null) return;
        m_Listener.Close();
        m_Listener = null;
    }

    static void Serve(HttpListener listener, string root)
    {
        try
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerResponse response = context.Response;
                string path = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                if (context.Request.HttpMethod != "GET") response.StatusCode = 405;
                else if (!path.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(path)) response.StatusCode = 404;
                else
                {
                    byte[] body = File.ReadAllBytes(path);
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                response.Close();
            }
        }
        catch (HttpListenerException) { }
        catch (ObjectDisposedException) { }
        catch (InvalidOperationException) { }
    }
}
