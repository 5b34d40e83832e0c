/*
 * A debug IMGUI screen for SoftUpdateModule. Awake seeds a fixed versionInfo. One button fetches
 * the file list through StartUpdate, and once the manager is ready a second button starts
 * StartDownload. Update refreshes a size label from the manager's byte counters and, while a
 * download runs, a speed label averaged over windows of at least half a second.
 */
using System;
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Networking;

public class SoftUpdateView : MonoBehaviour
{
    public static Action onCompleted;

    public static SoftUpdateView Inst { get; private set; }

    [SerializeField]
    private SoftUpdateModule manager;
    private const float MB = 1048576f;
    private long lastValue;
    private long totalBytes;
    private float totalTime;
    private float speed;
    private bool isDownloading, isCompleted;
    private string speedLabel;
    private string sizeLabel;
    void Awake()
    {
        SoftUpdateVersionData_callavo.versionInfo = new VersionInfo_callavo()
        {
            platform = VersionInfo_callavo.Platform.Android,
            node = 29,
            version = "0.12.10",
            status = VersionInfo_callavo.Status.Normal,
            type = VersionInfo_callavo.Type.Online
        };
        Inst = this;
    }

    /// <summary>
    /// Records the starting byte count so that Update's first speed delta is measured from it.
    /// </summary>
    IEnumerator Start()
    {
        lastValue = manager.currentBytes;
        speedLabel = string.Format("Speed: --");

        while(!manager.isReady)
        {
            yield return null;
        }
    }

    void OnGUI()
    {
        GUILayout.Label(sizeLabel);
        GUILayout.Label(speedLabel);
        GUILayout.Label(string.Format("下載數量：{0}/{1}", manager.currentAlreadyDownloadedCount
            , manager.playerThisTimeTotalNeedDownloadFileTotalCount));
        if (GUILayout.Button("下載資訊"))
        {
            manager.StartUpdate(OnCompleted, OnError);
        }
        // The download button appears only once isReady is true. Setting isDownloading turns on
        // the speed measurement in Update.
        if(manager.isReady && GUILayout.Button("開始進行下載"))
        {
            StartCoroutine(manager.StartDownload());
            isDownloading = true;
        }
    }

    void Update()
    {
        sizeLabel = Utility.BytesNumberToShowStr((uint)manager.currentBytes, false) + "/" + Utility.BytesNumberToShowStr((uint)manager.playerThisTimeTotalNeedDownloadBytes, false);
        if (isDownloading == false)
        {
            return;
        }
        totalTime += Time.deltaTime;
        totalBytes += manager.currentBytes - lastValue;

        // For example, 1,048,576 bytes gathered over 0.5 s gives 1024 / 0.5 = 2048 KB/s, which is
        // above 800, so the label shows "2.0 MB/s". The totals then restart for the next window.
        if (totalTime >= 0.5f)
        {
            speed = totalBytes / 1024f / totalTime;
            if (speed > 800)
            {
                speedLabel = string.Format("Speed: {0:0.0} MB/s", speed / 1024f);
            }
            else
            {
                speedLabel = string.Format("Speed: {0:0.0} KB/s", speed);
            }
            totalBytes = 0;
            totalTime = 0;
        }

        lastValue = manager.currentBytes;
    }

    void OnCompleted(bool b)
    {
        Debug.Log("OnCompleted:" + b);
    }

    void OnError(string text)
    {
        Debug.LogError("OnError:" + text);
    }

    void OnDestroy()
    {
        Inst = null;
    }

    /// <summary>
    /// For example, 600000 bytes is 585.9 KB, which is at least 512, so the result is "0.6MB".
    /// </summary>
    string ParseFriendlySize(long value)
    {
        float size = value / 1024f;

        if (size < 512f)
        {
            return string.Format("{0:0.0}KB", size);
        }
        size = size / 1024f;

        return string.Format("{0:0.0}MB", size);
    }
}
