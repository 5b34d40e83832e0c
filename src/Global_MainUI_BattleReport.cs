/*
 * Shows a scrolling list of PvP battle reports, built by cloning one hidden row template into the
 * scroll content. Awake finds the mask's ScrollRect and its content root and hides the template,
 * and Start wires the close button. ShowReport_PvP only sets the title and hands the content root
 * to the caller to fill. ShowReport_WuDouPvP fills the list itself: it puts the nested row
 * component on the template, stores the shared detail callback, then clones and lays out one row
 * per report. A click on a row sends that row's report back through the shared static callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#region PvP report
public class Global_MainUI_BattleReport : MainUIBase
{
    private GameObject m_scrollGO;
    private GameObject m_rootObj_ScrollContent;
    private GameObject m_elmt_DefenseReport;
    private ScrollRect m_scrollRect;

    public override void OnCreateUISend(params object[] iObject)
    {
       
    }
    public override void OnEscKeyCalled()
    {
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
    void Awake()
    {
        m_scrollGO = GetGO("mask");
        // Row template. Every report row is a clone of this object, made by GetInstantiate_Report.
        m_elmt_DefenseReport = GetGO("Report_List");
        
        m_scrollRect = m_scrollGO.GetComponent<ScrollRect>();
        m_rootObj_ScrollContent = m_scrollRect.content.gameObject;

        // Hidden so the template itself never shows in the list. Its clones also start inactive
        // until OnSettingLayout turns them on.
        m_elmt_DefenseReport.SetActive(false);
    }

    void Start()
    {
        GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = OnCloseClick;

        UIInitEnd();
    }

    void OnCloseClick()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    public GameObject GetInstantiate_Report()
    {
        return Instantiate(m_elmt_DefenseReport);
    }

    public void ShowReport_PvP(string iTitle, Action<GameObject> iPassScrollGObjToCallback)
    {
        var titleGO = GetGO("Military_PowerTitle_Text");

        titleGO.SetText(iTitle);
        titleGO.SetActive(true);

        // Added to the template, not to a clone, so every row the caller later clones through
        // GetInstantiate_Report already carries the component.
        m_elmt_DefenseReport.AddComponent<ReportElementHandler_UIComp>();

        iPassScrollGObjToCallback(m_rootObj_ScrollContent);
    }

    public void ShowReport_WuDouPvP(List<WuDouPvPNetWorkModule.BattleReport> iList_Report, Action<WuDouPvPNetWorkModule.BattleReport> iClick_GetDetail)
    {
        var titleGO = GetGO("Military_PowerTitle_Text");

        titleGO.SetText(eGameText.UIPhrase.SpecialWord.pvp_report);
        titleGO.SetActive(true);

        // Same idea as in ShowReport_PvP: the component goes on the template first, so each clone
        // made in the loop below has it.
        m_elmt_DefenseReport.AddComponent<Element_WuDouPvPReport>();
        // The callback is static, so it must be set before any row can be clicked. A later call
        // replaces it for all rows, including existing ones.
        Element_WuDouPvPReport.SetClick_GetDetail(iClick_GetDetail);

        foreach (var data in iList_Report)
        {
            var go = GetInstantiate_Report();
            Utility.AddChild(go, m_rootObj_ScrollContent, false);

            go.GetComponent<Element_WuDouPvPReport>().OnSettingLayout(data);
        }
    }
    // Instantiate
    class Element_WuDouPvPReport : SubUIBase
    {
        /// <summary>
        /// Each value indexes m_layout_MainGOs, so the order must match the name array in Awake.
        /// For example, ClickObj_PlayerDetail is 6 and resolves to "bg".
        /// </summary>
        enum eMain
        {
            TxtObj_PlayerName,
            Txt_FightingPowerValue,
            IconObj_Success,
            IconObj_Failure,
            TxtObj_ReportTime,
            RootObj_PlayerIcon,
            ClickObj_PlayerDetail,
            Txt_FightingPower,
            UIbg_FightingPower,
            Click_CheckBattleNumerical,
            Group_Rank,
            Txt_Rank_Previously,
            Txt_Rank_New,
            Txt_Rank,
        }

        GameObject[] m_layout_MainGOs;

        WuDouPvPNetWorkModule.BattleReport m_report;

        /// <summary>
        /// Shared by every row. SetClick_GetDetail sets it once per list.
        /// </summary>
        static Action<WuDouPvPNetWorkModule.BattleReport> m_stc_click_GetDetail;

        GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }

        void Awake()
        {
			//Reference
            m_layout_MainGOs = GetGOs(
                new string[]
                {
                    "ReportName_Text",
                    "FightingForce_Text",
                    "Success_img",
                    "Failure_img",
                    "Repor_Time",
                    "Icon",

                    "bg",
                    "Title_Text1",
                    "img",
                    "Data_Btn",

                    "Rank",
                    "RankNumberOld_Text",
                    "RankNumberNew_Text",
                    "Rank_Text1",
                }
                );

            Layout(eMain.ClickObj_PlayerDetail).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReviewDetail;
            Layout(eMain.Click_CheckBattleNumerical).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckBattleNumerical;
            // The rank group starts hidden. Only OnSettingLayout for a lost battle turns it on.
            Layout(eMain.Click_CheckBattleNumerical).SetActive(true);
            Layout(eMain.Group_Rank).SetActive(false);
        }
        void Start()
        {
            // Start runs after OnSettingLayout has activated the row, so these fixed labels are
            // set once per row.
            Layout(eMain.Txt_FightingPower).SetText(eGameText.UIPhrase.PvPUI.team_fight_power);
            Layout(eMain.Txt_Rank).SetText(eGameText.UIPhrase.WuDouPvPUI.rank);
        }

        void OnClick_ReviewDetail()
        {
            PlaySE("01_ClickInto");
            // Both click handlers set a mode on the same report before passing it on, so the
            // callback can tell which button was pressed.
            m_report.SetBaseInfoType();
            m_stc_click_GetDetail(m_report);
        }
        void OnClick_CheckBattleNumerical()
        {
            PlaySE("01_ClickInto");
            m_report.SetBattleNumerical();
            m_stc_click_GetDetail(m_report);
        }
        public void OnSettingLayout(WuDouPvPNetWorkModule.BattleReport iReport)
        {
            // Clones of the inactive template arrive inactive. Activating here lets Awake run when
            // the parent is active, so m_layout_MainGOs is filled before Layout is used below.
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            m_report = iReport;

            bool queryWin_isLose = !iReport.IsWin;

            Layout(eMain.IconObj_Success).SetActive(iReport.IsWin);
            Layout(eMain.IconObj_Failure).SetActive(queryWin_isLose);

            Layout(eMain.TxtObj_PlayerName).SetText(iReport.Name);
            Layout(eMain.Txt_FightingPowerValue).SetText(iReport.FightingPower.ToString());
            Layout(eMain.TxtObj_ReportTime).SetText(iReport.Time);

            Layout(eMain.RootObj_PlayerIcon).GetorAddComponent<CachePlayerIcon_SubUI>().SetBehalfRole(iReport.PlayerIcon);

            // On a win this block is skipped and the rank group stays hidden from Awake. On a loss
            // the old and new rank values are shown.
            if (queryWin_isLose)
            {
                Layout(eMain.Group_Rank).SetActive(queryWin_isLose);

                Layout(eMain.Txt_Rank_Previously).SetText(iReport.Rank_Previously.ToString());
                Layout(eMain.Txt_Rank_New).SetText(iReport.Rank_New.ToString());
            }
        }
        public static void SetClick_GetDetail(Action<WuDouPvPNetWorkModule.BattleReport> iClick_GetDetail)
        {
            m_stc_click_GetDetail = iClick_GetDetail;
        }
    }
}
#endregion
