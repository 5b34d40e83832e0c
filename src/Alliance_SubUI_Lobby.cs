/*
 * Runs the alliance lobby: a row of tab buttons (base info, member, examine, log), each tied to a
 * sub-view, plus the network and permission calls those sub-views make through it. Awake looks up
 * the nine layout objects, attaches each sub-view component and builds a LableData per tab that
 * binds the tab's on/off visuals, its view and its eMain click value. OnSettingLayout must run
 * first, because the domain it stores backs AllianceNet, MyAlliance and the red dot. Clicking a
 * tab hides the last tab's view and shows the new one, then hands the lobby to that view. Opening
 * a member's detail panel builds promote, demote and expel buttons that depend on both players'
 * roles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Alliance_SubUI_Lobby : SubUIBase {
  //------------------------------------------------- class 
  //------------------------------------------------- 物件分割
  private class OnOffBtnLayout {

    // --------------------------------- private member
    private GameObject m_onState;
    /// <summary>
    /// Exactly one of the two state objects is active at a time; OnState and OffState always switch
    /// both together.
    /// </summary>
    private GameObject m_offState;

    // --------------------------------- public func
    public OnOffBtnLayout(GameObject iOnState, GameObject iOffState) {
      m_onState = iOnState;
      m_offState = iOffState;
    }

    public void OnState() {
      m_onState.SetActive(true);
      m_offState.SetActive(false);
    }

    public void OffState() {
      m_onState.SetActive(false);
      m_offState.SetActive(true);
    }

    public void SetLableTxt(string iTxt_lableName) {
      // Each state object's first child must carry a Text; both get the same string, so the label
      // reads the same whether selected or not.
      m_onState.transform.GetChild(0).GetComponent<Text>().text = iTxt_lableName;
      m_offState.transform.GetChild(0).GetComponent<Text>().text = iTxt_lableName;
    }

  } // << OnOffBtnLayout >>


  //------------------------------------------------- class 
  //------------------------------------------------- 物件分割
  private class LableData {

    // ----------------------------------- private member
    private OnOffBtnLayout m_lableBtn;
    private SubUIBase m_subUI;
    /// <summary>
    /// The tab's own click value, kept so IsOnMemberPage can tell the member and examine tabs apart
    /// when they share one view.
    /// </summary>
    private eMain m_eMain_Click;
    // ----------------------------------- public func
    public LableData(OnOffBtnLayout iLableBtn, SubUIBase iSubUI, eMain ieMain_Click) {
      m_lableBtn = iLableBtn;
      m_subUI = iSubUI;
      m_eMain_Click = ieMain_Click;
    }
    public T ToSubUI<T>() where T : SubUIBase {
      // Yields null when the view is not of type T; callers check with IsSubUI first.
      return m_subUI as T;
    }
    public bool IsSubUI<T>() where T : SubUIBase {
      return m_subUI is T;
    }
    public bool IsClickBy(eMain ieMain) {
      return m_eMain_Click == ieMain;
    }

    public void OffActive_SubUI() {
      m_subUI.gameObject.SetActive(false);
    }

    public void OnActive_SubUI() {
      m_subUI.gameObject.SetActive(true);
    }

    public void OffState_Lable() {
      m_lableBtn.OffState();
    }

    public void OnState_Lable() {
      m_lableBtn.OnState();
    }

    public void SetLableTxt(string iTxt_lable) {
      m_lableBtn.SetLableTxt(iTxt_lable);
    }

  } // << LableData >>










  // ======================================= view layout

  private enum eMain {
    /// <summary>
    /// The four Click_ values must stay first and in the same order as the names passed to GetGOs
    /// in Awake, since Layout indexes the array by the enum's integer value.
    /// </summary>
    Click_BaseInfo,
    Click_Member,
    Click_Examine,
    Click_Log,

    /// <summary>
    /// Sub-view entries follow on from index 4; for example, Layout(eMain.SubUI_Log) is (int)6,
    /// which is the "Group_Journal" object.
    /// </summary>
    SubUI_BaseInfo,
    SubUI_MemberAndExamine,
    SubUI_Log,
    SubUI_Recruit,
    SubUI_SelectBadge
  } 

  private GameObject[] m_layout_MainGOs;
  private GameObject Layout(eMain ieMain) {
    // Indexes by the enum's integer value, so it relies on m_layout_MainGOs being filled in Awake
    // in enum order.
    return m_layout_MainGOs[(int)ieMain];
  }

  private LableData m_lable_BaseInfo;

  // ------------------------------- red dot
  private GameObject RedDot(eMain ieMain) {
    // Always resolves the "NewTip" child of the examine tab, whatever value is passed.
    return GetGO(Layout(eMain.Click_Examine).transform, "NewTip");
  }
  //------------------------------- red dot


  // 剩下的 Info , recruit , badge




  private LableData m_lastClickLable;

  private Alliance_SubUI_Domain m_subUI_Domain;
  private bool m_isNeedUpdateLog;
  private AllianceNetWorkModule.Member m_member;
  /// <summary>
  /// Goes through the domain, so any network call before OnSettingLayout has no module to reach.
  /// </summary>
  private AllianceNetWorkModule AllianceNet { get { return m_subUI_Domain.AllianceNet; } }

  private void Awake() {
    m_layout_MainGOs = GetGOs("Btn_BaseInfo", "Btn_Member", "Btn_Examine", "Btn_Log",
                              "Group_BaseInfo", "Group_Check", "Group_Journal", 
                              "Window_Filter", "SelectBadge" );
   // -------------------------------- log
    AddSubUIViewComponent<Alliance_SubUI_Lobby_Log>(eMain.SubUI_Log, eMain.Click_Log);

    // ------------------------------------------ module
    AddSubUIViewComponent<Alliance_SubUI_Lobby_MemberAndExamine>(eMain.SubUI_MemberAndExamine, eMain.Click_Examine);
    // Member and examine register the same Group_Check object, so both tabs show one view; only
    // the click value stored in each LableData differs.
    AddSubUIViewComponent<Alliance_SubUI_Lobby_MemberAndExamine>(eMain.SubUI_MemberAndExamine, eMain.Click_Member);
    // ------------------------------------------ baseInfo
    // >> 延續其他 subUI
    m_lable_BaseInfo = AddSubUIViewComponent<Alliance_SubUI_Lobby_InfoBase>(eMain.SubUI_BaseInfo, eMain.Click_BaseInfo);
    // The base-info view also owns the recruit window on Window_Filter and the badge picker on
    // SelectBadge, and opens and closes them itself rather than through the tabs.
    m_lable_BaseInfo.ToSubUI<Alliance_SubUI_Lobby_InfoBase>().SetSubUI_Recruit(Layout(eMain.SubUI_Recruit).AddComponent<Alliance_SubUI_Recruit>());
    m_lable_BaseInfo.ToSubUI<Alliance_SubUI_Lobby_InfoBase>().SetSubUI_SelectBadge(Layout(eMain.SubUI_SelectBadge).AddComponent<Alliance_SubUI_SelectBadge>());

    // ---------------------------------------- init
    SetNeedUpdateLog();
  }

  /// <summary>
  /// Creates or finds the view component on its group object, wraps the tab button's Checkmark and
  /// Background children as on and off states, sets the localized tab label, and registers
  /// OnClick_SwitchPage with this LableData. It returns the LableData so Awake can keep the
  /// base-info one.
  /// </summary>
  private LableData AddSubUIViewComponent<T>(eMain ieMain_SubUI, eMain ieMain_ClickGO) where T : SubUIBase {
    // 加上對應要建立的 subUI Component
    T _view = Layout(ieMain_SubUI).GetorAddComponent<T>();

    // 建立對應的數據結構
    LableData _lableData = new LableData(CreateOnOffBtnLayout(Layout(ieMain_ClickGO)),
                                         _view,
                                         ieMain_ClickGO);

    // 設定 Lable 的 shader 文字
    _lableData.SetLableTxt(GetGameText(ToLableName(ieMain_ClickGO)));

    // 註冊點擊事件
    // >> 註冊跳頁
    Layout(ieMain_ClickGO).AddComponent<BtnClickEvent>().
                           SetBtnClick_CallWithCustomObj<LableData>(_lableData, OnClick_SwitchPage);

    return _lableData;
  }

  private eGameText.UIPhrase.AllianceUI ToLableName(eMain ieMain_ClickGO) {
    switch(ieMain_ClickGO) {

      case eMain.Click_BaseInfo:
      return eGameText.UIPhrase.AllianceUI.page_base_info;

      case eMain.Click_Member:
      return eGameText.UIPhrase.AllianceUI.page_member;

      case eMain.Click_Examine:
      return eGameText.UIPhrase.AllianceUI.page_examine;

      case eMain.Click_Log:
      return eGameText.UIPhrase.AllianceUI.page_log;
    }
    // Reached only for non-click values, which fall back to the generic alliance phrase.
    return eGameText.UIPhrase.AllianceUI.alliance;
  }

  // ------------------------------------------ 針對每一個 subUI component 要做客製化的事
  private OnOffBtnLayout CreateOnOffBtnLayout(GameObject iOnOffBtnGObj) {
    // "Checkmark" is the selected look and "Background" the unselected look.
    return new OnOffBtnLayout(GetGO(iOnOffBtnGObj.transform, "Checkmark"),
                              GetGO(iOnOffBtnGObj.transform, "Background"));
  }


  // ======================================= click event
  // --------------------------------------- btn 行為
  private void OnClick_SwitchPage(bool iBool, LableData iLableData) {
    // The bool from the click event is unused; every click plays the sound and switches, even on
    // the tab already shown.
    PlaySE("03_SwitchPage");
    OnSwitchLablePage(iLableData);
  }

  // ------------------------------------------ 切換行為
  private void OnSwitchLablePage(LableData iLableData) {

    // 下架先前頁面、icon
    if (m_lastClickLable != null) {
      // Null only before the first switch; after that the previous tab is turned off so at most
      // one view and one selected label are visible.
      m_lastClickLable.OffActive_SubUI();
      m_lastClickLable.OffState_Lable();
    }

    // 上架這次頁面、icon
    iLableData.OnActive_SubUI();
    // m_lastClickLable must be updated before OpenLableViewObj, because the type checks there read
    // it.
    iLableData.OnState_Lable();

    // 設定這次頁面 for 下次使用
    m_lastClickLable = iLableData;

    // 設定 view 的顯示內容
    OpenLableViewObj();
  }

  private void OpenLableViewObj() {
    // Dispatches by the view's type. The member and examine tabs both reach the second branch, and
    // the view can tell them apart through IsOnMemberPage.
    if (IsSubUI<Alliance_SubUI_Lobby_InfoBase>()) {
      ToSubUI<Alliance_SubUI_Lobby_InfoBase>().OnSettiingLayout(this);
    }
    else if (IsSubUI<Alliance_SubUI_Lobby_MemberAndExamine>()) {
      ToSubUI<Alliance_SubUI_Lobby_MemberAndExamine>().OnSettingLayout(this);
    }
    else if (IsSubUI<Alliance_SubUI_Lobby_Log>()) {
      ToSubUI<Alliance_SubUI_Lobby_Log>().OnSettingLayout(this);
    }
  }

  private bool IsSubUI<T>() where T : SubUIBase {
    // Throws if no tab has been shown yet, since m_lastClickLable is still null.
    return m_lastClickLable.IsSubUI<T>();
  }

  private T ToSubUI<T>() where T : SubUIBase {
    return m_lastClickLable.ToSubUI<T>();
  }



  // ==================================== public func  

  // call : page manager
  public void OnSettingLayout(Alliance_SubUI_Domain iSubUI_Domain) {
    m_subUI_Domain = iSubUI_Domain;
    // Each opening goes through OnActive, so the examine tab rule and red dot are rechecked and
    // the base-info tab is always selected first.
    OnActive();
  }

  public void OnActive() {
    gameObject.SetActive(true);
    // SetCheckLableState must run after the domain is set, because it reads edit rights and red
    // dot state from it.
    m_subUI_Domain.SetToSecondLayer(this);
    SetCheckLableState();

    // NOTICE !! On Switch group
    OnSwitchLablePage(m_lable_BaseInfo);
  }

  /// <summary>
  /// The returned bool tells the domain whether the lobby stayed open: true means only the recruit
  /// window was closed.
  /// </summary>
  public bool OffActive() {

    // NOTICE !! 指定交由 Lable - BaseInfo 中的 subUI
    if (IsSubUI<Alliance_SubUI_Lobby_InfoBase>() && ToSubUI<Alliance_SubUI_Lobby_InfoBase>().IsOnRecruitSetting()) {
      ToSubUI<Alliance_SubUI_Lobby_InfoBase>().OffActiveSubUI_Recruit();
      return true; // 告知 domain 目前不會 off
    }

    // Clears the module's cached member lists, so the next GetListPlayer calls request fresh data;
    // the log is also marked for reload.
    AllianceNet.ToClear();
    gameObject.SetActive(false);
    SetNeedUpdateLog();
    return false; // 告知 domain 目前會 off
  }

  // controll : member page ctrl right btn 是否為 log hide 或是 rank 
  public bool IsOnMemberPage() {
    // True only when the member tab itself was clicked, not the examine tab that shares its view.
    return m_lastClickLable.IsClickBy(eMain.Click_Member);
  }

  // controll : log
  public void SetNeedUpdateLog() {
    // Starts true from Awake and is set again on each close; the log view can clear it through
    // SetNotUpdateLog after it has loaded.
    m_isNeedUpdateLog = true; 
  }

  public void SetNotUpdateLog() {
    m_isNeedUpdateLog = false; 
  }

  public bool IsNeedUpdateLog() { 
    return m_isNeedUpdateLog;
  }

  // 自由操作 redDot = 因為非立即有 view 在顯示 , 唯二可以控制此 red_dot 的機會是在這裡
  // > 1. 檢視
  // > 2. 更新

  // 打開功能 - 會把事件告知 alliance_page_domain
  private void OnRedDotAdd_Lobby() {
    // NOTICE !! 同一個功能下的所有 ui root 共享 red dot 狀態
    // @ 工會 - 成員
    m_subUI_Domain.OnRedDotAdd_Lobby();
    // The domain is told first so other UI roots sharing the lobby red dot state stay in step with
    // this button.
    RedDot(eMain.Click_Examine).SetActive(true);
  }

  // 關閉功能 - 會把事件告知 alliance_page_domain
  public void OnRedDotClose_Lobby() {
    m_subUI_Domain.OnRedDotClose_Lobby();
    // Public so a view can clear the dot once pending applicants have been handled.
    RedDot(eMain.Click_Examine).SetActive(false);
  }

  private void SetCheckLableState() {
    // NOTICE 1.  active 得由這裡來操作
    // NOTICE 2. red_dot 更新得由這裡來操作 - 因為此類別內是唯一知道「頁面轉換」如何變動資料為否的中控
    Layout(eMain.Click_Examine).SetActive(IsCanEditAnnounceBoard());

    // 要做更新
    if (Layout(eMain.Click_Examine).activeSelf) {
      // Checked only while the examine tab is visible, so a hidden tab keeps its dot as it was.
      RedDot(eMain.Click_Examine).SetActive(m_subUI_Domain.IsRedDot_Lobby());
    }
  }






  // > 請求 "成員名單"
  public void GetListPlayer_AllianceMember(Action<List<AllianceNetWorkModule.Member>> iResponseAction) {

    // 有就直接給
    if (!AllianceNet.IsExistMember(AllianceNetWorkModule.Member.eType.Alliance)) {

      // 建立請求
      AllianceNetWorkModule.MemberReq _req = AllianceNetWorkModule.MemberReq.ToAlliance();
      // The callback receives the request's own list only once the server answers;
      // AllianceNet.ToClear in OffActive empties the cache, so the first call after reopening asks
      // again.
      _req.ResponseAction += () => { iResponseAction(_req.List_Member); };
      Require_CheckList_Player(_req);
    }
    else {
      // Cached case: the module's list is handed over at once, before this method returns.
      iResponseAction(AllianceNet.List_AllianceMember);
    }
  }



  // > 請求 "待審核名單"
  public void GetListPlayer_ToBeExamine(Action<List<AllianceNetWorkModule.Member>> iResponseAction) {
    // 有就直接給
    if (!AllianceNet.IsExistMember(AllianceNetWorkModule.Member.eType.ToBeExamine)) {

      // 建立請求
      AllianceNetWorkModule.MemberReq _req = AllianceNetWorkModule.MemberReq.ToExamine();
      // Applies only to a fresh request; a cached answer never changes the red dot.
      _req.ResponseAction += () => { 

        // 有新加入成員 ,如果現在頁面沒在看 red_dot 才需要貼上
        if (_req.List_Member.Count > 0 && !RedDot(eMain.Click_Examine).activeSelf) {
          // Sets the dot only when there is at least one applicant and it is not shown yet, so a
          // repeated response does not notify the domain twice.
          OnRedDotAdd_Lobby();
        }

        iResponseAction(_req.List_Member); 
      };
      Require_CheckList_Player(_req);
    }
    else {
      iResponseAction(AllianceNet.List_ExaminePlayer);
    }
  }

  // controll > 當公告板更新時
  public void OnUpdateAnnounceBoard() {
    // Always goes to the base-info view, whichever tab is shown.
    m_lable_BaseInfo.ToSubUI<Alliance_SubUI_Lobby_InfoBase>().OnUpdate_AnnounceBoard();
  }



  // # ============
  private AllianceNetWorkModule.Alliance MyAlliance { get { return m_subUI_Domain.MyAlliance; } }
  public string LeaderName { get { return MyAlliance.LeaderName; } }

  public string Counter_DivideMemberWithMax { get { return MyAlliance.Counter_DivideMemberWithMax; } }
  public string Name { get { return MyAlliance.Name; } }
  public int AllianceSID { get { return MyAlliance.SID; } }
  public int Count_AllianceMember { get { return MyAlliance.Members; } }
  public int Count_MaxMember { get { return MyAlliance.MaxMembers; } }
  public bool IsManager() { return MyAlliance.IsManager(); }
  /// <summary>
  /// Reads the local player's own member data rather than the alliance object used by IsManager.
  /// </summary>
  private bool IsViceManager() { return AllianceNetWorkModule.Member.ToMyData().IsViceManager(); }
  public int Lv { get { return MyAlliance.Lv; } }
  public bool IsCanDismissAlliance() {
    // True only when exactly one member is left in the alliance.
    return Count_AllianceMember == 1;
  }


  // > 徽章
  public BadgeInfo Badge { get { return m_subUI_Domain.Badge; } }

  // > 招募策略
  public AllianceNetWorkModule.RecruitReq RecruitReq { get { return m_subUI_Domain.RecruitReq; } }

  // > 公會的公會排名
  public int Rank { get { return m_subUI_Domain.AllianceRank; } }

  // > 設定版文字 
  public string GetTxt_OnBoard() { return m_subUI_Domain.GetTxt_OnBoard(); }
  public bool IsCanEditAnnounceBoard() { return m_subUI_Domain.IsCanEditBoard(); }

  // > 請求招募設定
  public void Require_RecruitSetting(AllianceNetWorkModule.RecruitReq iRecruitReq) { 
    AllianceNet.Request_RecruitSetting(iRecruitReq);
  }

  // > 請求顯示全部/待審核/或是搜尋 工會人員
  public void Require_CheckList_Player(AllianceNetWorkModule.MemberReq iMemberReq) {
    AllianceNet.Request_CheckList_Player(iMemberReq);
  }

  // > 請求資訊
  public void Require_Log(Action<List<AllianceNetWorkModule.LogDetl>> iResponeAction) {
    AllianceNet.Request_Log(iResponeAction);
  }

  // > 請求編輯 : 一個編輯事件針對一行欄位
  public void Require_EditInfo(AllianceNetWorkModule.EditReq iEditReq) {
    m_subUI_Domain.Require_EditInfo(iEditReq);
  }

  // > 請求基本操作
  public void Require_AllianceOperation(AllianceNetWorkModule.OperateReq iOperateReq) {

    // 成功就跳離開畫面
    iOperateReq.ResponseAction += m_subUI_Domain.ExitAlliance; 

    // On error, a president-reset code refreshes base info and keeps the lobby open; every other
    // error code leaves the alliance view, just like success.
    iOperateReq.ErrorResAction += (int iErrCode) => { 
      // >> 重新刷新 base info 畫面
      if (iOperateReq.IsResetAlliancePresident(iErrCode)) {
        m_subUI_Domain.OnUpdateAllianceBaseInfo();
      }
      else {
        m_subUI_Domain.ExitAlliance(); 
      }
    }; 
    AllianceNet.Request_Operation(iOperateReq);
  }

  // > 請求工會排行榜
  public void Require_AllianceRank(Action<string> iResAction) {
    AllianceNetWorkModule.RankBoardReq _req = AllianceNetWorkModule.RankBoardReq.ToRankReq();
    // Gives the alliance's rank as text, or the localized dash phrase when the server reports no
    // valid rank for it.
    _req.ResponseAction += () => { iResAction(_req.IsMyRankValid() 
                                              ? _req.GetRank_MyAlliance().ToString() 
                                              : GetGameText(eGameText.UIPhrase.Global.dash)); };

    AllianceNet.Request_RankBoard(_req);
  }

  // > 請求 一鍵同意
  public void Require_OneKeyToAgree(System.Action iResAction) {
    AllianceNet.Request_OneKeyAgreePlayer(iResAction);
  }

  // > 請求審核玩家
  public void Require_ExaminePlayer(AllianceNetWorkModule.ExamineReq iReviewData) {

    // Adds to whatever error handlers the caller has attached; on a forced-left code it leaves the
    // alliance view, and other codes are left to those handlers.
    iReviewData.ErrorResAction += (int iErrCode) => {

      // 被逐出 : click ok 底下跳離開畫面
      if (iReviewData.IsForcedLeftAllianceView(iErrCode)) {
        m_subUI_Domain.ExitAlliance();
        return;
      }

    }; // << ErrResAction >> 

    AllianceNet.Request_ExaminePlayer(iReviewData);
  }

  // > call from outside : 修改職位
  private void Require_VocationRegulate(AllianceNetWorkModule.VocationReq iVocationReq) {
    AllianceNet.Request_MemberVocationEdit(iVocationReq);
  }






  // call : outside : 資訊查看 from board
  public void Require_PlayerDetail(AllianceNetWorkModule.Member iMember) {
    // Kept in a field because the buttons built below read m_member when clicked, so they act on
    // the last member whose detail was requested.
    m_member = iMember;
    Singleton<FriendNetWorkModule>.Ins.RequestPlayerDetailData(m_member.Player_ID, (FriendNetWorkModule.FriendDetailInfo iDetailInfo) => {
        AllianceNetWorkModule.Member.eVocation _eVocation = m_member.euVocation;
        Global_MainUI_Information.PlayerTotalInfo _totalInfo
       = new Global_MainUI_Information.PlayerTotalInfo(m_member);
        _totalInfo.GetTeam_RoleMainData = iDetailInfo.GetTeam_RoleMainData;

        // 如果有工會才有工會平台可以操作
        if (iMember.IsOwnedAlliance()) {  
          _totalInfo.AlliacneName = MyAlliance.Name;
          _totalInfo.Vocation = iMember.ToVocation();
          _totalInfo.DonateValue = iMember.DonateValue;
        } 

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Information>("Global_MainUI_Information_new", (Global_MainUI_Information iUIView) => {
            m_global_Info = iUIView;
            // Both buttons start disabled; only the role checks below enable them, so a leader
            // target or a target without an alliance gets a read-only panel.
            m_global_Info.ClickObj_Left.BtnState(false);
            m_global_Info.ClickObj_Right.BtnState(false);
            
            // 工會運作相關
            if (iMember.IsOwnedAlliance() && !iMember.IsManager()) {

              // 操作權限為會長的觀點
              if (IsManager()) {
                ManagerSeeView(_eVocation);
              }
              else if (IsViceManager()) {
                ViceManagerSeeView(_eVocation);
              }
            }

            // Loading is turned off only once the panel has been created and its buttons set.
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }, _totalInfo); 
    });
  }

  private Global_MainUI_Information m_global_Info;

  /// <summary>
  /// Leader viewpoint: both buttons are enabled and their text and action depend on the target's
  /// role. A vice-leader target gets promote-to-leader and demote; a plain member gets
  /// promote-to-vice and expel.
  /// </summary>
  private void ManagerSeeView(AllianceNetWorkModule.Member.eVocation ieVocation) {

    // 會長永遠可以 kick 別人
    m_global_Info.ClickObj_Left.BtnState(true);
    m_global_Info.ClickObj_Right.BtnState(true);

    if (ieVocation == AllianceNetWorkModule.Member.eVocation.Vice_Manager) {
      PromoteViceManagerToManager();
      ReduceViceManagerToMember();
    }
    else if (ieVocation == AllianceNetWorkModule.Member.eVocation.Member) {
      PromoteMemberToViceManager();
      GetRidOfMemberFromAlliance();
    }
  }

  /// <summary>
  /// Vice-leader viewpoint: only members can be acted on, and only through the right button, which
  /// becomes expel.
  /// </summary>
  private void ViceManagerSeeView(AllianceNetWorkModule.Member.eVocation ieVocation) {
    // 對象限定玩家
    if (ieVocation == AllianceNetWorkModule.Member.eVocation.Member) {
      m_global_Info.ClickObj_Right.BtnState(true);
      GetRidOfMemberFromAlliance();
    }
  }

  private void OnUpdateVocation_TargetMember() {
    // Assumes the member/examine view is the current tab; it is where the detail panel was opened
    // from.
    ToSubUI<Alliance_SubUI_Lobby_MemberAndExamine>().OnUpdateVocation_TargetMember(m_member);
  }

  private void OnRefillScroll_MemberQuit() {
    ToSubUI<Alliance_SubUI_Lobby_MemberAndExamine>().OnRefillScroll();
  }


  // > 請會長
  private void PromoteViceManagerToManager() {
    m_global_Info.ClickObj_Left.SetBtnTxt(GetGameText(eGameText.UIPhrase.AllianceUI.rise_manager));
    // The click opens a confirm dialog, and only its OK action attaches the handlers and sends the
    // request, so cancelling sends nothing.
    m_global_Info.ClickObj_Left.SetBtnClick(() => {

      // 建立請求
      AllianceNetWorkModule.VocationReq _vocationReq = AllianceNetWorkModule.VocationReq.ToManager(m_member);

      // 就算離開此 class 也會執行
      Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_transfrom_alliance_manager),
                             GetGameText(eGameText.DialogSentence.message_transfrom_alliance_manager, _vocationReq.MemberName), 
        () => { 
          _vocationReq.ResponseAction += () => { 
            // Passing leadership changes the viewer's own rights, so the whole base info is
            // refreshed instead of just the member row.
            m_subUI_Domain.OnUpdateAllianceBaseInfo();
            m_global_Info.OnEscKeyCalled();
          };

          // Any error refills the member list and closes the panel, since the target may no longer
          // be in the alliance.
          _vocationReq.ErrorResAction += OnTargetMemberNeedRemove;
          Require_VocationRegulate(_vocationReq);
        });
    });
  }

  // > 請副會長
  private void PromoteMemberToViceManager() {
    m_global_Info.ClickObj_Left.SetBtnTxt(GetGameText(eGameText.UIPhrase.AllianceUI.rise_vice_manager));
    m_global_Info.ClickObj_Left.SetBtnClick(() => {

      // 建立請求
      AllianceNetWorkModule.VocationReq _vocationReq = AllianceNetWorkModule.VocationReq.ToViceManager(m_member);

      // 就算離開此 class 也會執行
      Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.tilte_command_vic_manager), 
                             GetGameText(eGameText.DialogSentence.message_command_vic_manager, _vocationReq.MemberName),
        () => { 

          // Only the target's row is updated, because a vice promotion leaves the viewer's rights
          // unchanged.
          _vocationReq.ResponseAction += () => { 
            //刷新搜尋畫面
            OnUpdateVocation_TargetMember();
            m_global_Info.OnEscKeyCalled();
          }; 

          _vocationReq.ErrorResAction += OnTargetMemberNeedRemove;
          Require_VocationRegulate(_vocationReq);
         });
    });
  }

  // > 請下任
  private void ReduceViceManagerToMember() {
    m_global_Info.ClickObj_Right.SetBtnTxt(GetGameText(eGameText.UIPhrase.AllianceUI.reduse_member));
    m_global_Info.ClickObj_Right.SetBtnClick(() => {

      // 建立請求
      AllianceNetWorkModule.VocationReq _vocationReq = AllianceNetWorkModule.VocationReq.ToMember(m_member);

      // 就算離開此 class 也會執行
      Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_cancel_vocation),
                             GetGameText(eGameText.DialogSentence.message_cancel_vocation, _vocationReq.MemberName), 
        () => { 

          // Closes the panel and then updates the target's row to the member role.
          _vocationReq.ResponseAction += () => {
            m_global_Info.OnEscKeyCalled(); 
            OnUpdateVocation_TargetMember();
          };

          _vocationReq.ErrorResAction += OnTargetMemberNeedRemove;
          Require_VocationRegulate(_vocationReq);
        });
    });
  }

  // > 請離開
  private void GetRidOfMemberFromAlliance() {
    m_global_Info.ClickObj_Right.SetBtnTxt(GetGameText(eGameText.UIPhrase.AllianceUI.expel_alliance));

    // Expel goes through Require_ExaminePlayer, so the forced-left error handler there also
    // applies alongside the one added here.
    m_global_Info.ClickObj_Right.SetBtnClick(() => {

      // 建立請求
      AllianceNetWorkModule.ExamineReq _reviewData = AllianceNetWorkModule.ExamineReq.ToGetRidOf(m_member);


      // 就算離開此 class 也會執行
      Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_cancel_vocation),
                             GetGameText(eGameText.DialogSentence.message_kick_out_member, m_member.Player_Name),
      () => {

        _reviewData.ResponseAction += () => { 
          // Success refills the list instead of editing one row, because the expelled member's row
          // is removed.
          OnTargetMemberNeedRemove();
        }; // 不論如何 , 此次操作都已經執行了

        _reviewData.ErrorResAction += (int iErrCode) => { 

          // Base info is refreshed only for codes the request marks as a reset; the panel closes
          // on every error.
          if (_reviewData.IsResetAlliacneInfo(iErrCode)) {
            m_subUI_Domain.OnUpdateAllianceBaseInfo();
          }
          m_global_Info.OnEscKeyCalled();

        }; // something error 

        Require_ExaminePlayer(_reviewData);
      });
    });
  }

  /// <summary>
  /// The default lets one method serve as both an int error handler and a plain call; the code is
  /// ignored, and the list is refilled before the panel closes.
  /// </summary>
  private void OnTargetMemberNeedRemove(int iErrCode = -1) {
    OnRefillScroll_MemberQuit();
    m_global_Info.OnEscKeyCalled();
  }

}
