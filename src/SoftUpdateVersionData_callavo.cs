/*
 * Static state shared by the soft-update flow. VersionInfo_callavo.Download fills versionInfo, and
 * isNotCheck decides how strictly Download matches a version; isTrial chooses whether
 * SoftUpdateModule fetches a trial list.
 */
using UnityEngine;

public class SoftUpdateVersionData_callavo
{
    public static VersionInfo_callavo versionInfo = null;
    /// <summary>
    /// 作用為何不詳
    /// </summary>
    public static string sid;
    /// <summary>
    /// 作用為何不詳
    /// </summary>
    public static string token;
    /// <summary>
    /// [True] = 審核版本
    /// [False] = 1.00 版本要上架
    /// </summary>
    public static bool isNotCheck = false;
    static SoftUpdateVersionData_callavo()
    {
        mIsTrial = !PlayerPrefs.HasKey("full_softupdate");
    }
    public static bool isTrial
    {
        get
        {
            return false;
        }
        set
        {
        }
    }
    private static bool mIsTrial;
}
