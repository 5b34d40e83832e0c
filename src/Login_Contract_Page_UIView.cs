/*
 * Shows a paged terms-of-service dialog and records the player's agreement. Start hides the two
 * law buttons and starts a coroutine that downloads the terms from a URL. For the Subscription
 * type the coroutine builds one page of account-specific text. For other types it parses the
 * downloaded JSON into pages. ShowGameTermsContract_UI then opens the page, wires the left/right,
 * checkbox and agree buttons, and shows page 1. Checking the box turns on the agree toggle.
 * Clicking agree saves the current terms hash unless the view is display-only, closes the view,
 * and for Subscription runs the queued buy callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class Login_Contract_Page_UIView : MainUIBase
{
    /// <summary>
    /// True only when the view was created with FirstLogin; it auto-checks the boxes and skips
    /// saving the terms hash on agree.
    /// </summary>
    private bool m_isOnlyAShow;
    private eShowContractType m_showContractType;
    private GameObject m_Btn_user;
    private GameObject m_Btn_Privacy;
    private Action BuySubscriptionAction;

    /// <summary>
    /// Zero-based index into m_allContractTerms; it starts at 0 and every page move is bounded to
    /// 0..Count-1.
    /// </summary>
    private int m_currentContractPage_index;

    /// <summary>
    /// One page of terms; Content2 stays null when the source page has no second part, which hides
    /// the second text box.
    /// </summary>
    private class UserContract
    {
        public string Content1;
        public string Content2;
    }

    private List<UserContract> m_allContractTerms = new List<UserContract>();

    /// <summary>
    /// With no argument, m_showContractType keeps its default enum value, and m_isOnlyAShow is then
    /// decided from that.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {
        if (iObjects.Length > 0)
        {
            m_showContractType = (eShowContractType)iObjects[0];
        }
        if (m_showContractType == eShowContractType.FirstLogin)
        {
            m_isOnlyAShow = true;
        }
        else
        {
            m_isOnlyAShow = false;
        }
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {

    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
    #region 生命週期
    /// <summary>
    /// Each button is looked up and hidden before its reference is stored, so neither law button
    /// shows unless the Subscription branch turns it back on.
    /// </summary>
    private void Start()
    {
        GetGO("Btn_User").SetActive(false);
        m_Btn_user = GetGO("Btn_User");

        GetGO("Btn_Privacy").SetActive(false);
        m_Btn_Privacy = GetGO("Btn_Privacy");

        StartCoroutine(Progress_LoadGameTermsContract());
    }

    /// <summary>
    /// Any download error logs and ends the whole coroutine, so the page is never opened, UIInitEnd
    /// is never called and the display-only setup below never runs.
    /// </summary>
    private IEnumerator Progress_LoadGameTermsContract()
    {
        var _terms_Url = RPS_ProjectSettings.Terms_Url;
        using (WWW _www_terms = new WWW(_terms_Url))
        {
            yield return _www_terms;
            if (_www_terms.error != null)
            {
                Debug.LogError("URL：" + _terms_Url + "\nError：" + _www_terms.error);
                yield break;
            }
            List<UserContract> _allTerms = new List<UserContract>();
            // In this branch the downloaded text is not read; the single page is built only from
            // localized text plus the user id.
            if (m_showContractType == eShowContractType.Subscription)
            {
                var _accType = (eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType;


                ExtendFunction.SetText(GetGO("contract_title"), GetGameText(eGameText.UIPhrase.Iap.contract_title));
                // Falls back to the localized "none" text; a Facebook account with no stored name
                // gets an empty string instead.
                string _userId = GetGameText(eGameText.UIPhrase.Global.none);
                if (_accType == eAccountType.TeldatiaAccount)
                {
                    _userId = Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccount;
                }
                else if (_accType == eAccountType.FaceBook)
                {
                    _userId = PlayerPrefs.GetString("LastFbName_Key", string.Empty);
                }


                string _st = GetGameText(eGameText.GuideSentence.subscription_content_android);
                string c1 = string.Format(_st, _userId);

                _allTerms.Add(new UserContract() { Content1 = c1 });


                GetGO("Close_Btn").SetActive(true);
                GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
                {
                    DesrtoyUIView_MySelf();
                };

                m_Btn_user.SetActive(true);
                ExtendFunction.SetText(GetGO(m_Btn_user.transform, "Text"), GetGameText(eGameText.UIPhrase.Global.user_law));
                m_Btn_user.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
                {
                    OnClick_IntoPursuitPage(eOtherSettings.UserLaw_URL, GetGameText(eGameText.UIPhrase.Global.user_law));
                };
                m_Btn_Privacy.SetActive(true);
                ExtendFunction.SetText(GetGO(m_Btn_Privacy.transform, "Text"), GetGameText(eGameText.UIPhrase.Global.privacy_law));
                m_Btn_Privacy.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
                {
                    OnClick_IntoPursuitPage(eOtherSettings.Privacy_Law, GetGameText(eGameText.UIPhrase.Global.privacy_law));
                };
            }
            else
            {
                // Expects a top-level "pages" array; a page is produced for each element, so an
                // empty array yields zero pages.
                JObject _allDataJsonString = JsonConvert.DeserializeObject<JObject>(_www_terms.text.Trim());
                JToken _pageTagJtoken = _allDataJsonString["pages"];

                int _count = _pageTagJtoken.Count();
                for (int i = 0; i < _count; i++)
                {
                    // A page string "A┤B" gives Content1 "A" and Content2 "B"; a page without the
                    // separator keeps only Content1.
                    string[] contentAry = _pageTagJtoken[i].ToString().Split('┤');
                    UserContract _oneContarctContent = new UserContract() { Content1 = contentAry[0] };
                    if (contentAry.Length > 1)
                    {
                        _oneContarctContent.Content2 = contentAry[1];
                    }
                    _allTerms.Add(_oneContarctContent);
                }
            }

            ShowGameTermsContract_UI(_allTerms);
        }


        // Runs after the page is built and wired, so forcing the checkbox on here also turns on
        // the agree toggle before both toggles are hidden.
        if (m_isOnlyAShow)
        {
            GetGO("Toggle_CheckBox").transform.GetComponent<Toggle>().isOn = true;
            OnContractCheckBoxClick(true, 0);
            GetGO("Toggle_agree").SetActive(false);
            GetGO("Toggle_CheckBox").SetActive(false);
            GetGO("Close_Btn").SetActive(true);
            GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
            {
                DesrtoyUIView_MySelf();
            };
        }
    }

    private void OnClick_IntoPursuitPage(eOtherSettings iOtherSetting, string _webUiTitle)
    {
        PlaySE("01_ClickInto");
        Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(iOtherSetting, delegate (MainUIBase iWebPlacard)
        {
        }, _webUiTitle);
    }

    /// <summary>
    /// Callbacks accumulate with +=, so registering the same action twice runs it twice after
    /// agreement.
    /// </summary>
    public void OnBuySubscriptionAction(Action OnBuyAction)
    {
        BuySubscriptionAction += OnBuyAction;
    }

    /// <summary>
    /// Clicks that turn the toggle off only play the sound and return; agreement is handled only on
    /// a true status.
    /// </summary>
    private void OnContractAgreeClick(bool iBtnStatus, int iUseless)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (!iBtnStatus) return;
        if (m_isOnlyAShow)
        {

        }
        else
        {
            // Stores the hash of the terms currently loaded by the module, marking this version as
            // accepted.
            PlayerPrefs.SetString(Singleton<Login_Contract_PageModule>.Ins.lastContarctHash_PlayerPrefsKey, Singleton<Login_Contract_PageModule>.Ins.currentTermsHashValue);
        }


        DesrtoyUIView_MySelf();

        // The view is asked to destroy itself first, and the buy callbacks run afterwards, only
        // for the Subscription type.
        if (m_showContractType == eShowContractType.Subscription)
        {
            if (BuySubscriptionAction != null) BuySubscriptionAction();
        }
    }


    private void OpenContractPage()
    {
        GetGO("contract_Page").SetActive(true);
        UIInitEnd();
    }

    /// <summary>
    /// OpenContractPage must run before OnSettingContent, because it activates the page and signals
    /// UIInitEnd.
    /// </summary>
    private void ShowGameTermsContract_UI(List<UserContract> iAllTerms)
    {
        m_allContractTerms = iAllTerms;
        OpenContractPage();
        OnSettingContent();
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_right")).OnBtnClickCall = OnContractClickRightPage;
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_left")).OnBtnClickCall = OnContractClickLeftPage;
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Toggle_CheckBox")).SetBtnClick_CallWithCustomObj<int>(0, OnContractCheckBoxClick, "-1");
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Toggle_agree")).SetBtnClick_CallWithCustomObj<int>(0, OnContractAgreeClick, "-1");
        // With the Toggle component disabled, the agree toggle changes only through
        // OnContractCheckBoxClick.
        GetGO("Toggle_agree").GetComponent<Toggle>().enabled = false;

        // Shows the counter for the current index, e.g. "1 / 3" for index 0 of three pages.
        UpdateContractPageNum(m_currentContractPage_index);

        GetGO(GetGO("Toggle_agree_Background").transform, "Text").GetComponent<Text>().text = GameText_BeforeLoadSettings.login_message_agree;
        ExtendFunction.SetText(GetGO("contract_title"), GameText_BeforeLoadSettings.ask_contract_title);
    }

    private void OnContractClickRightPage()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        // With 3 pages at index 2, 3 <= 2 fails, so the click plays the sound but stays on the
        // last page.
        if (m_currentContractPage_index + 1 <= m_allContractTerms.Count - 1)
        {
            // 還有下一頁
            m_currentContractPage_index++;
            OnSettingContent();
            UpdateContractPageNum(m_currentContractPage_index);
        }

    }

    private void OnContractClickLeftPage()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // At index 0 the check fails, so the first page stays shown.
        if (m_currentContractPage_index - 1 >= 0)
        {
            // 還有上一頁
            m_currentContractPage_index--;
            OnSettingContent();
            UpdateContractPageNum(m_currentContractPage_index);
        }
    }

    private void OnSettingContent()
    {
        ExtendFunction.SetText(GetGO("Content_Text"), m_allContractTerms[m_currentContractPage_index].Content1);

        string _content2 = m_allContractTerms[m_currentContractPage_index].Content2;


        // An empty or null second part hides the second text box, which is filled only while it is
        // active.
        GetGO("Content_Text2").SetActive(!string.IsNullOrEmpty(_content2));
        if (GetGO("Content_Text2").activeSelf)
        {
            ExtendFunction.SetText(GetGO("Content_Text2"), _content2);
        }
    }

    private void UpdateContractPageNum(int iCurrentPageIndex)
    {
        // Shows the one-based page number against the page count.
        GetGO("numberCount").GetComponent<Text>().text = (iCurrentPageIndex + 1) + " / " + m_allContractTerms.Count;
    }
    #endregion

    private void OnContractCheckBoxClick(bool iBtnStatus, int iUseless)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // Mirrors the checkbox onto the agree toggle.
        GetGO("Toggle_agree").GetComponent<Toggle>().isOn = iBtnStatus;
        // The agree background receives pointer hits only while the box is checked.
        GetGO("Toggle_agree_Background").GetComponent<Image>().raycastTarget = iBtnStatus;
    }
}
