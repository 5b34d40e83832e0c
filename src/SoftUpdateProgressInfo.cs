using UnityEngine;

/// <summary>
/// A new instance is built for every progress report, so a receiver may keep it.
/// </summary>
public class SoftUpdateProgressInfo
{
    /// <summary>
    /// 本次需要更新資料量數總合
    /// </summary>
    public long totalNeedDownLoadFileCount;
    /// <summary>
    /// 目前已經更新資料量數
    /// </summary>
    public long currentAlreadyDownLoadedFileCount;
    /// <summary>
    /// 本次需要更新資料量字數總合
    /// </summary>
    public long totalNeedDownLoadBytes;
    /// <summary>
    /// 目前已經更新資料量字數
    /// </summary>
    public long currentAlreadyDownLoadedBytes;

}
