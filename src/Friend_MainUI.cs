/*
 * Drives a friend screen with five tabs: my friends, received requests, recommended players,
 * search and pending applications. Each toggle button carries a LableData, and switching tabs
 * hides the old tab's group, shows the new one and dispatches on its mode. The first visit to a
 * tab creates its sub-UI and asks FriendNetWorkModule for its list; later visits reuse the
 * module's cached list. Every list is fed into one shared LoopVerticalScrollRect, whose cells
 * OnElementUpdate binds from m_list_Players. Most helpers read m_last_LableData, so a tab must be
 * selected (OnCreateUISend does this) before they run. On close, the home page red dot is updated
 * from which tab dots are still showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public partial class Friend_MainUI : MainUIBase
{
    /// <summary>
    /// Member order must match the name array passed to GetGOs in Awake, because Layout casts the
    /// value to an index; e.g. Group_Search is 4, so it maps to "Search_parent".
    /// </summary>
    enum eMain
    {
        Componet_ButtonGruop,
        Group_MyFriend,
        Group_ReceiveRequest,
        Group_Recommend,
        Group_Search,
        Group_ApplyWait,
        Null_Text,
        Click_Invitation,
        Root_Inivitation,
        Element_FriendInfo,
        Scroll_Friend,
        Group_OtherInfo,
        Txt_FriendCount,
        Group_ResetTip,
        Txt_ResetTip,
    }

    /// <summary>
    /// m_ary_rootGameObjs is indexed by eMain and m_ary_ClickObjs by eLable, both through Layout.
    /// </summary>
    GameObject[] m_ary_rootGameObjs;
    GameObject[] m_ary_ClickObjs;

    FriendNetWorkModule m_net_friend;
    LableData m_initailLableData;

    /// <summary>
    /// One scroll serves every tab; switching tabs only changes the list it reads and its
    /// totalCount.
    /// </summary>
    LoopVerticalScrollRect m_loop_FriendScroll;
    /// <summary>
    /// Values start at 1 and are only compared, never used as array indices.
    /// </summary>
    enum eOpenMode
    {
        MyFriend = 1,
        ReceiveRequest,
        Search,
        Recommend,
        ApplyWait,
    }
    /// <summary>
    /// Stays null until the first tab is selected; IsLable and the switch statements dereference it
    /// without a check.
    /// </summary>
    LableData m_last_LableData = null;
    /// <summary>
    /// Links a tab mode to its toggle visuals and to the content group that is shown while that tab
    /// is active.
    /// </summary>
    class LableData
    {
        public eOpenMode eMode;
        public OnOffBtnLayout LableBtn;
        public GameObject GroupGO;
    }

    /// <summary>
    /// Indices into m_ary_ClickObjs, in the same order as Btn_Toggle0 to Btn_Toggle4.
    /// </summary>
    enum eLable
    {
        ClickObj_MyFriend = 0,
        ClickObj_Require,
        ClickObj_Recommend,
        ClickObj_Searching,
        ClickObj_ApplyWait,
    }
    GameObject m_invitationGObj;
    /// <summary>
    /// Holds the same list object passed to OnRefillFriendScroll, so clearing it (as
    /// ReleaseSearchList does) clears that list too.
    /// </summary>
    List<FriendNetWorkModule.Friend> m_list_Players;
    #region UI Component
    Friend_SubUI_MyFriend m_myFriendUIView;
    Friend_SubUI_Request m_requestPlayerUIView;
    Friend_SubUI_Search m_searchUIView;
    Friend_SubUI_Recommend m_recommendSubUI;
    Friend_SubUI_WaitApply m_waitApplySubUI;
    #endregion
    /// <summary>
    /// Becomes true once the first my-friend load finishes. Until then, that load passes true as
    /// the first RequestPlayerList argument.
    /// </summary>
    bool m_initial;
    /// <summary>
    /// Set while search results are shown; it decides whether reopening the Search tab restores
    /// those results or clears the scroll.
    /// </summary>
    bool m_isSearching;

    /// <summary>
    /// A tab dot that is inactive counts as seen. If both are seen, the home page dot is removed.
    /// If only the my-friend dot is seen, the expire side is set to No; if only the request dot is
    /// seen, the trigger side is set to No. If both are still showing, nothing changes.
    /// </summary>
    private void OnCloseSetting()
    {
        m_net_friend.CloseFriendSystem();

        if (Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.Friend))
        {
            bool myFriend_RedDotEvent = !RedDotObj(eLable.ClickObj_MyFriend).activeSelf;
            bool require_RedDotEvent = !RedDotObj(eLable.ClickObj_Require).activeSelf;

            if (myFriend_RedDotEvent && require_RedDotEvent)
                Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Friend);
            else if (myFriend_RedDotEvent)
                Singleton<RedDotModule>.Ins.SetRedDotDateToExpire(eSystemIDData.Friend, eHaveState.No);
            else if (require_RedDotEvent)
                Singleton<RedDotModule>.Ins.SetRedDotDateToTrigger(eSystemIDData.Friend, eHaveState.No);
        }
    }

    /// <summary>
    /// Both close paths run OnCloseSetting first, so the friend system is closed and red dots are
    /// settled whether the UI is dismissed with a callback or destroyed at once.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        OnUIDismiss(new Action(() => { DesrtoyUIView_MySelf(); }));
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    { }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    { }

    /// <summary>
    /// Selects the my-friend tab through OnLableBeSeletedEvent directly. This skips
    /// OnSwitchLableEvent, so no switch sound plays and LableBtn.OnState is not called here.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        m_initailLableData.GroupGO.SetActive(true);
        OnLableBeSeletedEvent(m_initailLableData);
    }
} 

#region Component Layout
public partial class Friend_MainUI
{
    // Layout 一組 Group ObjGrp  提供給 Friend_MainUI 用的
    GameObject Layout(eMain ieMain)
    {
        return m_ary_rootGameObjs[(int)ieMain];
    }
	
	GameObject Layout(eLable ieLable)
	{
		return m_ary_ClickObjs[(int)ieLable];
	}
	
    GameObject RedDotObj(eLable ieLable)
    {
        // The dot is the child named "Global_RedPoint" under the tab's toggle object.
        return GetGO(Layout(ieLable).transform, "Global_RedPoint");
    }

    void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
    }

    void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }
}
#endregion

#region Initial Event
public partial class Friend_MainUI
{
    /// <summary>
    /// Order matters here. The button group must be resolved before the toggles are looked up
    /// beneath it. The cell template gets FriendHandler_UIComp before it is handed to the scroll,
    /// and OnElementUpdate later reads that component from each cell.
    /// </summary>
    void Awake()
    {
        m_net_friend = Singleton<FriendNetWorkModule>.Ins;

        #region UI Init
        // These names are in eMain order; inserting one here without the matching enum member
        // shifts every later Layout lookup.
        m_ary_rootGameObjs = GetGOs(new string[] {"Componet_ButtonGruop", "MyFriend", "ReceiveRequest",
                                                    "recommend_parent","Search_parent","ApplyWait",
                                                    "null_Text","Invitation_Btn","Invitation_parent",
                                                    "Friend_box","List_parent","Group_Text",
                                                    "TotalNum_Text","Image_Time","day_Text"});

        // Toggles are searched only under the button group, in eLable order.
        m_ary_ClickObjs = GetGOs(Layout(eMain.Componet_ButtonGruop).transform, new string[]{"Btn_Toggle0", "Btn_Toggle1", "Btn_Toggle2",
                                                                                              "Btn_Toggle3", "Btn_Toggle4"});
        FriendHandler_UIComp.SetMainUI(this);
        Layout(eMain.Element_FriendInfo).SetActive(false);
        Layout(eMain.Element_FriendInfo).AddComponent<FriendHandler_UIComp>();

        m_loop_FriendScroll = Layout(eMain.Scroll_Friend).AddComponent<LoopVerticalScrollRect>().
                                                            InitLoopScrollRect(Layout(eMain.Element_FriendInfo), OnElementUpdate);


        // Only the my-friend LableData is stored; the other four live only in their click
        // handlers.
        m_initailLableData = OnClickLableSetting(eOpenMode.MyFriend, eGameText.UIPhrase.FriendUI.list_friend,
                                        Layout(eLable.ClickObj_MyFriend));
        OnClickLableSetting(eOpenMode.ReceiveRequest, eGameText.UIPhrase.FriendUI.application,
                                            Layout(eLable.ClickObj_Require));
        OnClickLableSetting(eOpenMode.Recommend, eGameText.UIPhrase.FriendUI.recommend,
                                            Layout(eLable.ClickObj_Recommend));
        OnClickLableSetting(eOpenMode.Search, eGameText.UIPhrase.FriendUI.search_players,
                                            Layout(eLable.ClickObj_Searching));
        OnClickLableSetting(eOpenMode.ApplyWait, eGameText.UIPhrase.FriendUI.wait,
                                            Layout(eLable.ClickObj_ApplyWait));

        CreateHomeButton_AndAutoAddParent();

        // The return button's close event routes through OnClick_LeaveFriend, which plays a sound
        // and then closes like the Esc key.
        var returnBtnObj = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        returnBtnObj.SetReturnBtnTitleName(eSystemIDData.Friend);
        returnBtnObj.AddReturnBtnCloseEvent(OnClick_LeaveFriend);

        Layout(eMain.Click_Invitation).AddComponent<BtnClickEvent>().OnBtnClickCall = OnInvitationClick;
        #endregion
    }

    void Start()
    {
        // When invite codes are turned off in the project settings, the invitation button is
        // hidden and its caption is never set.
        if (RPS_ProjectSettings.isShowFriendInvateCode)
            GetGO("Invitation_Text").SetText(eGameText.UIPhrase.FriendUI.Invitation_title);
        else
            GetGO("Invitation_Btn").SetActive(false);

        Layout(eMain.Txt_ResetTip).SetText(eGameText.UIPhrase.FriendUI.tip_gain_receive_reset);

        // Restores the tab dots from the stored record: expireTimes equal to 1 lights the
        // my-friend dot and triggerTimes equal to 1 lights the request dot; any other value leaves
        // them as they are. A null record lights neither.
        var msgRecord = Singleton<RedDotModule>.Ins.GetHomePageRedDotData(eSystemIDData.Friend);
        if (msgRecord != null)
        {
            if (msgRecord.expireTimes == 1)
                OpenLableRedDot_MyFriend();

            if (msgRecord.triggerTimes == 1)
                OpenLableRedDot_Require();
        }
    }

    /// <summary>
    /// Builds the tab's LableData, attaches its content group, writes the caption into both toggle
    /// states, and registers a click that passes the LableData back to OnSwitchLableEvent.
    /// </summary>
    LableData OnClickLableSetting(eOpenMode ieOpenMode, object ieGameTxtEnum, GameObject iClickLableObj)
    {
        LableData tmp_getLable = CreateLableData(ieOpenMode, iClickLableObj);

        tmp_getLable.GroupGO = ToLayoutGO(ieOpenMode);
        tmp_getLable.LableBtn.SetText(ieGameTxtEnum);

        iClickLableObj.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(tmp_getLable, OnSwitchLableEvent);
        return tmp_getLable;
    }

    /// <summary>
    /// Clicking the current tab returns early, so it neither reloads nor replays the sound. The old
    /// tab is switched off before the new one is switched on.
    /// </summary>
    void OnSwitchLableEvent(bool iBool, LableData iLableData)
    {
        if (m_last_LableData == iLableData)
            return;

        if (m_last_LableData != null)
        {
            m_last_LableData.GroupGO.SetActive(false);
            m_last_LableData.LableBtn.OffState();
        }

        PlaySE("03_SwitchPage");
        iLableData.LableBtn.OnState();
        iLableData.GroupGO.SetActive(true);
        OnLableBeSeletedEvent(iLableData);
    }

    /// <summary>
    /// Throws if no tab has been selected yet, because m_last_LableData is still null.
    /// </summary>
    bool IsLable(eOpenMode ieOpenMode)
    {
        return m_last_LableData.eMode == ieOpenMode;
    }

    void OnLableBeSeletedEvent(LableData iLableData)
    {
        // Recorded before dispatch, because the Open methods and their response callbacks call
        // OnSettingGroupText and GetNullText, which read the current mode.
        m_last_LableData = iLableData;
        switch (iLableData.eMode)
        {
            case eOpenMode.MyFriend:
                OpenMyFriendPrefabView();
                break;
            case eOpenMode.ReceiveRequest:
                OpenRequestPrefabView();
                break;
            case eOpenMode.Search:
                OpenSearchPrefabView();
                break;
            case eOpenMode.Recommend:
                OpenRecommendPrefabView();
                break;
            case eOpenMode.ApplyWait:
                OpenWaitApplyPrefabView();
                break;
        }
    }

    void OnClick_LeaveFriend()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    /// <summary>
    /// The invitation sub-UI is created once, under Root_Inivitation, with the loading overlay
    /// shown until it arrives; later clicks only reactivate it.
    /// </summary>
    void OnInvitationClick()
    {
        PlaySE("01_ClickInto");
        CloseNullText();
        if (m_invitationGObj == null)
        {
            OnLoading();
            this.CreateSubUI<Friend_SubUI_Invitation>("Invitation", (iInvitationView) =>
            {
                m_invitationGObj = iInvitationView.gameObject;
                Utility.AddChild(m_invitationGObj, Layout(eMain.Root_Inivitation), false);
                iInvitationView.OnSettingInvitationView(this);
                OffLoading();
            });
        }
        else
            m_invitationGObj.SetActive(true);
    }
}
#endregion

#region Setting Event
public partial class Friend_MainUI
{
    void CloseLayout_PageInfo()
    {
        Layout(eMain.Null_Text).SetActive(false);
    }

    void OpenGroupOtherInfo()
    {
        Layout(eMain.Group_OtherInfo).SetActive(true);
    }

    void CloseGroupOtherInfo()
    {
        Layout(eMain.Group_OtherInfo).SetActive(false);
    }

    void OpenTip_Receive_Gain_Gift()
    {
        Layout(eMain.Group_ResetTip).SetActive(true);
    }

    void CloseTip_Receive_Gain_Gift()
    {
        Layout(eMain.Group_ResetTip).SetActive(false);
    }

    /// <summary>
    /// Both info areas are hidden first. MyFriend shows the reset tip and then uses goto to also
    /// show the friend count. Recommend and ReceiveRequest show only the count, while Search and
    /// ApplyWait show neither. The empty-list text is then set from the current list length.
    /// </summary>
    void OnSettingGroupText()
    {
        CloseGroupOtherInfo();
        CloseTip_Receive_Gain_Gift();
        switch (m_last_LableData.eMode)
        {
            case eOpenMode.MyFriend:
                OpenTip_Receive_Gain_Gift();
                goto case eOpenMode.Recommend;

            case eOpenMode.Recommend:
            case eOpenMode.ReceiveRequest:
                OpenGroupOtherInfo();
                // The count is always the my-friend total against the configured maximum, on every
                // tab that shows it.
                Layout(eMain.Txt_FriendCount).SetText(GetCounterTxt_MyFriend());
                break;
        }

        OnNullTextSetting(!IsDataLengthMoreThanZreo());
    }

    void OnNullTextSetting(bool iIsOpen)
    {
        Layout(eMain.Null_Text).SetActive(iIsOpen);
        if (iIsOpen)
            Layout(eMain.Null_Text).SetText(GetNullText());
    }

    /// <summary>
    /// Search and Recommend fall through to an empty string, so their empty-list label shows no
    /// text.
    /// </summary>
    string GetNullText()
    {
        switch (m_last_LableData.eMode)
        {
            case eOpenMode.MyFriend:
                return GetGameText(eGameText.UIPhrase.FriendUI.no_any_friends);

            case eOpenMode.ReceiveRequest:
                return GetGameText(eGameText.UIPhrase.FriendUI.no_any_request);

            case eOpenMode.ApplyWait:
                return GetGameText(eGameText.UIPhrase.FriendUI.no_any_apply);
        }
        return string.Empty;
    }

    void OpenLableRedDot_MyFriend()
    {
        RedDotObj(eLable.ClickObj_MyFriend).SetActive(true);
    }

    void OpenLableRedDot_Require()
    {
        RedDotObj(eLable.ClickObj_Require).SetActive(true);
    }

    public void CloseLableRedDot_MyFriend()
    {
        RedDotObj(eLable.ClickObj_MyFriend).SetActive(false);
    }

    public void CloseLableRedDot_Require()
    {
        RedDotObj(eLable.ClickObj_Require).SetActive(false);
    }

    public void CloseNullText()
    {
        Layout(eMain.Null_Text).SetActive(false);
    }

    /// <summary>
    /// Only turns the label on. It neither sets its text nor hides it when the list has entries.
    /// </summary>
    public  void CheckNullText()
    {
        if (!IsDataLengthMoreThanZreo())
        {
            Layout(eMain.Null_Text).SetActive(true);
        }
    }

    public int GetAmount_MyFriend()
    {
        return m_net_friend.List_MyFriends.Count;
    }

    /// <summary>
    /// The maximum is the value field of the FriendData settings row found by the fixed key given
    /// here.
    /// </summary>
    int GetMaxAmount_MyFriend()
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<FriendData>(
                    ExcelEnum.FriendData.friendDataID, 690000001).value;
    }

    string GetCounterTxt_MyFriend()
    {
        return GetGameText(eGameText.UIPhrase.FriendUI.friend_list, new object[] { GetAmount_MyFriend(), GetMaxAmount_MyFriend() });
    }

    void OnRefillFriendScroll(List<FriendNetWorkModule.Friend> iList_Players)
    {
        m_list_Players = iList_Players;
        // totalCount must follow the list before RefillCells, because OnElementUpdate indexes
        // m_list_Players by cell index.
        m_loop_FriendScroll.totalCount = m_list_Players.Count;
        m_loop_FriendScroll.RefillCells();
        // Runs after the refill so the empty-list label and counters reflect the new list.
        OnSettingGroupText();
    }

    /// <summary>
    /// Lowers the cell count by one without touching m_list_Players; e.g. with 5 entries, only
    /// indices 0 to 3 are drawn afterwards.
    /// </summary>
    public void OnReduceTotalCount()
    {
        m_loop_FriendScroll.totalCount--;
    }

    /// <summary>
    /// The first open creates the sub-UI and requests the list. Its callback sets the friend
    /// amount, fills the scroll and ends UI initialisation. Later opens reuse List_MyFriends and
    /// refresh the one-key state only when the sub-UI reports that the friend amount has changed.
    /// </summary>
    void OpenMyFriendPrefabView()
    {
        if (!m_myFriendUIView)
        {
            m_myFriendUIView = Layout(eMain.Group_MyFriend).AddComponent<Friend_SubUI_MyFriend>();
            m_net_friend.RequestPlayerList(!m_initial, FriendNetWorkModule.eListType.MyFriend,
            (iList_FriendData) =>
            {
                m_myFriendUIView.SetMainUI_AmountFriend(this, GetAmount_MyFriend());
                OnRefillFriendScroll(m_net_friend.List_MyFriends);
                m_myFriendUIView.OnSettingOneKeyState();
                InitialCallBack();
            });
        }
        else
        {
            OnRefillFriendScroll(m_net_friend.List_MyFriends);
            if (m_myFriendUIView.IsChange_FriendAmount())
                m_myFriendUIView.OnSettingOneKeyState();
        }
    }

    /// <summary>
    /// The first open requests the ApplyToFriend list; later opens refill from the cached
    /// List_RequestPlayer.
    /// </summary>
    void OpenRequestPrefabView()
    {
        if (!m_requestPlayerUIView)
        {
            OnLoading();
            m_requestPlayerUIView = Layout(eMain.Group_ReceiveRequest).AddComponent<Friend_SubUI_Request>();
            m_requestPlayerUIView.SetFriendMainUI(this);
            m_net_friend.RequestPlayerList(false, FriendNetWorkModule.eListType.ApplyToFriend,
            (iList_FriendData) =>
            {
                OnRefillFriendScroll(m_net_friend.List_RequestPlayer);
                m_requestPlayerUIView.OnSetting_OneKeyLayout();
            });
        }
        else
        {
            OnRefillFriendScroll(m_net_friend.List_RequestPlayer);
        }
    }

    /// <summary>
    /// The first open clears the scroll and builds the search sub-UI asynchronously. Later opens
    /// either show the held search results or clear the scroll.
    /// </summary>
    void OpenSearchPrefabView()
    {
        if (!m_searchUIView)
        {
            ReleaseList();
            OnLoading();
            this.CreateSubUI<Friend_SubUI_Search>("Search", (iSearch_UIView) =>
            {
                Utility.AddChild_Stretch(iSearch_UIView.gameObject, Layout(eMain.Group_Search));
                m_searchUIView = iSearch_UIView;
                m_searchUIView.SetFriendMainUI(this);
                m_searchUIView.OnResetSearchPage();
                OnSettingGroupText();
                OffLoading();
            });
        }
        else
        {
            if (m_isSearching)
                OnSettingSearchingEvent();
            else
                ReleaseList();

            OnSettingGroupText();
        }
        // Runs after either branch's synchronous work, so the empty-list label is hidden on
        // entering Search even if OnSettingGroupText has just shown it.
        CloseLayout_PageInfo();
    }

    /// <summary>
    /// Only the first part of the recommend list is requested here; the second part comes from
    /// OnRequestRecommendListPart2.
    /// </summary>
    void OpenRecommendPrefabView()
    {
        if (!m_recommendSubUI)
        {
            OnLoading();
            m_recommendSubUI = Layout(eMain.Group_Recommend).AddComponent<Friend_SubUI_Recommend>();
            m_net_friend.RequestPlayerList(false, FriendNetWorkModule.eListType.RecomendFriend_Part1,
            (iList_FriendData) =>
            {
                OnRefillFriendScroll(m_net_friend.List_RecommendPlayer);
            });
        }
        else
        {
            OnRefillFriendScroll(m_net_friend.List_RecommendPlayer);
        }
    }

    void OpenWaitApplyPrefabView()
    {
        if (!m_waitApplySubUI)
        {
            OnLoading();
            m_waitApplySubUI = Layout(eMain.Group_ApplyWait).AddComponent<Friend_SubUI_WaitApply>();
            m_waitApplySubUI.SetFriendMainUI(this);
            m_net_friend.RequestPlayerList(false, FriendNetWorkModule.eListType.WaitFriend,
            (iList_FriendData) =>
            {
                // Cells are cleared before the refill, both on the first load and on later visits.
                ReleaseList();
                OnRefillFriendScroll(m_net_friend.List_WaitApplyPlayer);
                m_waitApplySubUI.OnSettingBtnState();
            });
        }
        else
        {
            ReleaseList();
            OnRefillFriendScroll(m_net_friend.List_WaitApplyPlayer);
            m_waitApplySubUI.OnSettingBtnState();
        }
    }


    /// <summary>
    /// Guards UIInitEnd so it runs at most once, on the first my-friend load.
    /// </summary>
    void InitialCallBack()
    {
        if (!m_initial)
        {
            UIInitEnd();
            m_initial = true;
        }
    }

    public void OnRequestRecommendListPart2()
    {
        m_net_friend.RequestPlayerList(false, FriendNetWorkModule.eListType.RecomendFriend_Part2,
        (iList_FriendData) =>
        {
            // 沒有要做什麼 因為它是直接導向 Scroll 內容 雖然現在推薦名單是兩個 Count 做而以它會自動更新List資料
        });
    }

    public void OnRequestOperateFuntion(FriendNetWorkModule.OperateFuncData iFriendOperationData)
    {
        // The handler is added before the request is sent, and it checks the tab that is current
        // when it runs, not when the request was made.
        iFriendOperationData.ResponseAction += () =>
        {
            if (IsMyFriendPage())
                m_myFriendUIView.OnSend_orGainGiftEvent(iFriendOperationData.FunType);
            else if (IsReceivePlayerPage())
            {
                // On the request tab, if the my-friend dot is off, the first friend with a gain or
                // send state lights it and the loop stops, so the dot is set once at most per
                // response.
                if (!RedDotObj(eLable.ClickObj_MyFriend).activeSelf)
                {
                    foreach (var iFriendData in m_net_friend.List_MyFriends)
                    {
                        // 到"MyFriend" UI 可以領取贈禮 就是要發送給其他玩家
                        // or
                        // 有玩家送贈禮給你了 你要領取 所以需要觸發紅點事件
                        if (iFriendData.Player_Gain_State || iFriendData.Player_Send_State)
                        {
                            Singleton<RedDotModule>.Ins.SetRedDotDateToExpire(eSystemIDData.Friend, eHaveState.Yes);
                            OpenLableRedDot_MyFriend();
                            break;
                        }
                    }
                }

                // Only accept-all and reject-all refill the request list and clear the request
                // dot; single accepts go through OnUpdate_DerivePageCounter instead.
                if (iFriendOperationData.FunType == FriendNetWorkModule.OperateFuncData.eFuntionType.AcceptAllPlayer ||
                    iFriendOperationData.FunType == FriendNetWorkModule.OperateFuncData.eFuntionType.RejectAllPlayer)
                {
                    OnRefillFriendScroll(m_net_friend.List_RequestPlayer);
                    m_requestPlayerUIView.OnSetting_OneKeyLayout();
                    CloseLableRedDot_Require();
                }
            }
        };
        m_net_friend.RequestOperateFuntion(iFriendOperationData);
    }

    /// <summary>
    /// Fetches the player's details, merges them with the cell's friend data and opens the
    /// information UI. The left button is set to chat, and the right button is set to delete,
    /// passing BtnState whether the MyFriend tab is current.
    /// </summary>
    public void OnRequestPlayerDetailInfo(FriendHandler_UIComp iFriendHandler)
    {
        m_net_friend.RequestPlayerDetailData(iFriendHandler.GetFriendData().Player_ID, (iFriendDetailInfo) =>
        {
            var tmp_PlayerFriendInfo = new Global_MainUI_Information.PlayerTotalInfo(iFriendHandler.GetFriendData())
            {
                AlliacneName = iFriendDetailInfo.AlliacneName,
                GetTeam_RoleMainData = iFriendDetailInfo.GetTeam_RoleMainData
            };
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Information>
            ("Global_MainUI_Information_new", (iUIView) =>
            {
                iUIView.ClickObj_Left.BtnState(false);
                iUIView.ClickObj_Right.BtnState(IsLable(eOpenMode.MyFriend));
                iUIView.ClickObj_Left.SetBtnTxt(GetGameText(eGameText.UIPhrase.Global.chat));
                iUIView.ClickObj_Right.SetBtnTxt(GetGameText(eGameText.UIPhrase.Global.delete));

                iUIView.ClickObj_Left.SetBtnClick(() =>
                {
                    PlaySE("01_ClickInto");
                    OnLoading();
                    Singleton<ChatroomModule>.Ins.m_nowChannelType = ChatroomModule.eChatChannelType.Private;
                    // After the private chat opens, this friend screen closes through
                    // OnEscKeyCalled.
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Chatroom_UIView>("Chat_Main", (iChatroomUI) =>
                    {
                        Singleton<ChatroomModule>.Ins.OpenPrivateChatroom(new ChatMember()
                        {
                            m_playerID = iFriendHandler.GetFriendData().Player_ID,
                            playerIcon = iFriendHandler.GetFriendData().IconClz,
                            m_guildName = iFriendDetailInfo.AlliacneName, // 目前聽是沒有公會名稱 原因:是自己的ID非玩家ID
                            m_bHasNewMessage = false
                        });
                        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Chatroom_UIView>(Chatroom_UIView.eChatroomUIMessage.SetChatChannelType);
                        OnEscKeyCalled();
                        OffLoading();
                    });
                });

                iUIView.ClickObj_Right.SetBtnClick(() =>
                {
                    PlaySE("01_ClickInto");
                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.UIPhrase.FriendUI.delelet_friend),
                    GetGameText(eGameText.UIPhrase.FriendUI.confirm_delelet),
                    () =>
                    {
                        Request_DeleteMyFriend(iUIView, iFriendHandler);
                    },
                    () =>
                    {

                    });
                });
                OffLoading();
            }, tmp_PlayerFriendInfo);
        });
    }

    /// <summary>
    /// The delete handler is subscribed before OnRequestOperateFuntion adds its own, so it runs
    /// first. It updates the cell, the my-friend sub-UI and the counters, then closes the
    /// information UI.
    /// </summary>
    void Request_DeleteMyFriend(Global_MainUI_Information iInfoUIView, FriendHandler_UIComp iFriendHandler)
    {
        var tmp_CutOfFriendData = new FriendNetWorkModule.OperateFuncData(
                                  FriendNetWorkModule.OperateFuncData.eFuntionType.CutOffFriend,
                                  iFriendHandler.GetFriendData());
        tmp_CutOfFriendData.ResponseAction += () =>
        {
            iFriendHandler.OnDeletedFriendEvent();
            m_myFriendUIView.OnFriend_CutOffEvent(iFriendHandler.GetFriendData());
            OnSettingGroupText();
            iInfoUIView.OnEscKeyCalled();
        };
        OnRequestOperateFuntion(tmp_CutOfFriendData);
    }


    /// <summary>
    /// Refreshes counters after a single entry changes. The search counter is updated only on
    /// Search, even though IsApplyPage also matches Recommend. On the pending tab, an emptied list
    /// shows the empty-list text and resets the button states.
    /// </summary>
    public void OnUpdate_DerivePageCounter()
    {
        if (IsMyFriendPage())
            OnSettingGroupText();
        else if (IsReceivePlayerPage())
        {
            OnSettingGroupText();
            if (!IsDataLengthMoreThanZreo())
            {
                CloseLableRedDot_Require();
                m_requestPlayerUIView.OnSetting_OneKeyLayout();
            }
        }
        else if (IsApplyPage())
        {
            if (IsLable(eOpenMode.Search))
                m_searchUIView.UpdateTxt_SearchCounter();
        }
        else if (IsApplyWaitPage())
        {
            if (!IsDataLengthMoreThanZreo())
            {
                OnNullTextSetting(true);
                m_waitApplySubUI.OnSettingBtnState();
            }
        }

    }


    public void OnRefillScroll_Current()
    {
        m_loop_FriendScroll.RefillCells_Current();
    }

    /// <summary>
    /// Returns null for any value outside the five modes.
    /// </summary>
    GameObject ToLayoutGO(eOpenMode ieOpenMode)
    {
        switch (ieOpenMode)
        {
            case eOpenMode.MyFriend:
                return Layout(eMain.Group_MyFriend);

            case eOpenMode.ReceiveRequest:
                return Layout(eMain.Group_ReceiveRequest);

            case eOpenMode.Recommend:
                return Layout(eMain.Group_Recommend);

            case eOpenMode.Search:
                return Layout(eMain.Group_Search);

            case eOpenMode.ApplyWait:
                return Layout(eMain.Group_ApplyWait);
        }
        return null;
    }

    #region API External Request
    public void OnRequest_SearchGamePlayer(FriendNetWorkModule.SearchData iSearchData)
    {
        // The response refreshes the counters and the empty-list label for the current tab.
        iSearchData.ResponseAction += OnSettingGroupText;
        m_net_friend.RequestSearchGamePlayer(iSearchData);
    }

    public void OnRequest_InviteCode(FriendNetWorkModule.InvitationData iInvitationData)
    {
        m_net_friend.RequestInviteCode(iInvitationData);
    }
    #endregion


    public string MyInviteCode()
    {
        return m_net_friend.MyInviteCode;
    }

    public List<string> GetList_BindingCode()
    {
        return m_net_friend.BindingCode;
    }
    #region Tool Function
    public void OnSettingSearchingEvent()
    {
        OnRefillFriendScroll(m_net_friend.List_SearchPlayer);
        // If the scroll sits before the search group, the group takes the scroll's index and the
        // scroll shifts one later; e.g. scroll 3 and group 5 become group 3 and scroll 4.
        var tmp_ScrollSiblingIdx = Layout(eMain.Scroll_Friend).transform.GetSiblingIndex();
        if (tmp_ScrollSiblingIdx < Layout(eMain.Group_Search).transform.GetSiblingIndex())
            Layout(eMain.Group_Search).transform.SetSiblingIndex(tmp_ScrollSiblingIdx);
        m_isSearching = true;
    }

    /// <summary>
    /// Undoes the reordering: the scroll takes the group's index, so group 3 and scroll 4 become
    /// scroll 3 and group 4. The results are then cleared and the search page is reset.
    /// </summary>
    public void OnRevertUIToSearchAgain()
    {
        if (m_isSearching)
        {
            m_isSearching = false;
            var tmp_ScrollSiblingIdx = Layout(eMain.Group_Search).transform.GetSiblingIndex();
            Layout(eMain.Scroll_Friend).transform.SetSiblingIndex(tmp_ScrollSiblingIdx);
            ReleaseSearchList();
            OnSettingGroupText();
            m_searchUIView.OnResetSearchPage();
        }
    }


    /// <summary>
    /// An emptied search list sends the user back to the search input.
    /// </summary>
    public void OnCheckSearchingList()
    {
        if (!IsDataLengthMoreThanZreo())
            OnRevertUIToSearchAgain();
    }


    /// <summary>
    /// Walks only the cells currently present under the scroll content, and each one must carry
    /// FriendHandler_UIComp.
    /// </summary>
    public void OnOneKeySend_GainGift()
    {
        foreach (Transform iTrans in m_loop_FriendScroll.content)
            iTrans.GetComponent<FriendHandler_UIComp>().RefreshState_Myfriend();
    }

    public void ReleaseList()
    {
        // The Unity null check lets this run before Awake has created the scroll.
        if (m_loop_FriendScroll)
            m_loop_FriendScroll.ClearCells();
    }

    public void ReleaseSearchList()
    {
        m_list_Players.Clear();
        ReleaseList();
    }

    public bool IsDataLengthMoreThanZreo()
    {
        return GetLength_NowData() > 0;
    }

    public int GetLength_NowData()
    {
        // m_list_Players is null until a list first fills the scroll, so this throws if called
        // earlier.
        return m_list_Players.Count;
    }

    public List<FriendNetWorkModule.Friend> GetList_CurrentFriend()
    {
        return m_list_Players;
    }

    /// <summary>
    /// iIdx must stay below m_list_Players.Count; OnRefillFriendScroll keeps totalCount equal to
    /// it.
    /// </summary>
    void OnElementUpdate(Transform iElmtTrans, int iIdx)
    {
        var tmp_Handler = iElmtTrans.GetComponent<FriendHandler_UIComp>();
        tmp_Handler.SetFriendData(m_list_Players[iIdx]);
        tmp_Handler.OnSettingBtnState();
    }


    public bool IsMyFriendPage()
    {
        return IsLable(eOpenMode.MyFriend);
    }

    public bool IsReceivePlayerPage()
    {
        return IsLable(eOpenMode.ReceiveRequest);
    }

    public bool IsApplyPage()
    {
        return IsLable(eOpenMode.Recommend) || IsLable(eOpenMode.Search);
    }

    public bool IsApplyWaitPage()
    {
        return IsLable(eOpenMode.ApplyWait);
    }
    #endregion


    /// <summary>
    /// "Checkmark" becomes the on-state object and "Background" the off-state object of the toggle.
    /// </summary>
    LableData CreateLableData(eOpenMode ieOpenMode, GameObject iOnOffBtnGObj)
    {
        return new LableData
        {
            eMode = ieOpenMode,
            LableBtn = new OnOffBtnLayout(
                    GetGO(iOnOffBtnGObj.transform, "Checkmark"),
                    GetGO(iOnOffBtnGObj.transform, "Background"))
        };
    }

    /// <summary>
    /// Keeps exactly one of the two objects active after each OnState or OffState call.
    /// </summary>
    class OnOffBtnLayout
    {
        GameObject m_onState;
        GameObject m_offState;

        public OnOffBtnLayout(GameObject iOnState, GameObject iOffState)
        {
            m_onState = iOnState;
            m_offState = iOffState;
        }

        public void OnState()
        {
            m_onState.SetActive(true);
            m_offState.SetActive(false);
        }

        public void OffState()
        {
            m_onState.SetActive(false);
            m_offState.SetActive(true);
        }

        /// <summary>
        /// The caption is written to both states so the tab reads the same whether it is selected
        /// or not.
        /// </summary>
        public void SetText(object ieGameTxt)
        {
            m_onState.transform.Find("Cm_Text").gameObject.SetText(ieGameTxt);
            m_offState.transform.Find("Bg_Text").gameObject.SetText(ieGameTxt);
        }
    }
}
#endregion
