/*
 * Handles the search panel, which has one input for names and one for IDs, and sends a single
 * search through the parent Friend_MainUI. When editing ends in either field, the panel picks
 * which field the search will use. It prefers the field just edited and falls back to the other
 * field if only that one is long enough. Confirm checks that a field is chosen and sends the
 * request. On the response, results above a configured limit are trimmed and a found-over-limit
 * counter is shown. SetFriendMainUI must be called before any search or reset, since those steps
 * call into the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Friend_SubUI_Search : SubUIBase
{
    /// <summary>
    /// Member values index m_ary_rootGameObjs, so this order must match the names in Awake.
    /// </summary>
    private enum eMain
    {
        NameSearch_InputField, IDSearch_InputField,
        Confirm_Btn, Confirm_Btn_2, SearchTotalNum_Text,
        ClearApply_Btn,
        NameSearch_Title, NameSearch_Placeholder, 
        IDSearch_Title, IDSearch_Placeholder, ClearApply_Text,
    }

    /// <summary>
    /// Pairs an input field with the search type its text is sent as.
    /// </summary>
    private class InputData
    {
        public FriendNetWorkModule.SearchData.eSearchType eType;
        public InputField InputField;
    }

    private GameObject[] m_ary_rootGameObjs;
    private InputField m_keywordByName;
    private InputField m_KeywordByID;

    /// <summary>
    /// The field the next search reads; null when neither field holds a long enough entry.
    /// </summary>
    private InputData m_nowSeletedInputData;

    /// <summary>
    /// Read from FriendData row 690000004 when the component is constructed. It caps the result
    /// count and is the second number in the counter text.
    /// </summary>
    private int m_limitLength_SearchPlayers = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<FriendData>(ExcelEnum.FriendData.friendDataID, 690000004).value;
    private Friend_MainUI m_friend_mainUI;

    private GameObject Layout(eMain ieLayout)
    {
        return m_ary_rootGameObjs[ieLayout.GetHashCode()];
    }

    /* 1. 名字 最低兩個字
     * 2. 編號 最低四個字元
     * */
    private void Awake()
    {
        m_ary_rootGameObjs = GetGOs(transform, new string[] {
            "NameSearch_InputField","IDSearch_InputField",
            "confirm_Btn","confirm_Btn_2","SearchTotalNum_Text",
            "ClearApply_Btn",
            "NameSearch_Title","NameSearch_Placeholder","IDSearch_Title","IDSearch_Placeholder",
            "ClearApply_Text"});

        m_keywordByName                                  = Layout(eMain.NameSearch_InputField).GetComponent<InputField>();
        m_KeywordByID                                    = Layout(eMain.IDSearch_InputField).GetComponent<InputField>();
        InputData _keywordByName_InputData               = new InputData() { eType = FriendNetWorkModule.SearchData.eSearchType.ByName, InputField = m_keywordByName };
        InputData _keywordByID_InputData                 = new InputData() { eType = FriendNetWorkModule.SearchData.eSearchType.ByID, InputField = m_KeywordByID };
        // Each lambda passes its own field first and the other field second, so the field just
        // edited gets priority.
        m_keywordByName.onEndEdit.AddListener
            ((string iInputWords) => { OnInputFieldEndEdit(iInputWords, _keywordByName_InputData, _keywordByID_InputData); });
        m_KeywordByID.onEndEdit.AddListener
            ((string iInputWords) => { OnInputFieldEndEdit(iInputWords, _keywordByID_InputData,_keywordByName_InputData); });


        Layout(eMain.Confirm_Btn).AddComponent<BtnClickEvent>().OnBtnClickCall                                = OnConfirmSearchClick;
        Layout(eMain.Confirm_Btn_2).AddComponent<BtnClickEvent>().OnBtnClickCall                              = OnConfirmSearchClick;
        Layout(eMain.ClearApply_Btn).AddComponent<BtnClickEvent>().OnBtnClickCall                             = OnClick_ResetSearchPage;


        #region Layout Text
        // 此段文字，表示 "名字搜尋"
        ExtendFunction.SetText(Layout(eMain.NameSearch_Title), eGameText.UIPhrase.FriendUI.name_search);
        // 此段文字，表示 "輸入您要搜尋的朋友名字"
        ExtendFunction.SetText(Layout(eMain.NameSearch_Placeholder), eGameText.UIPhrase.FriendUI.enter_name_search);
        // 此段文字，表示 "確定 "
        ExtendFunction.SetText(GetGO(Layout(eMain.Confirm_Btn).transform, "confirm_Text"), eGameText.UIPhrase.Global.Confirm_text);


        // 此段文字，表示 "交友編號"
        ExtendFunction.SetText(Layout(eMain.IDSearch_Title), eGameText.UIPhrase.FriendUI.invitation_search);
        // 此段文字，表示 "輸入交友編號與英數字組合以搜尋對應朋友"
        ExtendFunction.SetText(Layout(eMain.IDSearch_Placeholder), eGameText.UIPhrase.FriendUI.enter_invitation_search);
        // 此段文字，表示 "確定 "
        ExtendFunction.SetText(GetGO(Layout(eMain.Confirm_Btn_2).transform, "confirm_Text"), eGameText.UIPhrase.Global.Confirm_text);
        // 此段文字，表示 "重新搜尋"
        ExtendFunction.SetText(Layout(eMain.ClearApply_Text), eGameText.UIPhrase.FriendUI.research);
        #endregion
    }

    /// <summary>
    /// Example: the name field holds "Al" and the ID field ends editing with "abc". The ID fails
    /// the four-character minimum but the name passes its two-character minimum, so the name field
    /// is selected.
    /// </summary>
    private void OnInputFieldEndEdit(string iInputWords, InputData iNowOperateInputField, InputData iOtherInputField)
    {
        //判定該次輸入是否合法
        if (IsVaildLength_forInputField(iInputWords, iNowOperateInputField))
        {
            //合法則將該次輸入確認
            m_nowSeletedInputData = iNowOperateInputField;
        }
        else
        {
            //不合法則判定另一欄位輸入是否合法
            if (IsVaildLength_forInputField(iOtherInputField.InputField.text, iOtherInputField))
            {
                //合法則將另一欄位輸入確認
                m_nowSeletedInputData = iOtherInputField;
            }
            else
            {
                //若兩個都不合法則取消選取
                m_nowSeletedInputData = null;
            }
        }
    }

    /// <summary>
    /// An ID needs at least four characters and a name at least two; any other search type is
    /// rejected.
    /// </summary>
    private bool IsVaildLength_forInputField(string iInputWords, InputData iInputField)
    {
        switch (iInputField.eType)
        {
            case FriendNetWorkModule.SearchData.eSearchType.ByID:
                return iInputWords.Length < 4 ? false : true;
            case FriendNetWorkModule.SearchData.eSearchType.ByName:
                return iInputWords.Length < 2 ? false : true;
        }
        return false;
    }

    private void OnConfirmSearchClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // Unity's InputField enables its placeholder while its text is empty, so this check
        // catches both fields left blank.
        if(m_keywordByName.placeholder.enabled && m_KeywordByID.placeholder.enabled){
            // 此段文字，表示 "請輸入搜尋關鍵字"
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),GetGameText(eGameText.DialogSentence.message_search_one_keypoint), null);
            return;
        }
        // True when no field is selected; the dialog passes 2 and 4 as the minimum lengths.
        bool _isNoFieldSelected 
            = m_nowSeletedInputData == null;
        if (_isNoFieldSelected)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.DialogSentence.message_request_words,2,4), null);
            return;
        }
        OnRequest_SearchGamePlayer();
    }

    private void OnRequest_SearchGamePlayer()
    {
        FriendNetWorkModule.SearchData _searchPacketData = new FriendNetWorkModule.SearchData(m_nowSeletedInputData.eType, m_nowSeletedInputData.InputField.text);
        _searchPacketData.ResponseAction += ()=> {
            // The dialog reads SearchPlayersLength before CutOff_ResponsePlayers runs on the
            // result.
            if (_searchPacketData.IsOverLength_ResponsePlayers())
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.DialogSentence.message_search_result, _searchPacketData.SearchPlayersLength, m_limitLength_SearchPlayers), null);
                _searchPacketData.CutOff_ResponsePlayers();
            }
            // After any trim, the parent is told to show the results, then the counter is made
            // visible and refreshed.
            m_friend_mainUI.OnSettingSearchingEvent();
            Set_UIObjState_SearchCounter(true);
            UpdateTxt_SearchCounter();
        };
        m_friend_mainUI.OnRequest_SearchGamePlayer(_searchPacketData);
    }

    private void OnClick_ResetSearchPage()
    {
        PlaySE("02_ClickBack");
        // The parent performs the reset; this handler only adds the back sound.
        m_friend_mainUI.OnRevertUIToSearchAgain();
    }

    /// <summary>
    /// Clears both fields and the selection so the next search starts with nothing chosen, and
    /// hides the counter.
    /// </summary>
    public void OnResetSearchPage()
    {
        m_KeywordByID.text        = string.Empty;
        m_keywordByName.text      = string.Empty;
        m_nowSeletedInputData = null;
        Set_UIObjState_SearchCounter(false);
    }

    private void Set_UIObjState_SearchCounter(bool iIsOpen)
    {
        Layout(eMain.SearchTotalNum_Text).SetActive(iIsOpen);
    }

    /// <summary>
    /// Shows the parent's current data length over the search limit, for example 7/20.
    /// </summary>
    public void UpdateTxt_SearchCounter()
    {
        // 此段文字，表示 "目前搜尋到的朋友數量為{0}/{1}"
        ExtendFunction.SetText(Layout(eMain.SearchTotalNum_Text),
            GetGameText(eGameText.UIPhrase.FriendUI.search,
            m_friend_mainUI.GetLength_NowData(), m_limitLength_SearchPlayers));
    }

    public void SetFriendMainUI(Friend_MainUI iFriendMainUI)
    {
        m_friend_mainUI = iFriendMainUI;
    }
}
