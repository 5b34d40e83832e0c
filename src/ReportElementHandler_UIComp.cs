/*
 * A battle report row that shows win or loss, the opponent's name, team power, report time and
 * portrait; clicking the portrait frame requests the opponent's details through a shared main UI.
 * It keeps its own static load countdown: each OnActive adds one and each portrait that finishes
 * loading takes one away. When the count returns to zero, the action set by OverUILoadCallBack
 * runs once and is cleared. Set_PvP_SubUI_Main and SetReportInfo must both be called before a row
 * is activated or clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReportElementHandler_UIComp : SubUIBase
{
    private GameObject[] m_layout_MainGO;
    private static PvP_MainUI m_stc_pvp_MainUI = null;
    private PvPNetWorkModule.PvP_BattleReport m_report;

    public static void Set_PvP_SubUI_Main(PvP_MainUI iPvP_SubUI_Main)
    {
        m_stc_pvp_MainUI = iPvP_SubUI_Main;
    }

    enum eMain
    {
        TxtObj_PlayerName,
        Txt_FightingPowerValue,
        IconObj_Success,//成功显示
        IconObj_Failure,//失败显示
        TxtObj_ReportTime,
        RootObj_PlayerIcon,
        ClickObj_PlayerDetail, //玩家头像，玩家详细信息
        Txt_FightingPower,
        UIbg_FightingPower,
        Click_CheckBattleNumerical,
        Group_Rank
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGO[(int)ieMain];
    }

    private void Awake()
    {
        // The name order must match eMain one to one, because the enum value indexes this array.
        m_layout_MainGO = GetGOs(new string[] { "ReportName_Text", "FightingForce_Text", "Success_img", "Failure_img", "Repor_Time", "Icon", "bg", "Title_Text1", "img", "Data_Btn", "Rank" });
        Layout(eMain.ClickObj_PlayerDetail).AddComponent<BtnClickEvent>().OnBtnClickCall = OnReviewPlayerDetail;
        Layout(eMain.Group_Rank).SetActive(false);
        Layout(eMain.Click_CheckBattleNumerical).SetActive(false);
    }  


    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_FightingPower), eGameText.UIPhrase.PvPUI.team_fight_power);
    }

    private void OnReviewPlayerDetail()
    {
        PvPNetWorkModule.PvP_PlayerDetailRequest _request = new PvPNetWorkModule.PvP_PlayerDetailRequest(m_report);
        m_stc_pvp_MainUI.Request_PlayerDetail(_request);
    }

    public void SetReportInfo(PvPNetWorkModule.PvP_BattleReport iReport)
    {
        m_report = iReport;
    }

    /// <summary>
    /// Unlike the counter in the player row base class, this one is raised per activated row rather
    /// than set up front.
    /// </summary>
    static int m_stc_LoadUICounter = 0;
    static Action m_stc_UILoadOverCallBack = null;
    public void OnActive()
    {
        base.gameObject.SetActive(true);
        Layout(eMain.IconObj_Success).SetActive(m_report.IsWin);
        Layout(eMain.IconObj_Failure).SetActive(!m_report.IsWin);
        ExtendFunction.SetText(Layout(eMain.TxtObj_PlayerName), m_report.Name);
        ExtendFunction.SetText(Layout(eMain.Txt_FightingPowerValue), m_report.FightingPower.ToString());
        ExtendFunction.SetText(Layout(eMain.TxtObj_ReportTime), m_report.ReportTime);
        // Counted before the icon request, so a callback that fires at once still finds the count
        // above zero.
        IncreaseLoadUICount();
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(m_report.GetIconClz(), PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClz, iPlayerIcon) =>
        {
            Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, Layout(eMain.RootObj_PlayerIcon));
            ExecuteUILoadOverCallBack();
        });

    }
    private void IncreaseLoadUICount()
    {
        m_stc_LoadUICounter++;
    }
    /// <summary>
    /// If three rows are activated before any portrait returns, the count is 3, and the third
    /// portrait brings it to 0 and runs the action.
    /// </summary>
    private void ExecuteUILoadOverCallBack()
    {
        if (m_stc_LoadUICounter > 0)
        {
            m_stc_LoadUICounter--;
            if (m_stc_LoadUICounter == 0)
            {
                if (m_stc_UILoadOverCallBack != null)
                    m_stc_UILoadOverCallBack();
                m_stc_UILoadOverCallBack = null;
            }
        }

    }
    /// <summary>
    /// Sets only the action; if the count is already zero, it waits until a later activation and
    /// load bring the count back to zero.
    /// </summary>
    public static void OverUILoadCallBack(Action iUILoadOverCallBack)
    {
        m_stc_UILoadOverCallBack = iUILoadOverCallBack;
    }
}
