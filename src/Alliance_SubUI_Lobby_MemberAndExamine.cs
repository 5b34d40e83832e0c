/*
 * Shows a scrolling list of alliance players in the lobby: either the current members or the
 * applicants waiting for approval. OnSettingLayout has to run first, because it stores the lobby
 * sub-UI that every later request and count goes through. It then asks that sub-UI for one of the
 * two lists, depending on IsOnMemberPage. The list is kept in m_list_CheckList, and the loop
 * scroll pulls rows from it by index. Row buttons report back through static callbacks registered
 * in Awake. Agree and reject requests carry OnRefillScroll as their response action, so a server
 * answer redraws the list, the red dot, the one-key buttons and the counts.
 */
using System;
using System.Collections.Generic;
using eGameText;
using UnityEngine;
using UnityEngine.UI;

public class Alliance_SubUI_Lobby_MemberAndExamine : SubUIBase
{
    /// <summary>
    /// Positions must match the name order passed to GetGOs in Awake, because Layout indexes the
    /// array by the enum value.
    /// </summary>
    private enum eMain
    {
        Click_OneKey_ToAgree, Click_OneKey_ToReject,
        Scroll_PlayerLanrerel, Elmt_Player,
        Txt_Member, Txt_Count, Txt_MaxAmount,
        
