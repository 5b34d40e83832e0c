/*
 * Shows one alliance as a list entry with its name, leader, level and member counts, recruit
 * message, requirements and badge, plus an apply and a cancel-apply button. Awake binds the named
 * child objects and the click handlers. Start sets the button labels. SetAlliacneInfo fills in the
 * data and sets which button is visible. A click builds an apply or cancel request for the stored
 * alliance and hands it to one static callback shared by every instance. When that request gets a
 * response, the buttons are refreshed from the alliance's updated state.
 */
using UnityEngine;

public class AllianceInfoHandler_UIComp : SubUIBase
{
    enum eMain
    {
        Click_Apply,
        Click_CantApply,
        Root_BadgeIcon,
        Txt_Leader,
        Txt_AllianceName,
        Txt_Scope,
        Txt_Message,
        Txt_Limit_Condition,
        Txt_Click_Apply,
        Txt_Click_Cancel
    }
    GameObject[] m_layout_MainGOs;
    AllianceNetWorkModule.Alliance m_alliance;

    static System.Action<AllianceNetWorkModule.OperateReq> m_stc_OnClickEvent_ApplyOrCancel;

    /// <summary>
    /// Indexes by the enum's integer value, so the enum order must match the name order passed to
    /// GetGOs in Awake.
    /// </summary>
    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }

    void Awake()
    {
        // Each name sits at the same position as its eMain member; for example, "Btn_cancel" is
        // index 1, which is Click_CantApply.
        m_layout_MainGOs = GetGOs(new string[]
            {
                "Btn_apply",
                "Btn_cancel",
                "Badge_Root",
                "Text_PlayerName",
                "Text_AllianceName",
                "Text_LV",
                "Text_Value",
                "Text_limit",
                "Text_Btn_apply",
                "Text_Btn_cancel"
            });
        Layout(eMain.Click_Apply).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Apply;
        Layout(eMain.Click_CantApply).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Cancel;
    }

    void Start()
    {
        Layout(eMain.Txt_Click_Apply).SetText(eGameText.UIPhrase.AllianceUI.apply);
        Layout(eMain.Txt_Click_Cancel).SetText(eGameText.UIPhrase.AllianceUI.cancel_apply);
    }

    /// <summary>
    /// Builds the request from whatever alliance SetAlliacneInfo stored last. The callback set
    /// through SetClickEvent_ApplyOrCancel has to be in place before any click.
    /// </summary>
    void OnClick_Apply()
    {
        PlaySE("05_ClickToUse2");

        AllianceNetWorkModule.OperateReq iReq = AllianceNetWorkModule.OperateReq.ToApply(m_alliance);
        // Refreshes the buttons when the server answers, so the visible button follows the new
        // application state.
        iReq.ResponseAction += UpdateBtnState_ApplyAllinacne;
        m_stc_OnClickEvent_ApplyOrCancel(iReq);
    }
    void OnClick_Cancel()
    {
        PlaySE("05_ClickToUse2");
        AllianceNetWorkModule.OperateReq iReq = AllianceNetWorkModule.OperateReq.ToCancel(m_alliance);
        iReq.ResponseAction += UpdateBtnState_ApplyAllinacne;
        m_stc_OnClickEvent_ApplyOrCancel(iReq);
    }
    /// <summary>
    /// Activates the entry first, so a pooled or hidden entry shows when it is reused for another
    /// alliance.
    /// </summary>
    public void SetAlliacneInfo(AllianceNetWorkModule.Alliance iAllianceData)
    {
        base.gameObject.SetActive(true);
        m_alliance = iAllianceData;

        Layout(eMain.Txt_AllianceName).SetText(m_alliance.Name);
        Layout(eMain.Txt_Leader).SetText(m_alliance.LeaderName);
        Layout(eMain.Txt_Scope).SetText(GetGameText(eGameText.UIPhrase.AllianceUI.format_scope, m_alliance.Lv, m_alliance.Members, m_alliance.MaxMembers));
        Layout(eMain.Txt_Message).SetText(m_alliance.RecruitMessage);
        Layout(eMain.Txt_Limit_Condition).SetText(GetGameText(eGameText.UIPhrase.AllianceUI.format_recruit, m_alliance.RecruitLv, m_alliance.RecruitCondition));

        Layout(eMain.Root_BadgeIcon).GetorAddComponent<SimpleIcon>().SetIcon(m_alliance.Badge.Resource);
        UpdateBtnState_ApplyAllinacne();
    }
    /// <summary>
    /// The two buttons are set from separate checks, so both, one or neither can be visible at the
    /// same time.
    /// </summary>
    void UpdateBtnState_ApplyAllinacne()
    {
        Layout(eMain.Click_CantApply).SetActive(m_alliance.IsHasBeenApply());
        Layout(eMain.Click_Apply).SetActive(m_alliance.IsCanApply());
    }
    /// <summary>
    /// Assigns a static field, so the last call replaces the handler for every entry.
    /// </summary>
    public static void SetClickEvent_ApplyOrCancel(System.Action<AllianceNetWorkModule.OperateReq> iOnClickEvent)
    {
        m_stc_OnClickEvent_ApplyOrCancel = iOnClickEvent;
    }
}
