/*
 * Shows a contract page in an inline web view with agree and disagree buttons, and reports the
 * choice through OnCloseCallback. Awake sets the title, button and loading texts and wires the
 * buttons. Start ends initialisation and opens the web view one frame later at the Url sent
 * through OnCreateUISend. Update animates loading dots, and either button calls back, then closes
 * the web view and destroys the window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Login_WebContract : MainUIBase
{
    #region UI物件
    GameObject webSize;
    GameObject img_bg_text;
    GameObject img_bg_web;
    #endregion

    public Action<bool> OnCloseCallback = null;
    void Awake()
    {
        webSize = GetGO("web_size");
        // The project setting selects which of the two title texts is shown.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            ExtendFunction.SetText(GetGO("Tittle"), GameText_BeforeLoadSettings.ask_contract_title_vector);
        else
            ExtendFunction.SetText(GetGO("Tittle"), GameText_BeforeLoadSettings.ask_contract_title);
        ExtendFunction.SetText(GetGO(GetGO("Btn_Ok").transform, "Text"), GameText_BeforeLoadSettings.login_message_agree);
        ExtendFunction.SetText(GetGO(GetGO("Btn_No").transform, "Text"), GameText_BeforeLoadSettings.login_message_not_agree);
        loading = GetGO("Loading");

        BtnClickEvent _input;
        _input = GetGO("Btn_Ok").GetComponent<BtnClickEvent>();
        // An existing BtnClickEvent is reused; one is added only when the button has none.
        if (_input == null)
            _input = GetGO("Btn_Ok").AddComponent<BtnClickEvent>();
        _input.OnBtnClickCall = OnOkClick;

        _input = GetGO("Btn_No").GetComponent<BtnClickEvent>();
        if (_input == null)
            _input = GetGO("Btn_No").AddComponent<BtnClickEvent>();
        _input.OnBtnClickCall = OnCancelClick;

        img_bg_text = GetGO("Img_Bg");
        if (img_bg_text != null)
            img_bg_text.SetActive(false);

        img_bg_web = GetGO("Web_Img_Bg");
        if (img_bg_web != null)
            img_bg_web.SetActive(true);
    }

    void Start()
    {
        
        UIInitEnd();
        StartCoroutine(DelayShowWeb());
    }

    private IEnumerator DelayShowWeb()
    {
        yield return null; //等待runtime把timescale改成1, 因為 webview在timescale=0會擋住 touch
        // The page is placed inside web_size's rect on this Canvas, with this object's name and
        // the method name OnDeeplink passed along.
        TeldatiaInlineWebViewController.Show(Url, GetComponent<Canvas>(), webSize.GetComponent<RectTransform>(), name, "OnDeeplink");
    }

    public override void OnCreateUISend(params object[] iObject)
    {
        if (0 < iObject.Length)
        {
            // The "as" cast leaves Url null when the first argument is not a string.
            Url = iObject[0] as string;
        }
    }

    public string Url;
    public override void OnDirectlyCloseThisUI()
    {
        TeldatiaInlineWebViewController.CloseWebView();
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

    private GameObject loading;
    private float nextTime;
    private int now_dot_count = 0;
    private float period = 0.333f;
    /// <summary>
    /// Every 0.333 s of scaled time the dot count advances. Ticks show zero, one, two and three
    /// dots; then the default case resets the count, leaving that tick unchanged, and the cycle
    /// resumes at one dot.
    /// </summary>
    void Update()
    {
        nextTime += Time.deltaTime;
        if (nextTime > period)
        {
            nextTime = 0;
            switch (now_dot_count)
            {
                case 0:
                    ExtendFunction.SetText(loading, GameText_BeforeLoadSettings.waiting_loading + string.Empty);
                    break;
                case 1:
                    ExtendFunction.SetText(loading, GameText_BeforeLoadSettings.waiting_loading + ".");
                    break;
                case 2:
                    ExtendFunction.SetText(loading, GameText_BeforeLoadSettings.waiting_loading + "..");
                    break;
                case 3:
                    ExtendFunction.SetText(loading, GameText_BeforeLoadSettings.waiting_loading + "...");
                    break;
                default:
                    now_dot_count = 0;
                    break;
            }
            now_dot_count++;
        }
    }

    void OnDeeplink()
    {
    }

    public void OnOkClick()
    {
        // Without a callback the click does nothing and the window stays open.
        if (OnCloseCallback == null) return;
        OnCloseCallback(true);
        OnDirectlyCloseThisUI();
    }
    public void OnCancelClick()
    {
        if (OnCloseCallback == null) return;
        OnCloseCallback(false);
        OnDirectlyCloseThisUI();
    }
}