        Txt_OneKeyToAgree, Txt_OneKeyToReject,
    }   private GameObject[] m_layout_MainGOs;  private GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }

    private LoopVerticalScrollRect m_loopScroll_PlayerList;
    private Alliance_SubUI_Lobby m_lobbyUI;
    private List<AllianceNetWorkModule.Member> m_list_CheckList;

    void Awake()
    {
        m_layout_MainGOs = GetGOs("Btn_yes", "Btn_refuseall", "Members_Mask", "ScrollContent_alliance_visitors", "Tex_member", "Tex_memberNum", "Tex_memberTottleNum",
                                  "Text_Btn_yes",   "Text_Btn_refuseall");
        // The element is only a template for the scroll rows. Element_Player.OnSettingLayout
        // reactivates a row when it is filled.
        Layout(eMain.Elmt_Player).SetActive(false);
        // OnUpdateScrollElmt_Player calls GetComponent<Element_Player> on every row it is handed,
        // so the component goes on the template before the scroll is initialised.
        Layout(eMain.Elmt_Player).AddComponent<Element_Player>();
        m_loopScroll_PlayerList  = Layout(eMain.Scroll_PlayerLanrerel).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_Player), OnUpdateScrollElmt_Player);

        // The callbacks are static, so each Awake overwrites them. Rows of any instance then call
        // the handlers of the panel that woke last.
        Element_Player.SetClickEvent_Detail(OnEvent_ClickPlayerDetail);
        Element_Player.SetClickEvent_AgreeOrReject(OnEvent_ClickAgreeOrReject);

        Layout(eMain.Click_OneKey_ToAgree)  .AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_OneKeyAgree;
        Layout(eMain.Click_OneKey_ToReject) .AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_OneKeyReject;
    }
    void Start()
    {
        Layout(eMain.Txt_OneKeyToAgree) .SetText(eGameText.UIPhrase.AllianceUI.one_key_agree);
        Layout(eMain.Txt_OneKeyToReject).SetText(eGameText.UIPhrase.AllianceUI.one_key_reject);
        Layout(eMain.Txt_Member)        .SetText(eGameText.UIPhrase.AllianceUI.member);
    }
    /// <summary> 當 滾動列表 要更新其元素時 </summary>
    private void OnUpdateScrollElmt_Player(Transform iElmt_Player, int iIdx)
    {
        // The index comes from the loop scroll and stays below totalCount, which SetScrollElement
        // sets from m_list_CheckList.Count.
        iElmt_Player.GetComponent<Element_Player>().OnSettingLayout(m_list_CheckList[iIdx]);
    }

    private void OnClick_OneKeyAgree()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // One-key agree goes through a dedicated lobby request, while one-key reject reuses the
        // single-player examine request built by ToOneKeyReject. Both refresh the list through
        // OnRefillScroll.
        m_lobbyUI.Require_OneKeyToAgree(OnRefillScroll);
    }
    private void OnClick_OneKeyReject()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        AllianceNetWorkModule.ExamineReq _examineReq = AllianceNetWorkModule.ExamineReq.ToOneKeyReject();
        // The refresh handler is attached before the request is sent, so the response callback is
        // already in place.
        _examineReq.ResponseAction          += OnRefillScroll;
        m_lobbyUI.Require_ExaminePlayer(_examineReq);
    }

    private void OnEvent_ClickPlayerDetail(Element_Player iElement_Player)  { m_lobbyUI.Require_PlayerDetail(iElement_Player.ToMember()); }
    private void OnEvent_ClickAgreeOrReject(AllianceNetWorkModule.ExamineReq iExamineReq)
    {
        iExamineReq.ResponseAction  += OnRefillScroll;
        m_lobbyUI.Require_ExaminePlayer(iExamineReq);
    }

    /// <summary>
    /// Only the examine page uses this callback, so only that page turns the one-key buttons back
    /// on. The member page passes SetScrollElement directly, and the buttons stay hidden from
    /// OnSettingLayout.
    /// </summary>
    private void OnEvent_GetExamineCheckList(List<AllianceNetWorkModule.Member> iList_Member)
    {
        SetScrollElement        (iList_Member);
        OnUpdateState_OneKeyFunc();
    }

    private void OffActive_OneKeyTo_Agree_Reject()
    {
        Layout(eMain.Click_OneKey_ToAgree)  .SetActive(false);
        Layout(eMain.Click_OneKey_ToReject) .SetActive(false);
    }
    private void SetSubUI(Alliance_SubUI_Lobby iLobbySubUI)                    { m_lobbyUI             = iLobbySubUI;      }

    private void SetScrollElement(List<AllianceNetWorkModule.Member> iList_Player)
    {
        m_list_CheckList = iList_Player;
        SetScrollElement();
    }
    private void SetScrollElement()
    {
        // Setting totalCount before RefillCells_Current makes the scroll request exactly Count
        // rows, so indexes 0 to Count-1 reach OnUpdateScrollElmt_Player.
        m_loopScroll_PlayerList.totalCount = m_list_CheckList.Count;
        m_loopScroll_PlayerList.RefillCells_Current();
    }
    private bool IsExistCheckList()
    {
        // Needs a list stored by SetScrollElement. An empty list returns false, which hides both
        // one-key buttons.
        return m_list_CheckList.Count > 0;
    }
    private void OnUpdateState_OneKeyFunc()
    {
        bool _isExist = IsExistCheckList();
        Layout(eMain.Click_OneKey_ToAgree)  .SetActive(_isExist);
        Layout(eMain.Click_OneKey_ToReject) .SetActive(_isExist);
    }

    private Element_Player GetTargeElementOnScroll(AllianceNetWorkModule.Member iTargetMember)
    {
        // FindIndex returns -1 when the member is not in the current list, and that value is
        // passed to GetDataIndexObject unchanged.
        int         _idx = m_list_CheckList.FindIndex(iMember => iMember == iTargetMember);
        return          m_loopScroll_PlayerList.GetDataIndexObject(_idx).GetComponent<Element_Player>();
    }


    #region PulicFunc.
    /// <summary>
    /// Setting Layout Call from Lobby_SubUI
    /// </summary>
    public void OnSettingLayout(Alliance_SubUI_Lobby iLobbySubUI)
    {
        SetSubUI                (iLobbySubUI);
        OnUpdatePlayerCount     ();
        // The one-key buttons start hidden on both pages. On the examine page they reappear once
        // the list arrives and is non-empty.
        OffActive_OneKeyTo_Agree_Reject();
        if (iLobbySubUI.IsOnMemberPage())   m_lobbyUI.GetListPlayer_AllianceMember   (SetScrollElement);
        else                                m_lobbyUI.GetListPlayer_ToBeExamine      (OnEvent_GetExamineCheckList);
    }
    public void OnUpdateVocation_TargetMember(AllianceNetWorkModule.Member iTargetMember)
    {
        Element_Player _element = GetTargeElementOnScroll(iTargetMember);
        // Unity's bool conversion on the component skips the update when no live element is found.
        if (_element)   _element.OnUpdate_Vocation();
    }
    /// <summary>
    /// 滾動清單 刷新訊息
    /// </summary>
    public void OnRefillScroll()
    {
        // The stored list is re-read here, so the scroll shows whatever Count the list holds after
        // the response. The lobby log is then flagged for update.
        SetScrollElement    ();
        m_lobbyUI .SetNeedUpdateLog();
        SetRedDotState      ();
        OnUpdatePlayerCount ();
    }

    private void SetRedDotState()
    {
        // The red dot and one-key buttons belong only to the examine page. On the member page the
        // refresh stops at the scroll and counts.
        if (!m_lobbyUI.IsOnMemberPage())
        {
            m_lobbyUI                   .OnRedDotClose_Lobby();
            OnUpdateState_OneKeyFunc    ();
        }
    }
    private void OnUpdatePlayerCount()
    {
        Layout(eMain.Txt_Count)     .SetText(m_lobbyUI.Count_AllianceMember.ToString());
        // The maximum member count is formatted through the fraction2 phrase, next to the current
        // count shown in Txt_Count.
        Layout(eMain.Txt_MaxAmount) .SetText(eGameText.UIPhrase.Global.fraction2,  m_lobbyUI.Count_MaxMember);
    }
    #endregion

    #region ElementPlayer
    /// <summary>
    /// One row of the player scroll. It fills its texts and icon from a Member and routes its three
    /// buttons to the static handlers set by the outer panel.
    /// </summary>
    private class Element_Player : SubUIBase
    {
        private enum eMain
        {
            Click_Detail, Click_Agree, Click_Reject, Root_PlayerIcon,
            Group_Member, Group_Examine,
            Txt_Name, Txt_Lv, Txt_Hv, Txt_FightPower, Txt_LoginTime,
            Txt_Vocation, Txt_Vocation_Value, Txt_Donate, Txt_Donate_Value,
        }   private GameObject[] m_layout_MainGOs;  private GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }
        private GameObject Child(eMain ieMain, string iChildName)       { return GetGO(Layout(ieMain).transform, iChildName); }
        private CachePlayerIcon_SubUI m_cachePlayerIcon;
        private AllianceNetWorkModule.Member m_member;

        /// <summary>
        /// These handlers are shared by every row, so a row never needs a reference back to its
        /// panel.
        /// </summary>
        private static Action<Element_Player>               m_stc_OnClickEvent_ReviewDetail;
        private static Action<AllianceNetWorkModule.ExamineReq>  m_stc_OnClickEvent_AgreeOrReject;

        void Awake()
        {
            m_layout_MainGOs = GetGOs("box", "Agree_BTN", "Refuse_BTN", "heroSelect_Icon",
                                      "Group_Member", "Group_Examine",
                                      "Txt_Name", "Txt_Lv", "Txt_Vip", "Txt_FightPower", "Txt_LoginTime",
                                      "Txt_Vocation", "Txt_Vocation_Value", "Txt_Donate", "Txt_Donate_Value");
            m_cachePlayerIcon       = Layout(eMain.Root_PlayerIcon).AddComponent<CachePlayerIcon_SubUI>();

            Layout(eMain.Click_Agree)   .AddComponent<BtnClickEvent>().OnBtnClickCall   = OnClick_Agree;
            Layout(eMain.Click_Reject)  .AddComponent<BtnClickEvent>().OnBtnClickCall   = OnClick_Reject;
            Layout(eMain.Click_Detail)  .AddComponent<BtnClickEvent>().OnBtnClickCall   = OnClick_ReviewDetail;
        }
        void Start()
        {
            Layout(eMain.Txt_Vocation)          .SetText(eGameText.UIPhrase.AllianceUI.vocation);
            Layout(eMain.Txt_Donate)            .SetText(eGameText.UIPhrase.AllianceUI.aggregate_contribution);
            Child(eMain.Click_Agree, "Text")    .SetText(eGameText.UIPhrase.AllianceUI.agree);
            Child(eMain.Click_Reject, "Text")   .SetText(eGameText.UIPhrase.AllianceUI.reject);
        }

        #region Private
        private void OnClick_ReviewDetail()
        {
            PlaySE("01_ClickInto");
            m_stc_OnClickEvent_ReviewDetail(this);
        }
        private void OnClick_Agree()
        {
            PlaySE      ("05_ClickToUse2");
            OnRequestOperate(m_member.ToAgree());
        }
        private void OnClick_Reject()
        {
            PlaySE      ("05_ClickToUse2");
            OnRequestOperate(m_member.ToReject());
        }

        private void OnRequestOperate(AllianceNetWorkModule.ExamineReq iExamineReq)
        {
            // If no panel has registered a handler yet, the click only plays its sound.
            if (m_stc_OnClickEvent_AgreeOrReject != null)   m_stc_OnClickEvent_AgreeOrReject(iExamineReq);
        }
        #endregion
        #region PublicFunc.
        public void OnSettingLayout(AllianceNetWorkModule.Member iMember)
        {
            // Rows come from the inactive template, so the first fill has to switch the row on.
            if (!gameObject.activeSelf) gameObject.SetActive(true);
            m_member = iMember;
            // The two groups follow separate checks on the member, so a row shows the examine
            // buttons, the member details, both, or neither.
            Layout(eMain.Group_Examine) .SetActive(iMember.IsExaminePlayer());
            Layout(eMain.Group_Member)  .SetActive(iMember.IsOwnedAlliance());

            Layout(eMain.Txt_Name)      .SetText(iMember.Player_Name);
            Layout(eMain.Txt_Lv)        .SetText(eGameText.UIPhrase.Global.lv_text,         iMember.Player_LV.ToString());
            // The VIP text is always written, but it is shown only when the project setting
            // Get_VipState is on.
            Layout(eMain.Txt_Hv)        .SetText(eGameText.UIPhrase.Global.vip_text,        iMember.Player_HV.ToString());             Layout(eMain.Txt_Hv).SetActive(RPS_ProjectSettings.Get_VipState);
            Layout(eMain.Txt_FightPower).SetText(eGameText.UIPhrase.Global.fight_Power,     iMember.Player_FightingForce);
            Layout(eMain.Txt_LoginTime) .SetText(iMember.LastLoginTime);
            // Vocation and donation are filled only while the member group is visible, so rows for
            // applicants keep their previous values hidden.
            if (Layout(eMain.Group_Member).activeSelf)
            {
                OnUpdate_Vocation           ();
                Layout(eMain.Txt_Donate_Value).SetText(iMember.DonateValue.ToString());
            }

            m_cachePlayerIcon.SetBehalfRole(iMember.IconClz);
        }
        public void OnUpdate_Vocation()
        {
            // Reads m_member, so it needs a prior OnSettingLayout. OnUpdateVocation_TargetMember
            // calls it to refresh one row without rebuilding the list.
            Layout(eMain.Txt_Vocation_Value).SetText(m_member.ToVocation());
        }
        public AllianceNetWorkModule.Member ToMember() { return m_member; }

        public static void SetClickEvent_Detail(Action<Element_Player> iOnClickEvent)
        {
            m_stc_OnClickEvent_ReviewDetail = iOnClickEvent;
        }
        public static void SetClickEvent_AgreeOrReject(Action<AllianceNetWorkModule.ExamineReq> iOnClickEvent)
        {
            m_stc_OnClickEvent_AgreeOrReject = iOnClickEvent;
        }
        #endregion
    }
    #endregion
}
