/*
 * Requests each file in DownloadList in turn and counts those that arrive, without writing them
 * anywhere. The response callback sends itself again for each next queued name, retrying a failing
 * file up to ResendTime extra times. CheckTimeOut disposes a request whose name and progress stop
 * changing. Node totals are set to the download totals because DestList is not consulted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RequestNodeAssets : TordaRixUpdatesTask
{
    /// <summary>
    /// Snapshot from the previous CheckTimeOut tick, compared to detect a stalled download.
    /// </summary>
    private string tempFileName = string.Empty;
    private float tempProgress;
    private bool isCheckTimeOut;

    public RequestNodeAssets(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

    protected override void Work()
    {
        if (!string.IsNullOrEmpty(TordaRixUpdatesData.Instance.Error))
        {
            Stop();
            return;
        }

        if (TordaRixUpdatesData.Instance.DownloadList != null)
        {
            string error = string.Empty;
            Queue<string> downloadQueue = new Queue<string>();
            Dictionary<string, uint> downloadList = TordaRixUpdatesData.Instance.DownloadList;
            SoftUpdatesWriter writer = new SoftUpdatesWriter();

            uint whole = 0;
            foreach (KeyValuePair<string, uint> pair in TordaRixUpdatesData.Instance.DownloadList)
            {
                downloadQueue.Enqueue(pair.Key);
                whole += pair.Value;
            }
            if (downloadQueue.Count > 0)
            {
                TeldatiaHttpHelper httpHlper = TordaRixUpdatesConfig.Instance.GetURLofAssetInNode(downloadQueue.Peek());
                // Per-file failure count, reset on each success; with ResendTime 1 a file is sent
                // twice before the task fails.
                int tempResendTime = 0;
                // Declared before assignment so the delegate can pass itself to the next Send.
                System.Action response = null;
                response = delegate()
                {
                    // Only checks that bytes arrived. A success dequeues the head, so the next
                    // name is requested below.
                    if (httpHlper.bytes != null)
                    {
                        tempResendTime = 0;
                        TordaRixUpdatesData.Instance.ProgressInfo.CurrentCount += 1;
                        TordaRixUpdatesData.Instance.ProgressInfo.DestSize += downloadList[downloadQueue.Peek()];
                        downloadQueue.Dequeue();
                    }
                    else
                    {
                        // Below the limit the head stays queued, so the code below sends the same
                        // file again.
                        if (tempResendTime < TordaRixUpdatesData.Instance.ResendTime)
                        {
                            tempResendTime += 1;
                        }
                        else
                        {
                            error = string.Format("Request Asset {0}({1}) fail.", downloadQueue.Peek(), TordaRixUpdatesData.Instance.NodeType);
                            TordaRixUpdatesData.Instance.AddError(error);

                            oldDebug.LogWarning(error);
                            downloadQueue.Dequeue();
                            // Ending here returns at once, so no further queued file is
                            // requested.
                            this.EndAndNextTask();
                            return;
                        }
                    }
                    TordaRixUpdatesData.Instance.ProgressInfo.FileName = string.Empty;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileSize = 0;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = null;
                    if (downloadQueue.Count > 0)
                    {
                        // Reassigning the captured helper lets the next callback read this new
                        // request's bytes.
                        httpHlper = TordaRixUpdatesConfig.Instance.GetURLofAssetInNode(downloadQueue.Peek());
                        httpHlper.Send(response);
                        TordaRixUpdatesData.Instance.ProgressInfo.FileSize = downloadList[downloadQueue.Peek()];
                        TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = httpHlper;
                        // The shown name is the part after the last '/', or the whole name when
                        // there is none.
                        TordaRixUpdatesData.Instance.ProgressInfo.FileName = downloadQueue.Peek().Substring(downloadQueue.Peek().LastIndexOf('/') + 1);
                    }
                    else
                    {
                        this.EndAndNextTask();
                    }
                };

                httpHlper.Send(response);
                TordaRixUpdatesData.Instance.ProgressInfo.FileSize = downloadList[downloadQueue.Peek()];
                TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = httpHlper;
                TordaRixUpdatesData.Instance.ProgressInfo.FileName = downloadQueue.Peek().Substring(downloadQueue.Peek().LastIndexOf('/') + 1);
                TordaRixUpdatesData.Instance.ProgressInfo.TotalSize = whole;
                TordaRixUpdatesData.Instance.ProgressInfo.TotalCount = TordaRixUpdatesData.Instance.DownloadList.Count;
                // Node totals equal the download totals: with files of 100 and 300, both
                // NodeTotalSize and TotalSize are 400.
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalSize = whole;
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalCount = TordaRixUpdatesData.Instance.DownloadList.Count;
                TordaRixUpdatesData.Instance.ProgressInfo.Speed = Time.time;
                isCheckTimeOut = true;
                TeldatiaThread.Start(this.CheckTimeOut());
            }
            else
            {
                NextTask();
            }
        }
        else
        {
            NextTask();
        }
    }

    IEnumerator CheckTimeOut()
    {
        // Every Timeout seconds, an unchanged name and progress count as a stall and the helper is
        // disposed. A null helper between files throws a NullReferenceException, which is only
        // logged. The loop exits after the wait that follows EndAndNextTask.
        while (isCheckTimeOut)
        {
            try
            {
                if (tempFileName == TordaRixUpdatesData.Instance.ProgressInfo.FileName &&
                    tempProgress == TordaRixUpdatesData.Instance.ProgressInfo.FileProgress)
                {
                    TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper.Dispose();
                }
                else
                {
                    tempFileName = TordaRixUpdatesData.Instance.ProgressInfo.FileName;
                    tempProgress = TordaRixUpdatesData.Instance.ProgressInfo.FileProgress;
                }
            }
            catch (System.SystemException e)
            {
                oldDebug.LogWarning(e);
            }
            yield return new WaitForSeconds(TordaRixUpdatesData.Instance.Timeout);
        }
    }

    private void EndAndNextTask()
    {
        // Clears the loop flag and Speed, which held the start time, before moving on.
        isCheckTimeOut = false;
        TordaRixUpdatesData.Instance.ProgressInfo.Speed = 0;
        NextTask();
    }
}
