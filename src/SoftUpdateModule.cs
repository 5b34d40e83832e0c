/*
 * Brings a local asset folder up to date with a remote file list. For the current node it
 * downloads a JSON index that maps each file name to a size and a hash, compares it with the local
 * index.txt, and queues every file that is new or has a different hash. It then downloads each
 * queued file, checks its MD5, and extracts it if it is a .zip. IsNeedUpdate or StartUpdate must
 * run first, because they build downloadInfoList and the done map and set isReady; DownloadAll or
 * StartDownload then works through the queues. The done map records which files are in place and
 * is written back to index.txt after each file and when the app pauses, quits or is disabled, so a
 * later comparison skips files that already match.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using static Utility;

public class SoftUpdateModule : DataModuleBase
{
    /// <summary>
    /// The index file sits in softUpdates_OutPutPath and holds a JSON object that maps each file
    /// name to an array: index 0 is the size and index 1 is the hash. GetIndexFile reads it and
    /// WriteIndexFile replaces it whole.
    /// </summary>
    private const string INDEX_FILENAME = "index.txt";

    private string softUpdateUrl;
    /// <summary>
    /// The in-memory local index. DownloadFromNode fills it with the local entries that are still
    /// valid, and each finished download adds one entry. It stays null until DownloadFromNode first
    /// runs, and WriteIndexFile ignores a null map.
    /// </summary>
    private Dictionary<string,object[]> done;
    private Action<bool> onCompleted;
    private Action<string> onError;
    /// <summary>
    /// Holds one entry per DownloadFromNode call. CheckNeedDownload and StartUpdate create it anew,
    /// and StartDownload works through it in list order.
    /// </summary>
    private List<DownloadInfo> downloadInfoList;

    public string CurrentVersion = string.Empty;


    /// <summary>
    /// Downloads, index.txt and the ZipTemp folder all live under this path, and zip archives are
    /// extracted into the same path.
    /// </summary>
    public static string softUpdates_OutPutPath
    {
        get
        {
            return TeldatiaBundle.AssetBundle_FullPath;
        }
    }

    /// <summary>
    /// This total and the byte total below add up over every queued file since the last reset in
    /// CheckNeedDownload or StartUpdate. They are the denominators in the progress reports.
    /// </summary>
    public long playerThisTimeTotalNeedDownloadFileTotalCount
    {
        get;
        protected set;
    }

    public long currentAlreadyDownloadedCount
    {
        get;
        protected set;
    }

    public long playerThisTimeTotalNeedDownloadBytes
    {
        get;
        protected set;
    }

    public long currentBytes
    {
        get;
        protected set;
    }

    public string error
    {
        get;
        protected set;
    }

    public bool isReady
    {
        get;
        protected set;
    }

    private Action<SoftUpdateProgressInfo> m_OnUpdateProgress;

    /// <summary>
    /// Holds one node's pending work. The queue sets the download order, node picks the URL folder,
    /// and waitForDownloads maps each name to its size and hash; an entry is removed when its file
    /// is finished.
    /// </summary>
    public class DownloadInfo
    {
        public Deque<string> queue;
        public int node;
        public Dictionary<string,object[]> waitForDownloads;
    }

    /// <summary>
    /// Stays -1 until IsNeedUpdate sets it. GetListFile and GetFileUrl use it through
    /// DownloadFromNode.
    /// </summary>
    private int Node = -1;
    private void Start()
    {
        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }
    /// <summary>
    /// If the output folder cannot be created, the exception is only logged, and later writes to
    /// that folder will fail.
    /// </summary>
    void Awake()
    {
        softUpdateUrl = RPS_ProjectSettings.softUpdateUrl;

        if (!Directory.Exists(softUpdates_OutPutPath))
        {
            try
            {
                Directory.CreateDirectory(softUpdates_OutPutPath);
            }
            catch (Exception ex)
            {
                Debug.Log("softUpdate CreateDirectory Log：" + ex.ToString());
            }
        }
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }
    /// <summary>
    /// Clears the previous state and stops any running coroutine before starting a new check.
    /// Because onError is set to null, a failed index fetch only records error and does not stop
    /// the check.
    /// </summary>
    public void IsNeedUpdate(int iNodeID, Action<bool, long> iAction)
    {
        isReady = false;
        Node = iNodeID;
        error = string.Empty;
        onError = null;

        StopAllCoroutines();
        StartCoroutine(CheckNeedDownload(iAction));
    }

    /// <summary>
    /// Starts the index fetch and polls isReady once per frame. DownloadNodeInfo sets isReady even
    /// after a failure, so the callback still runs.
    /// </summary>
    IEnumerator CheckNeedDownload(Action<bool, long> iAction)
    {
        downloadInfoList = new List<DownloadInfo>();
        playerThisTimeTotalNeedDownloadBytes = 0;
        playerThisTimeTotalNeedDownloadFileTotalCount = 0;

         StartCoroutine(DownloadNodeInfo(SoftUpdateVersionData_callavo.versionInfo));
         while (!isReady)
         {
             yield return null;
         }
        
        // For example, if the queued files total 150 bytes, the callback gets (true, 150); if
        // nothing differs or the fetch failed, it gets (false, 0).
        iAction(playerThisTimeTotalNeedDownloadBytes > 0 ? true : false, playerThisTimeTotalNeedDownloadBytes);
    }

    /// <summary>
    /// Needs downloadInfoList and done to be built first by IsNeedUpdate or StartUpdate. The
    /// progress callback is stored for DownloadFile to call on each frame.
    /// </summary>
    public void DownloadAll(Action<bool> iOnCompleted, Action<string> onError, Action<SoftUpdateProgressInfo> iOnUpdateProgress)
    {
        error = string.Empty;
        onCompleted = iOnCompleted;
        this.onError = onError;
        m_OnUpdateProgress = iOnUpdateProgress;

        StartCoroutine(StartDownload());
    }
    /// <summary>
    /// Runs the same fetch as CheckNeedDownload without waiting for it or reporting back; the
    /// caller polls isReady, as SoftUpdateView does. It uses whatever Node currently holds.
    /// </summary>
    public void StartUpdate(Action<bool> onCompleted, Action<string> onError)
    {
        this.onCompleted = onCompleted;
        this.onError = onError;

        downloadInfoList = new List<DownloadInfo>();
        playerThisTimeTotalNeedDownloadBytes = 0;
        playerThisTimeTotalNeedDownloadFileTotalCount = 0;

        StartCoroutine(DownloadNodeInfo(SoftUpdateVersionData_callavo.versionInfo));
    }

    /// <summary>
    /// Records the error text. When a handler is set, it stops every coroutine on this component,
    /// including the download loops, then calls the handler. Clearing the handler afterwards means
    /// only the first error of a run is passed on.
    /// </summary>
    void OnError(string text)
    {
        error = text;

        if (onError != null)
        {
            StopAllCoroutines();
            onError(text);
        }

        onError = null;
    }

    /// <summary>
    /// For example, node 3 and the file a.zip give "&lt;softUpdateUrl&gt;/node3/a.zip".
    /// </summary>
    string GetFileUrl(int node, string file)
    {
        return string.Format("{0}/node{1}/{2}", softUpdateUrl, node, file);
    }

    string GetListFile(int node)
    {
        return string.Format("{0}/list/{1}.txt", softUpdateUrl, node);
    }

    /// <summary>
    /// The trial lists all sit in the fixed node9 folder, with the node number in the file name.
    /// </summary>
    string GetTrialIndexFile(int node)
    {
        return string.Format("{0}/node9/trial_{1}.txt", softUpdateUrl, node);
    }

    /// <summary>
    /// Deserializes the remote index, then removes entries. With a trial list, only the keys that
    /// appear as whole lines in that list are kept. Without one, keys that start with another
    /// language's name followed by "_" are removed.
    /// </summary>
    static Dictionary<string, object[]> Parse(string text, string trialIndex = null)
    {
        Dictionary<string, object[]> data = JsonConvert.DeserializeObject<Dictionary<string, object[]>>(text);

        List<string> removeKeys = new List<string>();
        if (trialIndex != null)
        {
            // Line endings are normalised first, so a list written with CRLF still matches. Each
            // line has to equal a key exactly.
            string[] arr = trialIndex.Replace("\r\n", "\n").Split('\n');
            // Keys to drop are gathered first and removed afterwards, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            foreach (string key in data.Keys)
            {
                if (!arr.Contains(key))
                {
                    removeKeys.Add(key);
                }
            }
        }
        else
        {
            // For example, if the enum has values A and B and the current language is A,
            // "B_ui.zip" is removed while "A_ui.zip" and "common.zip" are kept.
            foreach (Config_callavo.I18n i18n in Enum.GetValues(typeof(Config_callavo.I18n)))
            {
                if (i18n != Config_callavo.i18n)
                {
                    string prefix = i18n.ToString() + "_";
                    foreach (string key in data.Keys)
                    {
                        if (key.StartsWith(prefix))
                        {
                            removeKeys.Add(key);
                        }
                    }
                }
            }
        }
        foreach (string key in removeKeys)
        {
            data.Remove(key);
        }

        return data;
    }

    /// <summary>
    /// Sets isReady after DownloadFromNode ends whether it succeeded or stopped early, so anything
    /// polling isReady moves on.
    /// </summary>
    IEnumerator DownloadNodeInfo(VersionInfo_callavo versionInfo)
    {
        yield return StartCoroutine(DownloadFromNode(Node));

        isReady = true;
    }
    /// <summary>
    /// Processes the DownloadInfo entries one after another. onCompleted receives true only if no
    /// error was recorded during the run.
    /// </summary>
    public IEnumerator StartDownload()
    {
        foreach (DownloadInfo info in downloadInfoList)
        {
            yield return StartCoroutine(Download(info));
        }

        yield return new WaitForSeconds(0.5f);

        if (onCompleted != null)
        {
            onCompleted(string.IsNullOrEmpty(error));
        }
    }

    /// <summary>
    /// Fetches the node's list file and, when isTrial is set, the trial list; if either request
    /// fails, it reports through OnError and returns without queuing anything. It then compares
    /// each remote entry with the local index by the hash at index 1.
    /// </summary>
    IEnumerator DownloadFromNode(int node)
    {
        Debug.Log("DownloadFromNode:" + node);
        string remoteIndex = null;
        string remoteIndexUrl = GetListFile(node);
        using (WWW www = new WWW(remoteIndexUrl))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                remoteIndex = www.text;
            }
            else
            {
                LogError(remoteIndexUrl);

                OnError(www.error);
                yield break;
            }
        }

        string trialIndex = null;
        if (SoftUpdateVersionData_callavo.isTrial)
        {
            string trialUrl = GetTrialIndexFile(node);
            using (WWW www = new WWW(trialUrl))
            {
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    trialIndex = www.text;
                }
                else
                {
                    LogError(trialUrl);

                    OnError(www.error);
                    yield break;
                }
            }
        }

        Log("Remote Index:" + remoteIndex);
        if (remoteIndex != null)
        {
            // For example, with remote {a:[100,h1], b:[50,h2]} and local {a:[100,h1]}, only b is
            // queued, adding 50 bytes and 1 file to the totals.
            Dictionary<string, object[]> remoteDict = Parse(remoteIndex, trialIndex);
            Dictionary<string, object[]> localDict = GetIndexFile();

            Dictionary<string, object[]> dict = new Dictionary<string, object[]>();
            foreach (string key in remoteDict.Keys)
            {
                if (localDict.ContainsKey(key))
                {
                    bool skip = localDict[key][1].Equals(remoteDict[key][1]);
                    if (!skip)
                    {
                        dict.Add(key, remoteDict[key]);
                        // Removing a changed entry keeps its old hash out of done until the new
                        // file is verified. It also keeps the later done.Add in DownloadFile from
                        // throwing on a duplicate key.
                        localDict.Remove(key);
                    }
                    if (skip)
                    {
                        Log("skip " + key);
                    }
                }
                else
                {
                    dict.Add(key, remoteDict[key]);
                }
            }

            // Queued files are downloaded in ascending name order. Building the sort parses each
            // size with int.Parse, which throws if a size is not an integer.
            string[] keys = dict.Keys.Select(k => new
            {
                Name = k,
                Value = int.Parse(dict[k][0].ToString())
            }).OrderBy(x => x.Name).Select(x => x.Name).ToArray();

            // What stays in done is the local entries whose hash still matches, plus local entries
            // the remote index does not list.
            done = localDict;
            downloadInfoList.Add(new DownloadInfo()
            {
                node = node,
                queue = new Deque<string>(keys),
                waitForDownloads = dict
            });

            // 計算要下載的總資訊
            playerThisTimeTotalNeedDownloadBytes += dict.Sum(x => int.Parse(x.Value[0].ToString()));
            playerThisTimeTotalNeedDownloadFileTotalCount += dict.Keys.Count;

        }
    }

    /// <summary>
    /// When the file is missing or holds only whitespace, an empty "{}" index is written and an
    /// empty map returned, so callers always get a map to compare against.
    /// </summary>
    Dictionary<string, object[]> GetIndexFile()
    {
        string path = string.Format("{0}/{1}", softUpdates_OutPutPath, INDEX_FILENAME);
        Log("local path:" + path);
        if (File.Exists(path))
        {
            string indexJson = File.ReadAllText(path);
            Log("Local Index:" + indexJson);
            if (indexJson.Trim() == string.Empty)
            {
                Dictionary<string, object[]> dict = new Dictionary<string, object[]>();
                WriteIndexFile(dict);
                return dict;
            }
            else
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object[]>>(indexJson);
            }
        }
        else
        {
            Dictionary<string, object[]> dict = new Dictionary<string, object[]>();
            WriteIndexFile(dict);
            return dict;
        }
    }

    /// <summary>
    /// Overwrites index.txt with the whole map. A null map, as before the first fetch, writes
    /// nothing.
    /// </summary>
    void WriteIndexFile(Dictionary<string, object[]> dict)
    {
        if (dict == null)
        {
            return;
        }
        string indexJson = JsonConvert.SerializeObject(dict);
        string path = string.Format("{0}/{1}", softUpdates_OutPutPath, INDEX_FILENAME);
        File.WriteAllText(path, indexJson);
    }

    /// <summary>
    /// Runs DownloadFile once, taking names from the front of the queue. It then waits until every
    /// entry has been removed from waitForDownloads, which happens only when each file has been
    /// stored.
    /// </summary>
    IEnumerator Download(DownloadInfo dinfo)
    {
            bool[] isFont = new bool[] { true };

            for (int i = 0; i < isFont.Length; i++)
            {
                yield return StartCoroutine(DownloadFile(dinfo, isFont[i]));
            }

        while (dinfo.waitForDownloads.Count > 0)
        {
            yield return null;
        }
    }

    IEnumerator DownloadFile_org(DownloadInfo dinfo, bool isFront)
    {
        string thisfileName = null;
        object[] args = null;
        string thisHash = null;

        while (dinfo.queue.Count > 0)
        {
            thisfileName = isFront ? dinfo.queue.RemoveFront() : dinfo.queue.RemoveBack();

            args = dinfo.waitForDownloads[thisfileName];
            thisHash = args[1].ToString();
            int fileTotalBytes = int.Parse(args[0].ToString());

            string destPath = string.Format("{0}/{1}", softUpdates_OutPutPath, thisfileName);

            Log("download:" + thisfileName);

            string url = GetFileUrl(dinfo.node, thisfileName);

            using (WWW www =  new WWW(url))
            {
                float lastProgress = 0f;
                float diffProgress = 0f;
                while (!www.isDone)
                {
                    diffProgress = www.progress - lastProgress;
                    lastProgress = www.progress;

                    currentBytes += (long)(fileTotalBytes * diffProgress);
                    yield return null;

                    SoftUpdateProgressInfo updateProgressInfo = new SoftUpdateProgressInfo();
                    updateProgressInfo.currentAlreadyDownLoadedBytes = currentBytes;
                    updateProgressInfo.currentAlreadyDownLoadedFileCount = currentAlreadyDownloadedCount;
                    updateProgressInfo.totalNeedDownLoadBytes = playerThisTimeTotalNeedDownloadBytes;
                    updateProgressInfo.totalNeedDownLoadFileCount = playerThisTimeTotalNeedDownloadFileTotalCount;
                    if (m_OnUpdateProgress != null)
                    {
                        float _progress = (float)updateProgressInfo.currentAlreadyDownLoadedBytes / (float)updateProgressInfo.totalNeedDownLoadBytes;
                        if (_progress < 1)
                            m_OnUpdateProgress(updateProgressInfo);
                    }
                }

                diffProgress = www.progress - lastProgress;
                currentBytes += (long)(fileTotalBytes * diffProgress);

                if (string.IsNullOrEmpty(www.error))
                {
                    string hash;
                            
                    hash = HashHelper.GetMd5Hash(www.bytes);

                    Log(string.Format("{0} == {1}", hash, thisHash));

                    if (hash == thisHash)
                    {
                        yield return StartCoroutine(WriteFile(destPath, www.bytes));

                        dinfo.waitForDownloads.Remove(thisfileName);
                        done.Add(thisfileName, args);
                        currentAlreadyDownloadedCount++;
                        WriteIndexFile(done);
                    }
                    else
                    {
                        OnError(www.error);
                        break;
                    }
                }
                else
                {
                    OnError(www.error);
                    break;
                }
                www.Dispose();
            }
            GC.Collect();
        }
    }

    /// <summary>
    /// Downloads the queued files one at a time. For each file it saves the data to the ZipTemp
    /// folder, checks the MD5 against the index, extracts it if it is a zip, then records it in
    /// done and in index.txt. A hash mismatch reports an error and ends the loop, leaving the rest
    /// of the queue unprocessed.
    /// </summary>
    IEnumerator DownloadFile(DownloadInfo dinfo, bool isFront)
    {
        long _download_AndSaveTotalBytes = 0;
        while (dinfo.queue.Count > 0)
        {
            //-------------------------------------------------
            isUnZiping = false;
            // Every file first lands in this subfolder of the output path, named after the file.
            string _streamFileInFolderName = "ZipTemp";
            //-------------------------------------------------
            string _thisfileName = isFront ? dinfo.queue.RemoveFront() : dinfo.queue.RemoveBack();

            object[] _thisArgs = dinfo.waitForDownloads[_thisfileName];
            string _thisHash = _thisArgs[1].ToString();
            int _thisFileTotalBytes = int.Parse(_thisArgs[0].ToString());
            string _thisFileSaveFileStreamTempDestPath = string.Format("{0}/{1}", softUpdates_OutPutPath, _streamFileInFolderName);
            string _thisFileDownUrl = GetFileUrl(dinfo.node, _thisfileName);

            Log("download:" + _thisfileName);

            HttpDownload xx = new HttpDownload(_thisFileDownUrl, _thisFileSaveFileStreamTempDestPath, _thisfileName, false);
            xx.DownloadFile();
            while (!xx.IsDone)
            {
                yield return null;

                SoftUpdateProgressInfo updateProgressInfo = new SoftUpdateProgressInfo();
                // The bytes reported are those of the files already finished in this call, plus
                // what the current request has received so far.
                updateProgressInfo.currentAlreadyDownLoadedBytes = _download_AndSaveTotalBytes + xx.FileBytesReceived;
                updateProgressInfo.currentAlreadyDownLoadedFileCount = currentAlreadyDownloadedCount;
                updateProgressInfo.totalNeedDownLoadBytes = playerThisTimeTotalNeedDownloadBytes;
                updateProgressInfo.totalNeedDownLoadFileCount = playerThisTimeTotalNeedDownloadFileTotalCount;
                if (m_OnUpdateProgress != null)
                {
                    // Progress is reported only while the ratio is below 1, so no report goes out
                    // at or past the total.
                    float _progress = (float)updateProgressInfo.currentAlreadyDownLoadedBytes / (float)updateProgressInfo.totalNeedDownLoadBytes;
                    if (_progress < 1)
                        m_OnUpdateProgress(updateProgressInfo);
                }
            }

            string _thisStreamFileSaveFilePath = string.Format("{0}/{1}/{2}", softUpdates_OutPutPath, _streamFileInFolderName, _thisfileName);

            // If no file was saved, the computed hash is null, which never equals the expected
            // string, so the missing file counts as a mismatch.
            string _downloadedHash = File.Exists(_thisStreamFileSaveFilePath) ? HashHelper.GetMd5Hash(File.ReadAllBytes(_thisStreamFileSaveFilePath)) : null;
            Log(string.Format("{0} == {1}", _downloadedHash, _thisHash));
            if (_downloadedHash != _thisHash)
            {
                OnError("hash mismatch: " + _thisfileName);
                break;
            }

            bool _wirteComplete = false;
            string extensions = Path.GetExtension(_thisfileName);

            if (extensions.ToLower() == ".zip")
            {
                isUnZiping = true;

                Debug.Log("Extra：" + _thisStreamFileSaveFilePath);
                ZipControl.ExtractZip(_thisStreamFileSaveFilePath, TeldatiaBundle.AssetBundle_FullPath, string.Empty, delegate (float _progress)
                {
                    if (_progress >= 100)
                    {
                        _wirteComplete = true;
                    }
                });
                // Waits for both the extraction callback to reach 100 and
                // ZipControl.ExtractZipIsDone, so the archive is deleted only after it is fully
                // unpacked.
                while (!_wirteComplete || !ZipControl.ExtractZipIsDone)
                {
                    yield return null;
                }
                ZipControl.DeleteZip(_thisStreamFileSaveFilePath);
            }



            // Recording the file in done and saving the index straight away means that if the run
            // is interrupted, the next comparison skips the files already stored.
            dinfo.waitForDownloads.Remove(_thisfileName);
            done.Add(_thisfileName, _thisArgs);
            currentAlreadyDownloadedCount++;
            WriteIndexFile(done);
            _download_AndSaveTotalBytes += xx.FileBytesReceived;
        }
        yield return null;
    }

    /// <summary>
    /// Writes the bytes to destPath. If the path ends in .zip, it extracts the archive into the
    /// asset bundle path and yields once per frame until the extraction callback reports 100.
    /// </summary>
    public static IEnumerator WriteFile(string destPath, byte[] bytes)
    {
        FileStream fileStream = new FileStream(destPath, FileMode.Create);
        BinaryWriter binaryWriter = new BinaryWriter(fileStream);
        binaryWriter.Write(bytes);
        fileStream.Close();
        binaryWriter.Close();
        //判別是否為 .zip 壓縮檔，並做解壓縮
        bool _wirteComplete = false;
        string extensions = Path.GetExtension(destPath);
        if (extensions.ToLower() == ".zip")
        {
            Debug.Log("Extra：" + destPath);
            ZipControl.ExtractZip(destPath, TeldatiaBundle.AssetBundle_FullPath, string.Empty, delegate (float _progress)
            {
                if (_progress >= 100)
                {
                    _wirteComplete = true;
                }
            });
        }

        if (extensions.ToLower() == ".zip")
        {
            while (!_wirteComplete)
            {
                yield return null;
            }
            fileStream.Dispose();
            binaryWriter.Close();
            GC.Collect();
        }
    }

    static void LogFormat(string format, params object[] args)
    {
    }

    static void Log(object message)
    {
    }

    static void LogError(object message)
    {
    }

    /// <summary>
    /// This handler, OnDisable and OnApplicationQuit all flush done to index.txt, so files finished
    /// before the app leaves the foreground are not downloaded again.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            WriteIndexFile(done);
        }
    }
    void OnDisable()
    {
        WriteIndexFile(done);
    }

    void OnApplicationQuit()
    {
        WriteIndexFile(done);
    }

    public int GetDiskSpace()
    {
        return SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true);
    }

    /// <summary>
    /// DownloadFile sets this to true while it is unpacking a .zip, and clears it at the start of
    /// each file.
    /// </summary>
    public bool isUnZiping = false;
}
