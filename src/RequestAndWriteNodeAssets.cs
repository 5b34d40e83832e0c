/*
 * Downloads each file named in DownloadList one at a time and writes it under the local folder.
 * After every file it saves the updated current list, so the local list names only files already
 * written. Work queues the names and sends the first request; the response callback sends itself
 * again for each next name until the queue empties or a file fails. CheckTimeOut runs alongside to
 * cancel a download that stops advancing, and EndAndNextTask stops it and hands control on.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RequestAndWriteNodeAssets : TordaRixUpdatesTask
{
    /// <summary>
    /// Name and progress seen at the previous CheckTimeOut tick, compared to detect a stall.
    /// </summary>
    private string tempFileName = string.Empty;
    private float tempProgress;
    private bool isCheckTimeOut;

    public RequestAndWriteNodeAssets(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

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

            oldDebug.Log("File Path: " + TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty));

            uint wholeSize = 0;
            // Sums element 0 of each DestList entry as the node's total size. A value that is not
            // an ArrayList counts 0, and element 0 must be a boxed double for the unboxing cast to
            // succeed. Entries holding [1024, ...] and [2048, ...] give 3072.
            foreach (System.Collections.DictionaryEntry entry in TordaRixUpdatesData.Instance.DestList)
            {
                uint tempSize = (entry.Value as System.Collections.ArrayList) == null ? 0 : (uint)(double)(entry.Value as System.Collections.ArrayList)[0];
                wholeSize += tempSize;
            }

            uint whole = 0;
            foreach (KeyValuePair<string, uint> pair in TordaRixUpdatesData.Instance.DownloadList)
            {
                downloadQueue.Enqueue(pair.Key);
                whole += pair.Value;
            }
            if (downloadQueue.Count > 0)
            {
                TeldatiaHttpHelper httpHlper = TordaRixUpdatesConfig.Instance.GetURLofAssetInNode(downloadQueue.Peek());
                // Failed tries for the current head of the queue, reset on each success so the
                // limit applies per file.
                int tempResendTime = 0;
                // Set to null first so the delegate can pass itself to the next Send.
                System.Action response = null;
                response = delegate()
                {
                    // httpHlper is captured, so after it is reassigned below this reads the reply
                    // to the latest request.
                    if (httpHlper.bytes != null)
                    {
                        tempResendTime = 0;
                        // The counters advance before the write, so a file whose write then fails
                        // is still counted.
                        TordaRixUpdatesData.Instance.ProgressInfo.CurrentCount += 1;
                        TordaRixUpdatesData.Instance.ProgressInfo.DestSize += downloadList[downloadQueue.Peek()];
                        try
                        {
                            // A name that resolves outside the local folder throws into the catch
                            // below and ends the task like a failed write.
                            if (!IsInsideLocalFolder(downloadQueue.Peek()))
                            {
                                throw new IOException(string.Format("File path is outside the local folder. File name:{0}", downloadQueue.Peek()));
                            }
                            // The asset is written before the list, so the saved list never names
                            // a file whose write failed.
                            writer.WriteToFile(TordaRixUpdatesConfig.MergeLocalFilePath(downloadQueue.Peek()), httpHlper.bytes);
                            writer.WriteToFile(TordaRixUpdatesConfig.Instance.MergeLocalListPath(), MiniJSON.jsonEncode(this.UpdateCurrentList(downloadQueue.Peek())));
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogError(e.ToString());
                            error = string.Format("Write the file fail. File name:{0}", downloadQueue.Peek());
                            TordaRixUpdatesData.Instance.AddError(error);
                            oldDebug.LogWarning(error);
                            this.EndAndNextTask();
                            return;
                        }

                        downloadQueue.Dequeue();
                    }
                    else
                    {
                        // With ResendTime 2 a file is sent three times. The first two failures
                        // raise the count to 1 and 2 and leave the head queued for a resend, and
                        // the third ends the task.
                        if (tempResendTime < TordaRixUpdatesData.Instance.ResendTime)
                        {
                            tempResendTime += 1;
                        }
                        else
                        {
                            error = string.Format("Request Asset {0}({1}) fail.", downloadQueue.Peek(), TordaRixUpdatesData.Instance.NodeType);
                            TordaRixUpdatesData.Instance.AddError(error);

                            oldDebug.LogWarning(error);
                            // The task ends here, so later queued names are never requested.
                            downloadQueue.Dequeue();
                            this.EndAndNextTask();
                            return;
                        }
                    }
                    TordaRixUpdatesData.Instance.ProgressInfo.FileName = string.Empty;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileSize = 0;
                    TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = null;
                    if (downloadQueue.Count > 0)
                    {
                        httpHlper = null;
                        httpHlper = TordaRixUpdatesConfig.Instance.GetURLofAssetInNode(downloadQueue.Peek());
                        httpHlper.Send(response);
                        TordaRixUpdatesData.Instance.ProgressInfo.FileSize = downloadList[downloadQueue.Peek()];
                        TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = httpHlper;
                        // Keeps the part after the last '/': 'ui/a.bundle' gives 'a.bundle', and a
                        // name without '/' stays whole because LastIndexOf returns -1.
                        TordaRixUpdatesData.Instance.ProgressInfo.FileName = downloadQueue.Peek().Substring(downloadQueue.Peek().LastIndexOf('/') + 1);
                    }
                    else
                    {
                        httpHlper = null;
                        this.EndAndNextTask();
                    }
                };

                httpHlper.Send(response);
                TordaRixUpdatesData.Instance.ProgressInfo.FileSize = downloadList[downloadQueue.Peek()];
                TordaRixUpdatesData.Instance.ProgressInfo.FileHttpHelper = httpHlper;
                TordaRixUpdatesData.Instance.ProgressInfo.FileName = downloadQueue.Peek().Substring(downloadQueue.Peek().LastIndexOf('/') + 1);
                TordaRixUpdatesData.Instance.ProgressInfo.TotalSize = whole;
                TordaRixUpdatesData.Instance.ProgressInfo.TotalCount = TordaRixUpdatesData.Instance.DownloadList.Count;
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalSize = wholeSize;
                TordaRixUpdatesData.Instance.ProgressInfo.NodeTotalCount = TordaRixUpdatesData.Instance.DestList.Count;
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
        // Every Timeout seconds, an unchanged name and progress mean a stall, and the helper is
        // disposed; otherwise the snapshot is refreshed. Between files the helper is null, and the
        // resulting NullReferenceException, a SystemException, is only logged.
        while (isCheckTimeOut)
        {
            oldDebug.Log("isCheckTimeOut:" + TordaRixUpdatesData.Instance.Timeout);
            oldDebug.Log(string.Format("{0}, {1}", tempFileName, TordaRixUpdatesData.Instance.ProgressInfo.FileName));
            oldDebug.Log(string.Format("{0}, {1}", tempProgress, TordaRixUpdatesData.Instance.ProgressInfo.FileProgress));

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
            catch(System.SystemException e)
            {
                oldDebug.LogWarning(e);
            }
            yield return new WaitForSeconds(TordaRixUpdatesData.Instance.Timeout);
        }
        oldDebug.LogWarning("CheckTimeOut() End");
    }

    /// <summary>
    /// Copies a written file's DestList entry into CurrentList, creating CurrentList when null, and
    /// returns it for saving. An existing name goes through the indexer because Add throws on a
    /// duplicate key, and a name absent from DestList stores null.
    /// </summary>
    private System.Collections.Hashtable UpdateCurrentList(string iFileName)
    {
        if (TordaRixUpdatesData.Instance.CurrentList == null)
        {
            TordaRixUpdatesData.Instance.CurrentList = new System.Collections.Hashtable();
        }

        System.Collections.Hashtable currentList = TordaRixUpdatesData.Instance.CurrentList;
        System.Collections.Hashtable destList = TordaRixUpdatesData.Instance.DestList;

        if (currentList.ContainsKey(iFileName))
        {
            currentList[iFileName] = destList[iFileName];
        }
        else
        {
            currentList.Add(iFileName, destList[iFileName]);
        }

        return currentList;
    }

    /// <summary>
    /// Resolves the base folder (or the working directory when it is empty) and the target to full
    /// paths, then requires the target to start with the root and be longer than it. The added
    /// trailing separator stops 'data2/x' from matching root 'data', and the length check rejects
    /// the folder itself; '../x' resolves above the root and fails.
    /// </summary>
    private static bool IsInsideLocalFolder(string iFileName)
    {
        string basePath = TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty);
        string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string target = Path.GetFullPath(TordaRixUpdatesConfig.MergeLocalFilePath(iFileName));
        return target.StartsWith(root, System.StringComparison.Ordinal) && target.Length > root.Length;
    }

    /// <summary>
    /// Stops the watchdog loop and clears Speed, which held the start time, on success and failure
    /// alike.
    /// </summary>
    private void EndAndNextTask()
    {
        isCheckTimeOut = false;
        TordaRixUpdatesData.Instance.ProgressInfo.Speed = 0;
        NextTask();
    }
}
