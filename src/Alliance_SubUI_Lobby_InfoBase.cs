/*
 * Fills the alliance lobby's info panel from an Alliance_SubUI_Lobby and sends its button clicks
 * back to that lobby or to the recruit and badge sub-pages. Awake finds the named child objects,
 * stores them in an array indexed by eMain, attaches a BadgeIcon and wires the click handlers.
 * Start then writes the fixed captions. OnSettiingLayout must run before any click or refresh,
 * because all of them read m_lobbyUI, which is first stored there. The two sub-page setters must
 * be called before the recruit or badge buttons are used. Badge and announcement edits go out as
 * EditReq objects whose ResponseAction redraws the changed part once the request answers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聯盟大廳詳細資訊的底層資料處理
/// </summary>
public class Alliance_SubUI_Lobby_InfoBase : SubUIBase
{
    /// <summary>
    /// 顯示狀態的物件
    /// </summary>
    GameObject[] m_layout_MainGOs;

    Alliance_MainUI.BadgeIcon m_badgeIcon;

    Alliance_SubUI_Recruit m_subUI_Recruit;
    Alliance_SubUI_SelectBadge m_subUI_SelectBadge;

    #region 驗證取得的資料
    bool m_isInitail;
    #endregion

    Alliance_SubUI_Lobby m_lobbyUI;
    
    #region 使用者事件
    static System.Action crs;
    static System.Action crt;
    #endregion

    #region ●●●●● 取得元件 ●●●●● 
    /// <summary>
    /// Indexes m_layout_MainGOs by the enum's integer value, so the name order in Awake must match
    /// the member order of eMain; reordering either one shifts every lookup.
    /// </summary>
    GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }  
    /// <summary>
    /// Searches only beneath the Transform of the enum-selected layout object.
    /// </summary>
    GameObject Child(eMain ieMain, string iChildName) { return GetGO(Layout(ieMain).transform, iChildName); }

    /// <summary>
    /// 設置點擊事件元件
    /// </summary>
    /// <param name="iClickAction">點擊後要做的動作</param>
    /// <param name="iInputId">輸入對應的Id</param>
    void SetClickComponent(eMain ieMain, System.Action iClickAction, string iInputId = "-1")
    {
        // Forwards to the base overload with the layout object; iInputId stays "-1" unless a
        // caller passes one, and only the recruit button does ("36_05").
        SetClickComponent(Layout(ieMain), iClickAction, iInputId);
    }

    /// <summary>
    /// 讀取中的動畫
    /// </summary>
    void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading();
    }

    /// <summary>
    /// 關閉讀取中的動畫
    /// </summary>
    void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }
    #endregion

    #region ●●●●● Unity 生命週期 ●●●●● 
    void Awake()
    {
        // Twenty-one names, one per eMain member in the same order; for example, index 15 is
        // "Text_rank", which is Txt_Rank_Value.
        m_layout_MainGOs = GetGOs(new string[] {
            "Btn_setup", "Btn_Leave", "Btn_Dismiss", "Btn_Badge",
            "Info_Mask", "Badge_root", "Text_alliancename", "Text_alliancelevel",
            "Text_titleleader", "Text_leader", "Text_titlemember", "Text_member",
            "Text_titleallianceid", "Text_allianceid", "Text_titlerank", "Text_rank",
            "Text_Titleinfo", "Text_Info",
            "Text_Btn_Leave", "Text_Btn_Dismiss", "Text_Btn_setup"});

        // The icon component is added at runtime to the badge root; SetBadgeIcon draws into it on
        // every refresh.
        m_badgeIcon = Layout(eMain.Root_Badge).AddComponent<Alliance_MainUI.BadgeIcon>();

        SetClickComponent(eMain.Click_Dismiss, OnClick_Dismiss);
        SetClickComponent(eMain.Click_Quit, OnClick_Quit);
        SetClickComponent(eMain.Click_Badge, OnClick_ResetBadge);   // ***徽章***
        SetClickComponent(eMain.Click_RecruitSetting, OnClick_RecruitSetting, "36_05");
        // Click_AnnounceBoard maps to "Info_Mask", so tapping the announcement area opens the
        // editor.
        SetClickComponent(eMain.Click_AnnounceBoard, OnClick_AnnounceBoard);
    }

    void Start()
    {
        // Only captions are set here; the values themselves come from OnSettiingLayout.
        ExtendFunction.SetText(Layout(eMain.Txt_Id), eGameText.UIPhrase.AllianceUI.alliance_sid);
        ExtendFunction.SetText(Layout(eMain.Txt_Leader), eGameText.UIPhrase.AllianceUI.manager);
        ExtendFunction.SetText(Layout(eMain.Txt_Member), eGameText.UIPhrase.AllianceUI.member);
        ExtendFunction.SetText(Layout(eMain.Txt_Rank), eGameText.UIPhrase.AllianceUI.rank);
        ExtendFunction.SetText(Layout(eMain.Txt_AnnounceBoard), eGameText.UIPhrase.AllianceUI.announce);
        ExtendFunction.SetText(Layout(eMain.Txt_Quit), eGameText.UIPhrase.AllianceUI.leave_alliance);    // 退出聯盟
        ExtendFunction.SetText(Layout(eMain.Txt_Dismiss), eGameText.UIPhrase.AllianceUI.dismiss_alliance); // 解散
        ExtendFunction.SetText(Layout(eMain.Txt_Recruit), eGameText.UIPhrase.AllianceUI.recruit_setting);  // 加入訊息
    }
    #endregion
    
    #region ●●●●● 初始設置 ●●●●● 
    #region ＊＊＊ 子頁面 ＊＊＊
    public void SetSubUI_Recruit(Alliance_SubUI_Recruit iSubUI_Recruit)
    {
        m_subUI_Recruit = iSubUI_Recruit;
    }

    public void SetSubUI_SelectBadge(Alliance_SubUI_SelectBadge iSubUI_SelectBadge)
    {
        m_subUI_SelectBadge = iSubUI_SelectBadge;
    }
    #endregion
    public void OnSettiingLayout(Alliance_SubUI_Lobby iLobbySubUI)
    {
        // Runs on the first call only. Both the rank callback and BaseInfoSetting write
        // Txt_Rank_Value, so whichever runs last decides the shown text.
        if (!m_isInitail)
        {
            m_isInitail = true;
            // The lobby reference is kept from the first call; later calls reuse it even if they
            // pass a different lobby.
            m_lobbyUI = iLobbySubUI;

            // 先請求聯盟職位
            m_lobbyUI.Require_AllianceRank((string iTxt_Rank) => { ExtendFunction.SetText(Layout(eMain.Txt_Rank_Value), iTxt_Rank); });
        }

        // Runs on every call, so reopening the page redraws the badge, name, id, rank, leader,
        // board text and buttons.
        BaseInfoSetting();

        // 等級
        ExtendFunction.SetText(Layout(eMain.Txt_Level), eGameText.UIPhrase.Global.lv_text, m_lobbyUI.Lv);
        ExtendFunction.SetText(Layout(eMain.Txt_Member_Count), m_lobbyUI.Counter_DivideMemberWithMax); // 成員人數
    }

    /// <summary>
    /// 基本資訊設定
    /// </summary>
    void BaseInfoSetting()
    {
        SetBadgeIcon();                                                                 // 徽章
        ExtendFunction.SetText(Layout(eMain.Txt_Name), m_lobbyUI.Name);                 // 聯盟名稱
        ExtendFunction.SetText(Layout(eMain.Txt_Id_Value), m_lobbyUI.AllianceSID.ToString());      // 聯盟編號
        ExtendFunction.SetText(Layout(eMain.Txt_Rank_Value), m_lobbyUI.Rank.ToString());           // 聯盟排名
        ExtendFunction.SetText(Layout(eMain.Txt_LeaderName), m_lobbyUI.LeaderName);     // 聯盟創始者名稱
        OnUpdate_AnnounceBoard();                                                       // 公告板
        SetLayoutBtnState();                                                            // 佈局狀態
    }

    /// <summary>
    /// 設置佈局的按鈕狀態 
    /// </summary>
    void SetLayoutBtnState()
    {
        // Only disables the button; OnClick_AnnounceBoard repeats the permission check itself.
        Layout(eMain.Click_AnnounceBoard).GetComponent<Button>().interactable = m_lobbyUI.IsCanEditAnnounceBoard();
        // Managers see the recruit and dismiss buttons and other members see the quit button, so
        // exactly one of dismiss or quit is visible.
        Layout(eMain.Click_RecruitSetting).SetActive(m_lobbyUI.IsManager());   // 檢查招生設定是否啟用
        Layout(eMain.Click_Dismiss).SetActive(m_lobbyUI.IsManager());          // 檢查是否為主權者，如果是，觀看解散按鈕
        Layout(eMain.Click_Quit).SetActive(!m_lobbyUI.IsManager());            // 檢查是否為總管，如果是，則隱藏退出按鈕
    }

    public void OnUpdate_AnnounceBoard()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_AnnounceBoard_Content), m_lobbyUI.GetTxt_OnBoard());   // 公告板內容
    }

    /// <summary>
    /// 點擊解散
    /// </summary>
    void OnClick_Dismiss()
    {
        PlaySE("01_ClickInto");

        // Seeing the button is not enough: IsCanDismissAlliance can still refuse, and then a
        // one-button notice is shown and no request is sent.
        if (m_lobbyUI.IsCanDismissAlliance())
        {
            // The dismiss request is sent only from the OK callback; cancel does nothing.
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.UIPhrase.AllianceUI.dismiss_alliance), // "解散"
                GetGameText(eGameText.DialogSentence.message_dismiss_tipB), // 真的要解散聯盟嗎?
                () => { m_lobbyUI.Require_AllianceOperation(AllianceNetWorkModule.OperateReq.ToDismiss()); },
                () => { });
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.UIPhrase.AllianceUI.dismiss_tip), // "提示"
                GetGameText(eGameText.DialogSentence.message_dismiss_tipC), null);  // 聯盟還有成員存在, 不能解散
        }
    }

    /// <summary>
    /// 點擊退出聯盟
    /// </summary>
    void OnClick_Quit()
    {
        PlaySE("01_ClickInto");
        // As with dismiss, the quit request is sent only when the player confirms.
        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.UIPhrase.AllianceUI.leave_alliance), // "退出聯盟"
            GetGameText(eGameText.DialogSentence.message_dismiss_tipA), // 真的要退出聯盟嗎?
            () => { m_lobbyUI.Require_AllianceOperation(AllianceNetWorkModule.OperateReq.ToQuit()); },
            () => { return; });
    }

    /// <summary>
    /// 點擊徽章
    /// </summary>
    void OnClick_ResetBadge()
    {
        PlaySE("01_ClickInto");

        // The badge button is visible to everyone, so permission is checked here, and non-managers
        // get a hint instead of the picker.
        if (m_lobbyUI.IsManager())
        {
            // Passes this page so the picker can call back OnEvent_ConfirmSelectedBadge and
            // IsSameBadge.
            m_subUI_SelectBadge.OnSettingLayout(this);
        }
        else // 需要總管以上的權限
        {
            HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_change_badge_by_manager);
        }
    }
    
    void SetBadgeIcon()
    {
        m_badgeIcon.SetIcon(m_lobbyUI.Badge);
    }

    #region ＊＊＊ OnEvent區塊 ＊＊＊
    /// <summary>
    /// 處理要更改的徽章 (從「Alliance_SubUI_SelectBadge」呼叫)
    /// </summary>
    /// <param name="iBadge">Badge.</param>
    public void OnEvent_ConfirmSelectedBadge(BadgeInfo iBadge)
    {
        // The local icon is not changed yet. SetBadgeIcon is attached before sending, so it
        // redraws from m_lobbyUI.Badge only after the response arrives.
        AllianceNetWorkModule.EditReq reqEditAllianceBadge = AllianceNetWorkModule.EditReq.ToBadgeReq(iBadge);
        reqEditAllianceBadge.ResponseAction += SetBadgeIcon;
        m_lobbyUI.Require_EditInfo(reqEditAllianceBadge);
    }
    #endregion

    /// <summary>
    /// 是否和目前的徽章相同
    /// </summary>
    public bool IsSameBadge(BadgeInfo iBadge)
    {
        // A CompareTo result of 0 counts as the same badge, which the picker can use to skip a
        // needless edit.
        return m_lobbyUI.Badge.CompareTo(iBadge) == 0;
    }

    /// <summary>
    /// 點擊了「招生設定」
    /// </summary>
    void OnClick_RecruitSetting()
    {
        PlaySE("01_ClickInto");

        // Hands over the lobby, not this page, so the recruit page reads and edits through the
        // lobby directly.
        m_subUI_Recruit.OnSettingLayout(m_lobbyUI);
    }

    /// <summary>
    /// 點擊了「公告板」
    /// </summary>
    void OnClick_AnnounceBoard()
    {
        // Without edit permission the click does nothing, with no sound and no panel.
        if (m_lobbyUI.IsCanEditAnnounceBoard())
        {
            PlaySE("01_ClickInto");
            
            // The loading animation stays up until the panel's creation callback, which calls
            // OffLoading after ShowBoardView.
            OnLoading();

            // 新增公告板修改訊息面板
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Boardframe>("Global_MainUI_boardframe",
                (Global_MainUI_Boardframe iBoardView) =>
                {
                    // 顯示公告板修改訊息，含「請求」和「取消」事件
                    iBoardView.ShowBoardView(
                        GetGameText(eGameText.UIPhrase.AllianceUI.modify_board),    // "修改公告板"
                        GetGameText(eGameText.UIPhrase.AllianceUI.alter),             // "修改"
                        m_lobbyUI.GetTxt_OnBoard(),                               // 公告板的內容
                        GetGameText(eGameText.UIPhrase.AllianceUI.text_max_count,          // 文字長度限制
                            Singleton<AllianceModule>.Ins.MaxLength_BoardText()), 
                        (string iContent) => // 要修改公告板訊息的內容
                        {
                            // The panel stays open until the edit answers; then the board text is
                            // redrawn from the lobby and the panel closes through OnEscKeyCalled.
                            AllianceNetWorkModule.EditReq reqEditAllianceBoard = AllianceNetWorkModule.EditReq.ToBoardReq(iContent);
                            reqEditAllianceBoard.ResponseAction += () => { OnUpdate_AnnounceBoard(); iBoardView.OnEscKeyCalled(); };
                            m_lobbyUI.Require_EditInfo(reqEditAllianceBoard);
                        });

                    OffLoading();
                });
        }
    }

    /// <summary>
    /// 是否已經出現招生設定頁面
    /// </summary>
    public bool IsOnRecruitSetting() { return m_subUI_Recruit.gameObject.activeSelf; }

    /// <summary>
    /// 關閉招生設定頁面
    /// </summary>
    public void OffActiveSubUI_Recruit() { m_subUI_Recruit.OffActive(); }
    #endregion

    #region ●●●●● Enum列舉 ●●●●● 
    /// <summary>
    /// Member order must match the name array in Awake, because Layout casts each member to an
    /// array index.
    /// </summary>
    private enum eMain
    {
        //**點擊**
        Click_RecruitSetting,
        Click_Quit,
        Click_Dismiss,
        Click_Badge,
        Click_AnnounceBoard,
        
        Root_Badge,
        Txt_Name, Txt_Level,
        Txt_Leader, Txt_LeaderName,     // 會長
        Txt_Member, Txt_Member_Count,   // 成員
        Txt_Id, Txt_Id_Value,           // Id
        Txt_Rank, Txt_Rank_Value,       // 聯盟排名
        Txt_AnnounceBoard, Txt_AnnounceBoard_Content,
        Txt_Quit, Txt_Dismiss, Txt_Recruit,
    }
    #endregion
}
