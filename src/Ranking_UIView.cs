/*
 * Drives a ranking screen with one tab per rank type. Clicking a tab stores the page, rewrites the
 * column headings and asks RankingModule for that type's data. The reply fills a recycled vertical
 * scroll list with one row per entry, plus a separate row for the player's own rank, or shows tip
 * text when there is nothing to show. Every row, the player's own included, is a copy of one
 * template object carrying Element_Rank. Element_Rank switches between a player layout and a team
 * layout for each entry. Awake must run before Start, because Start copies the template that Awake
 * prepares.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class Ranking_UIView : MainUIBase
{
    #region 呼叫時送出的參數值


    #endregion
    #region UI程序控制
    public override void OnCreateUISend(params object[] iObjects)
    {

    }
    public override void OnUIMessage(params object[] iObject)
    {
    }
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }
    void OnCloseSetting()
    {
    }
    public override void OnEscKeyCalled()
    {
        OnCloseSetting();

        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(gameObject);
    }
    #endregion
    #region 對應元件
    /// <summary>
    /// Names the objects looked up in Awake. The order must match the name list there, because
    /// Layout indexes the array by enum value.
    /// </summary>
    enum eMain
    {
        Click_TeamPower, Click_PlayerLv, Click_OwnedRole, Click_PvP, Click_Alliance, Click_WorldBattle_Attack, Click_WorldBattle_Defense, Elmt_RankBox, Sroll_RankLayout, Root_MyRankInfo, Txt_Tip_OnTop, Txt_Tip_OnBody,
        Txt_Rank, Txt_SocialIcon, Txt_PlayerName, Txt_BehalfIcon, Txt_Value,
    }
    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }
    /// <summary>
    /// Maps a tab to its rank type. Any value that is not a tab falls back to TeamPower.
    /// </summary>
    eRankType ToRankType(eMain ieMain_Click)
    {
        switch (ieMain_Click)
        {
            case eMain.Click_TeamPower: return eRankType.TeamPower;
            case eMain.Click_PlayerLv: return eRankType.PlayerLv;
            case eMain.Click_OwnedRole: return eRankType.OwnedRole;
            case eMain.Click_PvP: return eRankType.PvP;
            case eMain.Click_Alliance: return eRankType.Alliance;
            case eMain.Click_WorldBattle_Attack: return eRankType.WorldBattle_Attack;
            case eMain.Click_WorldBattle_Defense: return eRankType.WorldBattle_Defense;
        }
        return eRankType.TeamPower;
    }
    GameObject[] m_layout_MainGOs;

    LoopVerticalScrollRect m_loop_RankLayoutElmt;
    GameObject m_mySelfGO;
    /// <summary>
    /// Holds the rows shown in the scroll list, and OnElementUpdate_Rank indexes it by scroll
    /// position.
    /// </summary>
    List<MergeRankData> m_list_MergeRankData;
    /// <summary>
    /// Holds the page shown now, which OnClick_SwitchRankType compares against to skip reloading
    /// the same page.
    /// </summary>
    eRankType m_now_ReviewPage;
    #endregion
    #region 基本
    void Awake()
    {
        m_layout_MainGOs = GetGOs("Btn_Toggle1", "Btn_Toggle2", "Btn_Toggle3", "Btn_Toggle4", "Btn_Toggle5", "Btn_Toggle6", "Btn_Toggle7", "Rank_box_copy", "Rank_List", "Root_MyRankInfo", "Preset_Text1", "Preset_Text2",
            "Text_1", "Text_2", "Text_3", "Text_4", "Text_5"
            );

        // The rank box becomes the row template for the scroll list, which calls
        // OnElementUpdate_Rank to fill each visible row from m_list_MergeRankData.
        m_loop_RankLayoutElmt = Layout(eMain.Sroll_RankLayout).AddComponent<LoopVerticalScrollRect>().
        InitLoopScrollRect(Layout(eMain.Elmt_RankBox), OnElementUpdate_Rank);
        Layout(eMain.Elmt_RankBox).SetActive(false);
        // Adding Element_Rank to the template means every copy made from it carries the component
        // too, including the self row made in Start.
        Layout(eMain.Elmt_RankBox).AddComponent<Element_Rank>();
        OnSettingBtn_SwtichPage();
        ReturnBtnScript iReturnBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        iReturnBtn.SetReturnBtnTitleName(eSystemIDData.Ranking);
        iReturnBtn.AddReturnBtnCloseEvent(OnClick_RankingBack);
        CreateHomeButton_AndAutoAddParent();

        // The alliance tab is hidden here and, unlike the other tabs, gets no click handler in
        // OnSettingBtn_SwtichPage. The two world battle tabs get handlers but start hidden.
        Layout(eMain.Click_Alliance).SetActive(false);//2016/10/13 先關閉
        Layout(eMain.Click_WorldBattle_Attack).SetActive(false);//2016/12/07 先關閉。
        Layout(eMain.Click_WorldBattle_Defense).SetActive(false);//2016/12/07 先關閉。
    }
    void Start()
    {
        //建立自己那一塊
        m_mySelfGO = Instantiate<GameObject>(Layout(eMain.Elmt_RankBox));
        // The self row is copied from the hidden template, so it stays inactive until
        // OnElementUpdate_Rank or SetSelfWBRankContent activates it.
        Utility.AddChild(m_mySelfGO, Layout(eMain.Root_MyRankInfo), false);

        UIInitEnd();
    }
    #endregion
    #region 切換頁面
    void OnSettingBtn_SwtichPage()
    {
        AddSwitchPageEvent_andText(eGameText.UIPhrase.Ranking.battle_force, eMain.Click_TeamPower, "-1");
        AddSwitchPageEvent_andText(eGameText.UIPhrase.Ranking.player_level, eMain.Click_PlayerLv, "-1");
        AddSwitchPageEvent_andText(eGameText.UIPhrase.Ranking.role_collection, eMain.Click_OwnedRole, "-1");
        AddSwitchPageEvent_andText(eGameText.UIPhrase.Ranking.pvp_point, eMain.Click_PvP, "-1");
        AddSwitchPageEvent_andText(eGameText.UIPhrase.WorldBoss.defense, eMain.Click_WorldBattle_Defense, "-1");
        AddSwitchPageEvent_andText(eGameText.UIPhrase.WorldBoss.attack, eMain.Click_WorldBattle_Attack, "-1");
    }
    /// <summary>
    /// 為按擅換頁頁面設置固定參數及文字
    /// </summary>
    void AddSwitchPageEvent_andText(object ieGameTxt, eMain ieMain_Clikc, string iInput = "-1")
    {
        // When clicked, each tab passes its own rank type to OnClick_SwitchRankType and shows the
        // given phrase on its Cm_Text child.
        Layout(ieMain_Clikc).AddComponent<BtnClickEvent>().
            SetBtnClick_CallWithCustomObj(ToRankType(ieMain_Clikc), OnClick_SwitchRankType, iInput);
        GetGO(Layout(ieMain_Clikc).transform, "Cm_Text").SetText(ieGameTxt);
    }
    void OnClick_RankingBack()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }
    void OnElementUpdate_Rank(Transform iElmtTrans, int iScrollIdx)
    {
        // iScrollIdx is the row's position in the full list, so the list must hold at least
        // totalCount entries. OnRefillScroll keeps the two in step.
        OnElementUpdate_Rank(iElmtTrans.gameObject, m_list_MergeRankData[iScrollIdx]);
    }
    void OnElementUpdate_Rank(GameObject iElmtGo, MergeRankData iMergeRankData)
    {
        // The row is activated before OnSettingLayout because Unity defers Awake on an object that
        // has never been active. Element_Rank's Awake fills the lookup array that OnSettingLayout
        // reads.
        if (!iElmtGo.activeSelf)
        {
            iElmtGo.SetActive(true);
        }
        iElmtGo.GetComponent<Element_Rank>().OnSettingLayout(iMergeRankData);
    }
    void OnRefillScroll(List<MergeRankData> iList_MergeRankData)
    {
        m_list_MergeRankData = iList_MergeRankData;
        // The list is stored before totalCount and the refill, so every index the scroll asks for
        // is valid. RefillCells(0) starts again at the first row.
        m_loop_RankLayoutElmt.totalCount = iList_MergeRankData.Count;
        m_loop_RankLayoutElmt.RefillCells(0);
    }
    void OnClearScroll()
    {
        // Only the cells are cleared, and m_list_MergeRankData keeps its old entries until the
        // next refill.
        m_loop_RankLayoutElmt.ClearCells();
    }
    void SetTip_ErrorData()
    {
        SetTopTip(GetGameText(eGameText.DialogSentence.message_data_error));
        SetBodyTip(GetGameText(eGameText.DialogSentence.message_data_error));
    }
    void SetTip_Empty()
    {
        SetTopTip(string.Empty);
        SetBodyTip(string.Empty);
    }
    void SetTopTip(string iStr)
    {
        Layout(eMain.Txt_Tip_OnTop).SetText(iStr);
    }
    void SetBodyTip(string iStr)
    {
        Layout(eMain.Txt_Tip_OnBody).SetText(iStr);
    }
    public void RankInitPage(eRankType ieRankingType)
    {
        // Clears RankingModule's cached rank data and then loads the page directly. This skips the
        // same-page check in OnClick_SwitchRankType, so the page reloads even if it is already
        // shown.
        Singleton<RankingModule>.Ins.ClearCacheRankData();
        OnSettingLayout_PageBy(ieRankingType);
    }
    /// <summary>
    /// 設定最上面的說明文字
    /// </summary>
    void SetTitleText()
    {
        var ieNow_Review = GetCurrentReviewType();
        Layout(eMain.Txt_Rank).SetText(eGameText.UIPhrase.Ranking.ranking);

        // World battle pages list teams, so the two icon headings are blanked and the name column
        // is titled for team icons.
        if (ieNow_Review == eRankType.WorldBattle_Attack || ieNow_Review == eRankType.WorldBattle_Defense)
        {
            Layout(eMain.Txt_SocialIcon).SetText(string.Empty);
            Layout(eMain.Txt_PlayerName).SetText(eGameText.UIPhrase.Ranking.team_icons);
            Layout(eMain.Txt_BehalfIcon).SetText(string.Empty);
            Layout(eMain.Txt_Value).SetText(eGameText.UIPhrase.WorldBoss.singleHighest);

        }
        else if (ieNow_Review == eRankType.Alliance)
        {
            Layout(eMain.Txt_SocialIcon).SetText(eGameText.UIPhrase.Ranking.alliance_icon_title);
            Layout(eMain.Txt_PlayerName).SetText(eGameText.UIPhrase.Ranking.alliance_name_title);
            Layout(eMain.Txt_BehalfIcon).SetText(eGameText.UIPhrase.Ranking.alliance_members_title);
            Layout(eMain.Txt_Value).SetText(eGameText.UIPhrase.Ranking.total_force);
        }
        else
        {
            Layout(eMain.Txt_SocialIcon).SetText(eGameText.UIPhrase.Ranking.player_icon);
            Layout(eMain.Txt_PlayerName).SetText(eGameText.UIPhrase.Ranking.player_name);
            Layout(eMain.Txt_BehalfIcon).SetText(eGameText.UIPhrase.Ranking.main_role);

            // Only these four types set a value heading. Any other type leaves Txt_Value with its
            // previous text.
            switch (ieNow_Review)
            {
                case eRankType.TeamPower:
                    Layout(eMain.Txt_Value).SetText(eGameText.UIPhrase.Ranking.battle_force);
                    break;
                case eRankType.PlayerLv:
                    Layout(eMain.Txt_Value).SetText(eGameText.UIPhrase.Ranking.player_level);
                    break;
                case eRankType.OwnedRole:
                    Layout(eMain.Txt_Value).SetText(eGameText.UIPhrase.Ranking.role_collection_num);
                    break;
                case eRankType.PvP:
                    Layout(eMain.Txt_Value).SetText(eGameText.UIPhrase.Ranking.pvp_rank_title);
                    break;
            }
        }
    }
    void SetSelfRank()
    {
        var ieRankingType = GetCurrentReviewType();
        // The tips are cleared before the request, and the reply handler sets them again when data
        // is missing.
        SetTopTip(string.Empty);
        SetBodyTip(string.Empty);
        // Alliance and any other unlisted type send no request, so the list and the self row keep
        // what the previous page showed.
        switch (ieRankingType)
        {
            case eRankType.TeamPower:
            case eRankType.PlayerLv:
            case eRankType.OwnedRole:
            case eRankType.PvP:
                // RankingModule calls the handler with a RankCacheData for the requested type.
                // World battle types use a separate handler that also accepts a null reply.
                Singleton<RankingModule>.Ins.RequestRankPacket(ieRankingType, SetGeneralRankContent);
                break;
            case eRankType.WorldBattle_Attack:
            case eRankType.WorldBattle_Defense:
                Singleton<RankingModule>.Ins.RequestRankPacket(ieRankingType, SetSelfWBRankContent);
                break;
        }
    }
    void SetGeneralRankContent(RankCacheData iRankCacheData)
    {
        // Without a rank list, the self row is hidden, the scroll list is emptied and both tips
        // show the data error text.
        if (iRankCacheData.IsExistRankList())
        {
            SetTip_Empty();
            OnElementUpdate_Rank(m_mySelfGO, iRankCacheData.GetMyRank());
            OnRefillScroll(iRankCacheData.GetList_ServerData());
        }
        else
        {
            m_mySelfGO.SetActive(false);
            OnClearScroll();
            SetTip_ErrorData();
        }
    }
    void SetSelfWBRankContent(RankCacheData iRankCacheData)
    {
        // A null reply means there is no world battle data. Both the self row and the list are
        // emptied, and the tips say that no player has entered the battle.
        if (iRankCacheData != null)
        {
            var iMergeRankData = iRankCacheData.GetMyRank();
            SetTip_Empty();

            // The self row shows only for a positive rank. For example, a rank of 0 hides it and
            // puts the no-rank text in the top tip, while the list below is still filled.
            m_mySelfGO.SetActive(iMergeRankData.GetRank() > 0);
            if (m_mySelfGO.activeSelf)
            {
                OnElementUpdate_Rank(m_mySelfGO, iMergeRankData);
            }
            else
            {
                SetTopTip(GetGameText(eGameText.UIPhrase.WorldBoss.NoRankData));
            }

            OnRefillScroll(iRankCacheData.GetList_ServerData());
        }
        else
        {
            m_mySelfGO.SetActive(false);
            OnClearScroll();
            SetTopTip(GetGameText(eGameText.UIPhrase.WorldBoss.NoRankData));
            SetBodyTip(GetGameText(eGameText.UIPhrase.Ranking.no_player_enter_world_boss_battle));
        }
    }
    eRankType GetCurrentReviewType()
    {
        return m_now_ReviewPage;
    }
    /// <summary>
    /// The bool argument from the button is ignored. Clicking the page already shown only plays the
    /// sound.
    /// </summary>
    void OnClick_SwitchRankType(bool bi, eRankType ieRankType)
    {
        PlaySE("03_SwitchPage");
        if (m_now_ReviewPage != ieRankType)
        {
            OnSettingLayout_PageBy(ieRankType);
        }
    }
    void OnSettingLayout_PageBy(eRankType iePage)
    {
        // The page is stored first because SetTitleText and SetSelfRank both read it through
        // GetCurrentReviewType.
        m_now_ReviewPage = iePage;
        SetTitleText();
        SetSelfRank();
    }
    #endregion
}
public partial class Ranking_UIView : MainUIBase
{
    /// <summary>
    /// 一次開發兩種UI，但他們都是重複的，透過組合切換兩種UI。為了用得順手所以包成容器Class，並提供切換的功能。
    /// </summary>
    public class Element_Rank : SubUIBase
    {
        #region UI顯示內容
        /// <summary>
        /// The rank icon and value are set for every entry. An entry with a world battle team then
        /// uses the team layout, and any other entry uses the player layout. The entry is stored
        /// first because both layout methods read m_mergeRankData.
        /// </summary>
        public void OnSettingLayout(MergeRankData iMergeRankData)
        {
            m_mergeRankData = iMergeRankData;
            Layout(eMain.Root_RankIcon).GetComponent<SimpleIcon>().SetRankIcon(iMergeRankData.GetRank());
            Layout(eMain.Txt_Value).SetText(iMergeRankData.GetValue().ToString());
            if (iMergeRankData.IsExistWorldBattleTeam())
            {
                OnSettingRoleTeamLayout();
            }
            else
            {
                OnSettingGeneralLayout();
            }
        }

        /// <summary>
        /// Hides B and shows A. The player name background follows the general layout, so it is
        /// visible for player rows and hidden for team rows.
        /// </summary>
        void SwitchBtoA(eMain ieMain_LayoutB, eMain ieMain_LayoutA)
        {
            Layout(ieMain_LayoutB).SetActive(false);
            Layout(ieMain_LayoutA).SetActive(true);
            Layout(eMain.Group_PlayerName).SetActive(Layout(eMain.Group_Layout_General).activeSelf);
        }
        #region 一般玩家
        void OnSettingGeneralLayout()
        {
            SwitchBtoA(eMain.Group_Layout_WorldBattle, eMain.Group_Layout_General);
            Layout(eMain.Txt_PlayerName).SetText(m_mergeRankData.PlayerName);
            // Both icon holders were added in Awake, so GetComponent finds them here.
            Layout(eMain.Root_SocialIcon).GetComponent<CachePlayerIcon_SubUI>().SetSocialIcon(m_mergeRankData.GetIcon(), (iPlayerIcon) =>
            {
            });
            Layout(eMain.Root_BehalfRoleIcon).GetComponent<CacheRoleIcon_SubUI>().SetRole(m_mergeRankData.GetBehalfRole(), (iRoleIcon) =>
            {
                iRoleIcon.SetIconType_Role(false);
            });
        }
        #endregion
        #region 玩家隊伍
        void OnSettingRoleTeamLayout()
        {
            SwitchBtoA(eMain.Group_Layout_General, eMain.Group_Layout_WorldBattle);
            var iRoleArr_Team = m_mergeRankData.GetWorldBattleTeam();
            foreach (Transform t in Layout(eMain.Group_TeamMember).transform)
            {
                // Each child of the team group shows the team member at its own sibling index.
                // With a team of 3 and 5 children, children 3 and 4 get null.
                RoleMain iRole = t.GetSiblingIndex() < iRoleArr_Team.Length ? iRoleArr_Team[t.GetSiblingIndex()] : null;
                // GetorAddComponent adds the icon holder the first time a slot is used, so the
                // slots need no setup in Awake.
                GetGO(t, "Root_RoleIcon").GetorAddComponent<CacheRoleIcon_SubUI>().SetRole(iRole, (iRoleIcon) =>
                {
                    iRoleIcon.SetIconType_Role(false);
                });
            }
        }
        #endregion
        #endregion
        #region 對應元件
        enum eMain
        {
            Group_Layout_General, Group_Layout_WorldBattle, Group_Layout_Alliance, Group_PlayerName, Group_TeamMember, Root_RankIcon, Root_SocialIcon, Root_BehalfRoleIcon, Txt_PlayerName, Txt_Value,
        }
        GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }

        GameObject[] m_layout_MainGOs;

        MergeRankData m_mergeRankData;
        #endregion
        #region 基本
        void Awake()
        {
            // The order must match eMain: ten names for its ten members.
            m_layout_MainGOs = GetGOs("Layout1", "Layout2", "Layout3", "Bg_PlayerName", "Group_Team", "Rank_lv_Root", "FBIcon_root", "HeroIcon_root", "Text_PlayerName", "Text_Value");
            Layout(eMain.Root_RankIcon).AddComponent<SimpleIcon>();
            Layout(eMain.Root_BehalfRoleIcon).AddComponent<CacheRoleIcon_SubUI>();
            Layout(eMain.Root_SocialIcon).AddComponent<CachePlayerIcon_SubUI>();
            // The alliance layout is hidden once here, and SwitchBtoA never shows it.
            Layout(eMain.Group_Layout_Alliance).SetActive(false);
        }
        #endregion
    }
}
