/*
 * A data module whose SDK methods are placeholders: each logs a warning and, where it takes a
 * callback, reports success or zeros at once. Login, reset, join, purchase and contract checks all
 * pass true; purchase also passes a fixed test message. The ID properties return empty strings,
 * HasVectorSdk starts false, and the message and restart hooks do nothing.
 */
using UnityEngine;

public class VseControllerModule : DataModuleBase
{
    public string ChargeID { get { return string.Empty; } }
    public string ACTID { get { return string.Empty; } }
    public string BBSID { get { return string.Empty; } }
    public string ACODE { get { return string.Empty; } }
    public bool IsSdkTest;

    private System.Action vseLoginFinishedCallback;

    public static bool HasVectorSdk = false;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    /// <summary>
    /// Returns without invoking the passed callback.
    /// </summary>
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    void Start()
    {
    }

    public void VseStartLogin(System.Action<bool> finishedCallback)
    {
        Debug.LogWarning("Vse SDK not import.");
        if (finishedCallback != null)
            finishedCallback(true);
    }

    public void OnResetClick(System.Action resetFinished)
    {
        Debug.LogWarning("Vse SDK not import.");
        if (resetFinished != null)
            resetFinished();
    }

    public void ShowSetJoin(GameObject obj, System.Action<bool> callback)
    {
        Debug.LogWarning("Vse SDK not import.");
        if (callback != null)
            callback(true);
    }

    public void ShowJoinDo(System.Action<bool> callback)
    {
        Debug.LogWarning("Vse SDK not import.");
        if (callback != null) callback(true);
    }

    public void OnPurchaseStart(string ticketId, float price, System.Action<bool, string> callback)
    {
        Debug.LogWarning("Vse SDK not import.");
        if (callback != null)
            callback(true, "Only For Test");
    }

    public void GetDiamondCount(System.Action<int, int> callback)
    {
        Debug.LogWarning("Vse SDK not import.");
        // Unlike the other callbacks here, this one is called without a null check, so passing
        // null throws.
        callback(0, 0);
    }

    public void GetDiamondCount(System.Action<int> callback)
    {
        Debug.LogWarning("Vse SDK not import.");
        callback(0);
    }

    public void CloseJoinSetDialog()
    {
        Debug.LogWarning("Vse SDK not import.");
    }

    public string GetGameVersionName()
    {
        Debug.LogWarning("Vse SDK not import.");
        // A fixed prefix plus the bundle version, e.g. 1.2.0 gives GPP_ja_JP_JPY_1.2.0.
        return "GPP_ja_JP_JPY_" + Utility_SDK.GetAppBundleVersionName();
    }

    public void SetupVseAuth(string bbsid)
    {
        Debug.LogWarning("Vse SDK not import.");
    }

    public void CheckAndShowContract(System.Action<bool> callback)
    {
        Debug.LogWarning("Vse SDK not import.");
        callback(true);
    }
}
