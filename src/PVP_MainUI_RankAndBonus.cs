/*
 * Runs a PvP screen with three tab buttons. One tab shows a paged player ranking in a looping
 * vertical scroll, and the daily and weekly reward tabs share a second looping scroll. Awake
 * collects child objects by name into arrays indexed by the eMain enums, adds the scroll and
 * per-element components, and binds each tab button to OnClick_SwitchPage with its own LableData.
 * Picking a reward tab loads that tab's reward settings once, caches them in its LableData and
 * refills the reward scroll, where RankBonusElmt_UIComp draws each BonusReward. Ranking rows are
 * appended by OnSettingRankBoard, and displaying the last loaded row can ask the registered
 * callback for the next rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static PvPNetWorkModule;

public class PVP_MainUI_RankAndBonus : MainUIBase {

    /// <summary>
    /// Each value indexes m_layout_MainGObjs in the order of the names passed to GetGOs in Awake,
    /// so the two lists must stay aligned; for example, Scroll_Rank is index 4 and maps to
    /// "RankMode_1_List".
    /// </summary>
    private enum eMain { Txt_BonusRewardTip,
                         Click_IntoRankBoard, Click_IntoDailyReward, Click_IntoWeekReward,
                         Scroll_Rank, 			  Scroll_BonusReward,
                         Elmt_Rank, 			  Elmt_BonusReward }

    /// <summary>
    /// One row of the reward scroll: shows a rank icon in one of three layouts and fills reward
    /// icon slots from a BonusReward.
    /// </summary>
    public class RankBonusElmt_UIComp : SubUIBase { 
        
        private GameObject[] m_layout_MainGObjs;

        /// <summary>
        /// Indexes the names given to GetGOs in Awake by position; Group_AfterRank maps to
        /// "Group_LastRank" and Group_RewardObj to "Connet".
        /// </summary>
        private enum eMain { Group_RegionRank, Group_AfterRank, Group_RewardObj,
            IconRoot_SingleRank, IconRoot_StartRank, IconRoot_EndRank, IconRoot_AfterRank,  Txt_After
        }

        private Transform m_groupTrans_Reward;

        private GameObject Layout(eMain ieMain) { return m_layout_MainGObjs[(int)ieMain]; }
        
        void Awake() {
            m_layout_MainGObjs = GetGOs(new string[] { 
                "Group_RegionRank", "Group_LastRank", "Connet", 
                "Root_SingleRank", "Root_Rank1", "Root_Rank2", "Root_LastRank", "Text_After"
            });
            // The children of this object are the reward icon slots, and each child's sibling
            // index later selects its reward from the list.
            m_groupTrans_Reward = GetGO("Connet").transform;
            // Hides every rank layout so that none shows before data arrives; SetRankBonusDate
            // repeats this because the loop scroll reuses elements.
            OnDisableRankIconState();
            // SetRankBonusDate fetches these components with GetComponent, so they must be added
            // before any data is set.
            AddComponentForIconObj();
        }

        void Start() {
            ExtendFunction.SetText(Layout(eMain.Txt_After), eGameText.UIPhrase.WorldBoss.after);
        }

        private void AddComponentForIconObj() {
            Layout(eMain.IconRoot_SingleRank).AddComponent<SimpleIcon>();
            Layout(eMain.IconRoot_StartRank).AddComponent<SimpleIcon>();
            Layout(eMain.IconRoot_EndRank).AddComponent<SimpleIcon>();
            Layout(eMain.IconRoot_AfterRank).AddComponent<SimpleIcon>();

            // Only the slots that exist at Awake get a CacheIcon_SubUI.
            foreach (Transform lRewardObj in m_groupTrans_Reward) {
                lRewardObj.gameObject.AddComponent<CacheIcon_SubUI>();
            }
        }

        private void OnDisableRankIconState() {
            Layout(eMain.IconRoot_SingleRank).SetActive(false);
            Layout(eMain.Group_RegionRank).SetActive(false);
            Layout(eMain.Group_AfterRank).SetActive(false);
        }

        /// <summary>
        /// True when the range covers one rank, e.g. 3..3.
        /// </summary>
        private bool IsSingleRankBonusReward() { return RewardSetting.startRanking == RewardSetting.endRanking; }
        /// <summary>
        /// Ranges starting above 5000, e.g. 5001..9999, use the "after" layout with only the start
        /// rank.
        /// </summary>
        private bool IsLastRankBonusReward() { return RewardSetting.startRanking > 5000; }
        private bool IsRankAfterThree(int iRank) { return iRank > 3; }

        private int StartRank { get { return RewardSetting.startRanking; } }
        private int EndRank { get { return RewardSetting.endRanking; } }

        private void ChangeRankIcon(SimpleIcon iRankIcon, int iRank) {
            iRankIcon.SetRankIcon(iRank);
        }

        private void ChangeRewardIcon(CacheIcon_SubUI iCacheIcon, OtherRewardData iOtherReward) {
            iCacheIcon.SetIcon(iOtherReward);
        }
        
        /// <summary>
        /// Reads through m_pvpBonusReward, so StartRank, EndRank and the layout checks hold only
        /// after SetRankBonusDate has stored one.
        /// </summary>
        private PVPRewardData RewardSetting { get { return m_pvpBonusReward.Setting; } }
        private PVP_MainUI_RankAndBonus.BonusReward m_pvpBonusReward;
        /// <summary>
        /// The single-rank check comes first, so 6000..6000 shows the single icon and not the after
        /// group. A range such as 4..10 falls through to the region layout, showing 4 and 10.
        /// </summary>
        public void SetRankBonusDate(BonusReward iPvPBonusReward) {
            this.m_pvpBonusReward = iPvPBonusReward;
            OnDisableRankIconState();
            if (IsSingleRankBonusReward()) {
                Layout(eMain.IconRoot_SingleRank).SetActive(true);
                ChangeRankIcon(Layout(eMain.IconRoot_SingleRank).GetComponent<SimpleIcon>(), StartRank);
            }
            else if (IsLastRankBonusReward()) {
                Layout(eMain.Group_AfterRank).SetActive(true);
                ChangeRankIcon(Layout(eMain.IconRoot_AfterRank).GetComponent<SimpleIcon>(), StartRank);
            }
            else {
                Layout(eMain.Group_RegionRank).SetActive(true);
                ChangeRankIcon(Layout(eMain.IconRoot_StartRank).GetComponent<SimpleIcon>(), StartRank);
                ChangeRankIcon(Layout(eMain.IconRoot_EndRank).GetComponent<SimpleIcon>(), EndRank);
            }
            List<OtherRewardData> lList_ORD = m_pvpBonusReward.GetList_Reward();

            // Slots beyond the reward count are switched off. For example, with 2 rewards and 4
            // slots, sibling indexes 0 and 1 show rewards and 2 and 3 are hidden.
            foreach (Transform lRewardObj in m_groupTrans_Reward) {
                int lIdx = lRewardObj.GetSiblingIndex();
                CacheIcon_SubUI lCacheIcon = lRewardObj.GetComponent<CacheIcon_SubUI>();
                lCacheIcon.OnSettingIconActive(lIdx < lList_ORD.Count);
                // Checks the state set just above, so lList_ORD is read only at indexes below its
                // count.
                if (lCacheIcon.IsIconActive()) { ChangeRewardIcon(lCacheIcon, lList_ORD[lIdx]); }
            }
        }
    }

    /// <summary>
    /// Wraps one PVPRewardData row together with the OtherRewardData rows found by its
    /// attachReward.otherRewardID.
    /// </summary>
    public class BonusReward
    {
        private PVPRewardData m_pvpRewardSetting;
        private List<OtherRewardData> m_list_Reward;
        public BonusReward(PVPRewardData iPVPRewardSetting) {
            m_pvpRewardSetting = iPVPRewardSetting;
            // The lookup runs once per BonusReward, and GetList_BonusReward builds these once per
            // tab.
            m_list_Reward = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, iPVPRewardSetting.attachReward.otherRewardID);
        }

        public PVPRewardData Setting { get { return m_pvpRewardSetting; } }
        
        public List<OtherRewardData> GetList_Reward() { return m_list_Reward; }
        /// <summary>
        /// A range 4..10 gives "4~10", and 7..7 gives "7".
        /// </summary>
        public string GetRankRegion() {
            if (Setting.startRanking != Setting.endRanking) {
                return string.Format("{0}~{1}", Setting.startRanking, Setting.endRanking);
            }
            return Setting.startRanking.ToString();
        }
        /// <summary>
        /// Only the upper bound is checked. With 3 rewards, index 3 returns false and sets the
        /// output to null.
        /// </summary>
        public bool IsExistTargetIdxData(int iIdx, out OtherRewardData iOut_RewardSetting) {
            iOut_RewardSetting = null;
            bool lIsExist = iIdx < GetList_Reward().Count;
            if (lIsExist) {
                iOut_RewardSetting = GetList_Reward()[iIdx];
            }
            return lIsExist;
        }
        public int GetRewardAmount() {
            return GetList_Reward().Count;
        }
    } 

    /// <summary>
    /// Holds a tab button's label text object and its red-point object.
    /// </summary>
    private class OnOffBtnLayout
    {
        private GameObject m_redPointGobj;
        private GameObject m_txtGobj;
        public OnOffBtnLayout(GameObject iTxtGobj, GameObject iRedPointGobj) {
            this.m_txtGobj = iTxtGobj;
            this.m_redPointGobj = iRedPointGobj;
        }
        public void SetLableTxt(object ieGameTxt) { ExtendFunction.SetText(m_txtGobj, ieGameTxt); }
        public void OnRedPoint() { m_redPointGobj.SetActive(true); }
        public void OffRedPoint() { m_redPointGobj.SetActive(false); }
    }

    /// <summary>
    /// State for one tab. List_Reward starts null and is filled lazily by GetList_BonusReward; the
    /// ranking tab never uses it.
    /// </summary>
    private class LableData
    {
        public GameObject ScrollObj;
        public OnOffBtnLayout LableBtn;
        public List<BonusReward> List_Reward;
    }

    #region [ Init ] Function
    
    private GameObject[] m_layout_MainGObjs;

    private LoopVerticalScrollRect m_loop_RankElementScroll;
    private LoopVerticalScrollRect m_loop_RewardScroll;

    /// <summary>
    /// The daily and weekly code paths are told apart only by comparing against this field; any
    /// other reward tab counts as weekly.
    /// </summary>
    private LableData m_lable_Daily;
    /// <summary>
    /// The selected tab, starting as the ranking tab.
    /// </summary>
    private LableData m_last_click;

    /// <summary>
    /// Reward list of the selected reward tab, indexed by OnElementUpdate_Reward.
    /// </summary>
    private List<BonusReward> m_list_PVPBonusReward;

    private List<PvP_PlayerInfo> m_list_PlayerRankInfo;
    private PvP_PlayerInfo m_lastPlayerInfo;
    /// <summary>
    /// Receives the next rank to request once the last loaded row is displayed.
    /// </summary>
    private Action<int> m_onLastDataEvent;
    
    private GameObject Layout(eMain ieMain) { return m_layout_MainGObjs[(int)ieMain]; }


    public override void OnCreateUISend(params object[] iObject) { }

    public override void OnDirectlyCloseThisUI() {
        OnCloseSetting();
        GameObject.Destroy(this.gameObject);
    }

    
    public override void OnEscKeyCalled() {
        OnCloseSetting();
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }

    public override void OnUIMessage(params object[] iObject) { }
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject) { }

    private void OnCloseSetting() {
    }


    void Awake() {
        m_layout_MainGObjs = GetGOs(new string[] { 
            "Mail_Text", "Btn_TotalScore", "Btn_TopScore", "Btn_WeekRank",
            "RankMode_1_List", "RankMode_2_List", "Ranking_ListCopy", "BonusReward_ListCopy"
        });

        // The loop scroll uses the hidden prototype and calls the update method with an element
        // transform and an index.
        m_loop_RankElementScroll =  Layout( eMain.Scroll_Rank)
                                   .AddComponent<LoopVerticalScrollRect>()
                                   .InitLoopScrollRect( Layout(eMain.Elmt_Rank)
                                                      , OnElementUpdate_RankInfo);

        m_loop_RewardScroll =  Layout(eMain.Scroll_BonusReward) 
                              .AddComponent<LoopVerticalScrollRect>()
                              .InitLoopScrollRect(Layout(eMain.Elmt_BonusReward) 
                                                      , OnElementUpdate_Reward);
        
        m_list_PlayerRankInfo = new List<PvP_PlayerInfo>(100);
        
        // The ranking tab is the initial selection. The weekly LableData is kept only by its
        // button's click binding, and later code treats it simply as "not daily".
        m_last_click =    CreateLableData_Rank(eGameText.UIPhrase.SpecialWord.pvp_ranking);
        m_lable_Daily =   CreateLableData_Daily(eGameText.UIPhrase.SpecialWord.pvp_rank_reward_daily);
                          CreateLableData_Week(eGameText.UIPhrase.SpecialWord.pvp_rank_reward_week);
       
        // Prototypes are hidden, and the update methods fetch the components added below from each
        // element.
        Layout(eMain.Elmt_Rank).SetActive(false);
        Layout(eMain.Elmt_BonusReward).SetActive(false);

        Layout(eMain.Elmt_Rank).AddComponent<RankElementHandler_UIComp>();
        Layout(eMain.Elmt_BonusReward).AddComponent<RankBonusElmt_UIComp>();
    }

    void Start() {
        // The start state matches m_last_click being the ranking tab: the reward scroll and the
        // tip are hidden.
        Layout(eMain.Scroll_BonusReward).SetActive(false);
        Layout(eMain.Txt_BonusRewardTip).SetActive(false);

        OnSettingSystemLeave();
        UIInitEnd();
    }

    private void OnSettingSystemLeave() {
        // The return button closes through OnClick_LeaveUI.
        ReturnBtnScript lReturnBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        lReturnBtn.SetReturnBtnTitleName(eSystemIDData.PVP);
        lReturnBtn.AddReturnBtnCloseEvent(OnClick_LeaveUI);
        CreateHomeButton_AndAutoAddParent();
    }
    
    //=================================================================//
    /// set
    private LableData CreateLableData_Rank(eGameText.UIPhrase.SpecialWord ieGameTxt_Lable) {
        return CreateLableData(eMain.Click_IntoRankBoard
                              , eMain.Scroll_Rank
                              , CreatOnOffBtnLayout(ieGameTxt_Lable, eMain.Click_IntoRankBoard));
    }
    private LableData CreateLableData_Daily(eGameText.UIPhrase.SpecialWord ieGameTxt_Lable) {
        return CreateLableData(eMain.Click_IntoDailyReward
                              , eMain.Scroll_BonusReward
                              , CreatOnOffBtnLayout(ieGameTxt_Lable, eMain.Click_IntoDailyReward));
    }
    private LableData CreateLableData_Week(eGameText.UIPhrase.SpecialWord ieGameTxt_Lable) {
        return CreateLableData(eMain.Click_IntoWeekReward 
                              , eMain.Scroll_BonusReward
                              , CreatOnOffBtnLayout(ieGameTxt_Lable, eMain.Click_IntoWeekReward));
    }
    private OnOffBtnLayout CreatOnOffBtnLayout(eGameText.UIPhrase.SpecialWord ieGameTxt, eMain ieMain) {
        // Looks up the "Cm_Text" and "Global_RedPoint" children under the tab button.
        OnOffBtnLayout lResult = new OnOffBtnLayout(GetGO(Layout(ieMain).transform, "Cm_Text"), GetGO(Layout(ieMain).transform, "Global_RedPoint"));
        lResult.SetLableTxt(ieGameTxt);
        return lResult;
    }

    /// <summary>
    /// Daily and weekly share Scroll_BonusReward, so switching between them returns false and the
    /// scroll stays visible.
    /// </summary>
    private bool IsChangeScrollPage(LableData iLableData) { return this.m_last_click.ScrollObj != iLableData.ScrollObj; }
    /// <summary>
    /// True for both reward tabs.
    /// </summary>
    private bool IsReviewBonus()                          { return this.m_last_click.ScrollObj == Layout(eMain.Scroll_BonusReward); }
    #endregion

    #region [ Layout ] Function
    //=================================================================//  刷新 Reward

    private void OnElementUpdate_Reward(Transform iElmtTrans, int iIdx) {
        // Called by the reward loop scroll for each shown index. m_list_PVPBonusReward is set
        // before totalCount, so every index is in range.
        RankBonusElmt_UIComp lBonusRankUIComp = iElmtTrans.GetComponent<RankBonusElmt_UIComp>();
        lBonusRankUIComp.SetRankBonusDate(m_list_PVPBonusReward[iIdx]);
    }
    private void OnUpdate_RewardTip() {
        // The daily tab and the weekly tab each get their own tip text.
        ExtendFunction.SetText( Layout(eMain.Txt_BonusRewardTip) 
                              , (eGameText.UIPhrase.PvPUI)(this.m_last_click == m_lable_Daily ? 18 : 19));
    }
    //=================================================================//

    //=================================================================//  Click_LeaveUI  
    private void OnClick_LeaveUI() {
        // Plays the back sound, then closes through the same path as the Esc key.
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    /// <summary>
    /// iIsOn is not used. The old scroll must be hidden before m_last_click changes, because
    /// IsChangeScrollPage compares against the previous tab. The reward page is refilled on
    /// daily-to-weekly switches even though its scroll stays visible.
    /// </summary>
    private void OnClick_SwitchPage(bool iIsOn, LableData iLayoutData) {
        if (this.m_last_click == iLayoutData) { return; }
        if (IsChangeScrollPage(iLayoutData)) {
            this.m_last_click.ScrollObj.SetActive(false);
            iLayoutData.ScrollObj.SetActive(true);
        }
        this.m_last_click = iLayoutData;
        if (IsReviewBonus()) {
            OnSettingRewardPage();
            OnUpdate_RewardTip();
        }
        Layout(eMain.Txt_BonusRewardTip).SetActive(IsReviewBonus());
    }
    //=================================================================//

    //=================================================================//  Click_SwitchPage

    private void OnSettingRewardPage() {
        // The list is assigned before totalCount and RefillCells, because refilling runs
        // OnElementUpdate_Reward, which indexes that list.
        this.m_list_PVPBonusReward = this.GetList_BonusReward();
        this.m_loop_RewardScroll.totalCount = this.m_list_PVPBonusReward.Count;
        this.m_loop_RewardScroll.RefillCells();
    }

    /// <summary>
    /// Daily requests reward type 0 and weekly type 1. The result is cached on the tab, so settings
    /// are queried only on the first visit.
    /// </summary>
    private List<BonusReward> GetList_BonusReward() {
        if (this.m_last_click.List_Reward == null) {
            int lPvpType = this.m_last_click == m_lable_Daily ? 0 : 1;
            List<PVPRewardData> lList_PVPRewards = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<PVPRewardData>>(ExcelEnum.PVPRewardData.pvpRewardType, lPvpType);
            List<BonusReward> lList_Result = new List<BonusReward>(20);
            foreach (PVPRewardData lPVPRewardData in lList_PVPRewards) {
                lList_Result.Add(new BonusReward(lPVPRewardData));
            }
            this.m_last_click.List_Reward = lList_Result;
        }
        return this.m_last_click.List_Reward;
    }
    //=================================================================//



    private void OnElementUpdate_RankInfo(Transform iElmtTrans, int iTargetIdx) {
        // Fills the row at iTargetIdx of the accumulated ranking list.
        RankElementHandler_UIComp lRankElementUIComp = iElmtTrans.GetComponent<RankElementHandler_UIComp>();
        lRankElementUIComp.Set_PlayerInfo(m_list_PlayerRankInfo[iTargetIdx]);
        lRankElementUIComp.OnActive();

        // Requests more rows when this row is the last loaded player and fewer rows are loaded
        // than its rank. For example, with 100 rows and a last rank of 100, 100 < 101 holds and
        // rank 101 is requested. The callback is invoked directly, so OnLastDataEvent must have
        // registered one first.
        if (lRankElementUIComp.IsSamePlayerInfo(m_lastPlayerInfo) && m_list_PlayerRankInfo.Count < m_lastPlayerInfo.Rank + 1) {
            m_onLastDataEvent.Invoke(m_lastPlayerInfo.Rank + 1);
        }
    }


    public void OnSettingRankBoard(PvP_PlayerInfo[] iAry_PlayerInfo) {
        // The count grows by the page length and the list gets the same rows, so totalCount stays
        // equal to m_list_PlayerRankInfo.Count. An empty array leaves both unchanged, but if the
        // list is still empty the next line indexes -1 and throws.
        m_loop_RankElementScroll.totalCount += iAry_PlayerInfo.Length;
        m_list_PlayerRankInfo.AddRange(iAry_PlayerInfo);
        m_lastPlayerInfo = m_list_PlayerRankInfo[m_list_PlayerRankInfo.Count - 1];
    }

    /// <summary>
    /// Replaces any callback registered earlier.
    /// </summary>
    public void OnLastDataEvent(Action<int> iOnLastDataEvent) {
        this.m_onLastDataEvent = iOnLastDataEvent;
    }

    /// <summary>
    /// Uses the same rule as OnElementUpdate_RankInfo for the requested rank (last rank + 1), and
    /// reports whether the given element shows the last loaded player.
    /// </summary>
    public bool IsLastDataForCacheList(Transform iChild_ElmtTrans, out int iOut_NewRequestRank) { 
        PvP_PlayerInfo lLastPlayerInfo = m_list_PlayerRankInfo[m_list_PlayerRankInfo.Count - 1];
        iOut_NewRequestRank = lLastPlayerInfo.Rank + 1;
        return iChild_ElmtTrans.GetComponent<RankElementHandler_UIComp>().IsSamePlayerInfo(lLastPlayerInfo);
    }

    /// <summary>
    /// Lets a caller attach behaviour to the ranking scroll object.
    /// </summary>
    public T AddComponentToScrollObj<T>() where T : Component { return Layout(eMain.Scroll_Rank).AddComponent<T>(); }
    
    /// <summary>
    /// Counts the cells created under the content object, which can differ from totalCount.
    /// </summary>
    public int GetScrollChildCount() { return m_loop_RankElementScroll.content.childCount; }

    #endregion

    #region [ Create ] Function

    /// <summary>
    /// Binds the tab button so that a click passes this LableData to OnClick_SwitchPage.
    /// </summary>
    private LableData CreateLableData(eMain iClick, eMain ieMainScroll, OnOffBtnLayout iLayout) {
        LableData lLableData = CreateLableData(Layout(ieMainScroll), iLayout);
        Layout(iClick)
            .AddComponent<BtnClickEvent>()
            .SetBtnClick_CallWithCustomObj<LableData>(lLableData, OnClick_SwitchPage, "-1");
        return lLableData;
    }
    /// <summary>
    /// A null List_Reward marks rewards as not yet loaded for GetList_BonusReward.
    /// </summary>
    private LableData CreateLableData(GameObject iScrollObj, OnOffBtnLayout iLableBtn) {
        return 
            new LableData {  ScrollObj = iScrollObj,
                             LableBtn = iLableBtn, 
                             List_Reward = null
            };
    }

    #endregion

}
