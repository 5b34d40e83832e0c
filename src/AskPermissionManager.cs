/*
 * Asks the user for external-storage write permission on Android, then hands control back through
 * one stored callback. AskPermission chooses between the ask panel, the go-to-settings panel and
 * finishing at once. It decides from the current grant, a PlayerPrefs "first_run" value and the
 * rationale flag. OnOkClick sends the system request; the result handler either finishes or shows
 * the deny or settings panel. The panel buttons re-enter this flow, so AskPermission must run
 * first to set askFinishedCallback.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class AskPermissionManager : MonoBehaviour
{
    /// <summary>
    /// Replaced on every AskPermission call and invoked, when not null, wherever the flow ends.
    /// </summary>
    private System.Action askFinishedCallback;

    [Tooltip("詢問訊息")]
    public GameObject Ask;
    [Tooltip("拒絕後訊息")]
    public GameObject Deny;
    [Tooltip("勾選永不詢問後")]
    public GameObject Deny_Goto;

    [Tooltip("詢問權限信息文字")]
    public Text Text_Content;
    [Tooltip("確定")]
    public Text Content_OK;

    [Tooltip("詢問權限信息文字")]
    public Text Text_Content_Deny;
    [Tooltip("確定")]
    public Text Deny_OK;
    [Tooltip("重新詢問")]
    public Text Deny_Ask_Again;

    [Tooltip("詢問權限信息文字")]
    public Text Text_Content_Deny_Always;
    [Tooltip("確定")]
    public Text Deny_Always_OK;
    [Tooltip("前往設定")]
    public Text Deny_Always_Goto;

    private string write_permission = "android.permission.WRITE_EXTERNAL_STORAGE";

    void Awake()
    {
        // Runs first because every label below reads its text from GameText_BeforeLoadSettings.
        LanguageModule.PermissionLoadGameText_beforModuleBuild();

        Text_Content.text = GameText_BeforeLoadSettings.ask_permission_message;
        Content_OK.text = GameText_BeforeLoadSettings.ask_permission_ok;

        Text_Content_Deny.text = GameText_BeforeLoadSettings.ask_permission_ask_deny;
        Deny_OK.text = GameText_BeforeLoadSettings.ask_permission_ok;
        Deny_Ask_Again.text = GameText_BeforeLoadSettings.ask_permission_reset;

        Text_Content_Deny_Always.text = GameText_BeforeLoadSettings.ask_permission_goto_setting_message;
        Deny_Always_OK.text = GameText_BeforeLoadSettings.ask_permission_ok;
        Deny_Always_Goto.text = GameText_BeforeLoadSettings.ask_permission_goto_setting;
    }

    public void AskPermission(System.Action callback)
    {
        askFinishedCallback = callback;

        bool isPermission = EtceteraAndroid.checkSelfPermission(write_permission);
        if (!isPermission)
        {

            // first_run is 0 before the ask panel has ever been shown, 1 after it, and 2 once
            // ShowDenyGotoMessage has run. Example: the first call without a grant shows Ask and
            // stores 1.
            int firstRun = PlayerPrefs.GetInt("first_run", 0);
            if (firstRun == 0)
            {//顯示詢問是否允許相關訊息
                ShowAskPermissionMessage();
                PlayerPrefs.SetInt("first_run", 1);
            }
            else
            {
                //是否提示已申請過權限
                bool hasRationale = EtceteraAndroid.shouldShowRequestPermissionRationale(write_permission);
                // A true rationale flag shows the ask panel again. Otherwise first_run 1 shows the
                // settings panel, and any other value (2 after that panel) ends the flow with no
                // panel.
                if (hasRationale == true)
                {//顯示詢問是否允許相關訊息
                    ShowAskPermissionMessage();
                }
                else if (firstRun == 1)
                {//拒絕過
                    ShowDenyGotoMessage();
                }
                else
                {
                    if (askFinishedCallback != null)
                        askFinishedCallback();
                }
            }
        }
        else
        {
            if (askFinishedCallback != null)
                askFinishedCallback();
        }
    }

    public void OnOkClick()
    {
        // Subscribed per click and removed again in the handler, so the handler only serves
        // requests made from this button.
        EtceteraAndroidManager.onRequestPermissionsResultEvent += onRequestPermissionsResultEvent;
        Debug.Log("Ask Permission : " + write_permission);
        EtceteraAndroid.requestPermissions(new string[1] { write_permission }, 575757);
    }

    public void OnDenyQuitClick()
    {
        if (askFinishedCallback != null)
            askFinishedCallback();
    }

    /// <summary>
    /// Re-runs the whole decision with the stored callback, so the next panel depends on the
    /// current grant and first_run.
    /// </summary>
    public void OnDenyAskAgain()
    {
        AskPermission(askFinishedCallback);
    }

    public void OnGoToOpenBySelfClick()
    {
        try
        {
            // Builds an intent for the system's app-details settings screen, addresses it to this
            // package through a "package" Uri, and starts it from the Unity activity.
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            string packageName = currentActivity.Call<string>("getPackageName");

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null);
            AndroidJavaClass intentObject = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject);
            intent.Call<AndroidJavaObject>("setFlags", 0x10000000);
            currentActivity.Call("startActivity", intent);
        }
        catch (System.Exception e)
        {
            // A failure is only logged; the panels stay as they are and the callback is not
            // called.
            Debug.LogError("開啟權限設定頁面失敗:" + e.ToString());
        }
    }

    void onRequestPermissionsResultEvent(EtceteraAndroidManager.PermissionsResult result)
    {
        Utils.logObject(result);
        // Unsubscribes before anything else, so later results are ignored until OnOkClick
        // subscribes again.
        EtceteraAndroidManager.onRequestPermissionsResultEvent -= onRequestPermissionsResultEvent;
        // An empty grant array ends the flow just like a full grant.
        if (result.grantResults.Length < 1)
        {
            if (askFinishedCallback != null)
                askFinishedCallback();
        }
        else
        {
            bool isGrant = true;
            foreach (bool g in result.grantResults)
            {
                if (!g)
                {
                    isGrant = false;
                    break;
                }
            }
            if (isGrant)
            {
                if (askFinishedCallback != null)
                    askFinishedCallback();
            }
            else
            {
                // After a denial, a true rationale flag shows the deny panel with its ask-again
                // button; false shows the settings panel, which also sets first_run to 2.
                bool hasRationale = EtceteraAndroid.shouldShowRequestPermissionRationale(write_permission);
                if (hasRationale)
                {
                    ShowDenyPermissionMessage();
                }
                else
                {
                    ShowDenyGotoMessage();
                }

            }
        }
    }

    void ShowAskPermissionMessage()
    {
        // Activates the host object if needed, then leaves exactly one of the non-null panels
        // active.
        if (isActiveAndEnabled == false)
            this.gameObject.SetActive(true);

        if (Ask != null)
            Ask.SetActive(true);
        if (Deny != null)
            Deny.SetActive(false);
        if (Deny_Goto != null)
            Deny_Goto.SetActive(false);
    }

    void ShowDenyPermissionMessage()
    {
        if (isActiveAndEnabled == false)
            this.gameObject.SetActive(true);

        if (Ask != null)
            Ask.SetActive(false);
        if (Deny != null)
            Deny.SetActive(true);
        if (Deny_Goto != null)
            Deny_Goto.SetActive(false);
    }

    void ShowDenyGotoMessage()
    {
        if (isActiveAndEnabled == false)
            this.gameObject.SetActive(true);

        if (Ask != null)
            Ask.SetActive(false);
        if (Deny != null)
            Deny.SetActive(false);
        if (Deny_Goto != null)
            Deny_Goto.SetActive(true);

        // Once this is stored, AskPermission finishes instead of repeating this panel whenever no
        // rationale is available.
        PlayerPrefs.SetInt("first_run", 2);
    }
}
