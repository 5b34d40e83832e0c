/*
 * Drives a PvP ranking screen with three tabs: a rank board of players, and two reward tables
 * (daily and weekly) that share one reward scroll. Awake looks up the layout objects and attaches
 * a looping scroll to each list. It also wires each tab button to OnClick_SwitchPage through a
 * LableData that holds the tab's scroll object and a reward cache filled on demand. m_last_click
 * is the shared state naming the current tab. It starts on the rank board, and switching to a
 * reward tab loads that tab's rows from settings once and refills the reward scroll. The rank
 * board is filled only when OnSettingRankBoard is called with a player list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WuDouPVP_MainUI_RankBonus : MainUIBase
{
    /// <summary>
    /// Indexed through Layout by eMain, so the name array in Awake must list objects in the same
    /// order as the enum.
    /// </summary>
    GameObject[] m_layout_MainGObjs;
    LoopVerticalScrollRect m_loop_RankElementScroll;
    LoopVerticalScrollRect m_loop_RewardScroll;
    /// <summary>
    /// Kept so the reward type and the tip text can tell daily from weekly by comparing references
    /// with m_last_click.
    /// </summary>
    LableData m_lable_Daily;
    /// <summary>
    /// The tab currently shown. It is set to the rank tab in Awake and replaced in
    /// OnClick_SwitchPage.
    /// </summary>
    LableData m_last_click;

    /// <summary>
    /// Rows currently bound to the reward scroll. They are replaced on every switch to a reward
    /// tab, and OnElementUpdate_Reward indexes into them.
    /// </summary>
    List<WuDouPVPBonusReward> m_list_BonusReward;


    /// <summary>
    /// Per-tab state. Daily and weekly share the same ScrollObj, so comparing ScrollObj tells
    /// whether a switch needs to toggle visibility.
    /// </summary>
    class LableData
    {
        public GameObject ScrollObj;
        public OnOffBtnLayout LableBtn;
        /// <summary>
        /// Null until the tab is first viewed; GetList_BonusReward then fills it and reuses it
        /// afterwards.
        /// </summary>
        public List<WuDouPVPBonusReward> List_Reward;
    }

    /// <summary>
    /// Holds a tab button's label text object and red-point object, found by child name in
    /// CreatOnOffBtnLayout.
    /// </summary>
    class OnOffBtnLayout
    {
        GameObject m_redPointGobj;
        GameObject m_txtGobj;
        public OnOffBtnLayout(GameObject iTxtGobj, GameObject iRedPointGobj)
        {
            m_txtGobj = iTxtGobj;
            m_redPointGobj = iRedPointGobj;
        }
        public void SetLableTxt(object ieGameTxt)
        {
            m_txtGobj.SetText(ieGameTxt);
        }
        public void OnRedPoint()
        {
            m_redPointGobj.SetActive(true);
        }
        public void OffRedPoint()
        {
            m_redPointGobj.SetActive(false);
        }
    }

    /// <summary>
    /// Pairs one rank-range reward setting with the reward item rows it points to.
    /// </summary>
    class WuDouPVPBonusReward
    {
        WuDouRankRewardData m_rewardSetting;
        List<OtherRewardData> m_list_Reward;

        public WuDouPVPBonusReward(WuDouRankRewardData iRewardSetting)
        {
            // Must run before the lookup below, because the Setting property reads m_rewardSetting
            // to get attachReward.otherRewardID.
            this.m_rewardSetting = iRewardSetting;
            m_list_Reward = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, Setting.attachReward.otherRewardID, true);
        }
        public WuDouRankRewardData Setting
        {
            get { return m_rewardSetting; }
        }
        public List<OtherRewardData> GetList_Reward()
        {
            return m_list_Reward;
        }
        /// <summary>
        /// The item count decides how many reward icon slots RankBonusElmt_UIComp shows.
        /// </summary>
        public int GetRewardAmount()
        {
            return GetList_Reward().Count;
        }
    }



    /// <summary>
    /// Positions match the name array in Awake. For example, Scroll_Rank is index 4 and maps to
    /// "RankMode_1_List".
    /// </summary>
    enum eMain
    {
        Txt_BonusRewardTip,
        Click_IntoRankBoard,
        Click_IntoDailyReward,
        Click_IntoWeekReward,
        Scroll_Rank,
        Scroll_BonusReward,
        Elmt_Rank,
        Elmt_BonusReward,
    }
    GameObject Layout(eMain ieMain)
    {
        return this.m_layout_MainGObjs[(int)ieMain];
    }

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    void OnCloseSetting()
    {
    }

    /// <summary>
    /// Destroys immediately, while OnEscKeyCalled goes through OnUIDismiss and destroys in its
    /// callback.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

    void Awake()
    {
        // Eight names for the eight eMain entries, in enum order.
        m_layout_MainGObjs = GetGOs(new string[] { "Mail_Text", "Btn_TotalScore", "Btn_TopScore", "Btn_WeekRank", "RankMode_1_List", "RankMode_2_List", "Ranking_ListCopy", "BonusReward_ListCopy" });
        m_loop_RankElementScroll = Layout(eMain.Scroll_Rank).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_Rank), OnElementUpdate_RankInfo);
        m_loop_RewardScroll = Layout(eMain.Scroll_BonusReward).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_BonusReward), OnElementUpdate_Reward);
        // The rank tab becomes the starting page, because m_last_click begins here.
        m_last_click = CreateLableData_Rank(eGameText.UIPhrase.SpecialWord.pvp_ranking);
        m_lable_Daily = CreateLableData_Daily(eGameText.UIPhrase.SpecialWord.pvp_rank_reward_daily);
        // The weekly LableData is not kept in a field; it is reached only through the callback
        // wired on its button in CreateLableData.
        CreateLableData_Week(eGameText.UIPhrase.SpecialWord.pvp_rank_reward_week);
        // Hides the element templates handed to the loop scrolls above.
        Layout(eMain.Elmt_Rank).SetActive(false);
        Layout(eMain.Elmt_BonusReward).SetActive(false);
        Layout(eMain.Elmt_Rank).AddComponent<WuDouPlayerElmt>();
        Layout(eMain.Elmt_BonusReward).AddComponent<RankBonusElmt_UIComp>();
        OnSettingSystemLeave();
    }

    private void Start()
    {
        // The page opens on the rank tab, so the shared reward scroll and its tip start hidden.
        Layout(eMain.Scroll_BonusReward).SetActive(false);
        Layout(eMain.Txt_BonusRewardTip).SetActive(false);
        UIInitEnd();
    }


    /// <summary>
    /// Both the return button and its close event lead to OnClick_LeaveUI.
    /// </summary>
    void OnSettingSystemLeave()
    {
        ReturnBtnScript mRBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        mRBtn.SetReturnBtnTitleName(eSystemIDData.WuDouPVP);
        mRBtn.AddReturnBtnCloseEvent(OnClick_LeaveUI);
        CreateHomeButton_AndAutoAddParent();
    }





    LableData CreateLableData_Rank(eGameText.UIPhrase.SpecialWord ieGameTxt_Lable)
    {
        return CreateLableData(eMain.Click_IntoRankBoard, eMain.Scroll_Rank, CreatOnOffBtnLayout(ieGameTxt_Lable, eMain.Click_IntoRankBoard));
    }
    LableData CreateLableData_Daily(eGameText.UIPhrase.SpecialWord ieGameTxt_Lable)
    {
        return CreateLableData(eMain.Click_IntoDailyReward, eMain.Scroll_BonusReward, CreatOnOffBtnLayout(ieGameTxt_Lable, eMain.Click_IntoDailyReward));
    }
    LableData CreateLableData_Week(eGameText.UIPhrase.SpecialWord ieGameTxt_Lable)
    {
        return CreateLableData(eMain.Click_IntoWeekReward, eMain.Scroll_BonusReward, CreatOnOffBtnLayout(ieGameTxt_Lable, eMain.Click_IntoWeekReward));
    }

    /// <summary>
    /// Finds the "Cm_Text" and "Global_RedPoint" children under the tab's button object and sets
    /// the label text.
    /// </summary>
    OnOffBtnLayout CreatOnOffBtnLayout(eGameText.UIPhrase.SpecialWord ieGameTxt, eMain ieMain)
    {
        OnOffBtnLayout mOnOffBtn = new OnOffBtnLayout(GetGO(Layout(ieMain).transform, "Cm_Text"), GetGO(Layout(ieMain).transform, "Global_RedPoint"));
        mOnOffBtn.SetLableTxt(ieGameTxt);
        return mOnOffBtn;
    }



    /// <summary>
    /// Daily to weekly returns false because both use Scroll_BonusReward; rank to daily returns
    /// true.
    /// </summary>
    bool IsChangeScrollPage(LableData iLableData)
    {
        return m_last_click.ScrollObj != iLableData.ScrollObj;
    }

    /// <summary>
    /// True for either reward tab, since both share the reward scroll.
    /// </summary>
    bool IsReviewBonus()
    {
        return m_last_click.ScrollObj == Layout(eMain.Scroll_BonusReward);
    }

    #region Reward

    /// <summary>
    /// iIdx runs below m_list_BonusReward.Count because OnSettingRewardPage sets totalCount from
    /// that same list.
    /// </summary>
    void OnElementUpdate_Reward(Transform iElmtTrans, int iIdx)
    {
        RankBonusElmt_UIComp mRankBonusElmt = iElmtTrans.GetComponent<RankBonusElmt_UIComp>();
        mRankBonusElmt.SetRankBonusDate(m_list_BonusReward[iIdx]);
    }

    /// <summary>
    /// Shows PvPUI entry 18 on the daily tab and 19 on the weekly tab.
    /// </summary>
    void OnUpdate_RewardTip()
    {
        Layout(eMain.Txt_BonusRewardTip).SetText((eGameText.UIPhrase.PvPUI)(m_last_click == m_lable_Daily ? 18 : 19));
    }
    #endregion






    /// <summary>
    /// Plays the back sound, then reuses the Esc close path.
    /// </summary>
    void OnClick_LeaveUI()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }
    void OnClick_SwitchPage(bool iIsOn, LableData iLayoutData)
    {
        // Clicking the tab already shown does nothing, so its list is not refilled.
        if (m_last_click == iLayoutData) return;

        // Only a move between the rank and reward scrolls toggles objects. Daily to weekly keeps
        // the reward scroll visible and only refills it below.
        if (IsChangeScrollPage(iLayoutData))
        {
            m_last_click.ScrollObj.SetActive(false);
            iLayoutData.ScrollObj.SetActive(true);
        }

        // m_last_click must be updated before IsReviewBonus, GetList_BonusReward and
        // OnUpdate_RewardTip, because all three read it to pick the tab.
        m_last_click = iLayoutData;
        // The rank board is not refilled here; it changes only through OnSettingRankBoard.
        if (IsReviewBonus())
        {
            OnSettingRewardPage();
            OnUpdate_RewardTip();
        }
        // The tip follows the new tab, hidden on the rank board and shown on either reward tab.
        Layout(eMain.Txt_BonusRewardTip).SetActive(IsReviewBonus());
    }



    /// <summary>
    /// Swaps the bound rows, then resets the cell count from them, so the reward scroll never
    /// indexes past the new list.
    /// </summary>
    void OnSettingRewardPage()
    {
        m_list_BonusReward = GetList_BonusReward();
        m_loop_RewardScroll.totalCount = m_list_BonusReward.Count;
        m_loop_RewardScroll.RefillCells();
    }

    /// <summary>
    /// Loads from settings only on the first view of a tab. For example, daily loads type 0, weekly
    /// loads type 1, and returning to daily reuses its stored list.
    /// </summary>
    List<WuDouPVPBonusReward> GetList_BonusReward()
    {
        if (m_last_click.List_Reward == null)
        {
            // Any tab other than daily reads type 1. Only reward tabs reach here, because
            // OnClick_SwitchPage checks IsReviewBonus first.
            int mRewardType = m_last_click == m_lable_Daily ? 0 : 1;
            List<WuDouRankRewardData> mList_RankReward = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<WuDouRankRewardData>>(ExcelEnum.WuDouRankRewardData.wudouRewardType, mRewardType, true);
            // 20 is only the starting capacity; every row returned by settings is added.
            List<WuDouPVPBonusReward> mList_BonusReward = new List<WuDouPVPBonusReward>(20);
            foreach (var item in mList_RankReward)
            {
                mList_BonusReward.Add(new WuDouPVPBonusReward(item));
            }
            m_last_click.List_Reward = mList_BonusReward;
        }
        return m_last_click.List_Reward;
    }

    /// <summary>
    /// One cell of the reward scroll. It shows a rank or rank range, plus one icon slot per reward
    /// item.
    /// </summary>
    class RankBonusElmt_UIComp : SubUIBase
    {
        enum eMain
        {
            Group_RegionRank,
            Group_AfterRank,
            /// <summary>
            /// 奖励
            /// </summary>
            Group_RewardObj,
            IconRoot_SingleRank,
            IconRoot_StartRank,
            IconRoot_EndRank,
            IconRoot_AfterRank,
            Txt_After,
        }
        GameObject[] m_layout_MainGObjs;

        Transform m_groupTrans_Reward;
        WuDouPVPBonusReward m_bonusReward;

        GameObject Layout(eMain ieMain)
        {
            return this.m_layout_MainGObjs[(int)ieMain];
        }

        void Awake()
        {
            // Eight names for the eight entries of this class's own eMain, in order. "Connet" is
            // the reward icon group.
            m_layout_MainGObjs = GetGOs(new string[] { "Group_RegionRank", "Group_LastRank", "Connet", "Root_SingleRank", "Root_Rank1", "Root_Rank2", "Root_LastRank", "Text_After" });
            // Each child of this group is one reward icon slot, numbered by its position.
            m_groupTrans_Reward = GetGO("Connet").transform;
            OnDisableRankIconState();
            AddComponentForIconObj();
        }

        void Start()
        {
            Layout(eMain.Txt_After).SetText(eGameText.UIPhrase.WorldBoss.after);
        }

        void AddComponentForIconObj()
        {
            Layout(eMain.IconRoot_SingleRank).AddComponent<SimpleIcon>();
            Layout(eMain.IconRoot_StartRank).AddComponent<SimpleIcon>();
            Layout(eMain.IconRoot_EndRank).AddComponent<SimpleIcon>();
            Layout(eMain.IconRoot_AfterRank).AddComponent<SimpleIcon>();


            // Every child of the reward group gets a CacheIcon_SubUI, which SetRankBonusDate later
            // reads.
            foreach (Transform i in m_groupTrans_Reward)
            {
                i.gameObject.AddComponent<CacheIcon_SubUI>();
            }
        }


        /// <summary>
        /// Hides all three rank displays so that each refill shows exactly the one SetRankBonusDate
        /// picks.
        /// </summary>
        void OnDisableRankIconState()
        {
            Layout(eMain.IconRoot_SingleRank).SetActive(false);
            Layout(eMain.Group_RegionRank).SetActive(false);
            Layout(eMain.Group_AfterRank).SetActive(false);
        }

        bool IsSingleRankBonusReward()
        {
            return RewardSetting.startRanking == RewardSetting.endRanking;
        }
        /// <summary>
        /// Checked only after the single-rank test, so a range from 6000 to 6000 still uses the
        /// single display.
        /// </summary>
        bool IsLastRankBonusReward()
        {
            return RewardSetting.startRanking > 5000;
        }

        bool IsRankAfterThree(int iRank)
        {
            return iRank > 3;
        }
        int StartRank
        {
            get { return RewardSetting.startRanking; }
        }
        int EndRank
        {
            get { return RewardSetting.endRanking; }
        }

        void ChangeRankIcon(SimpleIcon iRankIcon, int iRank)
        {
            iRankIcon.SetRankIcon(iRank);
        }
        void ChangeRewardIcon(CacheIcon_SubUI iCacheIcon, OtherRewardData iOtherReward)
        {
            iCacheIcon.SetIcon(iOtherReward);
        }
        WuDouRankRewardData RewardSetting
        {
            get { return m_bonusReward.Setting; }
        }

        /// <summary>
        /// Picks one rank display. A range from 2 to 2 shows the single icon, from 5001 to 9999
        /// shows the after group with 5001, and from 4 to 10 shows start and end icons.
        /// </summary>
        public void SetRankBonusDate(WuDouPVPBonusReward iBonusReward)
        {
            m_bonusReward = iBonusReward;
            OnDisableRankIconState();
            if (IsSingleRankBonusReward())
            {
                Layout(eMain.IconRoot_SingleRank).SetActive(true);
                ChangeRankIcon(Layout(eMain.IconRoot_SingleRank).GetComponent<SimpleIcon>(), StartRank);
            }
            else if (IsLastRankBonusReward())
            {
                Layout(eMain.Group_AfterRank).SetActive(true);
                ChangeRankIcon(Layout(eMain.IconRoot_AfterRank).GetComponent<SimpleIcon>(), StartRank);
            }
            else
            {
                Layout(eMain.Group_RegionRank).SetActive(true);
                ChangeRankIcon(Layout(eMain.IconRoot_StartRank).GetComponent<SimpleIcon>(), StartRank);
                ChangeRankIcon(Layout(eMain.IconRoot_EndRank).GetComponent<SimpleIcon>(), EndRank);
            }

            List<OtherRewardData> list_reward = m_bonusReward.GetList_Reward();
            // Shows a slot only while its position is below the reward count. For example, with 3
            // rewards and 5 slots, slots 0 to 2 show rewards and 3 to 4 are hidden.
            foreach (Transform i in m_groupTrans_Reward)
            {
                int Idx = i.GetSiblingIndex();
                CacheIcon_SubUI mCacheIcon = i.GetComponent<CacheIcon_SubUI>();
                mCacheIcon.OnSettingIconActive(Idx < list_reward.Count);
                if (mCacheIcon.IsIconActive())
                {
                    ChangeRewardIcon(mCacheIcon, list_reward[Idx]);
                }
            }
        }
    }

    #region Element

    /// <summary>
    /// One row of the rank board, filled from a ChallengePlayer.
    /// </summary>
    class WuDouPlayerElmt : SubUIBase
    {
        enum eMain
        {
            Frame_Gold,
            Root_RankIcon,
            Icon,
            Txt_Name,
            Txt_Server,
            Txt_Server_Value,
            Txt_DefenseFightPower,
            Txt_DefenseFightPower_Value,
            Group_Sever,
        }

        GameObject[] m_layout_GOs;
        GameObject Layout(eMain ieMain)
        {
            return this.m_layout_GOs[(int)ieMain];
        }

        void Awake()
        {
            m_layout_GOs = GetGOs(new string[] { "Frame_Gold", "RankRoot", "Icon", "Ranking_ListTitleName_Text", "Title_Score", "Points_Text", "Title_Fighting", "FightingForce_Text", "Server" });
            // The server group is shown only when the game runs with multiple servers.
            Layout(eMain.Group_Sever).SetActive(RPSUtility.Logic.IsMultipleServer());
        }

        private void Start()
        {
            Layout(eMain.Txt_Server).SetText(eGameText.UIPhrase.WuDouPvPUI.server);
            Layout(eMain.Txt_DefenseFightPower).SetText(eGameText.UIPhrase.WuDouPvPUI.defence_fight_power);
        }

        public void OnSettingLayout(WuDouPvPNetWorkModule.ChallengePlayer iTargetPlayer)
        {
            Layout(eMain.Txt_Name).SetText(iTargetPlayer.Name);
            // Components are added on the first fill and reused by later fills of the same cell.
            Layout(eMain.Root_RankIcon).GetorAddComponent<SimpleIcon>().SetRankIcon(iTargetPlayer.Rank);
            Layout(eMain.Icon).GetorAddComponent<CachePlayerIcon_SubUI>().SetBehalfRole(iTargetPlayer.PlayerIcon);

            Layout(eMain.Txt_DefenseFightPower_Value).SetText(iTargetPlayer.FightPower.ToString());

            Layout(eMain.Txt_Server_Value).SetText(iTargetPlayer.Server);
        }
    }
    #endregion


    #region RankBoard

    /// <summary>
    /// iTargetIdx stays below the count set in OnSettingRankBoard from this same list.
    /// </summary>
    void OnElementUpdate_RankInfo(Transform iElmtTrans, int iTargetIdx)
    {
        WuDouPlayerElmt mWuDouPlayerElmt = iElmtTrans.GetComponent<WuDouPlayerElmt>();
        mWuDouPlayerElmt.OnSettingLayout(m_list_ChallengePlayer[iTargetIdx]);
    }

    List<WuDouPvPNetWorkModule.ChallengePlayer> m_list_ChallengePlayer;
    /// <summary>
    /// 更新排行榜
    /// </summary>
    /// <param name="iList_ChallengePlayer"></param>
    public void OnSettingRankBoard(List<WuDouPvPNetWorkModule.ChallengePlayer> iList_ChallengePlayer)
    {
        // Stored before the count and refill, because refilling calls OnElementUpdate_RankInfo,
        // which reads this list.
        m_list_ChallengePlayer = iList_ChallengePlayer;
        m_loop_RankElementScroll.totalCount = iList_ChallengePlayer.Count;
        m_loop_RankElementScroll.RefillCells();
    }
    #endregion



    /// <summary>
    /// Builds the tab's LableData, then registers it with the button's click component together
    /// with OnClick_SwitchPage.
    /// </summary>
    LableData CreateLableData(eMain iClick, eMain ieMainScroll, OnOffBtnLayout iLayout)
    {
        LableData mLableData = CreateLableData(Layout(ieMainScroll), iLayout);
        Layout(iClick).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(mLableData, OnClick_SwitchPage, "-1");
        return mLableData;
    }
    /// <summary>
    /// List_Reward starts null, so GetList_BonusReward loads it when the tab is first viewed.
    /// </summary>
    LableData CreateLableData(GameObject iScrollObj, OnOffBtnLayout iLableBtn)
    {
        return new LableData()
        {
            ScrollObj = iScrollObj,
            LableBtn = iLableBtn,
            List_Reward = null,
        };
    }
}
