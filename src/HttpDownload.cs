using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Downloads one file over HTTP into iSaveFolder/iFileName on a worker task. The caller polls IsDone
/// from a coroutine and reads FileBytesReceived for its progress bar. A failed download is logged
/// and also ends with IsDone; the caller then finds the file missing or its hash wrong.
/// </summary>
public class HttpDownload
{
    private static readonly HttpClient m_HttpClient = new HttpClient();

    private readonly string m_Url;
    private readonly string m_SaveFolder;
    private readonly string m_FileName;
    private readonly bool m_IsResume;

    private long m_FileBytesReceived;
    private volatile bool m_IsDone;

    /// <param name="iIsResume">true continues a partly downloaded file; false downloads it anew.</param>
    public HttpDownload(string iUrl, string iSaveFolder, string iFileName, bool iIsResume)
    {
        m_Url = iUrl;
        m_SaveFolder = iSaveFolder;
        m_FileName = iFileName;
        m_IsResume = iIsResume;
    }

    public long FileBytesReceived
    {
        get { return Interlocked.Read(ref m_FileBytesReceived); }
    }

    public bool IsDone
    {
        get { return m_IsDone; }
    }

    public void DownloadFile()
    {
        Task.Run(Download);
    }

    private async Task Download()
    {
        try
        {
            Directory.CreateDirectory(m_SaveFolder);
            string tPath = Path.Combine(m_SaveFolder, m_FileName);
            long tStart = (m_IsResume && File.Exists(tPath)) ? new FileInfo(tPath).Length : 0;

            // GAME_HOST (environment, see GameHost): a plain host replaces the URL's host; an origin its scheme, host and port.
            string tUrl = GameHost.Url(m_Url);
            using (HttpRequestMessage tRequest = new HttpRequestMessage(HttpMethod.Get, tUrl))
            {
                if (tStart > 0)
                {
                    tRequest.Headers.Range = new RangeHeaderValue(tStart, null);
                }
                using (HttpResponseMessage tResponse = await m_HttpClient.SendAsync(tRequest, HttpCompletionOption.ResponseHeadersRead))
                {
                    tResponse.EnsureSuccessStatusCode();
                    // A server that ignores the range sends the whole file again.
                    if (tResponse.StatusCode != HttpStatusCode.PartialContent)
                    {
                        tStart = 0;
                    }
                    using (Stream tSource = await tResponse.Content.ReadAsStreamAsync())
                    using (FileStream tFile = new FileStream(tPath, tStart > 0 ? FileMode.Append : FileMode.Create))
                    {
                        byte[] tBuffer = new byte[81920];
                        int tRead;
                        while ((tRead = await tSource.ReadAsync(tBuffer, 0, tBuffer.Length)) > 0)
                        {
                            await tFile.WriteAsync(tBuffer, 0, tRead);
                            Interlocked.Add(ref m_FileBytesReceived, tRead);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("HttpDownload " + m_Url + " : " + e.Message);
        }
        finally
        {
            m_IsDone = true;
        }
    }
}
