/*
 * Runs the alliance entry screen, which has two tabbed pages (join and search), one shared
 * vertical looping list of alliances, a not-full filter toggle and the create window. Awake pairs
 * each tab button with its sub-UI in a SwitchPage and builds the scroll, and OnCreateUI opens the
 * join page first. Pages call back into SetScrollElement and the Require_ methods, which forward
 * requests to Alliance_MainUI. Apply clicks from list cells arrive through a static handler set in
 * Start, and their error codes either move to the home domain or refresh the list.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Alliance_SubUI_First : SubUIBase
{
    GameObject[] m_layout_MainGOs;
    private GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }
    enum eMain
    {
        Group_Join,
        Group_Search,
        Group_Title_AllianceInfo,
        Window_Create,
        Window_SelectBadge,
        Click_IntoJoin,
        Click_IntoSearch,
        Click_None_Full_Alliance,
        Scroll_Lanrerel_Alliance,
        Elmt_Alliance,
        Txt_Rank,
        Txt_Badge,
        Txt_Name_Leader,
        Txt_Scope,
        Txt_Declaration,
        Txt_Condtion,
        Txt_IntoJoin,
        Txt_IntoSearch,
        Txt_Tip_NoneFullStrength
    }

    /// <summary>
    /// Shared by both pages; its cells read m_list_RecomandAlliance.
    /// </summary>
    LoopVerticalScrollRect m_loopScroll_Alliance;

    #region : FirstUI Assign Sub Object Key Object Class # (Page Change) #
    /// <summary>
    /// The join page, opened by OnCreateUI. The search page's SwitchPage is only held by its button
    /// binding.
    /// </summary>
    SwitchPage m_page_Initial;
    Alliance_SubUI_Create m_subUI_Create;

    /// <summary>
    /// The page being shown; null until the first OpenLableViewObj.
    /// </summary>
    SwitchPage m_page_Current;
    /// <summary>
    /// Set by OnCreateUI, run at most once by OnUICreateEnd, then cleared.
    /// </summary>
    Action m_UICreateEnd = null;
    List<AllianceNetWorkModule.Alliance> m_list_RecomandAlliance;

    /// <summary>
    /// The as cast gives null when the owning main UI is not an Alliance_MainUI.
    /// </summary>
    private Alliance_MainUI MainUI { get { return m_underWhichMainUI as Alliance_MainUI; } }

    private void Awake()
    {
        // Nineteen names, one per eMain member, in the same positions.
        m_layout_MainGOs = GetGOs("Join", "Search", "Tex", "Club_create", "SelectBadge", "Btn_join", "Btn_search", "Display", "Mask","ScrollContent_alliance_inform", "Text_1", "Text_2","Text_3","Text_4","Text_5","Text_6", "Cm_Text_Btn_join","Cm_Text_Btn_search","Text_toggle");

        m_page_Initial = CorelationPageAndSubUI<Alliance_SubUI_Join>(eMain.Click_IntoJoin, eMain.Group_Join);
        CorelationPageAndSubUI<Alliance_SubUI_Search>(eMain.Click_IntoSearch, eMain.Group_Search);
        Layout(eMain.Click_None_Full_Alliance).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_None_Full_Alliance;

        m_subUI_Create = Layout(eMain.Window_Create).AddComponent<Alliance_SubUI_Create>();
        // The badge-selection window is given to the create window, which drives it.
        m_subUI_Create.SetUI(Layout(eMain.Window_SelectBadge).AddComponent<Alliance_SubUI_SelectBadge>());

        // The template is hidden and given the handler before cloning, so each cell has the
        // component OnUpdateScrollElement fetches.
        Layout(eMain.Elmt_Alliance).SetActive(false);
        Layout(eMain.Elmt_Alliance).AddComponent<AllianceInfoHandler_UIComp>();
        m_loopScroll_Alliance = Layout(eMain.Scroll_Lanrerel_Alliance).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_Alliance), OnUpdateScrollElement);
    }
    #endregion
    private void Start()
    {
        // A static setter, so it applies to every AllianceInfoHandler_UIComp, not just this list's
        // cells.
        AllianceInfoHandler_UIComp.SetClickEvent_ApplyOrCancel(OnEvent_ClickApplyToTargetAlliance);
        m_subUI_Create.SetUnderWhichMainUI(MainUI);

        Layout(eMain.Txt_IntoJoin).SetText(eGameText.UIPhrase.AllianceUI.into_join);
        Layout(eMain.Txt_IntoSearch).SetText(eGameText.UIPhrase.AllianceUI.into_search);
        Layout(eMain.Txt_Tip_NoneFullStrength).SetText(eGameText.UIPhrase.AllianceUI.tip_not_full_member);
        GetGO(Layout(eMain.Click_IntoSearch).transform, "Bg_Text").SetText(eGameText.UIPhrase.AllianceUI.into_search);
        GetGO(Layout(eMain.Click_IntoJoin).transform, "Bg_Text").SetText(eGameText.UIPhrase.AllianceUI.into_join);

        Layout(eMain.Txt_Rank).SetText(eGameText.UIPhrase.AllianceUI.rank);
        Layout(eMain.Txt_Badge).SetText(eGameText.UIPhrase.AllianceUI.badge);
        Layout(eMain.Txt_Name_Leader).SetText(eGameText.UIPhrase.AllianceUI.name_leader);
        Layout(eMain.Txt_Scope).SetText(eGameText.UIPhrase.AllianceUI.scope);
        Layout(eMain.Txt_Declaration).SetText(eGameText.UIPhrase.AllianceUI.decarelative);
        Layout(eMain.Txt_Condtion).SetText(eGameText.UIPhrase.AllianceUI.condition);
    }

    private SwitchPage CorelationPageAndSubUI<T>(eMain ieMain_ClickGO, eMain ieMain_SubUI) where T : SubUIBase
    {
        SwitchPage _switchPage = CreateSwitchPage<T>(ieMain_ClickGO, ieMain_SubUI);
        // The button passes this page's SwitchPage to OnSwitchLablePage on click.
        Layout(ieMain_ClickGO).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<SwitchPage>(_switchPage, OnSwitchLablePage,"-1");
        return _switchPage;
    }
    private SwitchPage CreateSwitchPage<T>(eMain ieMain_ClickGO, eMain ieMain_SubUI) where T : SubUIBase
    {
        return new SwitchPage(CreateOnOffBtnLayout(ieMain_ClickGO), AddSubUI<T>(ieMain_SubUI));
    }
    private T AddSubUI<T>(eMain ieMain) where T : SubUIBase
    {
        T _subUIBase = Layout(ieMain).AddComponent<T>();
        // Sub-UIs start hidden; SwitchPage.OnState shows them.
        _subUIBase.gameObject.SetActive(false);
        return _subUIBase;
    }
    private OnOffBtnLayout CreateOnOffBtnLayout(eMain ieMain)
    {
        // The "Checkmark" child marks the selected tab and "Background" marks the unselected one.
        return new OnOffBtnLayout(GetGO(Layout(ieMain).transform, "Checkmark"), GetGO(Layout(ieMain).transform, "Background"));
    }
    private void OnUpdateScrollElement(Transform iElementTrans,int iIdx)
    {
            AllianceInfoHandler_UIComp _handler = iElementTrans.GetComponent<AllianceInfoHandler_UIComp>();
        // iIdx stays in range because SetScrollElement sets the list and totalCount together.
        _handler.SetAlliacneInfo(m_list_RecomandAlliance[iIdx]);
    }

    private void OnSwitchLablePage(bool iBool, SwitchPage iSwitchPage)
    {
        PlaySE("03_SwitchPage");
        OpenLableViewObj(iSwitchPage);
    }

    public bool IsNoneFullStrength()
    {
        // The filter state is read from the Toggle on the button object itself.
        return Layout(eMain.Click_None_Full_Alliance).GetComponent<Toggle>().isOn;
    }
    public void SetToggleState_None_Full_Member(bool iIsState)
    {
        Layout(eMain.Click_None_Full_Alliance).GetComponent<Toggle>().isOn = iIsState;
    }
    private bool IsCurrentReview_Join() { return m_page_Current.SubUI is Alliance_SubUI_Join; }
    private bool IsCurrentReview_Search() { return m_page_Current.SubUI is Alliance_SubUI_Search; }
    private void OpenLableViewObj(SwitchPage iSwitchPage)
    {
        // Clicking the page already shown does nothing; otherwise the previous page, if any, is
        // hidden first.
        if (m_page_Current != iSwitchPage)
        {
            if(m_page_Current != null)
            {
                m_page_Current.OffState();
            }
        }
        else
        {
            return;
        }
        m_page_Current = iSwitchPage;
        iSwitchPage.OnState();

        // The newly shown join or search page is handed this screen so it can lay itself out.
        if(IsCurrentReview_Join()) { (iSwitchPage.SubUI as Alliance_SubUI_Join).OnLayoutSetting(this); }
        else if(IsCurrentReview_Search()) { (iSwitchPage.SubUI as Alliance_SubUI_Search).OnLayoutSetting(this); }
    }


    private void OnClick_None_Full_Alliance()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (IsCurrentReview_Join())
        {
            Alliance_SubUI_Join _joinUI = m_page_Current.SubUI as Alliance_SubUI_Join;
            // If the page already holds a list, it is re-filtered locally; otherwise the list is
            // requested again with the current filter.
            if (_joinUI.IsExistCommendList())
            {
                _joinUI.OnResetScroll_None_Full_Strength();
            }
            else
            {
                OnRe_Require_AllianceList(_joinUI.GetCheckListReq());
            }
        }
        else if(IsCurrentReview_Search())
        {
            Alliance_SubUI_Search _searchUI = m_page_Current.SubUI as Alliance_SubUI_Search;
            if (_searchUI.IsExistSearchList())
            {
                _searchUI.OnResetScroll_None_Full_Strength();
            }
            else
            {
                OnRe_Require_AllianceList(_searchUI.GetCheckListReq());
            }
        }
    }

    private void OnEvent_ClickApplyToTargetAlliance(AllianceNetWorkModule.OperateReq iOperateReq)
    {
        // Attached before sending. An already-joined error moves to the home domain, and a
        // condition error reloads the list only while the join page is showing.
        iOperateReq.ErrorResAction += (int iError) =>
        {
            if (iOperateReq.IsHaveBeenJoinAlliacne(iError))
            {
                MainUI.OnIntoHomeDomainFromJoinPage();
            }
            else if(iOperateReq.IsConditonError(iError) && IsCurrentReview_Join())
            {
                OnRe_Require_AllianceList((m_page_Current.SubUI as Alliance_SubUI_Join).GetCheckListReq());
            }
        };
        Require_AllianceOperation(iOperateReq);
    }

    public void OnIntoCreateAlliancePage()
    {
        Layout(eMain.Window_Create).GetComponent<Alliance_SubUI_Create>().OnLayoutSettiing();
    }

    // This Function use on AllianceFirst Set Complete Event, Because FirstUI View Delay AfterEvent of LoadEvent.
    public void OnCreateUI(Action iUICreateEnd)
    {
        m_UICreateEnd = iUICreateEnd;
        OpenLableViewObj(m_page_Initial); // Set & Activate First View
    }

    public void OnUICreateEnd()
    {
        if(m_UICreateEnd != null)
        {
            m_UICreateEnd();
            m_UICreateEnd = null;
        }
    }


    public void OnAllianceInfo()
    {
        Layout(eMain.Group_Title_AllianceInfo).SetActive(true);
        Layout(eMain.Click_None_Full_Alliance).SetActive(true);
    }
    public void OffAllianceInfo()
    {
        Layout(eMain.Group_Title_AllianceInfo).SetActive(false);
        Layout(eMain.Click_None_Full_Alliance).SetActive(false);
    }


    public void SetScrollElement(AllianceNetWorkModule.CheckListReq iCheckListReq)
    {
        // Picks the full or not-full list according to the toggle.
        SetScrollElement(iCheckListReq.GetList_Alliance(IsNoneFullStrength()));
    }
    public void SetScrollElement(List<AllianceNetWorkModule.Alliance> iList_RecomandAlliance)
    {
        m_list_RecomandAlliance = iList_RecomandAlliance;
        m_loopScroll_Alliance.totalCount = iList_RecomandAlliance.Count;
        // Restarts the scroll from its first cell after the count changes.
        m_loopScroll_Alliance.RefillCells(0);
    }


    private void Require_AllianceOperation(AllianceNetWorkModule.OperateReq iOperateReq)
    {
        MainUI.Require_AllianceOperation(iOperateReq);
    }
    public void Require_QuicklyApply()
    {
        AllianceNetWorkModule.OperateReq _operateReq = AllianceNetWorkModule.OperateReq.ToQuickyJoin();
        // A successful quick join moves straight to the home domain.
        _operateReq.ResponseAction += MainUI.OnIntoHomeDomainFromJoinPage;
        Require_AllianceOperation(_operateReq);
    }
    public void Require_AllianceList(AllianceNetWorkModule.CheckListReq iCheckListReq)
    {
        MainUI.Require_CheckList_Alliacne(iCheckListReq); // => Alliance_MainUI
    }
    private void OnRe_Require_AllianceList(AllianceNetWorkModule.CheckListReq iCheckListReq)
    {
        // Applies the current toggle to the request. The response fills the scroll and hides the
        // loading view.
        iCheckListReq.SetFilter(IsNoneFullStrength());
        iCheckListReq.ResponseAction += () =>
        {
            SetScrollElement(iCheckListReq);
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        };

        Require_AllianceList(iCheckListReq);
    }

    /// <summary>
    /// Pairs a tab's on/off visuals with the sub-UI it shows, so switching pages toggles both
    /// together.
    /// </summary>
    class SwitchPage
    {
        SubUIBase m_subUI;
        OnOffBtnLayout m_lable;
        public SwitchPage(OnOffBtnLayout iLable, SubUIBase iSubUI)
        {
            m_subUI = iSubUI;
            m_lable = iLable;
        }

        public void OnState()
        {
            m_subUI.gameObject.SetActive(true);
            m_lable.OnState();
        }
        public void OffState()
        {
            m_subUI.gameObject.SetActive(false);
            m_lable.OffState();
        }

        public SubUIBase SubUI { get { return m_subUI; } }
    }


    /// <summary>
    /// Holds two objects, of which exactly one is active after either call.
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
    }
}
