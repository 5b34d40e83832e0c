/*
 * Describes one entry of the server's version list. Its Download coroutine fetches the whole list
 * as JSON and chooses which entry to store in SoftUpdateVersionData_callavo.versionInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
///  取得版本更新資訊，由Softupdate 模組呼叫
/// </summary>
public class VersionInfo_callavo
{
    /// <summary>
    /// 平台
    /// </summary>
    public Platform platform;
    /// <summary>
    /// 版本號
    /// </summary>
    public string version;
    /// <summary>
    /// 測試站
    /// </summary>
    public Type type;
    /// <summary>
    /// 更新廷示狀態
    /// </summary>
    public Status status;
    public string msg;
    public string store_url;
    /// <summary>
    /// A new instance starts with eleven flags, all true.
    /// </summary>
    public bool[] btn = new bool[] { true, true, true, true, true, true, true, true, true, true, true };
    public int node;

    /// <summary>
    /// If the request fails, it calls failedAction and returns, leaving versionInfo unchanged.
    /// Otherwise it looks for an exact platform and version match. When isNotCheck is set and there
    /// is no exact match, it falls back to the last entry for the platform; for example, with
    /// Android entries 1.0 and 1.1 and a request for 2.0, it picks 1.1.
    /// </summary>
    public static IEnumerator Download(Platform platform, string version, Action failedAction = null)
    {
        VersionInfo_callavo[] versionList = null;

        using (WWW www = new WWW(Config_callavo.VersionInfoURL)) //取得版本資訊
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                versionList = JsonConvert.DeserializeObject<VersionInfo_callavo[]>(www.text);
            }
            else
            {
                if (failedAction != null)
                {
                    failedAction();
                }
                yield break;
            }
        }
        //審核版本
        if (SoftUpdateVersionData_callavo.isNotCheck)
        {
            SoftUpdateVersionData_callavo.versionInfo = versionList.FirstOrDefault(x => x.platform == platform && x.version == version);
            if (SoftUpdateVersionData_callavo.versionInfo == null)//找到相同平台編號
            {
                SoftUpdateVersionData_callavo.versionInfo = versionList.LastOrDefault(x => x.platform == platform);
            }
            if (SoftUpdateVersionData_callavo.versionInfo != null)
            {
                // The chosen entry's status becomes Normal whatever the server sent, but only on
                // the isNotCheck path.
                SoftUpdateVersionData_callavo.versionInfo.status = VersionInfo_callavo.Status.Normal;
            }
        }
        else
        {
            SoftUpdateVersionData_callavo.versionInfo = versionList.FirstOrDefault(x => x.platform == platform && x.version == version);
        }

        // Also reports failure when the request succeeded but no entry matched, so the caller
        // learns that versionInfo is null.
        if (SoftUpdateVersionData_callavo.versionInfo == null && failedAction != null)
        {
            failedAction();
        }
    }
    
    public enum Status
    {
        /// <summary>
        /// 無法更新
        /// </summary>
        SoftupdateOnly = -1,
        /// <summary>
        /// 有版本更新,也藏有功能可用
        /// </summary>
        Stop = 0,
        /// <summary>
        /// 一般提示
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 新版本
        /// </summary>
        New = 2
    }
    public enum Platform { Android, Ios }
    public enum Type
    {
        Development,
        Approval,
        Online,
        Business
    }
}
