/*
 * Shows a popup when the player's rank has dropped: Awake hides it and wires the background click
 * to close it, the main screen calls OnActive after entering the stage, and OnActive shows it and
 * writes the previous and current ranks read through the owning main screen.
 */
using UnityEngine;

public class WuDouRankDown_SubUI : SubUIBase 
{
    private GameObject[] m_layout_GOs;
    private enum eMain
    {
        Click_backbround,
        Txt_Title,
        Txt_Rank_Before,
        Txt_Rank_Current,
        Txt_Tip_GoToCheckReport,
        Txt_Tip_ClickContinue,
    }

    GameObject Layout(eMain ieMain)
    {
        return m_layout_GOs[(int)ieMain];
    } 
    /// <summary>
    /// Casts the owning main UI that AddSubUIView set; the result is null if the owner is a
    /// different main UI type.
    /// </summary>
    WuDouPvP_MainUI MainUI { get { return (m_underWhichMainUI as WuDouPvP_MainUI); } }
    void Awake()
    {
        // Layout
        {
            m_layout_GOs = GetGOs(
                new string[]{
                    "bg",
                    "RankTitle_Text",
                    "RankNumberOld_Text",
                    "RankNumberNew_Text",
                    "GoToInfo_Text",
                    "Tip_Text",
                }
            );
        }

        SetClickComponent(eMain.Click_backbround, OnClick_Background);
        // Hiding in Awake keeps the popup off until the main screen calls OnActive.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Static texts are set once, while the rank numbers are rewritten on every OnActive because
    /// they change after each battle.
    /// </summary>
    void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_Title), eGameText.UIPhrase.WuDouPvPUI.rank_downstair);
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_GoToCheckReport), eGameText.UIPhrase.WuDouPvPUI.tip_go_to_check_report);
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_ClickContinue), eGameText.UIPhrase.WuDouPvPUI.tip_click_to_continue);
    }

    void SetClickComponent(eMain ieMain, System.Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Layout(ieMain), iClickAction, iInputId);
    }

    void OnClick_Background()
    {
        PlaySE("02_ClickBack");

        gameObject.SetActive(false);
    }

    public void OnActive()
    {
        gameObject.SetActive(true);

        // Both values come from the network module through the main screen: the rank before
        // entering the battle and the current rank.
        ExtendFunction.SetText(Layout(eMain.Txt_Rank_Before), MainUI.Rank_Preivously.ToString());
        ExtendFunction.SetText(Layout(eMain.Txt_Rank_Current), MainUI.Rank_Current.ToString());
    }
}
