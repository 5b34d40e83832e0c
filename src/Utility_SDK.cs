/*
 * Static helpers that build version strings and read app identifiers from Android through Unity's
 * Java bridge. The game version joins the installed versionName, an area suffix picked from
 * project-setting flags and a fixed OS suffix. Package name and versionName are read from the
 * current activity and its PackageManager, falling back to "unknown" when empty; the ads ID comes
 * from a plugin class and becomes an empty string on any failure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


using System;
using System.Net.Sockets;



public static class Utility_SDK
{
    public static string GetGameVersionName()
    {
        // Example: versionName 1.2.0 with the SE Asia flag set gives 1.2.0-a-an.
        return Utility_SDK.GetAppBundleVersionName() + GetVersion_AreaAdditionalName() + GetVersion_OS_AdditionalName();
    }

    public static string GetAppBundleVersionName()
    {
        return _GetAndroidVersionName();
    }

    public static string GetVersion_AreaAdditionalName()
    {
        string sFullAppBundleVersion = string.Empty;

        // Flags are tested in order, so the first true one wins; if none is set an error is logged
        // and the suffix stays empty, matching the TwOnly result.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            sFullAppBundleVersion = "-j";
        }
        else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            sFullAppBundleVersion = "-a";
        }
        else if (RPS_ProjectSettings.isVersion_TwOnly)
        {
            sFullAppBundleVersion = "";
        }
        else if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            sFullAppBundleVersion = "-r";
        }
        else
        {
            Debug.LogError("版本區域尚未定義");
        }

        return sFullAppBundleVersion;
    }

    public static string GetVersion_OS_AdditionalName()
    {
        string sResultStr = "-none";

        // The "-none" default is overwritten at once, so this always returns "-an".
        sResultStr = "-an";

        return sResultStr;
    }

    public static string GetAppPackageName()
    {
        return _GetAndroidPackageName();
    }

    public static string GetAppBundleVersionName_MajorMinorPatch()
    {
        string sBundleVersionName = Utility_SDK.GetAppBundleVersionName();

        // Each Remove cuts from the first marker to the end of the string; a name with neither
        // marker passes through unchanged.
        if (sBundleVersionName.IndexOf("+") >= 0) sBundleVersionName = sBundleVersionName.Remove(sBundleVersionName.IndexOf("+"), sBundleVersionName.Length - sBundleVersionName.IndexOf("+"));             //1.0.0-ch+4      Max+4          1.0.0-ch
        if (sBundleVersionName.IndexOf("-") >= 0) sBundleVersionName = sBundleVersionName.Remove(sBundleVersionName.IndexOf("-"), sBundleVersionName.Length - sBundleVersionName.IndexOf("-"));             //1.0.0-ch        Max-ch         1.0.0

        return sBundleVersionName;
    }

    private static string _GetAndroidVersionName()
    {
        AndroidJavaClass tmpUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject tmpUnityCurrentActivity = tmpUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        string packageName = tmpUnityCurrentActivity.Call<string>("getPackageName");
        AndroidJavaObject pm = tmpUnityCurrentActivity.Call<AndroidJavaObject>("getPackageManager");
        // Flags 0 requests the basic PackageInfo; versionName may still be null or empty, which
        // the check below covers.
        AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
        string versionName = packageInfo.Get<string>("versionName");

        if (string.IsNullOrEmpty(versionName))
        {
            versionName = "unknown";
        }

        return versionName;
    }

    private static string _GetAndroidPackageName()
    {
        AndroidJavaClass tmpUnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject tmpUnityCurrentActivity = tmpUnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        string tmpPackageName = tmpUnityCurrentActivity.Call<string>("getPackageName");

        if (string.IsNullOrEmpty(tmpPackageName))
        {
            tmpPackageName = "unknown";
        }

        return tmpPackageName;
    }

    public static string GetAdsID()
    {
        AndroidJavaClass tmpJavaClass = null;
        // Any exception, such as a missing plugin class or a failing call, is caught and yields an
        // empty string; finally disposes the class handle on both paths.
        try
        {
            tmpJavaClass = new AndroidJavaClass("com.teldatia.plugin.googleadid.googleAd");
            return tmpJavaClass.CallStatic<string>("GetAdsId");
        }
        catch
        {
            return string.Empty;
        }
        finally
        {
            if (tmpJavaClass != null) tmpJavaClass.Dispose();
        }
    }
}
