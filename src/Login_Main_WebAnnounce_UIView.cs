/*
 * Shows a maintenance notice. Creation takes an optional message and starts a coroutine that
 * downloads a JSON array from the project's announcement URL. The coroutine shows the content of
 * the entry whose platform and type are both "0", or "Error" if parsing fails. Whether or not the
 * download succeeds, it then calls UIInitEnd and 0.2 s later opens a system dialog with the
 * message. Awake wires the retry button to restart the game and the close button to quit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 登入遊戲主畫面
/// </summary>
public class Login_Main_WebAnnounce_UIView : MainUIBase
{
    static System.Action refreshCallback;
    static System.Action nextStepCallback;

    /// <summary>
    /// Used only when OnCreateUISend receives no arguments.
    /// </summary>
    string m_msg = "維護中，詳細內容請參閱遊戲公告";


    public override void OnCreateUISend(params object[] iObjects)
    {
        if (iObjects.Length > 0)
        {
            // Only the first argument is read; a non-string value throws InvalidCastException
            // here.
            m_msg = (string)iObjects[0];
        }
        StartCoroutine(DL_LoadAnnouncement());
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
    }

    public override void OnUIMessage( params object[] iObject )
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    void Awake()
    {
        BtnClickEvent _btn = GetGO("Btn_ReTry").GetorAddComponent<BtnClickEvent>();
        // The method group binds to the singleton instance that exists when Awake runs.
        _btn.OnBtnClickCall = Singleton<GameProgressModule>.Ins.ReStartGame;
        _btn = GetGO("Btn_CloseGame").GetorAddComponent<BtnClickEvent>();
        _btn.OnBtnClickCall = () => { Application.Quit(); };

        ExtendFunction.SetText(GetGO(GetGO("Btn_ReTry").transform, "Text"), GameText_BeforeLoadSettings.restart_game);
        ExtendFunction.SetText(GetGO(GetGO("Btn_CloseGame").transform, "Text"), GameText_BeforeLoadSettings.close_game);

    }

    void DelayShowDialog()
    {
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_bindingTitle, m_msg, () => { });
    }

    IEnumerator DL_LoadAnnouncement()
    {
        string _announcement_Url = RPS_ProjectSettings.announcement_Url;

        using (WWW _www = new WWW(_announcement_Url))
        {
            // Suspends the coroutine until the request completes or fails.
            yield return _www;
            // If the download fails, parsing is skipped, but UIInitEnd and the maintenance
            // dialog are still reached.
            if (_www.error != null)
            {
                Debug.LogError("_announcement_Url 檔案下載錯誤");
            }
            else
            try
            {
                string _fileStr = _www.text;
                // Trim strips surrounding whitespace; text that is not a top-level JSON array
                // throws and is handled by the catch below.
                JObject[] _data = JsonConvert.DeserializeObject<JObject[]>(_fileStr.Trim());

                string _infoText = string.Empty;

                // The loop has no break, so when several entries match, the last one wins. If none
                // match, the text is set to an empty string.
                foreach (JObject _single in _data)
                {
                    // A missing "platform" or "type" key makes the indexer return null, and
                    // ToString then throws into the catch.
                    if ("0" == _single["platform"].ToString() && "0" == _single["type"].ToString())
                    {
                        _infoText = Utility.JsonConvert2Language(_single["content"].ToString());
                    }
                }
                GetGO("announcementText").GetComponent<Text>().text = _infoText;
            }
            catch(System.Exception _e)
            {
                GetGO("announcementText").GetComponent<Text>().text = "Error";
            }
        }

        UIInitEnd();
        // Invoke looks the method up by name, so renaming DelayShowDialog would stop the dialog
        // from appearing.
        Invoke("DelayShowDialog", 0.2f);
    }
}
