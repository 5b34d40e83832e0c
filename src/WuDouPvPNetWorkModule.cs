/*
 * Handles a ranked PvP challenge mode on the client: it sends the mode's requests through the
 * shared network module, turns each reply into local state, and exposes that state as getters for
 * the UI. Calls usually run in this order: the homepage request (last week's ranking and the top
 * list), then the player-list request (builds m_challengeHomeRes and the challenge list), then
 * challenge, settlement, refresh or buy requests that update that same ChallengeHomeRes in place.
 * Most getters read m_challengeHomeRes, so they need a player-list reply first. Nested request
 * classes build outgoing packets and parse replies, and ChallengePlayer, LastWeekRank,
 * BattleReport and BattleResult wrap server records for display. Server error codes end in one
 * shared switch that shows a dialog, a hint or a purchase window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using PlayerInfo = Global_MainUI_PlayerNews.PlayerInfo;
using TeamMemberData = FriendNetWorkModule.TeamMemberData;
using PreviewBase = PreviewModule.PreviewBase;

public class WuDouPvPNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Shared instance from Singleton&lt;T&gt;; the nested ResultSettlement also reaches this
    /// module's fight state through Singleton&lt;WuDouPvPNetWorkModule&gt;.Ins.
    /// </summary>
    public static new WuDouPvPNetWorkModule Ins => Singleton<WuDouPvPNetWorkModule>.Ins;
    #region 介面
    /// <summary>
    /// Both interface callbacks are empty, so module messages and game restarts do nothing to the
    /// cached PvP state held here.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects) { }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) { }
    #endregion

    #region 資訊
    /// <summary>
    /// These module references are null until Start runs, and the loading, dialog, send and time
    /// helpers all go through them.
    /// </summary>
    private LoadingViewModule  m_loadingModule;
    private GlobalUIModule      m_dialogView;
    private NetWorkModule         m_net;
    private TimeModule        m_timeModule;
    private WuDouPvPFightingCache m_cache_Fighting;
    /// <summary>
    /// Current rank minus the rank stored at the previous update; negative means the rank number
    /// shrank (moved up), positive means it grew. Only SetRankChangeAndLastEnterRank writes it.
    /// </summary>
    private Int32 m_rankChange;
    /// <summary>
    /// Red-dot flag for the battle report: raised by OnReceiveBroadcast, cleared by
    /// CloseReportRedDotState, read by IsRedDot_Report.
    /// </summary>
    private Boolean               m_isReceiveReportBroadcast;
    /// <summary>
    /// Filled on first read of LastNpcData from the last row of the trainer settings, then kept.
    /// </summary>
    private WuDouTrainerData      m_lastNpcData;
    /// <summary>
    /// Replaced on every homepage reply; null before the first one.
    /// </summary>
    private List<LastWeekRank> m_list_lastWeekRank;
    private List<ChallengePlayer> m_list_TopPlayer;
    /// <summary>
    /// Null until the first player-list reply; each Request_WuDouPlayerList reply replaces it
    /// whole, while refresh, settlement and buy replies update it in place.
    /// </summary>
    private ChallengeHomeRes   m_challengeHomeRes;
    /// <summary>
    /// Reward preview after a fight: reset to null when a challenge reply arrives, set to an empty
    /// list after a failed settlement, and to the preview of gained items after a successful one.
    /// </summary>
    public List<PreviewBase> List_NPCReward;
    #endregion
    //================================================================================================
    #region //==> Unity執行程序
    private void Start()
    {
        this.m_loadingModule   = Singleton<LoadingViewModule>.Ins;
        this.m_dialogView      = Singleton<GlobalUIModule>.Ins;
        this.m_net             = Singleton<NetWorkModule>.Ins;
        this.m_timeModule      = Singleton<TimeModule>.Ins;
        // A new fight cache starts with LastEnterRank 0, so the first rank-change calculation
        // gives a diff of 0.
        this.m_cache_Fighting  = new WuDouPvPFightingCache();
    }
    #endregion
    //================================================================================================
    #region //==> 顯示或關閉訊息
    /// <summary>
    /// 取得系統視窗標題文字
    /// </summary>
    private String SystemTitle()
    {
        // Title text shared by every system dialog in this module.
        return this.DialogTxt(eGameText.DialogSentence.title_system);
    }
    /// <summary>
    /// 取得指定的對話內容文字
    /// </summary>
    private String DialogTxt(eGameText.DialogSentence iDialog)
    {
        // Looked up through SettingsModule on each call; nothing is cached here.
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }
    private String DialogTxt_WithSystemTime(String iDialog_Content)
    {
        // Returns the content exactly as passed in, so callers get the same dialog text.
        return iDialog_Content;
    }
    /// <summary>
    /// 顯示系統視窗資料錯誤訊息
    /// </summary>
    private void ShowSystemDialogView()
    {
        // Generic data-error dialog with a single OK button and no close action.
        this.m_dialogView.OneBtnOK_Message_TextDialog(this.SystemTitle(), this.DialogTxt(eGameText.DialogSentence.message_data_error));
    }
    /// <summary>
    /// 顯示系統視窗資料錯誤訊息
    /// </summary>
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        // Resolves the sentence key to text, then uses the string overload.
        this.ShowSystemDialogView(this.DialogTxt(iDialog_Content));
    }
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content, Action iCloseAction)
    {
        // The close action is forwarded, so the caller's action runs when this dialog is closed.
        this.ShowSystemDialogView(String.Format(this.DialogTxt(iDialog_Content)), iCloseAction);
    }
    /// <summary>
    /// 顯示系統視窗
    /// </summary>
    private void ShowSystemDialogView(String iDialog_Content, Action iCloseAction = null)
    {
        // Every system dialog here uses the same title and one OK button; iCloseAction is handed
        // to the dialog and may be null.
        this.m_dialogView.OneBtnOK_Message_TextDialog(this.SystemTitle(), this.DialogTxt_WithSystemTime(iDialog_Content),iCloseAction);
    }

    private void HintMessage(Object ieGameTxt)
    {
        // Shows a short hint instead of a dialog; the key is taken as Object so keys from
        // different text enums can be passed.
        Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(ieGameTxt));
    }
    #endregion
    //================================================================================================
    #region //==> Loading畫面 控制
    /// <summary>
    /// 打開等待畫面。
    /// </summary>
    private void OnLoading() 
    {
        // Opens the loading view only when it isn't already showing, so two requests in a row
        // don't open it twice.
        if (!this.m_loadingModule.isLoading)
        {
            this.m_loadingModule.Loading(true);
        }
    }

    private void OffLoading()
    {
        // Closes unconditionally, whichever request opened the view.
        this.m_loadingModule.Loading(false);
    }
    #endregion
    //================================================================================================
    #region //==> 與伺服器連線
    private void SendPacket<T>(T iPacket, Action<RootPacket> iCallBackResponse, Boolean iIsUseVirtualPacket = false)
    {
        // Wraps the network module's send: the reply is forwarded to iCallBackResponse unchanged,
        // and iIsUseVirtualPacket is passed through as given.
        this.m_net.SendPacket(iPacket,
            (RootPacket iResRootPacket)=> 
            {
                iCallBackResponse.Invoke(iResRootPacket);
            },
            iIsUseVirtualPacket);
    }
    #endregion
    #region //==> 封包所使用的工具(防呆)
    private Int32 GetValueFormSetting(Int32 iSettingID)
    {
        // Reads the value column of the OtherSettingsData row whose primary key is iSettingID.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, iSettingID).value;
    }
    #endregion
    //================================================================================================
    #region //==> Out
    /// <summary>
    /// [取得][記憶體] - 上周排行榜清單
    /// </summary>
    public List<LastWeekRank> GetList_LastWeekRank()
    {
        // List set by the last homepage reply; null before one arrives.
        return this.m_list_lastWeekRank;
    }

    public Int32 MyCurrentRank
    {
        get
        {
            // Decrypted from ChallengeHomeRes on each read, so it needs a player-list reply first.
            return this.m_challengeHomeRes.MyRank;
        }
    }

    public Int32 MyLastEnterRank
    {
        get
        {
            // Rank held before the latest change: current rank minus the stored diff. Example: now
            // 15 with a diff of -5 (moved up from 20) gives 15 - (-5) = 20.
            return this.MyCurrentRank - this.GetRankDiff();
        }
    }
    /// <summary>
    /// 我的排名有包含在排行榜上嗎?
    /// </summary>
    public Boolean IsMyRankInRankingBoard()
    {
        // A rank of 0 or below is treated as not on the board.
        return this.MyCurrentRank > 0;
    }
    /// <summary>
    /// 我是前20名嗎?
    /// </summary>
    public Boolean IsTopPlayerForMe()
    {
        // True for ranks 1 to 20 inclusive; rank 0 fails the board check first, so it never counts
        // as top.
        return this.IsMyRankInRankingBoard() && this.MyCurrentRank <= 20;
    }
    /// <summary>
    /// 挑戰玩家清單 (版本C)
    /// </summary>
    public List<ChallengePlayer> GetList_ChallengePlayer()
    {
        // The list stored by SetChallengeList: either the server's challengers sorted by rank or,
        // for a top-20 player, the top list with an optional trainer entry first.
        return this.m_challengeHomeRes.List_TargetPlayer;
    }
    /// <summary>
    /// [取得][記憶體] - 前20名玩家清單
    /// </summary>
    public List<ChallengePlayer> GetList_TopPlayer()
    {
        return this.m_list_TopPlayer;
    }
    /// <summary>
    /// [取得][記憶體][不更新] 剩餘挑戰次數
    /// </summary>
    public Int32 RemainChallengeCount
    {
        get
        {
            // Cached count from the latest reply that set it; this getter sends nothing.
            return this.m_challengeHomeRes.RemainChallengeCount;
        }
    }
    /// <summary>
    /// 挑戰npc次數
    /// </summary>
    public Int32 ChallengeCount_NPC
    {
        get
        {
            // Number of NPC challenges already used, as last reported by the server.
            return this.m_challengeHomeRes.ChallengeCount_NPC;
        }
    }
    /// <summary>
    /// 是否可以挑戰NPC
    /// </summary>
    public Boolean IsCanChallengeNpc(out Int32 iOut_RemainCount)
    {
        // The allowance comes from the first entry of the challenge list through NPCChallengCount,
        // which reads trainer data; TopPlayerToChallengeTargetList puts the trainer entry there.
        // Example: allowance 3, used 1 gives out 2 and true; used 5 gives -2, clamped to out 0,
        // and false.
        Int32 l_remainCount = this.GetList_ChallengePlayer()[0].NPCChallengCount - this.ChallengeCount_NPC;
        iOut_RemainCount = l_remainCount > 0 ? l_remainCount : 0;

        return l_remainCount > 0;
    }

    public Boolean IsExistChallengeCount()
    {
        // True while at least one challenge remains; 0 or below gives false.
        return 0 < this.RemainChallengeCount;
    }

    public Int32 MaxCount_ChallengePlayer()
    {
        // Upper bound read from the other-settings table by primary key.
        return this.GetValueFormSetting(165);
    }

    public Boolean IsCountFull_Challenge()
    {
        // Full only on exact equality with the settings value.
        return this.RemainChallengeCount == this.MaxCount_ChallengePlayer();
    }
    /// <summary>
    /// 是否可以再購買挑戰次數
    /// </summary>
    public Boolean IsCanBuyChallengeCount(out Int32 iOut_Max_BuyCount)
    {
        // The purchase limit comes from the VIP limit for this mode and is also returned through
        // the out parameter. Example: limit 5 with 4 bought gives true; 5 bought gives false.
        iOut_Max_BuyCount = Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.WuDou); ;
        return iOut_Max_BuyCount > this.GetCount_HaveBoughtChallenge();
    }
    /// <summary>
    /// 是否需要購買次數才可開始挑戰
    /// </summary>
    public Boolean IsNeedBuyCountToStartFight(out Int32 iNeedCost)
    {
        // Buying is needed only when the remaining count is exactly 0; then the out cost is the
        // next purchase's price, otherwise 0.
        Boolean l_result = this.RemainChallengeCount.Equals(0);
        iNeedCost = l_result ? this.GetCostDiamond_ChallengeCount() : 0;
        return l_result;
    }
    /// <summary>
    /// 取得 - 挑戰次數所需鑽石(讀取Excel)
    /// 
    /// 已購買次數 + 1 = 下一次購買次數
    /// </summary>
    public Int32 GetCostDiamond_ChallengeCount()
    {
        // Cost tiers for the purchase store item, looked up by store ID.
        List<StepTollSystemData> l_list_cost = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, 570000009, true);
        Int32 l_nextStep = this.GetCount_HaveBoughtChallenge() + 1;
        // Takes the first row, in the order returned, whose purchaseTimes reaches the next
        // purchase number. Example: rows with purchaseTimes 1, 3, 5 costing 10, 20, 40 and 2
        // already bought: next is 3, so the cost is 20.
        StepTollSystemData l_stepToll_nextBuyState = l_list_cost.Find(
            (StepTollSystemData iStepTollData) => iStepTollData.purchaseTimes >= l_nextStep );

        if (l_stepToll_nextBuyState != null)
        {
            return l_stepToll_nextBuyState.itemCost;
        }
        else
        {
            // Beyond every tier the last row's price is reused: with the rows above and 6 bought,
            // next is 7, no row matches, and the cost is 40.
            return l_list_cost[l_list_cost.Count - 1].itemCost;
        }
    }
    /// <summary>
    /// [取得][此挑戰場次區間]購買次數
    /// </summary>
    public Int32 GetCount_HaveBoughtChallenge()
    {
        // Purchases made in the current challenge period, as reported by the server.
        return this.m_challengeHomeRes.BuyChallengeCount;
    }
    /// <summary>
    /// 取得下次刷新玩家清單的時間差
    /// </summary>
    public TimeSpan GetTimeSpan_NextRefresh()
    {
        // Positive while the refresh time is still ahead of server time, negative once it has
        // passed.
        return this.m_challengeHomeRes.Time_Refresh - this.m_timeModule.ServerTime;
    }
    /// <summary>
    /// 取得下次可以挑戰玩家的時間差
    /// </summary>
    public TimeSpan GetTimeSpan_CanChallenge()
    {
        // Same sign rule as the refresh span, against the time the next challenge becomes allowed.
        return this.m_challengeHomeRes.Time_CanChallenge - this.m_timeModule.ServerTime;
    }
    /// <summary>
    /// 是否進入[刷新]冷卻時間 CD
    /// </summary>
    public Boolean IsInRefreshCD()
    {
        // In cooldown while any positive time remains; exactly zero counts as ready.
        return this.GetTimeSpan_NextRefresh().Ticks > 0;
    }
    /// <summary>
    /// 是否進入[挑戰]冷卻時間 CD
    /// </summary>
    public Boolean IsInChallengeCD()
    {
        // Ready once server time reaches Time_CanChallenge.
        return this.GetTimeSpan_CanChallenge().Ticks > 0;
    }

    /* 關於戰鬥準備 */
    private ChallengePlayer TargetOpponent
    {
        get
        {
          // Opponent stored when the last challenge reply succeeded; null before any challenge.
          return this.m_cache_Fighting.TargetPlayer;
        }
    }
    /// <summary>
    /// 是否為挑戰NPC
    /// </summary>
    public Boolean IsChallengeNPC()
    {
        // NPC entries are the ones built from trainer data; top players switched to challengers
        // still count as players.
        return this.TargetOpponent.IsTopNPC();
    }

    public Int32 GetRank_TargetOpponent()
    {
        // NPC opponents return -1 here, the rank their cache is given.
        return this.TargetOpponent.Rank;
    }

    public IconClass MyIconClz
    {
        get
        {
            return Singleton<PlayerModule>.Ins.iconClass;
        }
    }
    public IconClass TargetIconClz
    {
        get
        {
            // Icon of the cached opponent; for NPCs it is the icon built from the trainer's leader
            // role.
            return this.m_cache_Fighting.TargetPlayer.PlayerIcon;
        }
    }

    public Int32 Token_Fighting
    {
        get
        {
            // Token from the last successful challenge reply; ResultSettlement sends it back with
            // the result.
            return this.m_cache_Fighting.Token_Fight;
        }
    }
    /* 關於戰鬥準備 */
    /// <summary>
    /// 取得 - 我的角色戰鬥數據
    /// </summary>
    public Dictionary<RoleMain, BattleCountData> GetMyBattleNumerical()
    {
        // Per-role damage, heal and tank totals for the player side, read from the actor
        // controller; ResultSettlement packs these into the result packet.
        return Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);
    }
    /// <summary>
    /// 取得 - 目標角色戰鬥數據
    /// </summary>
    public Dictionary<RoleMain, BattleCountData> GetTargetBattleNumerical()
    {
        // Same totals for the enemy side.
        return Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Enemy);
    }
    /// <summary>
    /// [取得][記憶體][不更新] 我的排名變動值
    /// </summary>
    public Int32 GetRankDiff()
    {
        return this.m_rankChange;
    }
    /// <summary>
    /// 我的排名是否有變化?
    /// </summary>
    public Boolean IsRankChange()
    {
        return this.GetRankDiff() != 0;
    }
    /// <summary>
    /// 我的排名是往下掉嗎?
    /// </summary>
    public Boolean IsRankDown()
    {
        // A positive diff means the rank number grew, e.g. 10 to 14 gives +4, which is a drop.
        return this.GetRankDiff() > 0;
    }
    /// <summary>
    /// 收到挑戰廣播了?
    /// </summary>
    public void OnReceiveBroadcast()
    {
        // Only raises the red-dot flag; no report is fetched here.
        this.m_isReceiveReportBroadcast = true;
    }
    /// <summary>
    /// 關閉戰報紅點狀態
    /// </summary>
    public void CloseReportRedDotState()
    {
        // Clears the flag so IsRedDot_Report returns false until the next broadcast.
        this.m_isReceiveReportBroadcast = false;
    }
    /// <summary>
    /// [取得][記憶體] - 是否顯示戰報紅點提示框
    /// </summary>
    public Boolean IsRedDot_Report()
    {
        return this.m_isReceiveReportBroadcast;
    }
    private void SetRankChangeAndLastEnterRank()
    {
        // The diff is computed only when an earlier rank was stored (LastEnterRank > 0), otherwise
        // it is 0. Example: stored 20, now 15 gives -5. The current rank is then stored, so
        // calling this twice in a row makes the second diff 0.
        this.m_rankChange = this.m_cache_Fighting.LastEnterRank > 0 ? this.MyCurrentRank - this.m_cache_Fighting.LastEnterRank : 0;
        this.m_cache_Fighting.LastEnterRank = this.MyCurrentRank;
    }

    private void SetTopPlayerList(List<PVPListClass> iList_TargetPlayer)
    {
        // Builds TopPlayer-typed entries sorted by rank and replaces the stored list; any earlier
        // entries are dropped.
        this.m_list_TopPlayer = ChallengePlayer.ToTopPlayerBy(iList_TargetPlayer);
    }
    /// <summary>
    /// 當我是TopPlayer時要特別處理挑戰名單
    /// </summary>
    private void SetChallengeList(List<PVPListClass> iList_ChallengePlayer)
    {
        // Top-20 players challenge from the top-player list rather than the server challenge list,
        // so m_list_TopPlayer must already be filled by SetTopPlayerList before this runs, and
        // IsTopPlayerForMe needs m_challengeHomeRes to be set.
        this.m_challengeHomeRes.SetChallengerList(this.IsTopPlayerForMe() ?
                                            this.TopPlayerToChallengeTargetList() :
                                            ChallengePlayer.ToChallengerBy(iList_ChallengePlayer));
    }
    private List<ChallengePlayer> TopPlayerToChallengeTargetList()
    {
        // Switches the shared top-player objects themselves to the Challenger type, so after this
        // the top list returned by GetList_TopPlayer also holds challengers.
        foreach (ChallengePlayer challenger in this.GetList_TopPlayer())
        {
            challenger.ToChallenger();
        }

        // The copy keeps the inserted trainer out of the stored top list, while the player objects
        // themselves are shared by both lists.
        List<ChallengePlayer> l_list_copy = new List<ChallengePlayer>(this.GetList_TopPlayer());
        // A trainer is offered only when my rank is no higher than the last trainer row's rank.
        // Example: last trainer rank 10, my rank 7: the trainer row keyed by rank 7 is turned into
        // an NPC ChallengePlayer by the implicit conversion and put first.
        if (this.MyCurrentRank <= this.LastNpcData.rank)
        {
            l_list_copy.Insert(0, (ChallengePlayer)Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<WuDouTrainerData>(ExcelEnum.WuDouTrainerData.rank, this.MyCurrentRank));
        }
        return l_list_copy;
    }
    private WuDouTrainerData LastNpcData
    {
        get 
        {
            // Loaded once and kept for the module's lifetime; the last row's rank bounds the
            // trainer lookup in TopPlayerToChallengeTargetList.
            if (this.m_lastNpcData == null)
            {
                List<WuDouTrainerData> l_LaztNpcData_Settings = Singleton<SettingsModule>.Ins.GetSettingsData<WuDouTrainerData>();
                this.m_lastNpcData = l_LaztNpcData_Settings[l_LaztNpcData_Settings.Count - 1];
            }
            return this.m_lastNpcData;
        }
    }
    /// <summary>
    /// 該方法會由TeamModule.TeamModuleDispatch 來觸發
    /// </summary>
    public void OnUpdateTeamPower()
    {
        // Updates the cached fight power of the ChallengePlayer built for this player, if one
        // exists.
        ChallengePlayer.SetMyTeamPower();
    }
    #endregion
    //================================================================================================
    #region //==> 與伺服器連線

    /// <summary>
    /// 要求伺服器 4117 取得挑戰頁面資料
    /// Client -> Server -> Client
    /// </summary>
    public void Request_WuDouHomepage(Action iResponseAction)
    {
        // The loading view stays up until the reply arrives; the reply handler closes it first.
        this.OnLoading();
        this.SendPacket<WuDouHome>(new WuDouHome(), 
            (RootPacket iRootPack) =>
            {
                this.OffLoading();

                WuDouHomeRes l_res = iRootPack.WuDouHomeRes;
                // Last week's ranking and the top list are both replaced on every homepage reply.
                this.m_list_lastWeekRank = LastWeekRank.TranslateBy(l_res.weekRanking);
                this.SetTopPlayerList(l_res.topList);                
                // The mode's team is added from the reply only when the team module doesn't have
                // one yet, so an existing team is kept as is.
                if (!Singleton<TeamModule>.Ins.IsTeamExist(TeamType.WuDouPVP))
                {                    
                    Singleton<TeamModule>.Ins.AddPVETeam(l_res.team.teamID, l_res.team.rolesSid.ToArray(), 0);
                }

                // Runs after all state above is stored, so the callback can read the new lists.
                iResponseAction.Invoke();
            });
    }
    /// <summary>
    /// 要求伺服器 4119 前往挑戰
    /// Client -> Server -> Client
    /// </summary>
    public void Request_WuDouPlayerList(Action iResponseAction)
    {
        this.OnLoading();
        this.SendPacket<WuDouChallengeHome>(new WuDouChallengeHome(), 
            (RootPacket iRootPack)=>
            {
                this.OffLoading();

                // The whole home state is rebuilt from this reply, replacing rank, counts and both
                // timers.
                this.m_challengeHomeRes = new ChallengeHomeRes(iRootPack.WuDouChallengeHomeRes);
                // This reply has no top list, so a top-20 player's challenge list comes from the
                // top list stored by the last homepage or refresh reply.
                this.SetChallengeList(iRootPack.WuDouChallengeHomeRes.challengeList);
                // Compares with the rank stored in the fight cache, which Request_WuDouChallenge
                // sets to the rank held when a fight started.
                this.SetRankChangeAndLastEnterRank();

                iResponseAction.Invoke();
            });
    }
    /// <summary>
    /// 要求伺服器 4121 前往挑戰
    /// Client -> Server -> Client
    /// </summary>
    public void Request_WuDouChallenge(ChallengeRequest iChallengeRequest)
    {
        // Unlike most requests here, this one doesn't open the loading view; it only closes it on
        // error.
        this.SendPacket<WuDouChallengeReady>(iChallengeRequest.Packet,
            (RootPacket iRootPack) =>
            {

                WuDouChallengeReadyRes l_res   = iRootPack.WuDouChallengeReadyRes;
                // The server code goes through ToErrCode and is then cast to eResErrCode; codes
                // outside that map become None and end in the generic undefined-code dialog.
                Int32 l_errCode                = ChallengeRequest.ToErrCode(l_res.errorCode);
                eResErrCode l_ResErrCode  = this.ToResErrCode(l_errCode);
                // Cleared on every reply, success or error, so an earlier fight's reward preview
                // isn't shown again.
                this.List_NPCReward = null;
                if(this.IsOnErrSituation(l_ResErrCode))
                {
                    this.OffLoading();
                    // The request's error action becomes the dialog close action; only the
                    // Cant_Find_Target and Error_TargetRank cases use it.
                    this.OnErrSituation(l_ResErrCode, l_res.errorCode, iChallengeRequest.ExcuteErrorResAction);
                    return;
                }

                // Teams and token are parsed into the request first, because Token_fighting below
                // is read from the parsed reply.
                iChallengeRequest.SetServerRes(l_res);
                this.m_cache_Fighting.Token_Fight     = iChallengeRequest.Token_fighting;
                this.m_cache_Fighting.TargetPlayer    = iChallengeRequest.TargetPlayer;
                // The rank at fight start is saved so the settlement's rank-change update measures
                // the change from this fight.
                this.m_cache_Fighting.LastEnterRank   = this.MyCurrentRank;

                // Runs only on success, after the fight cache holds token, target and starting
                // rank.
                iChallengeRequest.ExcuteResponseAction();
            });
    }
    /// <summary>
    /// 要求伺服器 4123 戰鬥結束結算
    /// Client -> Server -> Client
    /// </summary>
    public void Send_WuDouResult(Boolean iIsWinOrLose, Action<Boolean> iSettlementOverAction)
    {
        // ResultSettlement reads the cached target, token and the actor controller's battle totals
        // when it is built.
        ResultSettlement l_resultSettlement = new ResultSettlement(iIsWinOrLose);
        this.SendPacket<WuDouChallenge>(l_resultSettlement.Packet, 
        (RootPacket iRootPacket) =>
        {
            WuDouChallengeRes l_res   = iRootPacket.WuDouChallengeRes;
            // Any non-zero code is an error, and the callback below receives true in that case.
            Boolean l_isError         = l_res.errorCode != 0;
           
            if (l_isError)
            {
                this.List_NPCReward = new List<PreviewBase>();
                // -4 is mapped here directly to Error_FightToken; every other code goes to the
                // undefined-code dialog with the raw number appended.
                if (l_res.errorCode == -4)
                {
                    this.OnErrSituation(eResErrCode.Error_FightToken);
                }
                else
                {
                    this.OnErrSituation(eResErrCode.None, l_res.errorCode);
                }
            }
            else
            {
                // Received items are merged into the data modules, and the returned difference
                // becomes the reward preview.
                GetObjClass l_diff = RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(l_res.gotList));
                this.List_NPCReward = Singleton<PreviewModule>.Ins.GetList_PreviewBaseBy(l_diff);
                // Home state takes the new rank, challenge time, NPC count and remaining count
                // before the rank change is recomputed from them.
                this.m_challengeHomeRes.SetChallengeResult(iRootPacket.WuDouChallengeRes);
                this.SetRankChangeAndLastEnterRank();
            }
            // Runs on both paths, after the state updates or error dialogs.
            iSettlementOverAction(l_isError);
        });
    }
    /// <summary>
    /// 要求伺服器 4125 刷新挑戰人列表
    /// Client -> Server -> Client
    /// </summary>
    public void Request_RefreshPlayer(RefreshListRequest iRefreshListRequest)
    {
        this.OnLoading();
        
        this.SendPacket<WuDouReflash>(iRefreshListRequest.Packet,
            (RootPacket iRootPacket) =>
            {
                this.OffLoading();

                WuDouReflashRes l_res = iRootPacket.WuDouReflashRes;
                // -1 only shows the cooldown hint and 0 applies the new lists; any other code just
                // closes the loading view, and the response action doesn't run.
                if (l_res.errorCode == -1)
                {
                    this.HintMessage(eGameText.UIPhrase.WuDouPvPUI.tip_cd_refresh);
                }
                else if (l_res.errorCode == 0)
                {
                    // The top list is set before SetChallengeList, because a top-20 player's
                    // challenge list is built from it.
                    this.SetTopPlayerList(l_res.topList);                   
                    // Rank must be updated before SetChallengeList, because IsTopPlayerForMe reads
                    // it.
                    this.m_challengeHomeRes.SetRefreshChallengePlayer(l_res);
                    this.SetChallengeList(l_res.challengeList);
                    this.SetRankChangeAndLastEnterRank();
                    iRefreshListRequest.ExcuteResponseAction();
                }
            });
    }
    /// <summary>
    /// 要求伺服器 4128 戰報
    /// Client -> Server -> Client
    /// </summary>
    public void Request_BattleReport(Action<List<BattleReport>> iResponseAction)
    {        
        this.SendPacket<WuDouReport>(new WuDouReport(),
            (RootPacket iRootRes) =>
            {
                // No error code is checked here; each report record is converted into a
                // BattleReport and handed to the callback.
                iResponseAction(BattleReport.TranslateBy(iRootRes.WuDouReportRes.reportList));
            });
    }
    /// <summary>
    /// 要求伺服器 4130 戰報詳細 
    /// Client -> Server -> Client
    /// </summary>
    public void Request_BattleNumerical(BattleNumericalRequest iNumericalRequest)
    {
        this.SendPacket<WuDouReportDetail>(iNumericalRequest.Packet, 
            (RootPacket iRootRes) =>
            {
                WuDouReportDetailRes l_res = iRootRes.WuDouReportDetailRes;
                // Both teams' totals are turned into dictionaries before the response action runs.
                iNumericalRequest.SetServerRes(l_res);
                iNumericalRequest.ExcuteResponseAction();
            });
    }
    /// <summary>
    /// 要求伺服器 4132 玩家詳細
    /// Client -> Server -> Client
    /// </summary>
    public void Request_PlayerDetail(ChallengerDetailRequest iDetailRequest)
    {
        // NPC details were filled in the request's constructor, so no packet is sent and the
        // response action runs at once.
        if (!iDetailRequest.IsNpc())
        {
            this.SendPacket<WuDouDetail>(iDetailRequest.Packet,
                (RootPacket iRootRes) =>
                {
                    WuDouDetailRes l_res = iRootRes.WuDouDetailRes;
                    if(l_res.errorCode == 0)
                    {
                        iDetailRequest.SetServerRes(iRootRes.WuDouDetailRes);
                        iDetailRequest.ExcuteResponseAction();
                    }
                    else
                    {
                        // Closes the loading view on error, though this method doesn't open it.
                        this.OffLoading();
                        // -2 shows the target-not-found dialog; any other non-zero code shows the
                        // undefined-code dialog with the number.
                        if(l_res.errorCode == -2)
                        {
                            this.OnErrSituation(eResErrCode.Cant_Find_Target);
                        }
                        else
                        {
                            this.OnErrSituation(eResErrCode.None, l_res.errorCode);
                        }
                    }                    
                });
        }
        else
        {
            iDetailRequest.ExcuteResponseAction();
        }
    }
    /// <summary>
    /// 要求伺服器 5126 購買次數
    /// </summary>
    public void Request_BuyChallengeCount(Action iResponseAction)
    {
        this.OnLoading();
        this.SendPacket<WuDouBuyChallenge>(new WuDouBuyChallenge(),
            (RootPacket iRootRes) =>
            {
                this.OffLoading();
                WuDouBuyChallengeRes l_res  = iRootRes.WuDouBuyChallengeRes;
                if(l_res.errorCode == 0)
                {
                    //更新DataModule架構
                    RPSUtility.Logic.AddGetObjBeforeCostObj(l_res.gotList, l_res.costList);
                    // Remaining goes up by one locally and the bought count is taken from the
                    // reply.
                    this.m_challengeHomeRes.SetBuyCount_AddRemainChallengeCount(l_res);
                    iResponseAction();
                }
                else
                {
                    // Purchase codes are mapped here directly: -2 missing target, -6 too few
                    // diamonds (opens the diamond purchase window), -7 purchase limit reached,
                    // anything else the undefined-code dialog.
                    switch(l_res.errorCode)
                    {
                        case -2:
                            this.OnErrSituation(eResErrCode.Cant_Find_Target);
                            break;
                        case -6:
                            this.OnErrSituation(eResErrCode.NonEnough_DiamondRequest);
                            break;
                        case -7:
                            this.OnErrSituation(eResErrCode.MaxCount_BuyChallenge);
                            break;
                        default:
                            this.OnErrSituation(eResErrCode.None, l_res.errorCode);
                            break;
                    }
                }
                
            });
    }
    private eResErrCode ToResErrCode(Int32 iErr)
    {
        // Plain cast, so the int must already be a client code such as ToErrCode returns.
        return (eResErrCode)iErr;
    }
    private Boolean IsOnErrSituation(eResErrCode ieResErrCode)
    {
        // Every value other than Success, None included, counts as an error.
        return !ieResErrCode.Equals(eResErrCode.Success);
    }
    /// <summary>
    /// 錯誤狀態訊息
    /// </summary>
    private void OnErrSituation(eResErrCode ieResErrCode, Int32 iOriginalErrCode, Action iCloseAction = null)
    {
        // The generic dialog shows only when the switch below has no case for the code; the raw
        // server code is appended to the text, so code -12 shows up after the undefined-code
        // message.
        if (this.OnErrSituation(ieResErrCode,iCloseAction))
        {
            this.m_dialogView.OneBtnOK_Message_TextDialog(this.SystemTitle(), this.DialogTxt(eGameText.DialogSentence.message_undefine_code)+ iOriginalErrCode);
        }
    }

    private Boolean OnErrSituation(eResErrCode ieResErrCode, Action iCloseAction = null)
    {
        // Returns false when a case dealt with the code through a dialog, hint or purchase window,
        // and true when the caller still has to report it; Success and None both fall to default.
        switch (ieResErrCode)
        {
            case eResErrCode.Error_Data:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;
            case eResErrCode.InRefreshCD:
                this.HintMessage(eGameText.UIPhrase.WuDouPvPUI.tip_cd_refresh);
                break;
            case eResErrCode.Cant_Find_Target:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_cant_find_target_player, iCloseAction);
                break;
            case eResErrCode.Cant_Find_Team:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_cant_find_team);
                break;
            case eResErrCode.HaveBeenUsedChallengeCount:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_unachievable_challange);
                break;
            case eResErrCode.InSettlementTime:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_wu_dou_in_settlement);
                break;
            case eResErrCode.Error_TargetRank:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_target_player_rank_error, iCloseAction);
                break;
            case eResErrCode.NonEnough_DiamondRequest:
                // Opens the diamond purchase window instead of a message.
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                break;
            case eResErrCode.InFighting:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_target_player_fighting);
                break;
            case eResErrCode.MaxCount_BuyChallenge:
                this.ShowSystemDialogView(eGameText.DialogSentence.message_buy_time_max);
                break;
            case eResErrCode.Error_FightToken:
                // Uses a fixed literal text rather than a game-text key.
                this.ShowSystemDialogView("場次資料有誤 或 戰鬥時間過長");
                break;
            default:
                return true;
        }
        return false;
    }
    #endregion
    //================================================================================================
    #region //==> 與伺服器連線相關的類別定義

    private class ChallengeHomeRes
    {
        /// <summary>
        /// Set by SetChallengerList after construction; null until then.
        /// </summary>
        public List<ChallengePlayer> List_TargetPlayer;
        public DateTime Time_Refresh;
        public DateTime Time_CanChallenge;

        /// <summary>
        /// Rank and the three counters are stored through SimpleEncryption under the string keys
        /// below instead of plain fields; the two times are plain fields.
        /// </summary>
        private SimpleEncryption<String, Int32> m_simpleEncrytion_forImprotantData;
        private const String RANK         = "RANK";
        private const String REMAINCOUNT  = "REMAINCOUNT";
        private const String BUYCOUNT     = "BUYCOUNT";
        private const String NPCTIMES     = "NPCTIMES";

        public ChallengeHomeRes(WuDouChallengeHomeRes iServerResData)
        {
            this.m_simpleEncrytion_forImprotantData = new SimpleEncryption<String, Int32>();
            this.SetRank(iServerResData.myRanking);
            this.SetRemainCount(iServerResData.challenge_times);
            this.SetBuyCount(iServerResData.buyedCount);
            this.SetNpcTimes(iServerResData.npc_times);
            // Both times are converted from the server's long form with
            // Utility.ServerLongToDateTime.
            this.Time_Refresh     = Utility.ServerLongToDateTime(iServerResData.reflash_time);
            this.Time_CanChallenge = Utility.ServerLongToDateTime(iServerResData.challenge_time);
        }

        public Int32 RemainChallengeCount
        {
            get
            {
                return this.GetRemainCount();
            }
        }

        public Int32 ChallengeCount_NPC
        {
            get
            {
                return this.GetNpcTimes();
            }
        }

        public Int32 BuyChallengeCount
        {
            get
            {
                return this.GetBuyCount();
            }
        }


        public Int32 MyRank
        {
            get
            {
                return this.GetRank();
            }
        }

        private void SetRank(Int32 iValue)
        {
            // Each of the four values has its own key, and its setter and getter go through
            // EncryptBy and DecryptBy.
            this.EncryptBy(RANK, iValue);
        }

        private Int32 GetRank()
        {
            return this.DecryptBy(RANK);
        }

        private void SetRemainCount(Int32 iValue)
        {
            this.EncryptBy(REMAINCOUNT, iValue);
        }

        private Int32 GetRemainCount()
        {
            return this.DecryptBy(REMAINCOUNT);
        }

        private void SetNpcTimes(Int32 iValue)
        {
            this.EncryptBy(NPCTIMES, iValue);
        }

        private Int32 GetNpcTimes()
        {
            return this.DecryptBy(NPCTIMES);
        }

        private void SetBuyCount(Int32 iValue)
        {
            this.EncryptBy(BUYCOUNT, iValue);
        }

        private Int32 GetBuyCount()
        {
            return this.DecryptBy(BUYCOUNT);
        }

        private void EncryptBy(String iKey,Int32 iValue)
        {
            // Both the first store and every later update call Add on the container with the same
            // key.
            this.m_simpleEncrytion_forImprotantData.Add(iKey,iValue);
        }

        private Int32 DecryptBy(String iKey)
        {
            // Reads back through the container's indexer by key.
            return this.m_simpleEncrytion_forImprotantData[iKey];
        }

        public void SetBuyCount_AddRemainChallengeCount(WuDouBuyChallengeRes iBuyChallengeRes)
        {
            // Remaining is raised by one locally rather than read from the reply. Example: 0
            // remaining becomes 1.
            this.SetRemainCount(this.RemainChallengeCount + 1);
            this.SetBuyCount(iBuyChallengeRes.buyedCount);
        }

        public void SetRefreshChallengePlayer(WuDouReflashRes iReflashRes)
        {
            // A refresh changes only rank and refresh time; counts and challenge time stay as they
            // were.
            this.SetRank(iReflashRes.myRanking);
            this.Time_Refresh = Utility.ServerLongToDateTime(iReflashRes.reflash_time);
        }

        public void SetChallengeResult(WuDouChallengeRes iChallengeRes)
        {
            // A settlement sets rank, challenge time, NPC count and remaining count; the bought
            // count is left unchanged.
            this.SetRank(iChallengeRes.myRanking);
            this.Time_CanChallenge = Utility.ServerLongToDateTime(iChallengeRes.challenge_time);
            this.SetNpcTimes(iChallengeRes.npc_times);
            this.SetRemainCount(iChallengeRes.challenge_times);
        }

        public void SetChallengerList(List<ChallengePlayer> iList_ChallengePlayer)
        {
            // Stores the list reference as given; nothing is copied.
            this.List_TargetPlayer = iList_ChallengePlayer;
        }
    }

    private class WuDouPvPFightingCache
    {
        /// <summary>
        /// Token_Fight, TargetPlayer and LastEnterRank are written when a challenge reply succeeds;
        /// LastEnterRank is also rewritten by each rank-change update.
        /// </summary>
        public Int32 Token_Fight;
        public Int32 LastEnterRank;
        public ChallengePlayer TargetPlayer;
    }
    #endregion
    //================================================================================================
    #region //==> 封包使用
    public class ChallengeRequest : PacketDataBase<WuDouChallengeReady>
    {
        /// <summary>
        /// Opponent chosen by the UI; Request_WuDouChallenge copies it into the fight cache on
        /// success.
        /// </summary>
        private ChallengePlayer m_challengePlayer;
        private Int32 m_token_fighting;

        public RoleMain[] TargetRoleTeam;
        public RoleMain[] MyChallengeTeam;

        public ChallengeRequest(ChallengePlayer iChallengePlayer)
        {
            this.m_challengePlayer  = iChallengePlayer;

            this.Packet.player_id   = iChallengePlayer.PID;
            // The team ID is the team type of the PVE team in use, cast to int.
            this.Packet.teamID = (Int32)Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType;
        }

        public ChallengePlayer TargetPlayer
        {
            get
            {
                return this.m_challengePlayer;
            }
        }

        public void SetServerRes(WuDouChallengeReadyRes iChallengeRes)
        {
            // Token kept for the settlement packet.
            this.m_token_fighting = iChallengeRes.fightToken;

            //Battle -----------------------------------
            //Target Team
            if (!this.TargetPlayer.IsTopNPC())
            {
                List<RoleMain> l_list_targetRoleTeam = new List<RoleMain>(5);

                List<RoleBattleOrDetailClass> l_serverRes = iChallengeRes.opponentData;
                for (Int32 i = 0; i < l_serverRes.Count; i++)
                {
                    RoleBattleOrDetailClass l_serverRes_role = l_serverRes[i];
                    // Each role and its equipment list are turned into a battle-ready RoleMain.
                    RoleMain l_roleData    = RPSUtility.Convert.ToRoleMainForBattle(l_serverRes_role.roleClassData, l_serverRes_role.equipClassDataList);

                    //********************************************************
                    // 處理與主角相關的邏輯
                    //********************************************************
                    var snapshot = new List<int>();
                    // The reply-wide costume list is collected again for each role and, when it
                    // has entries, set on every role of the team; null entries are skipped.
                    if (iChallengeRes.costumeClass != null)
                    {
                        foreach (var costume in iChallengeRes.costumeClass)
                        {
                            if (costume != null)
                            {
                                snapshot.Add(costume.costumeID);
                            }
                        }
                        if (snapshot.Count > 0)
                        {
                            l_roleData.SetBackupAllCostumes(snapshot);
                        }
                    }
                    // A role's own costume ID is applied only when it is positive.
                    if (l_serverRes_role.roleCostumeID > 0)
                    {
                        l_roleData.SetNowBackupCostume(l_serverRes_role.roleCostumeID);
                    }
                    //********************************************************


                    //********************************************************
                    // 處理命定
                    //********************************************************
                    var destinyList = new List<int>();
                    // Role and equipment destiny IDs are combined, role first; SetActivityDestiny
                    // runs even when both are empty.
                    if (l_serverRes_role.roleDestiny != null && l_serverRes_role.roleDestiny.Count > 0)
                    {
                        destinyList.AddRange(l_serverRes_role.roleDestiny);
                    }
                    if (l_serverRes_role.equipDestiny != null && l_serverRes_role.equipDestiny.Count > 0)
                    {
                        destinyList.AddRange(l_serverRes_role.equipDestiny);
                    }
                    l_roleData.SetActivityDestiny(destinyList);
                    //********************************************************


                    l_list_targetRoleTeam.Add(l_roleData);
                }
                // Opponent team in the reply's order.
                this.TargetRoleTeam = l_list_targetRoleTeam.ToArray();
            }
            else
            {
                // The NPC team array is the same object the ChallengePlayer holds.
                this.TargetRoleTeam = this.TargetPlayer.NPCTeam;
            }
            //My Team
            List<RoleMain> l_list_roleTeam = new List<RoleMain>();
            
            // My team is always built from battleClass with the same costume and destiny steps,
            // using myCostumeClass as the team-wide costume list.
            for (Int32 i = 0; i < iChallengeRes.battleClass.Count; i++)
            {
                RoleBattleOrDetailClass l_serverRes_role = iChallengeRes.battleClass[i];
                RoleMain l_roleData    = RPSUtility.Convert.ToRoleMainForBattle(l_serverRes_role.roleClassData, l_serverRes_role.equipClassDataList);

                //********************************************************
                // 處理與主角相關的邏輯
                //********************************************************
                var snapshot = new List<int>();
                if (iChallengeRes.myCostumeClass != null)
                {
                    foreach (var costume in iChallengeRes.myCostumeClass)
                    {
                        if (costume != null)
                        {
                            snapshot.Add(costume.costumeID);
                        }
                    }
                    if(snapshot.Count > 0)
                    {
                        l_roleData.SetBackupAllCostumes(snapshot);
                    }
                }

                if (l_serverRes_role.roleCostumeID > 0)
                {
                    l_roleData.SetNowBackupCostume(l_serverRes_role.roleCostumeID);
                }
                //********************************************************


                //********************************************************
                // 處理命定
                //********************************************************
                var destinyList = new List<int>();
                if (l_serverRes_role.roleDestiny != null && l_serverRes_role.roleDestiny.Count > 0)
                {
                    destinyList.AddRange(l_serverRes_role.roleDestiny);
                }
                if (l_serverRes_role.equipDestiny != null && l_serverRes_role.equipDestiny.Count > 0)
                {
                    destinyList.AddRange(l_serverRes_role.equipDestiny);
                }
                l_roleData.SetActivityDestiny(destinyList);
                //********************************************************


                l_list_roleTeam.Add(l_roleData);
            }
            this.MyChallengeTeam = l_list_roleTeam.ToArray();            
        }

        public Int32 Token_fighting
        {
            get
            {
                return this.m_token_fighting;
            }
        }
        /// <summary>
        /// [轉換][錯誤代碼] - 將server 提供的錯誤代碼轉成 Client 綁定的錯誤代碼
        /// 
        /// [說明]
        /// 由於server 與 client 錯誤代碼對應 有些為0代表此關卡已結束(例如沒有更多的波次了)，
        /// 因此 在第一次調用 GetErrCode 方法時，在一般情況下，是判斷錯誤代碼與 SUCCESS_ErrCode的相等性
        /// 若為真則返回 true，代表可以進行接下來的邏輯
        /// </summary>
        /// <param name="iErrCode">錯誤代碼，由server 提供</param>
        /// <returns>Client 綁定的錯誤代碼</returns>
        public static Int32 ToErrCode(Int32 iErrCode)
        {
            // Codes not listed, such as -4, -6 or -7, become None here.
            switch (iErrCode)
            {
                case 0:
                    return (Int32)eResErrCode.Success;
                case -2:
                    return (Int32)eResErrCode.Cant_Find_Target;
                case -3:
                    return (Int32)eResErrCode.Cant_Find_Team;
                case -5:
                    return (Int32)eResErrCode.HaveBeenUsedChallengeCount;
                case -8:
                    return (Int32)eResErrCode.InSettlementTime;
                case -9:
                    return (Int32)eResErrCode.Error_TargetRank;
                case -10:
                    return (Int32)eResErrCode.InFighting;
                default:
                    return (Int32)eResErrCode.None;
            }
        }        
    }

    public class ChallengerDetailRequest : PacketDataBase<WuDouDetail>
    {
        /// <summary>
        /// Reward previews copied from the ChallengePlayer; stays null when built from a battle
        /// report.
        /// </summary>
        public List<PreviewBase> List_Reward;

        private Boolean m_isNpc;
        private Detail m_Detail;

        public ChallengerDetailRequest(ChallengePlayer iChallengePlayer)
        {
            // Sets the packet ID and creates m_Detail with icon and fight power, which the NPC
            // branch below then adds to.
            this.SetPlayerIDAndName(iChallengePlayer.PID,iChallengePlayer.PlayerIcon, iChallengePlayer.FightPower);
            this.m_isNpc = iChallengePlayer.IsTopNPC();
            this.List_Reward = iChallengePlayer.List_Reward;
            // NPC details come from the trainer-built team and the leader's level, because no
            // server request is made for NPCs.
            if (this.IsNpc())
            {
                this.m_Detail.Team = iChallengePlayer.NPCTeam;
                this.m_Detail.PlayerLv = iChallengePlayer.PlayerIcon.leaderRole.roleLV;
            }
        }

        public ChallengerDetailRequest(BattleReport iReport)
        {
            // Report-based requests keep m_isNpc false, so Request_PlayerDetail always asks the
            // server for them.
            this.SetPlayerIDAndName(iReport.PID,iReport.PlayerIcon, iReport.FightingPower);
        }

        public Boolean IsNpc()
        {
            return this.m_isNpc;
        }

        private void SetPlayerIDAndName(Int32 iPlayerID, IconClass iIconClz, Int32 iFightingPower)
        {
            this.Packet.player_id = iPlayerID;
            this.m_Detail = new Detail
            {
                IconClz = iIconClz,
                FightingPower = iFightingPower
            };
        }

        public void SetServerRes(WuDouDetailRes iDetailRes)
        {
            // Level, server name and team come from the reply; icon and fight power keep the
            // constructor's values.
            this.m_Detail.PlayerLv    = iDetailRes.level;
            this.m_Detail.Server      = Singleton<AccountModule>.Ins.GetServerName(iDetailRes.server_id);
            this.m_Detail.Team        = TeamMemberData.TranslateBy(iDetailRes.team);
        }

        public PlayerInfo ToPlayerInfo()
        {
            // The displayed name is the icon's nickname.
            return new PlayerInfo
            {
                AllianceName = "",
                FightingPower = this.m_Detail.FightingPower,
                Icon = this.PlayerIcon,
                LV = this.m_Detail.PlayerLv,
                Name = this.PlayerIcon.accNickName,
                TeamMembers = this.m_Detail.Team
            };
        }

        private IconClass PlayerIcon
        {
            get
            {
                return this.m_Detail.IconClz;
            }
        }

        public String Server
        {
            get 
            { 
                return this.m_Detail.Server; 
            }
        }

        private class Detail
        {
            public IconClass IconClz;
            public String Server;
            public Int32 PlayerLv;
            public Int32 FightingPower;
            public RoleMain[] Team;
        }
    }


    public class BattleNumericalRequest : PacketDataBase<WuDouReportDetail>
    {
        /// <summary>
        /// Both dictionaries stay null until SetServerRes parses the reply.
        /// </summary>
        public Dictionary<RoleMain, BattleCountData> BattleNumerical_Mine;
        public Dictionary<RoleMain, BattleCountData> BattleNumerical_Target;


        public BattleNumericalRequest(BattleReport iReport)
        {
            // The report ID selects which report's details the server returns.
            this.Packet.sid = iReport.RID;
        }

        public void SetServerRes(WuDouReportDetailRes iReportRes)
        {
            this.BattleNumerical_Mine = this.CreateBattleNumericalDictionaryBy(iReportRes.myTeam, iReportRes.myTeamRecord);
            this.BattleNumerical_Target = this.CreateBattleNumericalDictionaryBy(iReportRes.targetTeam, iReportRes.enemyTeamRecord);
        }

        private Dictionary<RoleMain, BattleCountData> CreateBattleNumericalDictionaryBy(List<FriendTeamClass> iList_Team, List<WuDouResultRecord> iList_Result)
        {
            // Each team role is paired with the record whose MainID (from role_sid) equals its
            // RoleMainID; the first match in record order is used.
            RoleMain[] l_team = TeamMemberData.TranslateBy(iList_Team);
            List<BattleResult> l_list_result = BattleResult.TranslateBy(iList_Result);

            Dictionary<RoleMain, BattleCountData> l_dic_result = new Dictionary<RoleMain, BattleCountData>();
            foreach (RoleMain _role in l_team)
            {
                BattleResult l_result = l_list_result.Find((BattleResult iResult) =>  iResult.MainID == _role.RoleMainID);
                // Only damage, heal and tank are copied from the record into the dictionary entry.
                l_dic_result.Add(_role, new BattleCountData
                {
                    TotalDmg = l_result.Dps,
                    TotalHeal = l_result.Heal,
                    TotalTank = l_result.Tank
                });
            }
            return l_dic_result;
        }
        
    }

    public class RefreshListRequest : PacketDataBase<WuDouReflash>
    {
        private RefreshListRequest(Int32 iRefreshType)
        {
            // Private, so callers pick SysetemRefresh (type 1) or ActiveRefresh (type 0).
            this.Packet.type = iRefreshType;
        }

        public static RefreshListRequest SysetemRefresh()
        {
            return new RefreshListRequest(1);
        }

        public static RefreshListRequest ActiveRefresh()
        {
            return new RefreshListRequest(0);
        }
    }

    public class ResultSettlement : PacketDataBase<WuDouChallenge>
    {
        public ResultSettlement(Boolean iIsWinOrLose)
        {
            // Reads the module singleton, so it uses the target and token cached by the last
            // successful challenge reply.
            var l_pvpNetWorkModule  = Singleton<WuDouPvPNetWorkModule>.Ins;
            var l_playerTarget      = l_pvpNetWorkModule.TargetOpponent;

            this.Packet.fightToken   = l_pvpNetWorkModule.Token_Fighting;
            // A win is sent as 0 and a loss as 1.
            this.Packet.result       = iIsWinOrLose ? 0 : 1;
            this.Packet.playerID     = l_playerTarget.PID;
            // The eType value cast to int: Challenger 0, NPC 1, TopPlayer 2 by declaration order.
            this.Packet.type         = l_playerTarget.Type;
            this.Packet.fightingNumber = l_playerTarget.FightPower;

            // Per-role totals are appended to the packet's own record lists, player side first,
            // then enemy side.
            this.SetRecordToList(l_pvpNetWorkModule.GetMyBattleNumerical(), this.Packet.myTeamRecord);
            this.SetRecordToList(l_pvpNetWorkModule.GetTargetBattleNumerical(), this.Packet.enemyTeamRecord);
        }

        private void SetRecordToList(Dictionary<RoleMain, BattleCountData> iDic_BattleNumerical, List<WuDouResultRecord> iList_BattleResult)
        {
            // One record per role, keyed by the role's serialID, in dictionary enumeration order.
            foreach (RoleMain _role in iDic_BattleNumerical.Keys)
            {
                BattleCountData l_battleNum = iDic_BattleNumerical[_role];
                iList_BattleResult.Add(new WuDouResultRecord
                {
                    role_sid = _role.serialID,
                    dps = l_battleNum.TotalDmg,
                    heal = l_battleNum.TotalHeal,
                    tank = l_battleNum.TotalTank
                });
            }
        }
    }
    #endregion
    //================================================================================================
    #region //==> Class
    public class ChallengePlayer : IComparable<ChallengePlayer>
    {
        /// <summary>
        /// Last ChallengePlayer built from server data whose PID equals this player's ID; a later
        /// list holding this player replaces it.
        /// </summary>
        private static ChallengePlayer m_stc_challenger_Myself;
        /// <summary>
        /// 挑戰玩家列表使用版本
        /// </summary>
        private eType m_eType;
        private Boolean m_isMySelf;
        private Cache m_Cache;
        private List<PreviewBase> m_list_Reward;

        private WuDouTrainerData m_WuDouTrainerData;
        /// <summary>
        /// Wave-1 enemy team for NPC entries; null for players.
        /// </summary>
        private RoleMain[] m_ary_TopNpcTeam;

        private ChallengePlayer(eType iType, PVPListClass iServerData)
        {
            this.m_eType = iType;
            this.m_Cache = new Cache(iServerData);
            // Self-detection compares the entry's PID with the local player ID.
            this.m_isMySelf = this.PID == Singleton<PlayerModule>.Ins.playerID;
            if (this.m_isMySelf)
            {
                m_stc_challenger_Myself = this;
            }
        }

        private ChallengePlayer(WuDouTrainerData iWuDouTrainerData)
        {
            this.m_eType = ChallengePlayer.eType.NPC;
            this.m_WuDouTrainerData = iWuDouTrainerData;
            this.m_Cache = new Cache(iWuDouTrainerData);
            // NPC data is built from the trainer row's section: enemy waves, the leader's level
            // and star for the icon, and the section's reward.
            StageSectionData l_sectionData = new StageSectionData(iWuDouTrainerData.sectionReward, false);
            Dictionary<Byte, RoleMain[]> l_dic = BattleValueFormula.Ins.GetEnemyDataForWave(l_sectionData);
            Int32 l_level, l_star;
            RoleMain l_NpcMain_Leader = l_sectionData.GetLeaderRoleMain(out l_level, out l_star);
            this.m_Cache.PlayerIcon = new IconClass
            {
                accNickName = this.m_Cache.Name,
                accLV = l_level,
                roleMainID = l_NpcMain_Leader.RoleMainID,
                leaderRole = new RoleClass
                {
                    roleID = l_NpcMain_Leader.RoleMainID,
                    roleLV = l_level,
                    roleStar = l_star,
                    skillsLV = RPSUtility.Convert.ToDefaultSkillClz()
                }
            };
            // Only wave 1 is used as the NPC team; if it is missing, an error is logged, the team
            // stays null and the fight power stays 0.
            if (!l_dic.TryGetValue(1, out this.m_ary_TopNpcTeam))
            {
                UnityEngine.Debug.LogError("取得第一波次的敵人異常!");
            }
            else
            {
                foreach (RoleMain l_mainData in this.m_ary_TopNpcTeam)
                {
                    // Each role's power is checked before being added to the NPC fight power.
                    l_mainData.CheckRolePower(true);
                    this.m_Cache.FightPower += l_mainData.RolePower;
                }
            }
            
            this.SetNPCReward(RPSUtility.Convert.ToGetObjClass(l_sectionData.rewardID));
        }

        public Int32 CompareTo(ChallengePlayer iOther)
        {
            // Orders by rank ascending; NPC entries hold rank -1, so they would sort before
            // players.
            return this.Rank.CompareTo(iOther.Rank);
        }

        public Int32 Rank
        {
            get
            {
                return this.m_Cache.Rank;
            }
        }

        public Int32 FightPower
        {
            get
            {
                return this.m_Cache.FightPower;
            }
        }

        public String Name
        {
            get
            {
                return this.m_Cache.Name;
            }
        }

        public String Server
        {
            get
            {
                return this.m_Cache.Server;
            }
        }

        public IconClass PlayerIcon
        {
            get
            {
                return this.m_Cache.PlayerIcon;
            }
        }

        public Int32 PID
        {
            get
            {
                return this.m_Cache.PID;
            }
        }

        public Boolean IsTopNPC()
        {
            return this.m_eType.Equals(eType.NPC);
        }

        public Boolean IsMySelf()
        {
            return this.m_isMySelf;
        }

        public Int32 Type
        {
            get
            {
                return (Int32)this.m_eType;
            }
        }

        public Int32 NPCChallengCount
        {
            get 
            { 
                // Reads the trainer row, which only NPC entries have.
                return this.m_WuDouTrainerData.energyCost; 
            }
        }

        public RoleMain[] NPCTeam
        {
            get
            {
                return this.m_ary_TopNpcTeam;
            }
        }

        public List<PreviewBase> List_Reward
        {
            get
            {
                return this.m_list_Reward;
            }
        }

        /// <summary>
        /// [判斷][挑戰狀態] - 玩家或Npc是否可以挑戰
        /// 
        /// (目前除了topPlayer都可以)
        /// </summary>
        public Boolean IsCanChallenge()
        {
            // TopPlayer entries can't be challenged until ToChallenger switches them.
            return this.m_eType.Equals(eType.Challenger) || this.m_eType.Equals(eType.NPC);
        }

        private void SetNPCReward(GetObjClass iGetObj)
        {
            this.m_list_Reward = Singleton<PreviewModule>.Ins.GetList_PreviewBaseBy(iGetObj);
        }


        public static void SetMyTeamPower()
        {
            // Does nothing until a self entry has been built from a server list.
            if (m_stc_challenger_Myself != null)
            {
                m_stc_challenger_Myself.m_Cache.FightPower = Singleton<TeamModule>.Ins.GetFightPowerBy(TeamType.WuDouPVP);
            }
        }

        public void ToChallenger()
        {
            // Changes only the type; rank, power and icon stay as built.
            this.m_eType = eType.Challenger;
        }

        public static implicit operator ChallengePlayer(WuDouTrainerData iClientData)
        {
            // Lets trainer rows be used where a ChallengePlayer is expected; each conversion
            // builds a new NPC entry with its own team and reward lookup.
            return new ChallengePlayer(iClientData);
        }

        public static List<ChallengePlayer> ToChallengerBy(List<PVPListClass> iList_PVPListClass)
        {
            List<ChallengePlayer> l_list_players = new List<ChallengePlayer>();
            foreach (PVPListClass pvpClz in iList_PVPListClass)
            {
                l_list_players.Add(new ChallengePlayer(eType.Challenger, pvpClz));
            }
            // Sorted by rank ascending through CompareTo.
            l_list_players.Sort();
            return l_list_players;
        }

        public static List<ChallengePlayer> ToTopPlayerBy(List<PVPListClass> iList_PVPListClass )
        {
            List<ChallengePlayer> l_list_playerss = new List<ChallengePlayer>();
            foreach (PVPListClass pvpClz in iList_PVPListClass)
            {
                l_list_playerss.Add(new ChallengePlayer(eType.TopPlayer, pvpClz));
            }
            l_list_playerss.Sort();
            return l_list_playerss;
        }

        private class Cache
        {
            public Int32 Rank;
            public Int32 FightPower;
            public String Name;
            public String Server;
            public IconClass PlayerIcon;
            public Int32 PID;

            public Cache(PVPListClass iPVPListClass)
            {
                this.Rank       = iPVPListClass.ranking;
                this.FightPower = iPVPListClass.fighting;
                this.Name       = iPVPListClass.name;
                // The server name is looked up from the record's integral field.
                this.Server     = Singleton<AccountModule>.Ins.GetServerName(iPVPListClass.integral);
                this.PlayerIcon = iPVPListClass.icon;
                this.PID        = iPVPListClass.playerID;
            }

            /// <summary>
            /// [註解] 透過id 與 role 的 Tag 來抓於此方法可以透過資料庫抓到 name 與ranking
            /// </summary>
            /// <param name="iWuDouTrainerData"></param>
            public Cache(WuDouTrainerData iWuDouTrainerData)
            {
                // NPC entries have no server rank or player ID, so both are -1; the NPC
                // constructor fills in fight power and icon.
                this.Rank = -1;
                this.PID = -1;
                this.Name = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WuDouPvPUI.name_npc);
            }
        }

        private enum eType
        {
            /// <summary>
            /// 可挑戰
            /// </summary>
            Challenger,
            /// <summary>
            /// 挑戰NPC
            /// </summary>
            NPC,
            /// <summary>
            /// 排行榜成員
            /// </summary>
            TopPlayer
        }
    }

    public class LastWeekRank
    {
        private CacheData m_cacheData;

        private LastWeekRank(WuDouWeekRankClass iServerClz)
        {
            // The server record goes through CacheData's implicit conversion here, which also
            // looks up the server name and team.
            this.m_cacheData = iServerClz;
        }

        public Int32 Rank
        {
            get 
            { 
                return this.m_cacheData.Rank; 
            }
        }

        public Int32 FightingPower
        {
            get
            {
                return this.m_cacheData.FightingPower;
            }
        }

        public String Name
        {
            get 
            { 
                return this.m_cacheData.Name; 
            }
        }

        public String Server
        {
            get 
            {
                return this.m_cacheData.Server; 
            }
        }

        public RoleMain[] Team
        {
            get 
            { 
                return this.m_cacheData.Team; 
            }
        }

        public static implicit operator LastWeekRank(WuDouWeekRankClass iServerClz)
        {
            return new LastWeekRank(iServerClz);
        }

        public static List<LastWeekRank> TranslateBy(List<WuDouWeekRankClass> iList_ServerClz)
        {
            // 20 is only the starting capacity; longer lists still fit.
            List<LastWeekRank> l_list_LastWeekRank = new List<LastWeekRank>(20);
            foreach (WuDouWeekRankClass l_serverClz in iList_ServerClz)
            {
                // Each record is converted through the implicit operator to LastWeekRank.
                l_list_LastWeekRank.Add(l_serverClz);
            }
            return l_list_LastWeekRank;
        }

        private class CacheData
        {
            public Int32 Rank;
            public Int32 FightingPower;
            public String Name;
            public String Server;
            public RoleMain[] Team;

            public static implicit operator CacheData(WuDouWeekRankClass iServerClz)
            {
                return new CacheData
                {
                    Rank = iServerClz.ranking,
                    FightingPower = iServerClz.fighting,
                    Name = iServerClz.name,
                    Server = Singleton<AccountModule>.Ins.GetServerName(iServerClz.server_id),
                    Team = TeamMemberData.TranslateBy(iServerClz.team)
                };
            }
        }
    }

    public class BattleReport
    {
        private CacheData m_cacheData;
        /// <summary>
        /// Starts at BaseInfo, the first enum value, until SetBattleNumerical is called.
        /// </summary>
        private eType m_eCurrentType;

        private BattleReport(WuDouReportClass iServerClz)
        {
            this.m_cacheData = iServerClz;
        }

        public Boolean IsCheckBaseInfo()
        {
            return this.m_eCurrentType == eType.BaseInfo;
        }

        public Boolean IsCheckBattleNumerical()
        {
            return this.m_eCurrentType == eType.BattleNumerical;
        }

        public String Name
        {
            get
            {
                return this.PlayerIcon.accNickName;
            }
        }

        public IconClass PlayerIcon
        {
            get 
            { 
                return this.m_cacheData.IconClz; 
            }
        }

        public Int32 FightingPower
        {
            get 
            { 
                return this.m_cacheData.FightingPower; 
            }
        }

        public String Time
        {
            get 
            { 
                return this.m_cacheData.Time; 
            }
        }

        public Boolean IsWin
        {
            get 
            { 
                // Counts as a win when the rank difference (from score) is zero.
                return this.Rank_Diff == 0; 
            }
        }

        public Int32 Rank_Previously
        {
            get 
            { 
                return this.m_cacheData.Rank_Prevously; 
            }
        }

        public Int32 Rank_New
        {
            get 
            { 
                // Example: previous rank 12 with a difference of 3 gives 9.
                return this.Rank_Previously - this.Rank_Diff; 
            }
        }

        public Int32 PID
        {
            get 
            { 
                return this.m_cacheData.PlayerID; 
            }
        }

        public Int32 RID
        {
            get 
            { 
                return this.m_cacheData.ReportID; 
            }
        }

        private Int32 Rank_Diff
        {
            get 
            { 
                return this.m_cacheData.Rank_Diff; 
            }
        }

        public void SetBaseInfoType()
        {
            this.m_eCurrentType = eType.BaseInfo;
        }

        public void SetBattleNumerical()
        {
            this.m_eCurrentType = eType.BattleNumerical;
        }

        public static implicit operator BattleReport(WuDouReportClass iServerClz)
        {
            return new BattleReport(iServerClz);
        }

        public static List<BattleReport> TranslateBy(List<WuDouReportClass> iList_ReportClz)
        {
            List<BattleReport> l_list_report = new List<BattleReport>();
            foreach(WuDouReportClass l_reportClz in iList_ReportClz)
            {
                // Each record is converted through the implicit operator.
                l_list_report.Add(l_reportClz);
            }
            return l_list_report;
        }

        private class CacheData
        {
            public IconClass IconClz;
            public Int32 Rank_Diff;
            public Int32 FightingPower;
            public String Time;
            public Int32 Rank_Prevously;
            public Int32 PlayerID;
            public Int32 ReportID;

            public static implicit operator CacheData(WuDouReportClass iServerClz)
            {
                return new CacheData
                {
                    ReportID = iServerClz.sid,
                    IconClz = iServerClz.icon,
                    Rank_Diff = iServerClz.score,
                    FightingPower = iServerClz.fighting,
                    Time = Singleton<TimeModule>.Ins.GetTimeString_Timespan(iServerClz.createDate),
                    Rank_Prevously = iServerClz.before_ranking,
                    PlayerID = iServerClz.player_id
                };
            }
        }

        private enum eType
        {
            BaseInfo,
            BattleNumerical
        }
    }

    public class BattleResult
    {
        private CacheData m_cacheData;

        private BattleResult(WuDouResultRecord iServerClz)
        {
            this.m_cacheData = iServerClz;
        }

        public Int32 MainID
        {
            get 
            { 
                return this.m_cacheData.MainID; 
            }
        }
        
        public Int32 Dps
        {
            get
            {
                return this.m_cacheData.Dps;
            }
        }

        public Int32 Tank
        {
            get
            {
                return this.m_cacheData.Tank;
            }
        }

        public Int32 Heal
        {
            get
            {
                return this.m_cacheData.Heal;
            }
        }

        public static List<BattleResult> TranslateBy(List<WuDouResultRecord> iList_WuDouResultRecord)
        {
            // 5 is only the starting capacity.
            List<BattleResult> l_list_result = new List<BattleResult>(5);
            foreach (WuDouResultRecord l_serverClz in iList_WuDouResultRecord)
            {
                l_list_result.Add(l_serverClz);
            }
            return l_list_result;
        }

        public static implicit operator BattleResult(WuDouResultRecord iServerClz)
        {
            return new BattleResult(iServerClz);
        }

        private class CacheData
        {
            public Int32 MainID;
            public Int32 Dps;
            public Int32 Tank;
            public Int32 Heal;

            public static implicit operator CacheData(WuDouResultRecord iServerClz)
            {
                // MainID comes from role_sid, which CreateBattleNumericalDictionaryBy matches
                // against each role's RoleMainID.
                return new CacheData
                {
                    MainID = iServerClz.role_sid,
                    Dps = iServerClz.dps,
                    Tank = iServerClz.tank,
                    Heal = iServerClz.heal
                };
            }
        }
    }
    #endregion
    //================================================================================================
    #region //==> Enum
    private enum eResErrCode
    {
        /// <summary>
        /// [錯誤狀態]未知
        /// </summary>
        None = -1,
        /// <summary>
        /// [錯誤狀態]沒問題
        /// </summary>
        Success = 0,
        /// <summary>
        /// [錯誤狀態]封包設置資料錯誤
        /// </summary>
        Error_Data = 1,
        /// <summary>
        /// [錯誤狀態]処於刷新cd
        /// </summary>
        InRefreshCD = 2,
        /// <summary>
        /// [錯誤狀態]找不到此玩家
        /// </summary>
        Cant_Find_Target = 3,
        /// <summary>
        /// [錯誤狀態]傳入的球隊 ID 有誤
        /// </summary>
        Cant_Find_Team = 4,
        /// <summary>
        /// [錯誤狀態]找不到隊伍(可能是隱藏名單內)
        /// </summary>
        HaveBeenUsedChallengeCount = 5,
        /// <summary>
        /// [錯誤狀態]戰鬥結算中
        /// </summary>
        InSettlementTime = 6,
        /// <summary>
        /// [錯誤狀態]目標所屬戰局排名有誤 可能是對方已被移除 或 排名發生更動了
        /// </summary>
        Error_TargetRank = 7,
        /// <summary>
        /// [錯誤狀態]玩家正在戰鬥中
        /// </summary>
        InFighting = 8,
        /// <summary>
        /// [錯誤狀態]場次資料有誤
        /// </summary>
        Error_FightToken = 9,
        /// <summary>
        /// [錯誤狀態]鑽石不足需求
        /// </summary>
        NonEnough_DiamondRequest = 10,
        /// <summary>
        /// [錯誤狀態]達到最大可購買次數
        /// </summary>
        MaxCount_BuyChallenge = 11,
    }
    #endregion
}
