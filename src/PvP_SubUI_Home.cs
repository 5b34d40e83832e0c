/*
 * Drives the PvP home panel: the player's rank, score, win and streak counts, challenge count,
 * fight power, settlement countdown and rank rewards, plus a scrolling list of opponents. Awake
 * looks up every layout object by name into an array indexed by eMain and prepares a hidden list
 * template. Start attaches the menu buttons, which either send requests through the PvP main UI or
 * open other systems, and fills the static labels. OnSetPvPSubUIMain must run before Start, since
 * Start and every update method read from that main UI. OnInitialSetting creates the opponent list
 * once, and OnUpdateRankList later matches the existing entries to fresh player data.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using System;

using com.teldatia.game.protobuf;



public partial class PvP_SubUI_Home : SubUIBase
{
    public void OnSetPvPSubUIMain(PvP_MainUI iPvP_SubUI_Main)
    {
        m_PvP_MainUI = iPvP_SubUI_Main;
    }

    void Awake()
    {
        // The names must stay in the same order as eMain, since Layout casts the enum to an index
        // into this array; there are 31 names for 31 members. The five menu buttons and the icon
        // group take their names from eMain.ToString, so those members must match the child object
        // names. The rest are matched only by position, for example "BattlefieldReport_Btn" to
        // DefenseReport_Btn and "mask" to Scroll_RankList.
        m_ary_rootGameObjs = GetGOs(transform,
                                    eMain.Rule_Btn.ToString(),
                                    eMain.Rank_Btn.ToString(),
                                    eMain.Reward_Btn.ToString(),
                                    eMain.Store_Btn.ToString(),
                                    eMain.Tactics_Btn.ToString(),
                                    "BattlefieldReport_Btn",
                                    "mask",
                                    "List",
                                    "Root_MyRankIcon",
                                    "Frequency_Text",
                                    "Frequency1_Num",
                                    "Frequency2_Num",
                                    "Points_Text",
                                    "Points_Num",
                                    "Military_Power_Text",
                                    "Military_Num",
                                    "Record_Text",
                                    "Record_Num",
                                    "Winning_Text",
                                    "Winning_Num",
                                    "AddImageON",
                                    "AddImageOff",
                                    "Time_Text",
                                    "Time_Num",
                                    "Text_Lastly_Rank",
                                    "Defense_FightPower",
                                    "Defense_FightPower_Num",
                                    "RankTitle_Text",
                                    "Rank_Text",
                                    "Military_Rank_Text",
                                    eMain.Group_IconRoot.ToString()
                                   );

        m_elementParentObj = Layout(eMain.Scroll_RankList).GetComponent<ScrollRect>().content.gameObject;
        m_txt_PvPSettlementTime = Layout(eMain.Txt_PvPRankSettlementTime).GetComponent<Text>();

        // The template is hidden and given its element component before any cloning, so every list
        // entry made by CreateElementHandler already carries PvPHomeListElement_UIComp.
        Layout(eMain.ScrollElmt_RankTemplate).SetActive(false);
        Layout(eMain.ScrollElmt_RankTemplate).AddComponent<PvPHomeListElement_UIComp>();

        Layout(eMain.Root_RankIcon).AddComponent<SimpleIcon>();

        Layout(eMain.Click_BuyChallengeCount).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_BuyChallengeCount;
    }

    void Start()
    {
        OnSettingClickEvent(eGameText.UIPhrase.SpecialWord.pvp_defend, Layout(eMain.Tactics_Btn), OnClick_BattleFormation);
        // OnSettingClickEvent adds the BtnClickEvent, so InputID can only be set on that component
        // after the call.
        Layout(eMain.Tactics_Btn).GetComponent<BtnClickEvent>().InputID = "22_02";

        OnSettingClickEvent(eGameText.UIPhrase.SpecialWord.pvp_report, Layout(eMain.DefenseReport_Btn), OnClick_DefenseReport);

        OnSettingClickEvent(eGameText.UIPhrase.SpecialWord.store_pvp, Layout(eMain.Store_Btn), OnClick_Store);

        OnSettingClickEvent(eGameText.UIPhrase.SpecialWord.pvp_daily, Layout(eMain.Reward_Btn), OnClick_WinsAndWinningReward);
        Layout(eMain.Reward_Btn).GetComponent<BtnClickEvent>().InputID = "22_03";

        OnSettingClickEvent(eGameText.UIPhrase.SpecialWord.pvp_ranking, Layout(eMain.Rank_Btn), OnClick_RankingBoard);

        OnSettingClickEvent(eGameText.UIPhrase.SpecialWord.pvp_rule, Layout(eMain.Rule_Btn), OnClick_RuleBoard);

        OnSettingLayoutTxt();

        OnRedDotSetting();
    }

    /// <summary>
    /// Uses the TimeSpan's components, not its totals: a countdown of 26 hours 5 minutes gives days
    /// "1", hours "2", minutes "5", seconds "0".
    /// </summary>
    public void OnUpdatePvPSettlementTime(TimeSpan iCountdownTime)
    {
        m_txt_PvPSettlementTime.text = GetGameText(eGameText.UIPhrase.Global.dayTime,
                                                   iCountdownTime.Days.ToString(),
                                                   iCountdownTime.Hours.ToString(),
                                                   iCountdownTime.Minutes.ToString(),
                                                   iCountdownTime.Seconds.ToString());
    }

    /// <summary>
    /// Refreshes the fight power texts on this panel, then the player's own list entry through the
    /// element type's static update.
    /// </summary>
    public void OnUpdateTeamPower()
    {
        OnUpdateMyFightingPower();
        PvPHomeListElement_UIComp.OnUpdateMyTeamPower();
    }
    public void OnUpdateElement_MyScore()
    {
        PvPHomeListElement_UIComp.OnUpdateMyScoreAndRank();
    }
    void OnSettingLayoutTxt()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_FightPower_Defense), eGameText.UIPhrase.WuDouPvPUI.defence_fight_power);
        ExtendFunction.SetText(Layout(eMain.Txt_FightPower_Atk), eGameText.UIPhrase.PvPUI.atk_fight_power);
        ExtendFunction.SetText(Layout(eMain.Txt_Daily_Rank_Reward), eGameText.UIPhrase.SpecialWord.pvp_rank_reward_daily);

        ExtendFunction.SetText(Layout(eMain.Txt_Score), eGameText.UIPhrase.PvPUI.score);

        // The daily challenge limit comes from the main UI, which is one reason the main UI must
        // be set before Start.
        ExtendFunction.SetText(Layout(eMain.Txt_DailyChallengeCount), eGameText.UIPhrase.Global.fraction2, m_PvP_MainUI.MaxCount_ChallengePlayer());

        ExtendFunction.SetText(Layout(eMain.Txt_PvPRankSettlementTimeTip), eGameText.UIPhrase.PvPUI.settlement_time);

        ExtendFunction.SetText(Layout(eMain.Txt_Wins), eGameText.UIPhrase.PvPUI.win);
        ExtendFunction.SetText(Layout(eMain.Txt_Winning), eGameText.UIPhrase.PvPUI.win_continue);

        ExtendFunction.SetText(Layout(eMain.Txt_DailyChallengeTip), eGameText.UIPhrase.SpecialWord.pvp_amount);

        ExtendFunction.SetText(Layout(eMain.Txt_Lastly_Rank), eGameText.UIPhrase.PvPUI.title_home_rank);
    }

    /// <summary>
    /// Each menu button gets a click component bound to its action, and its "SysText" child is set
    /// to the localized label.
    /// </summary>
    void OnSettingClickEvent(eGameText.UIPhrase.SpecialWord ieSpecialWord, GameObject iClickBtn, Action iClickAction)
    {
        iClickBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = iClickAction;
        ExtendFunction.SetText(GetGO(iClickBtn.transform, "SysText"), ieSpecialWord);
    }

    /// <summary>
    /// Waits one frame before setting the scroll position. While the teaching flow is active,
    /// vertical scrolling is locked at position 0, the bottom. Otherwise a rank value above
    /// RPS_Const.PvP_RankInTen starts the list at 0.37, and any other rank leaves the position
    /// unchanged.
    /// </summary>
    IEnumerator OnSettingScrollVerticalNormalizedPosition()
    {
        yield return null;
        ScrollRect _scrollRect = Layout(eMain.Scroll_RankList).GetComponent<ScrollRect>();
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            _scrollRect.vertical = false;
            _scrollRect.verticalNormalizedPosition = 0f;
        }
        else if (m_PvP_MainUI.Get_Rank() > RPS_Const.PvP_RankInTen)
        {
            _scrollRect.verticalNormalizedPosition = 0.37f;
        }
    }

    /// <summary>
    /// Undoes the scroll lock set during the teaching flow; it does nothing while teaching is still
    /// active.
    /// </summary>
    public void ResetScrollRectActive()
    {
        if (!Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            ScrollRect _scrollRect = Layout(eMain.Scroll_RankList).GetComponent<ScrollRect>();
            if (!_scrollRect.vertical)
            {
                _scrollRect.vertical = true;
            }
        }
    }

    void OnClick_BattleFormation()
    {
        PlaySE("01_ClickInto");
        // Opens the team system in PvP defence editing mode. The callback casts the opened view to
        // one of two team editors, chosen by RPS_ProjectSettings.isVersion_OnlyCoBattle, and
        // passes OffLoading as its team-change handler.
        Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, (iMainUI) =>
        {
            if(RPS_ProjectSettings.isVersion_OnlyCoBattle)
            {
                (iMainUI as RoleGrowth_Team).OnPvPTeamChangeEvent(OffLoading);
            }
            else
            {
                (iMainUI as CharacterGrowth_Steam_UIView).OnPvPTeamChangeEvent(OffLoading);
            }
           
            
        }, eEditTeamType.PVP_DEF);
    }
    void OnClick_DefenseReport()
    {
        PlaySE("01_ClickInto");
        PvPNetWorkModule.PvP_BattleReportRequest lDefenseRequest = new PvPNetWorkModule.PvP_BattleReportRequest();

        m_PvP_MainUI.Request_BattleReportInfo(lDefenseRequest);
    }
    void OnClick_Store()
    {
        PlaySE("01_ClickInto");
        // The loading view stays up from here until the store view's creation callback hides it.
        OnLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", (iUIView) =>
        {

            OffLoading();
        }, eStoreSettingsData.PvPStore);
    }
    void OnClick_WinsAndWinningReward()
    {
        PlaySE("61_PVPReward");
        PvPNetWorkModule.PvP_DailyRewardListRequest lReward = new PvPNetWorkModule.PvP_DailyRewardListRequest();

        m_PvP_MainUI.Request_DailyRewardList(lReward);
    }
    void OnClick_RankingBoard()
    {
        PlaySE("01_ClickInto");
        PvPNetWorkModule.PvP_RankBoardInfoRequest lRankBoard = new PvPNetWorkModule.PvP_RankBoardInfoRequest();

        m_PvP_MainUI.Request_RankBoardInfo(lRankBoard);
    }
    void OnClick_RuleBoard()
    {
        PlaySE("01_ClickInto");
        m_PvP_MainUI.ShowRuleUIView();
    }

    void OnClick_BuyChallengeCount()
    {
        m_PvP_MainUI.Request_BuyChallengeCount(null);
    }

    void OnRedDotSetting()
    {
        // This method only turns the reward red dot on, for any matching entry in the coliseum
        // red-dot list; it never turns the dot off.
        foreach (RedDotHomePageClass lData in Singleton<RedDotModule>.Ins.coliseumPageRedDotList)
        {
            if (lData.systemId == 22 && lData.expireTimes == 1)
            {
                OnRewardRedDot(true);
            }
        }
        OnReportRedDot(m_PvP_MainUI.IsShowRedDot_Report());
    }

    public void OnSettingPlayerPvPBaseInfo()
    {
        OnUpdateRank();
        OnUpdateScore();
        OnUpdateWins();
        OnUpdateWinning();
    }

    /// <summary>
    /// Fight power, base info and challenge count are refreshed on every call, but the opponent
    /// list is created only on the first call.
    /// </summary>
    public void OnInitialSetting()
    {
        OnUpdateMyFightingPower();
        OnSettingPlayerPvPBaseInfo();
        OnUpdateChallengeCount();

        OnSettingElement();
    }

    void OnSettingElement()
    {
        // m_isInital keeps the list from being created twice. The completion callback is
        // registered with the opponent count before any entry exists; when it runs, it sets the
        // scroll position and tells the main UI that initial creation is over.
        if (!m_isInital)
        {
            PvPElementHandler_UIComp.Set_PvP_MainUI(m_PvP_MainUI);
            PvPNetWorkModule.PvP_PlayerInfo[] lAry_InfoElements = m_PvP_MainUI.GetAry_PlayerInfos();

            PvPElementHandler_UIComp.OverUILoadCallBack(lAry_InfoElements.Length, () =>
            {
                StartCoroutine(OnSettingScrollVerticalNormalizedPosition());
                m_PvP_MainUI.InitailUICreateOverCallBack();
            });

            foreach (PvPNetWorkModule.PvP_PlayerInfo lIt_Info in lAry_InfoElements)
            {
                CreateElementHandler(lIt_Info);
            }

            m_isInital = true;
        }
    }
    public void OnRewardRedDot(bool iOnOffState)
    {
        GetGO(Layout(eMain.Reward_Btn).transform, "NewTip").SetActive(iOnOffState);
    }

    /// <summary>
    /// Reports whether the reward button's "NewTip" marker is active by its own flag, regardless of
    /// its parents' state.
    /// </summary>
    public bool GetRewardRedDot()
    {
        return GetGO(Layout(eMain.Reward_Btn).transform, "NewTip").activeSelf;
    }

    public void OnReportRedDot(bool iOnOffState)
    {
        GetGO(Layout(eMain.DefenseReport_Btn).transform, "redPoint").SetActive(iOnOffState);
    }
    void OnUpdateMyFightingPower()
    {
        Layout(eMain.Txt_FightPower_Atk_Value).SetText(m_PvP_MainUI.Get_FightPower_Atk());
        Layout(eMain.Txt_FightPower_Defense_Value).SetText(m_PvP_MainUI.Get_FightPower_Defence());
    }

    public void OnUpdateChallengeCount()
    {
        Layout(eMain.Txt_RemainChallengeCount).SetText(m_PvP_MainUI.GetTxt_RemainChallengeCount());
        OnUpdateBtnState_BuyChallenge();
    }
    void OnUpdateBtnState_BuyChallenge()
    {
        // Shows the overlay that blocks buying more challenges whenever the main UI says a
        // purchase is not possible.
        Layout(eMain.UI_CantBuyChallengeCount).SetActive(!m_PvP_MainUI.IsCanBuyChallengeCount());
    }

    void OnUpdateScore()
    {
        Layout(eMain.Txt_ScoreNum).SetText(m_PvP_MainUI.Get_Score().ToString());
    }

    /// <summary>
    /// Shows the rank icon and the rank region, then shows or hides each icon slot under
    /// Group_IconRoot. A slot's sibling index picks the reward entry: with three slots and reward
    /// data only at indexes 0 and 1, the first two show icons and the third is hidden.
    /// </summary>
    void OnUpdateRank()
    {
        int lmyRank = m_PvP_MainUI.Get_Rank();
        Layout(eMain.Root_RankIcon).GetComponent<SimpleIcon>().SetRankIcon(lmyRank);

        PVP_MainUI_RankAndBonus.BonusReward lMyRewardInfo = m_PvP_MainUI.GetPvPReward_CurrentRank();

        Layout(eMain.Txt_Rank_Region_Value).SetText(lMyRewardInfo.GetRankRegion());

        foreach (Transform lIt_IconRoot in Layout(eMain.Group_IconRoot).transform)
        {
            int lIt_Idx = lIt_IconRoot.GetSiblingIndex();
            OtherRewardData lOtherReward;
            if (lMyRewardInfo.IsExistTargetIdxData(lIt_Idx, out lOtherReward))
            {
                lIt_IconRoot.gameObject.SetActive(true);
                lIt_IconRoot.gameObject.GetorAddComponent<CacheIcon_SubUI>().SetIcon(lOtherReward, null);

            }
            else
            {
                lIt_IconRoot.gameObject.SetActive(false);
            }

        }
    }

    void OnUpdateWins()
    {
        Layout(eMain.Txt_WinsNum).SetText(m_PvP_MainUI.Get_Wins().ToString());
    }

    void OnUpdateWinning()
    {
        Layout(eMain.Txt_WinningNum).SetText(m_PvP_MainUI.Get_Winning().ToString());
    }

    /// <summary>
    /// The faker player's entry is taken to be the last child of the list, and it is rewritten only
    /// when the main UI holds non-empty faker data.
    /// </summary>
    public void OnUpdateFakerPlayer()
    {
        PvPNetWorkModule.PvP_PlayerInfo lFakerInfo = m_PvP_MainUI.FakerPlayer;

        if (!lFakerInfo.IsEmpty())
        {
            int lFakerElementIdx = m_elementParentObj.transform.childCount - 1;
            OnElementHandlerUpdate(m_elementParentObj.transform.GetChild(lFakerElementIdx), lFakerInfo);
        }
    }

    /// <summary>
    /// Matches the list's existing children to the new player array. With 5 children and 3 players,
    /// children 0 to 2 are rewritten and 3 and 4 are destroyed. With 3 children and 5 players,
    /// children 0 to 2 are rewritten and two new entries are created. With equal counts, every
    /// entry is rewritten.
    /// </summary>
    public void OnUpdateRankList(Action iOverCallBack)
    {
        PvPNetWorkModule.PvP_PlayerInfo[] lAry_Info = m_PvP_MainUI.GetAry_PlayerInfos();

        Transform lParent = m_elementParentObj.transform;
        int lHandlerArrayIdx = lParent.childCount;
        bool lIsDeleteElement = lHandlerArrayIdx > lAry_Info.Length;
        int lLoopCount = lIsDeleteElement ? lHandlerArrayIdx : lAry_Info.Length;
        int lMinLoopCount = lIsDeleteElement ? lAry_Info.Length : lHandlerArrayIdx;

        PvPElementHandler_UIComp.OverUILoadCallBack(lAry_Info.Length, () =>
        {
            StartCoroutine(OnSettingScrollVerticalNormalizedPosition());
            iOverCallBack();
        });

        for (int i = 0; i < lLoopCount; i++)
        {
            if (i < lMinLoopCount)
            {
                OnElementHandlerUpdate(lParent.GetChild(i), lAry_Info[i]);
            }
            else
            {
                if (lIsDeleteElement)
                {
                    // Destroy takes effect only after the current frame's update, so the child
                    // count and the GetChild indices stay the same for the rest of this loop.
                    Destroy(lParent.GetChild(i).gameObject);
                }
                else
                {
                    CreateElementHandler(lAry_Info[i]);
                }
            }
        }

        // When the list shrinks no entries are created, so the caller's callback is also invoked
        // directly here.
        if (lIsDeleteElement)
        {
            iOverCallBack.Invoke();
        }
    }

    /// <summary>
    /// Rewrites an existing entry with new player data and refreshes its challenge state instead of
    /// cloning a new entry.
    /// </summary>
    void OnElementHandlerUpdate(Transform iElementHandlerTrans, PvPNetWorkModule.PvP_PlayerInfo iPlayerInfo)
    {
        PvPHomeListElement_UIComp lHomeElementHandler = iElementHandlerTrans.GetComponent<PvPHomeListElement_UIComp>();
        lHomeElementHandler.Set_PlayerInfo(iPlayerInfo);
        lHomeElementHandler.OnChallengeUpdateEvent();
    }
    /// <summary>
    /// A new entry is cloned from the hidden template, placed under the scroll content, given its
    /// player data and then activated through OnActive.
    /// </summary>
    void CreateElementHandler(PvPNetWorkModule.PvP_PlayerInfo iPlayerInfo)
    {
        GameObject lScrollElement = Instantiate(Layout(eMain.ScrollElmt_RankTemplate));
        Utility.AddChild(lScrollElement, m_elementParentObj, false);

        PvPHomeListElement_UIComp lHomeElementHandler = lScrollElement.GetComponent<PvPHomeListElement_UIComp>();

        lHomeElementHandler.Set_PlayerInfo(iPlayerInfo);

        lHomeElementHandler.OnActive();
    }
}
//Helper////////////////
public partial class PvP_SubUI_Home
{

    /// <summary>
    /// Shows or hides the shared loading view. OffLoading is also handed to the team editor and
    /// called by the store creation callback.
    /// </summary>
    void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
    }
    void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }
}
//Logic/////////////////
public partial class PvP_SubUI_Home
{
    GameObject[] m_ary_rootGameObjs;
    GameObject Layout(eMain ieMain)
    {
        return m_ary_rootGameObjs[(int)ieMain];

    }
    enum eMain
    {
        Rule_Btn,
        Rank_Btn,
        Reward_Btn,
        Store_Btn,
        Tactics_Btn,
        DefenseReport_Btn,
        Scroll_RankList,
        ScrollElmt_RankTemplate,
        Root_RankIcon,
        Txt_DailyChallengeTip,
        Txt_RemainChallengeCount,
        Txt_DailyChallengeCount,
        Txt_Score,
        Txt_ScoreNum,
        Txt_FightPower_Atk,
        Txt_FightPower_Atk_Value,
        Txt_Wins,
        Txt_WinsNum,
        Txt_Winning,
        Txt_WinningNum,
        Click_BuyChallengeCount,
        UI_CantBuyChallengeCount,
        Txt_PvPRankSettlementTimeTip,
        Txt_PvPRankSettlementTime,
        Txt_Lastly_Rank,
        Txt_FightPower_Defense,
        Txt_FightPower_Defense_Value,
        Txt_Daily_Rank_Reward,
        Txt_Rank_Region,
        Txt_Rank_Region_Value,
        Group_IconRoot,
    };
}
//UI/////////////////
public partial class PvP_SubUI_Home
{
    PvP_MainUI m_PvP_MainUI;

    GameObject m_elementParentObj;
    Text m_txt_PvPSettlementTime;

    /// <summary>
    /// Set once the opponent list has been created; after that OnSettingElement does nothing, and
    /// the list changes only through OnUpdateRankList and OnUpdateFakerPlayer.
    /// </summary>
    bool m_isInital;
}
