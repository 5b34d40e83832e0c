/*
 * Shows a one-line input dialog used in three modes chosen by eChangeNameType: player rename,
 * alliance naming and invite-code entry. Awake wires the cancel, random-name and confirm buttons
 * and sets their labels. ShowChangeNameView then sets the mode, which decides which tips and
 * buttons are visible and whether confirm checks the text. On confirm the text goes to the stored
 * action. OpenMySelf is a ready-made rename flow: it opens the dialog, sends the name through
 * AccountNetworkModule and, in that call's completion callback, updates the player name, refreshes
 * the shared player UI and closes the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 改名框 ＆ 帳號專用-邀請碼輸入框
/// </summary>
public class Global_MainUI_ChangeName : MainUIBase
{
    #region Private Member

    //Inspector Value
    private InputField m_contentInputField;
    private eChangeNameType m_currentType;

    private Action<string> m_ClickAction;

    #endregion
    
    #region MainUIBase Override

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
	    // The same teaching point is checked on Esc, on the cancel button and after a rename
	    // completes in OpenMySelf.
	    Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000001, null);
        CancelBtnClick();
    }

	private void CancelBtnClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        DesrtoyUIView_MySelf();
    }

	public override void OnDirectlyCloseThisUI()
    {
		Destroy(gameObject);
	}

	public override void OnUIMessage(params object[] iObject)
    {
    }
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }
    #endregion

    #region MONO
    void Awake()
    {
		//param：設定取消按鈕
		GetGO("Btn_cancel").AddComponent<BtnClickEvent>().OnBtnClickCall = ()=> 
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000001, null);
            CancelBtnClick();
        };
        GetGO(GetGO("Btn_cancel").transform, "Text").SetText(GetGameText(eGameText.UIPhrase.Global.Cancel_text));
		
		//Get Prefab Component
		m_contentInputField = GetGO("Bg_blackcontent").GetComponent<InputField>();

        GetGO("Btn_random").AddComponent<BtnClickEvent>().OnBtnClickCall = OnRandomBtnClick;
		// The input field is passed as the button's custom object, so OnConfirmBtnClick receives
		// it as iContentInputField.
		GetGO("Btn_confirm").AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(m_contentInputField, OnConfirmBtnClick, "-1");

		GetGO(GetGO("Bg_blackcontent").transform, "Text").SetText(GetGameText(eGameText.UIPhrase.AccountUI.tip_keyin));
        GetGO(GetGO("Btn_confirm").transform, "Text").SetText(eGameText.UIPhrase.Global.Confirm_text);

        #region TheGuide
        // The tracking event is sent only while teaching is active.
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            Singleton<TrackingModule>.Ins.JpTrackNormal("tutorial_01_name");
        }
        #endregion
    }

    void Start()
    {
        UIInitEnd();
    }
	/// <summary>
	/// param1：修改確認按鈕
	/// </summary>
	/// <param name="ibool"></param>
	/// <param name="iContentInputField"></param>
	void OnConfirmBtnClick(bool ibool, InputField iContentInputField)
	{
        // The checks apply only in changeName mode and run in this order; the first one that fails
        // shows its dialog and stops. For example, with a limit of 12, a 13-character name stops
        // here.
        int nameLengthLimit = RPS_ProjectSettings.Get_Player_Name_Length_Limit;
        if (m_currentType == eChangeNameType.changeName && iContentInputField.text.Length > nameLengthLimit)
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_change_name),
                string.Format(GetGameText(eGameText.DialogSentence.message_change_name), nameLengthLimit),
                null);
            return;
        }
        else if (m_currentType == eChangeNameType.changeName && iContentInputField.text != iContentInputField.text.Trim())
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_change_name_empty),
                GetGameText(eGameText.DialogSentence.message_change_name_empty),
                null);
            return;
        }
        else if (m_currentType == eChangeNameType.changeName && string.IsNullOrEmpty(iContentInputField.text))
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_change_name_empty),
                GetGameText(eGameText.DialogSentence.message_change_name_empty),
                null);
            return;
        }
        // Alliance and invite-code text reaches the action with no checks.
        m_ClickAction(iContentInputField.text);

        // Closes here only when an AccountInfo_UIView exists. Otherwise closing is left to the
        // action, as OpenMySelf does in its completion callback.
        if (FindObjectOfType<AccountInfo_UIView>() != null)
        {
            CancelBtnClick();
        }
        return;
	}

	//[..]4.3.2 彈出框內容機制及功能
	//[..]4.3.3 產生隨機名稱
	/// <summary>
	/// param1：顯示框標題
	/// param2：修改確認按鈕
	/// param3：預設內容
    /// param4：Tips類型（改名、聯盟改名、邀請碼）
	/// </summary>
	public void ShowChangeNameView(string iTitle, string iTxt_ConfirmBtn, string iTxt_DefaultContent, eChangeNameType iType, Action<string> iClickAction)
	{	//Event Param
		if(iClickAction != null)
		{
			m_ClickAction = iClickAction;
        }
        else
        {
            Debug.LogError("Need to delegate action when Btn is be Clicked");
        }

        //[..]4.3.4 根據玩家改名/指派方式不同，調整輸入框控制及輔助說明呈現
        //判斷玩家是否是已改名/聯盟改名/邀請碼，以顯示選染提示文字
        GetGO("TitleText").GetComponent<Text>().text = iTitle;
        switch (iType)
        {
            case eChangeNameType.alliance:
                SetTips(true);
                this.m_currentType = eChangeNameType.alliance;
                // Alliance mode removes the cancel button. Esc still closes the dialog through
                // OnEscKeyCalled.
                CloseCancelBtn();
                break;
            case eChangeNameType.changeName:
                SetTips(true);
                // Prefills with the player's current name, or a generated nickname when the name
                // is empty.
                m_contentInputField.text = Singleton<PlayerModule>.Ins.Name == string.Empty ? Singleton<NickNameModule>.Ins.GetNickName() : Singleton<PlayerModule>.Ins.Name;

                int nCostDiamond = 0;
	            // An already-named player pays the value of the OtherSettingsData row keyed 40. A
	            // player not yet named pays nothing: a random nickname replaces the prefill, and
	            // the cost number and icon are hidden.
	            if (Singleton<PlayerModule>.Ins.isNamed)
	            {
		            nCostDiamond = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 40).value;
		            GetGO("Text_tip").GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.ui_tip_rename_cost);
	            }
	            else
	            {
		            OnRandomBtnClick();
		            GetGO("Text_tip").GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.ui_tip_rename_free);
                    GetGO("Text_number").SetActive(false);
                    GetGO("Icon").SetActive(false);
                }
	            // Written in both branches. When free, it reads "x0" on text hidden just above.
	            GetGO("Text_number").GetComponent<Text>().text = "x" + nCostDiamond;
	            m_currentType = eChangeNameType.changeName;
                break;
            case eChangeNameType.inviteCode:
                SetTips(false);
                GetGO("Tip").SetActive(false);
                // Invite-code mode hides the tips and the input's "Text" child that Awake filled
                // with the key-in hint.
                GetGO("Bg_blackcontent").transform.Find("Text").gameObject.SetActive(false);
                this.m_currentType = eChangeNameType.inviteCode;
                break;
        }

        (m_contentInputField.placeholder as Text).text = iTxt_DefaultContent;
        SetText_GObjChildWithTxtComponent(GetGO("Btn_confirm"), iTxt_ConfirmBtn);

        GetGO("Btn_confirm").GetComponent<BtnClickEvent>().InputID = "1";
        GetGO("Btn_cancel").GetComponent<BtnClickEvent>().InputID = "1";
        GetGO("Btn_random").GetComponent<BtnClickEvent>().InputID = "1";
	}
    void CloseCancelBtn()
    {
        GetGO("Btn_cancel").SetActive(false);
    }
    void OnRandomBtnClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        m_contentInputField.text = Singleton<NickNameModule>.Ins.GetNickName();
    }
    void SetText_GObjChildWithTxtComponent(GameObject iParentGObj, string iTxt)
    {
        GetGO(iParentGObj.transform, "Text").GetComponent<Text>().text = iTxt;
    }
    /// <summary>
    /// Shows or hides the tip, the cost display and the random button together.
    /// </summary>
    void SetTips(bool bi)
    {
        //顯示隨機產生文字
        GetGO("Text_tip").SetActive(bi);
        GetGO("Icon_diamond_Root").SetActive(bi);
        GetGO("Text_number").SetActive(bi); ;
        GetGO("Btn_random").SetActive(bi);
    }
    #endregion MONO
    

    #region GameFlow: Dailog-Message screen
    public static void OpenMySelf()
    {
        // This loading counter change is paired with Tip_LoadingCount_Sub, which runs in the
        // creation callback after the view is filled.
        Singleton<LoadingViewModule>.Ins.Tip_LoadingCount_Add(-1);
        //[..]4.3.5 點選條件及規則細節
        //機制 - 跳轉50-改名輸入框-玩家可改名
        //開啟頁面
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_ChangeName>(
            "Global_MainUI_ChangeName",
            (iUIView) =>
            {
                
                iUIView.ShowChangeNameView(
                Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AccountUI.change_player_name),
                Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.Confirm_text),
                string.Empty,
                eChangeNameType.changeName,
                (iContentText) =>
                {
                    Singleton<AccountNetworkModule>.Ins.SetNickname(iContentText,
                        () =>
                        {
                            // Runs inside SetNickname's completion callback. The local name
                            // changes only after the server call calls back, and the dialog closes
                            // after that.
                            Singleton<PlayerModule>.Ins.Name = iContentText;

                            //Update
                            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.ResetPlayerInfo);

                            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000001, null);

                            iUIView.CancelBtnClick();
                        });
                });
                Singleton<LoadingViewModule>.Ins.Tip_LoadingCount_Sub();
            });
    }

    #endregion


}
