/*
 * Runs the client side of the PvP arena: it sends arena requests through the network singleton and
 * turns the protobuf responses into objects the views can use. Each Request method takes a
 * PacketDataBase-derived request object and sends its Packet. It then fills result fields on that
 * object from the response and calls ExcuteResponseAction. Server error codes are first mapped
 * through the request type's TransErrBy and shown as system dialogs. Shared state lives in
 * m_PvP_HomeInfo, which RequestPvPHomepageInfo sets and most getters read, and in m_fightingCache,
 * which RequestChallengeAndWorship fills and RequestChallengeScore consumes. Nested classes wrap
 * ranking entries, battle reports and daily rewards, with statics for the player's own entry and
 * the reward red-dot counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;

public class PvPNetWorkModule : DataModuleBase
{
    private LoadingViewModule    m_loadView;
    private GlobalUIModule       m_dialogView;
    private NetWorkModule        m_net;
    private PvPFightingCache     m_fightingCache;
    /// <summary>
    /// Set by OnReceiveBroadcast and cleared only by CloseReportRedDotState; IsRedDot_Report
    /// returns it, so the report red dot stays lit until that clear call.
    /// </summary>
    private Boolean m_isReceiveReportBroadcast = false;
    /// <summary>
    /// Recomputed on each successful score response by comparing the stored rank with the new one;
    /// it keeps its last value until the next successful score response.
    /// </summary>
    private Boolean m_isRankChange = false;

    /// <summary>
    /// Null until the first RequestPvPHomepageInfo response arrives. PvP_Score,
    /// PvP_RemainChallengeCount, IsCountFull_Challenge, GetCount_HaveBoughtChallenge and
    /// CurrentPvPReward_Daily all dereference it, so they need that request to have completed.
    /// </summary>
    private PvP_HomeInfo         m_PvP_HomeInfo;


    public override void OnDataModuleMessage(params object[] iObjects)
    { }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    { }

    private String SystemTitle()
    {
        return DialogTxt(eGameText.DialogSentence.title_system);
    }

    private String DialogTxt(eGameText.DialogSentence iDialog)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }

    /// <summary>
    /// Shows a single OK dialog with the system title and the localized text for the given
    /// sentence; the error switch uses it for each code it recognises.
    /// </summary>
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(iDialog_Content));
    }

    private void ShowSystemOnDeadline()
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_activity_close_backhome));
    }


    /// <summary>
    /// Thin wrapper over NetWorkModule.SendPacket that passes the response packet straight to the
    /// caller's handler and forwards the virtual-packet flag unchanged.
    /// </summary>
    private void SendPacket<T>(T iPacket, Action<RootPacket> iCallBackResponse, Boolean iIsUseVirtualPacket = false)
    {
        m_net.SendPacket(iPacket, delegate(RootPacket iResRootPacket)
        {
            iCallBackResponse(iResRootPacket);


        }, iIsUseVirtualPacket);
    }



    /// <summary>
    /// Resolves the singleton modules and creates a fresh fight cache. Every request and getter
    /// that uses m_net, m_dialogView, m_loadView or m_fightingCache needs this to have run first.
    /// </summary>
    private void Start()
    {
        m_net = Singleton<NetWorkModule>.Ins;
        m_loadView = Singleton<LoadingViewModule>.Ins;
        m_dialogView = Singleton<GlobalUIModule>.Ins;

        m_fightingCache = new PvPFightingCache();
    }


    /// <summary>
    /// Looks up an OtherSettingsData row by its ID and returns its value field;
    /// MaxCount_ChallengePlayer uses it for the challenge cap.
    /// </summary>
    private Int32 GetValueFormSetting(Int32 iSettingID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, iSettingID).value;
    }

    /// <summary>
    /// The VIP limit for PvP is written to the out parameter, and buying is allowed only while
    /// purchases so far stay below it. For example, a limit of 5 with 5 already bought returns
    /// false.
    /// </summary>
    public Boolean IsCanBuyChallengeCount(out Int32 iOut_MaxBuyCount)
    {
        iOut_MaxBuyCount = Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.PvP);
        return iOut_MaxBuyCount > GetCount_HaveBoughtChallenge();
    }

    /// <summary>
    /// Compares for equality only, so a remaining count above the configured maximum reports not
    /// full.
    /// </summary>
    public Boolean IsCountFull_Challenge()
    {
        return m_PvP_HomeInfo.RemainChallengeCount == MaxCount_ChallengePlayer();
    }

    /// <summary>
    /// A cost is reported only when no challenges remain, otherwise iNeedCost is 0; the cost is the
    /// tiered price for the next purchase.
    /// </summary>
    public Boolean IsNeedBuyCountToStartFight(out Int32 iNeedCost)
    {
        Boolean isNeedCost = PvP_RemainChallengeCount == 0;
        iNeedCost = isNeedCost ? GetCostDiamond_ChallengeCount() : 0;
        return isNeedCost;
    }

    /// <summary>
    /// Takes the price tier list for the store ID and picks the first entry, in list order, whose
    /// purchaseTimes reaches the next purchase number. With 2 purchases made the next is 3, so
    /// tiers with purchaseTimes 1, 3 and 5 yield the tier at 3. Once past every tier, the last
    /// entry's cost is used.
    /// </summary>
    public Int32 GetCostDiamond_ChallengeCount()
    {
        List<StepTollSystemData> list_StepTollData = Singleton<SettingsModule>.Ins.
                                              GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, 570000001, true);
        Int32 _nextStep = GetCount_HaveBoughtChallenge() + 1;
        StepTollSystemData stepTollData = list_StepTollData.Find(iStepTollData => iStepTollData.purchaseTimes >= _nextStep);
        if (stepTollData != null) return stepTollData.itemCost;
        else                      return list_StepTollData[list_StepTollData.Count - 1].itemCost;
    }

    public Int32 MaxCount_ChallengePlayer()
    {
        return GetValueFormSetting(47);
    }

    public PVPAchieveData SearchAchieveDataBy(Int32 iPvPAchieveID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PVPAchieveData>(ExcelEnum.PVPAchieveData.pvpAchieveID, iPvPAchieveID);
    }

    public void OnReceiveBroadcast()
    {
        m_isReceiveReportBroadcast = true;
    }

    public void CloseReportRedDotState()
    {
        m_isReceiveReportBroadcast = false;
    }

    public Boolean IsRedDot_Report()
    {
        return m_isReceiveReportBroadcast;
    }

    public Int32 GetCount_HaveBoughtChallenge()
    {
        return m_PvP_HomeInfo.PvP_BuyChallengeCount;
    }

    public Int32 GetScore_Win()
    {
        return m_fightingCache.WinScore;
    }

    public Int32 GetScore_Lose()
    {
        return m_fightingCache.LoseScore;
    }


    public Int32 PvP_Score
    {
        get { return m_PvP_HomeInfo.PvP_Score; }
    }
    
    public Int32 PvP_RemainChallengeCount
    {
        get { return m_PvP_HomeInfo.RemainChallengeCount; }
    }

    public IconClass MyIconClz
    {
        get { return PvP_PlayerInfo.MyIconClz; }
    }

    /// <summary>
    /// Reads from the fight cache, so it only has a value after a challenge response has stored
    /// TargetPlayerInfo.
    /// </summary>
    public IconClass TargetIconClz
    {
        get { return m_fightingCache.TargetPlayerInfo.IconClass(); }
    }

    public Boolean IsRankChange()
    {
        return m_isRankChange;
    }

    /// <summary>
    /// Scans the reward rows of type 0 and returns the first whose startRanking to endRanking range
    /// contains the player's rank, inclusive at both ends. For rank 15 with rows 1–10 and 11–50,
    /// the second row is returned. If no row matches, the last row in the list is returned.
    /// </summary>
    public PVPRewardData CurrentPvPReward_Daily
    {
        get
        {
            List<PVPRewardData> list_RewardData = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<PVPRewardData>>(ExcelEnum.PVPRewardData.pvpRewardType, 0, true);
            foreach (PVPRewardData _rRewardData in list_RewardData)
            {
                if (m_PvP_HomeInfo.PvP_Rank >= _rRewardData.startRanking && _rRewardData.endRanking >= m_PvP_HomeInfo.PvP_Rank) return _rRewardData;
            }
            return list_RewardData[list_RewardData.Count - 1];
        }
    }


    /// <summary>
    /// Replaces the whole home info with a new object built from the response through the implicit
    /// conversion. It then names and ranks the generated opponent if the last list entry is one,
    /// and hands the result to the request before firing its response action. No error code is
    /// checked on this response.
    /// </summary>
    public void RequestPvPHomepageInfo(PvP_HomeRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            m_PvP_HomeInfo = iRootPacket.PVPHomeRes;
            m_PvP_HomeInfo.OnSettingFakerPlayerInfo();
            iPacketData.HomeInfo = m_PvP_HomeInfo;
            iPacketData.ExcuteResponseAction();
        });
    }

    public RoleMain[] GetPvPOpponentTeam()
    {
        return m_fightingCache.OpponentTeamRole;
    }

    public RoleMain[] GetPvPMyTeam()
    {
        return m_fightingCache.MyTeamRole;
    }

    public Int32 PvPFightToken
    {
        get { return m_fightingCache.FightToken; }
    }

    /// <summary>
    /// Handles both worship and challenge responses. On error a dialog is shown and the response
    /// action is not fired. Worship merges and applies the granted items into the request's
    /// GetObjClass. A challenge fills the fight cache with the target, the win and lose scores, the
    /// fight token and both teams. For a generated opponent, its team comes from the trainer
    /// setting instead of the response's opponentData.
    /// </summary>
    public void RequestChallengeAndWorship(PvP_ChallengeAndWorshipRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            // The challenge path sets this to false, so this handler closes the loading view only
            // for errors and worship.
            Boolean isCloseLoading = true;
            ChallengeRes challengeRes = iRootPacket.ChallengeRes;
            eResErrCode errCode = PvP_ChallengeAndWorshipRequest.TransErrBy(challengeRes.errorCode);
            if (IsOnErrSituation(errCode))
            {
                OnErrSituation(errCode, challengeRes.errorCode);
            }
            else
            {
                if (iPacketData.IsWorhipTargetPlayer())
                {
                    GetItemClassFromServer(challengeRes.items, ref iPacketData.GetObjClass);
                }
                else
                {
                    isCloseLoading = false;
                    PvP_PlayerInfo targetPlayerInfo = iPacketData.PlayerInfo;
                    m_fightingCache.TargetPlayerInfo = targetPlayerInfo;
                    m_fightingCache.WinScore = challengeRes.winIntegral;
                    m_fightingCache.LoseScore = challengeRes.loseIntegral;
                    m_fightingCache.FightToken = challengeRes.fightToken;

                    List<RoleMain> list_MyTeam = new List<RoleMain>();
                    foreach (var _rBattleData in challengeRes.battleClass)
                    {
                        // Each role is converted with its equipment and then given several extras.
                        // It gets the response's own-side costume list as its backup costumes (the
                        // same list for every role), and its current costume when roleCostumeID is
                        // positive. It also gets the combined role and equipment destiny IDs, role
                        // ones first.
                        RoleMain myRole = RPSUtility.Convert.ToRoleMainForBattle(_rBattleData.roleClassData, _rBattleData.equipClassDataList);

                        List<Int32> list_CostumeID = new List<Int32>();
                        if (challengeRes.myCostumeClass != null)
                        {
                            foreach (CostumeClass _rCostume in challengeRes.myCostumeClass)
                            {
                                if (_rCostume != null) list_CostumeID.Add(_rCostume.costumeID);
                            }
                            if (list_CostumeID.Count > 0) myRole.SetBackupAllCostumes(list_CostumeID);
                        }
                        if (_rBattleData.roleCostumeID > 0) myRole.SetNowBackupCostume(_rBattleData.roleCostumeID);

                        List<Int32> list_Destiny = new List<Int32>();
                        if (_rBattleData.roleDestiny != null) list_Destiny.AddRange(_rBattleData.roleDestiny);
                        if (_rBattleData.equipDestiny != null) list_Destiny.AddRange(_rBattleData.equipDestiny);
                        myRole.SetActivityDestiny(list_Destiny);

                        list_MyTeam.Add(myRole);
                    }
                    m_fightingCache.MyTeamRole = list_MyTeam.ToArray();

                    if (!targetPlayerInfo.IsFaker())
                    {
                        // Capacity 5 is only an initial size; every entry in opponentData is added
                        // whatever its count.
                        List<RoleMain> list_OpponentTeam = new List<RoleMain>(5);
                        foreach (RoleBattleOrDetailClass _rOpponentData in challengeRes.opponentData)
                        {
                            // Overwrites roleSid inside the response object itself with -1 before
                            // conversion, so the converted opponent role carries -1 rather than
                            // the server's value.
                            _rOpponentData.roleClassData.roleSid = -1;
                            RoleMain opponentRole = RPSUtility.Convert.ToRoleMainForBattle(_rOpponentData.roleClassData, _rOpponentData.equipClassDataList);

                            List<Int32> list_CostumeID = new List<Int32>();
                            // Same costume handling as the player's team, but using costumeClass,
                            // the opponent-side list.
                            if (challengeRes.costumeClass != null)
                            {
                                foreach (CostumeClass _rCostume in challengeRes.costumeClass)
                                {
                                    if (_rCostume != null) list_CostumeID.Add(_rCostume.costumeID);
                                }
                                if (list_CostumeID.Count > 0) opponentRole.SetBackupAllCostumes(list_CostumeID);
                            }
                            if (_rOpponentData.roleCostumeID > 0) opponentRole.SetNowBackupCostume(_rOpponentData.roleCostumeID);

                            List<Int32> list_Destiny = new List<Int32>();
                            if (_rOpponentData.roleDestiny != null) list_Destiny.AddRange(_rOpponentData.roleDestiny);
                            if (_rOpponentData.equipDestiny != null) list_Destiny.AddRange(_rOpponentData.equipDestiny);
                            opponentRole.SetActivityDestiny(list_Destiny);

                            list_OpponentTeam.Add(opponentRole);
                        }
                        m_fightingCache.OpponentTeamRole = list_OpponentTeam.ToArray();
                    }
                    else m_fightingCache.OpponentTeamRole = targetPlayerInfo.GetTeam_PvPTrainer();
                }
                // Fires for both worship and challenge once the response has been applied.
                iPacketData.ExcuteResponseAction();
            }

            if (isCloseLoading) m_loadView.Loading(false, false);
        });
    }

    /// <summary>
    /// Reports the fight outcome using the cached token. The token is reset to -1 before sending,
    /// so a second call for the same fight takes the else branch, logs an error and only runs the
    /// callback. On success the rank-change flag is computed, the home info and static own entry
    /// are updated, and a new generated opponent name and rank are stored. The callback runs in
    /// every branch.
    /// </summary>
    public void RequestChallengeScore(Boolean iIsWinOrLose, Action iCallback)
    {
        if (m_fightingCache.FightToken != -1)
        {
            PvP_ScoreRequest.eType scoreType = iIsWinOrLose ? PvP_ScoreRequest.eType.Win : PvP_ScoreRequest.eType.Lose;
            PvP_ScoreRequest scoreRequest = new PvP_ScoreRequest(scoreType, m_fightingCache.FightToken, m_fightingCache.TargetPlayerInfo);
            m_fightingCache.FightToken = -1;

            SendPacket(scoreRequest.Packet, delegate(RootPacket iRootPacket)
            {
                ChallengeResultRes resultRes = iRootPacket.ChallengeResultRes;
                if (resultRes.errorCode == 0)
                {
                    // Must run before OnChallengeOverEvent, which replaces PvP_Rank with the new
                    // ranking; after that the two values would always be equal.
                    m_isRankChange = m_PvP_HomeInfo.PvP_Rank != resultRes.myResults.myRanking;
                    m_PvP_HomeInfo.OnChallengeOverEvent(resultRes);
                    PvP_PlayerInfo.UpdateMyInfo(m_PvP_HomeInfo);
                    CreateLocalFakerName();
                }
                else if (resultRes.errorCode == -7) OnErrSituation(eResErrCode.Cant_FindTargetPlayer);
                else                                OnErrSituation(eResErrCode.None);

                if (iCallback != null) iCallback();
            });
        }
        else
        {
            // Logs an error; the callback is still invoked so the caller's flow continues.
            Debug.LogError("FightToken 不得為-1，流程有誤，請洽RD檢查確認");
            if (iCallback != null) iCallback();
        }
    }

    /// <summary>
    /// Converts every ranking entry to PvP_PlayerInfo through the implicit conversion. Entries
    /// without a usable name become generated-opponent objects, and a real entry with the player's
    /// own ID replaces the static own entry.
    /// </summary>
    public void RequestRankBoardInfo(PvP_RankBoardInfoRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            RankingListRes rankingListRes = iRootPacket.RankingListRes;
            iPacketData.Ary_PlayerInfos = PvP_PlayerInfo.TranslateBy(rankingListRes.rankingList).ToArray();
            iPacketData.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// On success stores the raw detail response in the wrapped ranking entry or report, whose LV,
    /// VIP, badge and team getters then read it.
    /// </summary>
    public void RequestPlayerDetail(PvP_PlayerDetailRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            PVPDetalRes detailRes = iRootPacket.PVPDetalRes;
            eResErrCode errCode = PvP_PlayerDetailRequest.TransErrBy(detailRes.errorCode);
            if (IsOnErrSituation(errCode))
            {
                OnErrSituation(errCode, detailRes.errorCode);
            }
            else
            {
                iPacketData.Set_DetailInfo(detailRes);
                iPacketData.ExcuteResponseAction();
            }
        });
    }

    /// <summary>
    /// PvP_BattleReport.TranslateBy converts the reports and sorts them newest first.
    /// </summary>
    public void RequestBattleReportInfo(PvP_BattleReportRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            iPacketData.Ary_BattleReport = PvP_BattleReport.TranslateBy(iRootPacket.PVPReportRes.report);
            iPacketData.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// Rebuilds the opponent list inside the existing home info, then reapplies the generated
    /// opponent's name and rank; the home info must already be loaded.
    /// </summary>
    public void RequestRefreshChallengerPlayer(PvP_RefreshChallengeRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            m_PvP_HomeInfo.OnSetPlayerInfo(iRootPacket.ReflashRes.pvpList);
            m_PvP_HomeInfo.OnSettingFakerPlayerInfo();
            iPacketData.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// TranslateData resets the static red-dot counters before building, so the counts reflect only
    /// this response.
    /// </summary>
    public void RequestDailyRewardList(PvP_DailyRewardListRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            DailyRewardRes dailyRewardRes = iRootPacket.DailyRewardRes;
            iPacketData.Ary_Reward = PvP_RewardInfo.TranslateData(dailyRewardRes.dailyReward);
            iPacketData.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// On error the dialog is shown and the request's error action receives the raw server code. On
    /// success the gained and spent objects are applied and the bought count goes up by one. The
    /// remaining count is then reread from an inventory item's amount.
    /// </summary>
    public void RequestBuyChallengeCount(PvP_BuyChallengeCountRequest iPacketData)
    {
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            BuyChallengeRes buyRes = iRootPacket.BuyChallengeRes;
            eResErrCode errCode = PvP_BuyChallengeCountRequest.TransErrBy(buyRes.errorCode);
            if (IsOnErrSituation(errCode))
            {
                OnErrSituation(errCode, buyRes.errorCode);
                iPacketData.ExcuteErrorResAction(buyRes.errorCode);
            }
            else
            {
                RPSUtility.Logic.AddGetObjBeforeCostObj(buyRes.gotList, buyRes.costList);
                m_PvP_HomeInfo.OnBuyChallengeCount();
                iPacketData.ExcuteResponseAction();
            }
        });
    }

    /// <summary>
    /// Shows the loading view before sending and hides it in the handler whether or not the server
    /// reported an error. On success, a Wins or Winning reward decrements its red-dot counter
    /// before the items are applied.
    /// </summary>
    public void RequestExchangeReward(PvP_ReceiveReword iPacketData)
    {
        m_loadView.Loading(true, false);
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootPacket)
        {
            ReceiveRewardRes receiveRes = iRootPacket.ReceiveRewardRes;
            eResErrCode errCode = PvP_ReceiveReword.TransErrBy(receiveRes.errorCode);
            if (IsOnErrSituation(errCode))
            {
                OnErrSituation(errCode, receiveRes.errorCode);
            }
            else
            {
                iPacketData.OnReceiveSucceedEvent();
                GetItemClassFromServer(receiveRes.items, ref iPacketData.GetObjClass);
                iPacketData.ExcuteResponseAction();
            }
            m_loadView.Loading(false, false);
        });
    }

    /// <summary>
    /// Merges the list of granted objects into one, applies it to the data modules and stores the
    /// merged object in the caller's field through the ref parameter.
    /// </summary>
    private void GetItemClassFromServer(List<GetObjClass> iList_ObjClz, ref GetObjClass iRef_GetObjClass)
    {
        GetObjClass mergedObjClz = RPSUtility.Convert.GetObjClassMany_to_One(iList_ObjClz);
        RPSUtility.Logic.SetToDataModule_ReturnDiff(mergedObjClz);
        iRef_GetObjClass = mergedObjClz;
    }

    /// <summary>
    /// Reads the stored generated opponent as name,rank from player preferences and creates and
    /// saves a new one when nothing is stored. The name is the first comma-separated field and the
    /// rank is parsed from the second.
    /// </summary>
    private String GetLocalFakerName(out Int32 iOut_FakerRank)
    {
        String fakeData = Singleton<PlayerPrefsModule>.Ins.GetString("PVPFakeData", String.Empty);
        if (String.IsNullOrEmpty(fakeData)) return CreateLocalFakerName(out iOut_FakerRank);

        String[] ary_FakeData = fakeData.Split(',');
        iOut_FakerRank = Int32.Parse(ary_FakeData[1]);
        return ary_FakeData[0];
    }

    /// <summary>
    /// Picks a rank 200 to 349 places below the player's current rank, since Unity's integer
    /// Random.Range excludes the upper bound, together with a nickname, and saves both as
    /// name,rank. For rank 100 the result lies between 300 and 449.
    /// </summary>
    private String CreateLocalFakerName(out Int32 iOut_FakerRank)
    {
        iOut_FakerRank = m_PvP_HomeInfo.PvP_Rank + UnityEngine.Random.Range(200, 350);
        String fakerName = Singleton<NickNameModule>.Ins.GetNickName();
        Singleton<PlayerPrefsModule>.Ins.SetString("PVPFakeData", fakerName + "," + iOut_FakerRank, true);
        return fakerName;
    }

    /// <summary>
    /// Overload used after a score result, when only the stored pair matters and the returned name
    /// and rank are not needed.
    /// </summary>
    private void CreateLocalFakerName()
    {
        Int32 fakerRank;
        CreateLocalFakerName(out fakerRank);
    }

    /// <summary>
    /// Returns the stored day-of-week value; when it is missing (default -1) or negative, today's
    /// value is created and stored instead.
    /// </summary>
    private Int32 GetLocalLastEnterWeek()
    {
        Int32 lastEnterDay = Singleton<PlayerPrefsModule>.Ins.GetInt("PVPLastEnterDay", -1);
        if (lastEnterDay < 0) lastEnterDay = CreateLocalLastEnterWeek();
        return lastEnterDay;
    }

    /// <summary>
    /// DayOfWeek is cast to 0 for Sunday through 6 for Saturday.
    /// </summary>
    private Int32 CreateLocalLastEnterWeek()
    {
        Int32 today = (Int32)Singleton<TimeModule>.Ins.ServerTime.DayOfWeek;
        Singleton<PlayerPrefsModule>.Ins.SetIntArray("PVPLastEnterDay", new Int32[] { today });
        return today;
    }

    /// <summary>
    /// Any code other than Success counts as an error, including None for unmapped codes.
    /// </summary>
    private Boolean IsOnErrSituation(eResErrCode ieResErrCode)
    {
        return ieResErrCode != eResErrCode.Success;
    }

    /// <summary>
    /// Shows the specific dialog for a recognised code. When the code is unmapped, the switch
    /// returns true and a generic undefined-code message is shown with the raw server code
    /// appended. For example, an unmapped -5 shows that message followed by -5.
    /// </summary>
    private void OnErrSituation(eResErrCode ieResErrCode, Int32 iOriginalErrCode)
    {
        if (OnErrSituation(ieResErrCode))
        {
            m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_undefine_code) + iOriginalErrCode);
        }
    }

    /// <summary>
    /// Returns false after handling a listed code and true for anything it does not list, None and
    /// Success included. NonEnough_DiamondRequest opens the diamond purchase window instead of a
    /// dialog.
    /// </summary>
    private Boolean OnErrSituation(eResErrCode ieResErrCode)
    {
        switch (ieResErrCode)
        {
            case eResErrCode.Error_Data:               ShowSystemDialogView(eGameText.DialogSentence.message_data_error); break;
            case eResErrCode.HaveBeen_Received:        ShowSystemDialogView(eGameText.DialogSentence.message_received_reward); break;
            case eResErrCode.HaveBeen_LimitedToBuy:    ShowSystemDialogView(eGameText.DialogSentence.message_limited_to_buy); break;
            case eResErrCode.HaveBeen_Whirship:        ShowSystemDialogView(eGameText.DialogSentence.message_have_been_whirship); break;
            case eResErrCode.Cant_FindTargetPlayer:    ShowSystemDialogView(eGameText.DialogSentence.message_cant_find_target_player); break;
            case eResErrCode.Cant_Find_Target_Team:    ShowSystemDialogView(eGameText.DialogSentence.message_cant_find_team); break;
            case eResErrCode.Cant_Receive:             ShowSystemDialogView(eGameText.DialogSentence.message_cant_receive); break;
            case eResErrCode.NonEnough_ChallangeCount: ShowSystemDialogView(eGameText.DialogSentence.message_unachievable_challange); break;
            case eResErrCode.NonEnough_DiamondRequest: Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond); break;
            case eResErrCode.Full_Equip:               ShowSystemDialogView(eGameText.DialogSentence.message_equip_bag_full); break;
            case eResErrCode.Full_Item:                ShowSystemDialogView(eGameText.DialogSentence.message_item_bag_full); break;
            case eResErrCode.Full_Gem:                 ShowSystemDialogView(eGameText.DialogSentence.message_gem_bag_full); break;
            case eResErrCode.InSettlement:             ShowSystemDialogView(eGameText.DialogSentence.message_pvp_in_settlement); break;
            default:                                   return true;
        }
        return false;
    }


    #region ======= PvP Home Info =======
    /// <summary>
    /// Client copy of the arena home state, built from PVPHomeRes. The constructor first pushes the
    /// win counts to the reward statics, then computes the defend power, and only then builds the
    /// player list. That order matters because the own entry created there reads PvP_DefendPower,
    /// PvP_Score and PvP_Rank.
    /// </summary>
    public class PvP_HomeInfo
    {
        /// <summary>
        /// Flat snapshot of the home response. Its fields are changed later by challenge results,
        /// purchases and team power updates.
        /// </summary>
        private class PvP_HomeClz
        {
            public Int32 myRanking;
            public Int32 myScore;
            public Int32 myWins;
            public Int32 myWinning;
            public Int32 myTeamPower_Fighting;
            public Int32 myTeamPower_Defend;

            public Int32 remainChallengeCount;
            public Int32 buyedCount;
            public TeamClass team;

            public String allianceName;
            public String allianceIcon;

            /// <summary>
            /// myTeamPower_Defend is not taken from the response; OnSetTeamPower_Fighting fills it
            /// after construction.
            /// </summary>
            public static implicit operator PvP_HomeClz(PVPHomeRes iPVPHomeRes)
            {
                PVPResultsClass iPVPResultClz = iPVPHomeRes.myResults;
                return new PvP_HomeClz()
                {
                    myTeamPower_Fighting = iPVPHomeRes.myFighting,
                    myRanking = iPVPResultClz.myRanking,
                    myScore = iPVPResultClz.myIntegral,
                    myWins = iPVPResultClz.victory,
                    myWinning = iPVPResultClz.winning_streak,

                    remainChallengeCount = iPVPHomeRes.challengeCount,
                    buyedCount = iPVPHomeRes.buyedCount,
                    team = iPVPHomeRes.team,

                    allianceName = iPVPHomeRes.allianceName,
                    allianceIcon = iPVPHomeRes.allianceIcon
                };
            }
        }

        private PvP_HomeClz _mPvPHomeClz;
        private BadgeInfo m_allianceBadge;
        private List<RoleMain> m_list_myPvPTeam;
        /// <summary>
        /// Sorted by rank ascending and always containing the player's own entry, so once built it
        /// is never empty.
        /// </summary>
        private PvP_PlayerInfo[] m_ary_PvP_PlayerInfo;



        private PvP_HomeInfo(PVPHomeRes iPVPHomeRes)
        {
            _mPvPHomeClz = iPVPHomeRes;
            m_allianceBadge = Singleton<AllianceModule>.Ins.SearchBadgeInfoBy(iPVPHomeRes.allianceIcon);

            OnSetWinsAndWinning();
            OnSetTeamPower_Fighting();
            OnSetPlayerInfo(iPVPHomeRes.pvpList);
        }



        public Int32 PvP_Rank
        {
            get { return _mPvPHomeClz.myRanking; }
        }
        
        public Int32 PvP_FightingPower
        {
            get { return _mPvPHomeClz.myTeamPower_Fighting; }
        }

        public Int32 PvP_DefendPower
        {
            get { return _mPvPHomeClz.myTeamPower_Defend; }
        }

        public Int32 PvP_Score 
        {
            get { return _mPvPHomeClz.myScore; }
        }

        public Int32 PvP_Wins
        {
            get { return _mPvPHomeClz.myWins; }
        }

        public Int32 PvP_Winning
        {
            get { return _mPvPHomeClz.myWinning; }
        }

        public Int32 PvP_BuyChallengeCount
        {
            get { return _mPvPHomeClz.buyedCount; }
        }

        public Int32 RemainChallengeCount
        {
            get { return _mPvPHomeClz.remainChallengeCount; }
        }

        public Int32 TeamID
        {
            get { return _mPvPHomeClz.team.teamID; }
        }

        public Int32[] TeamRoleSID
        {
            // Returns a new array copy of the team's role SIDs on each read.
            get { return _mPvPHomeClz.team.rolesSid.ToArray(); }
        }

        public String AllianceName
        {
            get { return _mPvPHomeClz.allianceName; }
        }

        public BadgeInfo AllianceBadge
        {
            get { return m_allianceBadge; }
        }



        public Boolean IsCanChallenge()
        {
            return RemainChallengeCount > 0;
        }

        /// <summary>
        /// Reads the static counter of PvP_Reward_Wins, which depends on the last daily reward list
        /// fetched rather than on this object.
        /// </summary>
        public Boolean IsShowRedDot_Wins()
        {
            return PvP_Reward_Wins.IsRedPoint();
        }

        public Boolean IsShowRedDot_Winning()
        {
            return PvP_Reward_Winning.IsRedPoint();
        }

        public PvP_PlayerInfo[] PvP_PlayerInfos
        {
            get { return m_ary_PvP_PlayerInfo; }
        }


        /// <summary>
        /// Copies the current win totals into the reward classes' static fields, where the reward
        /// objects read today's progress.
        /// </summary>
        private void OnSetWinsAndWinning()
        {
            PvP_Reward_Winning.Winning_Today = PvP_Winning;
            PvP_Reward_Wins.Wins_Today = PvP_Wins;
        }


        /// <summary>
        /// Creates the PVE6 team from the response's team ID and role SIDs when it does not exist
        /// yet, then takes that team's fight power as the defend power.
        /// </summary>
        private void OnSetTeamPower_Fighting()
        {
            if (!Singleton<TeamModule>.Ins.IsTeamExist(TeamType.PVE6)) Singleton<TeamModule>.Ins.
                                                                                                AddPVETeam(TeamID, TeamRoleSID, 0);
            _mPvPHomeClz.myTeamPower_Defend = Singleton<TeamModule>.Ins.GetFightPowerBy(TeamType.PVE6);
        }

        /// <summary>
        /// Refreshes the defend power from PVE6 and the fighting power from the team in use. It
        /// then copies rank, score and defend power into the static own entry, which must already
        /// exist.
        /// </summary>
        public void OnUpdateTeamPower()
        {
            OnSetTeamPower_Fighting();
            _mPvPHomeClz.myTeamPower_Fighting = Singleton<TeamModule>.Ins.GetFightPower_InUseTeam();
            PvP_PlayerInfo.UpdateMyInfo(this);
        }

        /// <summary>
        /// Converts the entries, sorts them by rank and inserts the player's own entry where
        /// BinarySearch places it. For ranks 3, 7 and 12 with own rank 9, BinarySearch returns ~2
        /// (-3), so the entry goes in at index 2. A match with the same rank but another PID puts
        /// the own entry before it. A match with the same PID means it is already listed, so
        /// nothing is added.
        /// </summary>
        public void OnSetPlayerInfo(List<PVPListClass> iList_PvPClass)
        {
            List<PvP_PlayerInfo> iList_PlayerInfo = PvP_PlayerInfo.TranslateBy(iList_PvPClass);
            iList_PlayerInfo.Sort();

            PvP_PlayerInfo myPlayerInfo = PvP_PlayerInfo.CreateMyPlayerInfo(this);
            Int32 index = iList_PlayerInfo.BinarySearch(myPlayerInfo);
            if (index < 0) iList_PlayerInfo.Insert(~index, myPlayerInfo);
            else if (index > -1 && iList_PlayerInfo[index].PID != myPlayerInfo.PID) iList_PlayerInfo.Insert(index, myPlayerInfo);

            m_ary_PvP_PlayerInfo = new PvP_PlayerInfo[iList_PlayerInfo.Count];
            iList_PlayerInfo.CopyTo(m_ary_PvP_PlayerInfo);
        }

        /// <summary>
        /// Uses up one challenge locally and replaces score, rank, streak and total wins with the
        /// server's results, then pushes the win figures to the reward statics.
        /// </summary>
        public void OnChallengeOverEvent(ChallengeResultRes iChallengeResultRes)
        {
            _mPvPHomeClz.remainChallengeCount--;

            PVPResultsClass iPVPResultClz = iChallengeResultRes.myResults;
            _mPvPHomeClz.myScore = iPVPResultClz.myIntegral;
            _mPvPHomeClz.myRanking = iPVPResultClz.myRanking;
            _mPvPHomeClz.myWinning = iPVPResultClz.winning_streak;
            _mPvPHomeClz.myWins = iPVPResultClz.victory;

            OnSetWinsAndWinning();
        }

        public void OnBuyChallengeCount()
        {
            _mPvPHomeClz.buyedCount++;
            // The remaining count is taken from the amount of a specific inventory item rather
            // than incremented.
            _mPvPHomeClz.remainChallengeCount = Singleton<ItemModule>.Ins.GetItem(200000024).amount;
        }


        public static implicit operator PvP_HomeInfo(PVPHomeRes iPVPHomeRes)
        {
            return new PvP_HomeInfo(iPVPHomeRes);
        }

        /// <summary>
        /// A generated opponent has rank Int32.MaxValue and so sorts to the end, which is why only
        /// the last element is checked. If that entry is generated, its name and rank are replaced
        /// from local storage and it is returned. Otherwise the shared Empty instance is returned.
        /// </summary>
        public PvP_PlayerInfo OnSettingFakerPlayerInfo()
        {
            PvP_PlayerInfo fakePlayerInfo = m_ary_PvP_PlayerInfo[m_ary_PvP_PlayerInfo.Length - 1];
            if (fakePlayerInfo.IsFaker())
            {
                fakePlayerInfo.SetPvPFakerNameAndRanking();
                return fakePlayerInfo;
            }
            else return PvP_PlayerInfo.Empty;
        }

    }
    #endregion

    #region ======= PvP Player Info =======
    /// <summary>
    /// Base for ranking entries and battle reports that can show a player detail popup. Detail data
    /// is set through Set_DetailInfo, and level, experience, VIP, badge and team are read from it.
    /// The badge and team are computed on first read and cached.
    /// </summary>
    public abstract class PvP_DetailTranslate
    {
        private BadgeInfo m_AllianceIcon;
        private RoleMain[] m_ary_Team_RoleMainData;
        private PVPDetalRes m_PVPDetalRes;


        public abstract Int32 GetPID();
        public abstract Global_MainUI_PlayerNews.PlayerInfo CreatePlayerInfo();


        protected PvP_DetailTranslate()
        { }

        public Int32 LV
        {
            get { return DetailInfo.level; }
        }

        public Int32 NowExp
        {
            get { return DetailInfo.exp; }
        }

        public Int32 VIP
        {
            get { return DetailInfo.vipLevel; }
        }

        public BadgeInfo AllianceBadge
        {
            get
            {
                if (m_AllianceIcon == null) m_AllianceIcon = Singleton<AllianceModule>.Ins.SearchBadgeInfoBy(DetailInfo.allianceIcon);
                return m_AllianceIcon;
            }
        }

        public RoleMain[] GetTeam_RoleMainData
        {
            get
            {
                if (m_ary_Team_RoleMainData == null) m_ary_Team_RoleMainData = FriendNetWorkModule.TeamMemberData.TranslateBy(DetailInfo.pvpTeam);
                return m_ary_Team_RoleMainData;
            }
        }

        /// <summary>
        /// Before Set_DetailInfo is called, this logs an error and returns a new empty response on
        /// each access, so callers get default values instead of null.
        /// </summary>
        private PVPDetalRes DetailInfo
        {
            get
            {
                if (m_PVPDetalRes == null)
                {
                    Debug.LogError("Can't call before PlayerDetailInfo be set!");
                    return new PVPDetalRes();
                }
                else return m_PVPDetalRes;
            }
        }


        public void Set_DetailInfo(PVPDetalRes iPVPDetalRes)
        {
            m_PVPDetalRes = iPVPDetalRes;
        }

        /// <summary>
        /// Builds a synthetic detail from the trainer setting: an empty alliance icon, and the
        /// trainer level used for both level and VIP.
        /// </summary>
        protected void CreateFakerDetail(PVPTrainerData iPVPTrainerData)
        {
            Set_DetailInfo(new PVPDetalRes() 
            {
                allianceIcon = String.Empty,
                level = iPVPTrainerData.trainerLV,
                vipLevel = iPVPTrainerData.trainerLV
            });
        }
    }

    /// <summary>
    /// One ranking entry: either a real player wrapping a PVPListClass or a generated opponent
    /// built from a PVPTrainerData row. Entries order by Rank. One static field holds the player's
    /// own entry, shared by the home info, score updates and the generated-opponent rank check.
    /// </summary>
    public class PvP_PlayerInfo : PvP_DetailTranslate, IComparable<PvP_PlayerInfo>
    {
        /// <summary>
        /// The worship value meaning the entry can still be worshipped; any other value makes
        /// IsBeenWorshipped true.
        /// </summary>
        private const Int32 CAN_WORSHIP = 0;
        private const Int32 CANT_WORSHIP_CHALLENGE = -1;
        /// <summary>
        /// Shared sentinel returned when no generated opponent is present; IsEmpty compares against
        /// it by reference.
        /// </summary>
        public static PvP_PlayerInfo Empty = new PvP_PlayerInfo();
        /// <summary>
        /// The values match rank numbers, so SetRankTitle can cast ranks 1 to 3 directly and clamp
        /// every other rank to TheOthers.
        /// </summary>
        public enum eRankTitle { TheFirst = 1, TheSecond = 2, TheThird = 3, TheOthers = 4 }

        private RoleMain[] m_ary_RoleTeam;
        private PVPTrainerData m_pvpTrainerSetting;
        private eRankTitle m_eRank;
        private PVPListClass m_PVPListClz = null;
        /// <summary>
        /// The player's own entry. It is replaced whenever a real entry with the player's ID is
        /// built, or when CreateMyPlayerInfo finds a different player ID stored.
        /// </summary>
        private static PvP_PlayerInfo m_stc_MyPlayerInfo = null;



        private PvP_PlayerInfo()
        { }

        /// <summary>
        /// Builds a generated opponent. Its rank is Int32.MaxValue so it sorts last, its icon comes
        /// from the first trainer team member and its score is copied from the server entry. Its
        /// fighting power is the sum of the trainer team's role powers. trainerTeam must have at
        /// least one member.
        /// </summary>
        private PvP_PlayerInfo(PVPTrainerData iPvPTrainerSetting, PVPListClass iPVPListClz)
        {
            m_pvpTrainerSetting = iPvPTrainerSetting;
            m_PVPListClz = new PVPListClass()
            {
                playerID = iPvPTrainerSetting.pvpTrainerID,
                ranking = Int32.MaxValue,
                allianceName = String.Empty,
                icon = new IconClass()
                {
                    roleMainID = iPvPTrainerSetting.trainerTeam[0],
                    accLV = iPvPTrainerSetting.trainerLV,
                    leaderRole = new RoleClass() 
                    {
                        roleID = iPvPTrainerSetting.trainerTeam[0],
                        roleLV = iPvPTrainerSetting.trainerLV,
                        roleStar = iPvPTrainerSetting.trainerStar
                    }
                },
                integral = iPVPListClz.integral
            };

            CreateFakerDetail(iPvPTrainerSetting);
            foreach (RoleMain _rRoleMain in GetTeam_PvPTrainer())
            {
                m_PVPListClz.fighting += BattleValueFormula.Ins.FormulaRolePower(_rRoleMain);
            }
        }

        /// <summary>
        /// Wraps a real entry: it sets isShowMySocialIcon to false on the entry's icon and sets the
        /// rank title. If the ID is the player's own, it also registers itself as the static own
        /// entry.
        /// </summary>
        private PvP_PlayerInfo(PVPListClass iPVPListClz)
        {
            iPVPListClz.icon.isShowMySocialIcon = false;
            m_PVPListClz = iPVPListClz;
            SetRankTitle();

            Check_PvPListClzPID();
        }
        /// <summary>
        /// Orders by Rank ascending. Equal ranks for different players are logged but still compare
        /// as equal, leaving their relative order to the sort.
        /// </summary>
        int IComparable<PvP_PlayerInfo>.CompareTo(PvP_PlayerInfo other)
        {
            Int32 returnRes = this.Rank.CompareTo(other.Rank);
            if (returnRes == 0 && this.PID != other.PID) Debug.LogError("PvP Rank : " + this.Rank + ", is equal for PID : " + this.PID + " and PID : " + other.PID + " at SytemTime : " + Singleton<TimeModule>.Ins.ServerTime);
            return returnRes;
        }

        public Int32 PID
        {
            get { return m_PVPListClz.playerID; }
        }

        public String Name
        {
            get { return m_PVPListClz.name; }
        }

        public IconClass IconClass()
        {
            return PVPListClassIcon();
        }

        public Int32 Rank
        {
            get { return m_PVPListClz.ranking; }
        }

        public eRankTitle eRank
        {
            get { return m_eRank; }
        }

        public Int32 FightingPower
        {
            get { return m_PVPListClz.fighting; }
        }

        public Int32 Score
        {
            get { return m_PVPListClz.integral; }
        }

        public String AllianceName
        {
            get { return m_PVPListClz.allianceName; }
        }


        /// <summary>
        /// Requires the static own entry, which CreateMyPlayerInfo sets while the home info's
        /// player list is built.
        /// </summary>
        public static IconClass MyIconClz
        {
            get { return m_stc_MyPlayerInfo.IconClass(); }
        }


        public Boolean IsCanWorship()
        {
            return !IsCanChallenge() && IsRankInTen();
        }

        public Boolean IsEmpty()
        {
            return this == Empty;
        }

        /// <summary>
        /// Converts the trainer setting to roles on the first call and caches them; only generated
        /// opponents have a trainer setting to convert.
        /// </summary>
        public RoleMain[] GetTeam_PvPTrainer()
        {
            if (m_ary_RoleTeam == null) m_ary_RoleTeam = RPSUtility.Convert.ToRoleLvCstrct(m_pvpTrainerSetting);
            return m_ary_RoleTeam;
        }

        public static void UpdateMyInfo(PvP_HomeInfo iPvP_HomeInfo)
        {
            m_stc_MyPlayerInfo.UpdateInfo(iPvP_HomeInfo);
        }

        /// <summary>
        /// Creates a new own entry when none exists or when the stored one belongs to another
        /// player ID; otherwise it refreshes rank, score and defend power in place. The new entry's
        /// constructor also stores itself in the static field and marks itself as not worshippable.
        /// </summary>
        public static PvP_PlayerInfo CreateMyPlayerInfo(PvP_HomeInfo iPvP_HomeInfo)
        {
            if (m_stc_MyPlayerInfo == null || m_stc_MyPlayerInfo.GetPID() != Singleton<PlayerModule>.Ins.playerID)
            {
                m_stc_MyPlayerInfo = new PvP_PlayerInfo
                (
                    new PVPListClass()
                    {
                        allianceName = iPvP_HomeInfo.AllianceName,
                        icon = Singleton<PlayerModule>.Ins.iconClass,
                        fighting = iPvP_HomeInfo.PvP_DefendPower,
                        integral = iPvP_HomeInfo.PvP_Score,
                        ranking = iPvP_HomeInfo.PvP_Rank,
                        playerID = Singleton<PlayerModule>.Ins.playerID,
                        name = Singleton<PlayerModule>.Ins.Name
                    }
                );
            }
            else UpdateMyInfo(iPvP_HomeInfo);
            return m_stc_MyPlayerInfo;
        }

        public Boolean IsBeenWorshipped()
        {
            return m_PVPListClz.worship != CAN_WORSHIP;
        }

        public Boolean IsRankInTen()
        {
            return Rank <= RPS_Const.PvP_RankInTen;
        }

        public Boolean IsCanChallenge()
        { return true; }

        public Boolean IsMySelfInfo()
        {
            return this == m_stc_MyPlayerInfo;
        }

        public Boolean IsFaker()
        {
            return m_pvpTrainerSetting != null;
        }

        /// <summary>
        /// A name that is null, empty or "-1" marks a generated opponent, whose trainer row is
        /// looked up by playerID; any other name gives a real entry.
        /// </summary>
        public static implicit operator PvP_PlayerInfo(PVPListClass iPVPListClz)
        {
            if (String.IsNullOrEmpty(iPVPListClz.name) || iPVPListClz.name == "-1")
            {
                PVPTrainerData fakerPlayerClz = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PVPTrainerData>(ExcelEnum.PVPTrainerData.pvpTrainerID, iPVPListClz.playerID);
                return new PvP_PlayerInfo(fakerPlayerClz, iPVPListClz);
            }
            else return new PvP_PlayerInfo(iPVPListClz);
        }

        public static List<PvP_PlayerInfo> TranslateBy(List<PVPListClass> iList_PVPListClass)
        {
            List<PvP_PlayerInfo> playerInfos = new List<PvP_PlayerInfo>();
            foreach (PVPListClass _rPVPListClz in iList_PVPListClass)
            {
                playerInfos.Add(_rPVPListClz);
            }
            return playerInfos;
        }

        public override Int32 GetPID()
        {
            return PID;
        }

        /// <summary>
        /// Team members come from the trainer setting for generated opponents and from the server
        /// detail otherwise.
        /// </summary>
        public override Global_MainUI_PlayerNews.PlayerInfo CreatePlayerInfo()
        {
            return new Global_MainUI_PlayerNews.PlayerInfo() 
            {
                AllianceName = AllianceName,
                Name = Name,
                FightingPower = FightingPower,
                Score = Score,
                AllianceBadge = AllianceBadge,
                LV = LV,
                VIP = VIP,
                NowExp = NowExp,
                TeamMembers = IsFaker() ? GetTeam_PvPTrainer() : GetTeam_RoleMainData,
                Icon = PVPListClassIcon()
            };
        }

        /// <summary>
        /// Reads the stored day and the stored name and rank. It makes a new pair when the stored
        /// rank is below own rank plus 3, or when the stored day differs from today. For own rank
        /// 100 and stored rank 102, 102 &lt; 103, so a new rank from 300 to 449 is drawn. The name
        /// and rank are written into this entry and its icon, and the static own entry must already
        /// exist.
        /// </summary>
        public void SetPvPFakerNameAndRanking()
        {
            PvPNetWorkModule _rThis = Singleton<PvPNetWorkModule>.Ins;
            Int32 _FakerDay = _rThis.GetLocalLastEnterWeek();
            Int32 fakerRank;
            String fakerName = _rThis.GetLocalFakerName(out fakerRank);
            Int32 nowDay = (Int32)Singleton<TimeModule>.Ins.ServerTime.DayOfWeek;

            if (fakerRank < m_stc_MyPlayerInfo.Rank + 3 || _FakerDay != nowDay) fakerName = _rThis.CreateLocalFakerName(out fakerRank);

            m_PVPListClz.name = fakerName;
            m_PVPListClz.ranking = fakerRank;
            m_PVPListClz.icon.accNickName = fakerName;
        }
        

        private IconClass PVPListClassIcon()
        {
            return m_PVPListClz.icon;
        }

        private void SetRankTitle()
        {
            // Ranks below 4 map directly (1 to TheFirst, 2 to TheSecond, 3 to TheThird); 4 and
            // above become TheOthers.
            m_eRank = (eRankTitle)(Rank < (Int32)eRankTitle.TheOthers ? Rank : (Int32)eRankTitle.TheOthers);
        }

        private void Check_PvPListClzPID()
        {
            if (PID == Singleton<PlayerModule>.Ins.playerID)
            {
                m_stc_MyPlayerInfo = this;
                m_stc_MyPlayerInfo.TranslateToMyInfo();
            }
        }

        /// <summary>
        /// Setting -1 here makes IsBeenWorshipped true for the player's own entry.
        /// </summary>
        private void TranslateToMyInfo()
        {
            m_PVPListClz.worship = CANT_WORSHIP_CHALLENGE;
        }

        private void UpdateInfo(PvP_HomeInfo iPvP_HomeInfo)
        {
            m_PVPListClz.ranking = iPvP_HomeInfo.PvP_Rank;
            m_PVPListClz.integral = iPvP_HomeInfo.PvP_Score;
            m_PVPListClz.fighting = iPvP_HomeInfo.PvP_DefendPower;
            SetRankTitle();
        }
    }
    #endregion

    #region ======= PvP Battle Report =======

    /// <summary>
    /// One battle report entry. Its time text is computed once at construction, and reports sort
    /// newest first.
    /// </summary>
    public class PvP_BattleReport : PvP_DetailTranslate, IComparable<PvP_BattleReport>
    {        
        /// <summary>
        /// The result value meaning a win; any other value makes IsWin false.
        /// </summary>
        private const Int32 WIN = 0;
        private String m_reportTime;

        private ReportClass m_reportClz;



        private PvP_BattleReport(ReportClass iReportClz)
        {
            m_reportClz = iReportClz;
            m_reportTime = Singleton<TimeModule>.Ins.GetTimeString_Timespan(m_reportClz.createDate);
        }

        /// <summary>
        /// Negates the createDate comparison so that later dates come first.
        /// </summary>
        int IComparable<PvP_BattleReport>.CompareTo(PvP_BattleReport iOther)
        {
            return -1 * m_reportClz.createDate.CompareTo(iOther.m_reportClz.createDate);
        }

        public Int32 PID
        {
            get { return m_reportClz.playerID; }
        }
        
        public String Name
        {
            get { return m_reportClz.name; }
        }        

        public Int32 IconID
        {
            get { return IconClassLeaderRole().roleID; }
        }

        public Int32 FightingPower
        {
            get { return m_reportClz.fighting; }
        }

        public Boolean IsWin
        {
            get { return m_reportClz.result == WIN; }
        }

        public String ReportTime
        {
            get { return m_reportTime; }
        }

        public String AllianceName
        {
            get { return m_reportClz.allianceName; }
        }

        public Int32 Score
        {
            get { return m_reportClz.integral; }
        }


        public override Int32 GetPID()
        {
            return PID;
        }

        public IconClass GetIconClz()
        {
            return ReportClassIcon();
        }

        public override Global_MainUI_PlayerNews.PlayerInfo CreatePlayerInfo()
        {
            return new Global_MainUI_PlayerNews.PlayerInfo()
            {
                AllianceName = AllianceName,
                Name = Name,
                FightingPower = FightingPower,
                Score = Score,
                AllianceBadge = AllianceBadge,
                LV = LV,
                VIP = VIP,
                NowExp = NowExp,
                TeamMembers = GetTeam_RoleMainData,
                Icon = ReportClassIcon()
            };
        }

        private RoleClass IconClassLeaderRole()
        {
            return ReportClassIcon().leaderRole;
        }

        private IconClass ReportClassIcon()
        {
            return m_reportClz.icon;
        }

        public static implicit operator PvP_BattleReport(ReportClass iReportClz)
        {
            return new PvP_BattleReport(iReportClz);
        }

        /// <summary>
        /// Converts each report, then sorts them newest first.
        /// </summary>
        public static PvP_BattleReport[] TranslateBy(List<ReportClass> iList_ReportListClass)
        {
            List<PvP_BattleReport> returnData = new List<PvP_BattleReport>();
            foreach (ReportClass _rReportClz in iList_ReportListClass)
            {
                returnData.Add(_rReportClz);
            }
            returnData.Sort();
            return returnData.ToArray();
        }
    }

    #endregion

    #region ======= PvP Reward =======
    /// <summary>
    /// Daily reward entry built from PVPDailyRewardClass plus its PVPAchieveData row. The base
    /// constructor calls the virtual CheckCompletedCondition, so the subclass override decides the
    /// state, and a plain PvP_RewardInfo always ends as None_Finish. Each subclass counts its
    /// unclaimed rewards in its own static counter for red dots.
    /// </summary>
    public class PvP_RewardInfo : IComparable<PvP_RewardInfo>
    {
        public enum eAchieveGroup { Winnings = 1, ContinueWinnings = 2 }
        /// <summary>
        /// Order matters: isGotReward is cast directly, so 0 becomes None_Gain and 1 becomes
        /// Gained.
        /// </summary>
        public enum eRewardState { None_Gain, Gained, None_Finish }

        private List<Item> m_list_RewardItem;
        private PVPDailyRewardClass m_PVPDailyRewardClz;
        private PVPAchieveData m_PVPAchieveSetting;

        private eAchieveGroup m_eGroup;
        private eRewardState m_eState;

        

        protected PvP_RewardInfo(PVPDailyRewardClass iPVPDailyRewordClz)
        {
            // Copies the three fields into a new object instead of holding the response object.
            m_PVPDailyRewardClz = new PVPDailyRewardClass() 
            {
                misID = iPVPDailyRewordClz.misID,
                completedTimes = iPVPDailyRewordClz.completedTimes,
                isGotReward = iPVPDailyRewordClz.isGotReward
            };
            // Needs a matching achieve row; the group is cast from its achieve field, 1 for
            // Winnings and 2 for ContinueWinnings.
            m_PVPAchieveSetting = Singleton<PvPNetWorkModule>.Ins.SearchAchieveDataBy(m_PVPDailyRewardClz.misID);
            m_eGroup = (eAchieveGroup)m_PVPAchieveSetting.achieve;
            m_eState = CheckCompletedCondition();
        }
        int IComparable<PvP_RewardInfo>.CompareTo(PvP_RewardInfo other)
        {
            return m_PVPDailyRewardClz.misID.CompareTo(other.m_PVPDailyRewardClz.misID);
        }

        public eRewardState eState
        {
            get { return m_eState; }
        }

        public Int32 AchievementID
        {
            get { return m_PVPDailyRewardClz.misID; }
        }

        /// <summary>
        /// Loads the reward pack items on the first call and caches the list.
        /// </summary>
        public List<Item> GetList_RewardItem()
        {
            if (m_list_RewardItem == null)
            {
                GeneralObjClass _rReward = Singleton<PreviewModule>.Ins.GetObj_OtherRewardSetting(m_PVPAchieveSetting.rewardPack);
                m_list_RewardItem = _rReward.itemList;
            }
            return m_list_RewardItem;
        }

        public Int32 GetRewardAmount()
        {
            return GetList_RewardItem().Count;
        }

        public Boolean IsWins 
        {
            get { return m_eGroup == eAchieveGroup.Winnings; }
        }

        public Boolean IsNoReceive
        {
            get { return m_eState == eRewardState.None_Gain; }
        }

        public virtual void OnReceiveRewardSucceedEvent()
        { }

        /// <summary>
        /// Shows completed times as the progress number while unfinished and the required count
        /// once finished. With count 5 and 3 completed, the format gets 3 and 5; once finished it
        /// gets 5 and 5.
        /// </summary>
        protected String DivideTxt_Winnings
        {
            get
            {
                Int32 needSuccessTxs = m_PVPAchieveSetting.count;
                Int32 showWinningNum = eState == eRewardState.None_Finish ? GetCompletedTimes_fromServer() : needSuccessTxs;
                return String.Format(RPS_Const.DIVIDE, showWinningNum, needSuccessTxs);
            }
        }

        protected virtual Int32 GetRecord_Winnings()
        {
            return 0;
        }


        protected virtual eRewardState CheckCompletedCondition()
        {
            return eRewardState.None_Finish;
        }


        protected Int32 GetCompletedTimes_fromServer()
        {
            return m_PVPDailyRewardClz.completedTimes;
        }

        protected eRewardState Get_eRewardState_IsGotReward()
        {
            return (eRewardState)m_PVPDailyRewardClz.isGotReward;
        }

        protected PVPAchieveData AchieveSetting
        {
            get { return m_PVPAchieveSetting;}
        }

        /// <summary>
        /// Builds a new subclass object from the copied daily data. This runs the base constructor
        /// again and increments that subclass's counter if the reward is unclaimed.
        /// </summary>
        public PvP_Reward_Wins TranslateToWins()
        {
            return (PvP_Reward_Wins)m_PVPDailyRewardClz;
        }

        public PvP_Reward_Winning TranslateToWinning()
        {
            return (PvP_Reward_Winning)m_PVPDailyRewardClz;
        }


        public static implicit operator PvP_RewardInfo(PVPDailyRewardClass iPVPDailyRewordClz)
        {
            return new PvP_RewardInfo(iPVPDailyRewordClz);
        }

        /// <summary>
        /// Resets both static counters first. For each entry it builds a base object only to read
        /// its group, then converts the data again into PvP_Reward_Wins or PvP_Reward_Winning, so
        /// only the subclass instances touch the counters. The result is sorted by mission ID.
        /// </summary>
        public static PvP_RewardInfo[] TranslateData(List<PVPDailyRewardClass> iList_PVPRewardClass)
        {
            PvP_Reward_Wins.RevertCount();
            PvP_Reward_Winning.RevertCount();

            List<PvP_RewardInfo> returnData = new List<PvP_RewardInfo>();
            foreach (PVPDailyRewardClass _rPVPDailyClz in iList_PVPRewardClass)
            {
                PvP_RewardInfo _rPvPRewardClz = _rPVPDailyClz;
                if (_rPvPRewardClz.IsWins)
                     returnData.Add(_rPvPRewardClz.TranslateToWins());
                else returnData.Add(_rPvPRewardClz.TranslateToWinning());
            }
            returnData.Sort();
            return returnData.ToArray();
        }
    }

    /// <summary>
    /// Reward for total wins, counted as finished only when completed times equal the configured
    /// count exactly.
    /// </summary>
    public class PvP_Reward_Wins : PvP_RewardInfo
    {
        /// <summary>
        /// Set from the home info's win total by OnSetWinsAndWinning.
        /// </summary>
        public static Int32 Wins_Today = 0;
        private static int m_stc_CanReceiveCount = 0;

        private PvP_Reward_Wins(PVPDailyRewardClass iPVPDailyRewordClz) : base(iPVPDailyRewordClz)
        {
            // Counts only rewards that are finished but not yet claimed.
            if (IsNoReceive) m_stc_CanReceiveCount++;
        }

        public static implicit operator PvP_Reward_Wins(PVPDailyRewardClass iPVPDailyRewordClz)
        {
            return new PvP_Reward_Wins(iPVPDailyRewordClz);
        }

        protected override Int32 GetRecord_Winnings()
        {
            return Wins_Today;
        }

        /// <summary>
        /// Called after a successful claim, so the red dot turns off once this group's counter
        /// drops to zero.
        /// </summary>
        public override void OnReceiveRewardSucceedEvent()
        {
            base.OnReceiveRewardSucceedEvent();
            m_stc_CanReceiveCount--;
        }

        protected override eRewardState CheckCompletedCondition()
        {
            return GetCompletedTimes_fromServer() == AchieveSetting.count ? Get_eRewardState_IsGotReward() : eRewardState.None_Finish;
        }

        /// <summary>
        /// The configured quest text is a format string that receives the required count.
        /// </summary>
        public override String ToString()
        {
            return String.Format(AchieveSetting.questText, AchieveSetting.count);
        }


        public static void RevertCount()
        {
            m_stc_CanReceiveCount = 0;
        }

        public static Boolean IsRedPoint()
        {
            return m_stc_CanReceiveCount > 0;
        }
    }

    /// <summary>
    /// Reward for win streaks, counted as finished once completed times is above zero, with the
    /// claim state taken from the server.
    /// </summary>
    public class PvP_Reward_Winning : PvP_RewardInfo
    {
        public static Int32 Winning_Today = 0;
        private static int m_stc_CanReceiveCount = 0;

        private PvP_Reward_Winning(PVPDailyRewardClass iPVPDailyRewordClz) : base(iPVPDailyRewordClz) 
        {
            if (IsNoReceive) m_stc_CanReceiveCount++;
        }

        public static implicit operator PvP_Reward_Winning(PVPDailyRewardClass iPVPDailyRewordClz)
        {
            return new PvP_Reward_Winning(iPVPDailyRewordClz);
        }

        protected override Int32 GetRecord_Winnings()
        {
            return Winning_Today;
        }

        public override void OnReceiveRewardSucceedEvent()
        {
            base.OnReceiveRewardSucceedEvent();
            m_stc_CanReceiveCount--;
        }

        protected override eRewardState CheckCompletedCondition()
        {
            return GetCompletedTimes_fromServer() > 0 ? Get_eRewardState_IsGotReward() : eRewardState.None_Finish;
        }

        public override String ToString()
        {
            return AchieveSetting.questText;
        }


        public static void RevertCount()
        {
            m_stc_CanReceiveCount = 0;
        }

        public static Boolean IsRedPoint()
        {
            return m_stc_CanReceiveCount > 0;
        }
    }
    #endregion

    #region ======= Packet Request =======
    #region ======= PvP PVPHomePacket =======
    public class PvP_HomeRequest : PacketDataBase<PVPHomePacket>
    {
        /// <summary>
        /// Receives the built home info so the response action can read it.
        /// </summary>
        public PvP_HomeInfo HomeInfo;
    }
    #endregion

    #region ======= PvP ChallengePacket =======
    public class PvP_ChallengeAndWorshipRequest : PacketDataBase<ChallengePacket>
    {
        public enum eOperateType
        {
            ChallengePlayer =  0,
            WorshipPlayer =    1,
            ChallengFakePlayer = 2,
        }

        private eOperateType m_eOperateType;
        private PvP_PlayerInfo m_PlayerInfo;
        public GetObjClass GetObjClass;



        public PvP_ChallengeAndWorshipRequest(eOperateType ieOperateType, PvP_PlayerInfo iPlayerInfo)
        {
            // The operation value is also sent as actionType.
            m_eOperateType = ieOperateType;
            Packet.actionType = (Int32)ieOperateType;
            Packet.playerID = iPlayerInfo.PID;
            m_PlayerInfo = iPlayerInfo;
            // Worship requests send no team ID; the other operations send the type of the PvE team
            // in use.
            if (m_eOperateType != eOperateType.WorshipPlayer) Packet.teamID = (Int32)(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType);
        }

        public Boolean IsWorhipTargetPlayer()
        {
            return m_eOperateType == eOperateType.WorshipPlayer;
        }

        public PvP_PlayerInfo PlayerInfo
        {
            get { return m_PlayerInfo; }
        }

        public void SetCahllengRes(ChallegneRequestRes iRes)
        {
        }

        /// <summary>
        /// Maps this request's server codes; any unlisted code becomes None and gets the generic
        /// undefined-code dialog with the raw code.
        /// </summary>
        public static eResErrCode TransErrBy(Int32 iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0: return eResErrCode.Success;
                case -1: return eResErrCode.NonEnough_ChallangeCount;
                case -2: return eResErrCode.Cant_FindTargetPlayer;
                case -3: return eResErrCode.HaveBeen_Received;
                case -7: return eResErrCode.Error_Data;
                case -9: return eResErrCode.Cant_Find_Target_Team;
                case -10: return eResErrCode.InSettlement;
                default: return eResErrCode.None;
            }
        }
    }
    #endregion

    #region ======= PvP RankingListPacket =======
    public class PvP_RankBoardInfoRequest : PacketDataBase<RankingListPacket>
    {
        public PvP_PlayerInfo[] Ary_PlayerInfos;

        public PvP_RankBoardInfoRequest()
        {
            Packet.actionType = 0;
        }

        /// <summary>
        /// The parameterless form sends actionType 0 without a ranking; this form sends actionType
        /// 1 together with the starting rank.
        /// </summary>
        public PvP_RankBoardInfoRequest(Int32 iStartRank)
        {
            Packet.actionType = 1;
            Packet.ranking = iStartRank;
        }
    }
    #endregion

    #region ======= PvP PVPDetalPacket =======
    /// <summary>
    /// Holds the ranking entry or report whose detail is requested, keyed by its PID, and the
    /// detail is stored back into that same object.
    /// </summary>
    public class PvP_PlayerDetailRequest : PacketDataBase<PVPDetalPacket>
    {
        private PvP_DetailTranslate m_playerInfo;


        public PvP_PlayerDetailRequest(PvP_DetailTranslate iPlayerInfo)
        {
            m_playerInfo = iPlayerInfo;
            Packet.playerID = m_playerInfo.GetPID();
        }

        public void Set_DetailInfo(PVPDetalRes iPvPDetailRes)
        {
            m_playerInfo.Set_DetailInfo(iPvPDetailRes);
        }

        public Global_MainUI_PlayerNews.PlayerInfo GetPlayerInfo()
        {
            return m_playerInfo.CreatePlayerInfo();
        }

        public static eResErrCode TransErrBy(Int32 iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0: return eResErrCode.Success;
                case -2: return eResErrCode.Cant_FindTargetPlayer;
                default: return eResErrCode.None;
            }
        }
    }
    #endregion

    #region ======= PvP PVPReportPacket =======
    public class PvP_BattleReportRequest : PacketDataBase<PVPReportPacket>
    {
        public PvP_BattleReport[] Ary_BattleReport;
    }
    #endregion

    #region ======= PvP ReflashPacket =======
    public class PvP_RefreshChallengeRequest : PacketDataBase<ReflashPacket>
    { }
    #endregion

    #region ======= PvP DailyRewardPacket =======
    public class PvP_DailyRewardListRequest : PacketDataBase<DailyRewardPacket>
    {
        public PvP_RewardInfo[] Ary_Reward;
    }
    #endregion

    #region ======= PvP ReceiveRewardPacket =======
    public class PvP_ReceiveReword : PacketDataBase<ReceiveRewardPacket>
    {
        private PvP_RewardInfo m_reward;
        public GetObjClass GetObjClass;


        public PvP_ReceiveReword(PvP_RewardInfo iReward)
        {
            Packet.missionID = iReward.AchievementID;
            m_reward = iReward;
        }

        public void OnReceiveSucceedEvent()
        {
            m_reward.OnReceiveRewardSucceedEvent();
        }

        /// <summary>
        /// The -197 to -199 codes map to the bag-full dialogs for gems, equipment and items; any
        /// unlisted code becomes None.
        /// </summary>
        public static eResErrCode TransErrBy(Int32 iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:      return eResErrCode.Success;
                case -6:     return eResErrCode.HaveBeen_Received;
                case -7:     return eResErrCode.Error_Data;
                case -8:     return eResErrCode.Cant_Receive;
                case -199:   return eResErrCode.Full_Item;
                case -198:   return eResErrCode.Full_Equip;
                case -197:   return eResErrCode.Full_Gem;
                default:     return eResErrCode.None;
            }
        }
    }
    #endregion
    #region ======= PvP BuyChallengePacket =======
    public class PvP_BuyChallengeCountRequest : PacketDataBase<BuyChallengePacket>
    {
        public PvP_BuyChallengeCountRequest()
        { }

        /// <summary>
        /// -4 opens the diamond purchase window through the error switch instead of showing a
        /// dialog.
        /// </summary>
        public static eResErrCode TransErrBy(Int32 iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:        return eResErrCode.Success;
                case -4:       return eResErrCode.NonEnough_DiamondRequest;
                case -2:       return eResErrCode.Cant_FindTargetPlayer;
                case -5:       return eResErrCode.HaveBeen_LimitedToBuy;
                default:       return eResErrCode.None;
            }
        }
    }
    #endregion

    #region ======= PvP ChallengeResultPacket =======
    public class PvP_ScoreRequest : PacketDataBase<ChallengeResultPacket>
    {
        public enum eType { Win, Lose }



        /// <summary>
        /// Sends the result (Win 0, Lose 1 by enum order) and the target ID. It also sends type 1
        /// for a generated opponent and 0 otherwise, and the total power of the current PvP team.
        /// </summary>
        public PvP_ScoreRequest(eType ieType, Int32 iFightToken, PvP_PlayerInfo iPlayerInfo)
        {
            Packet.result = (Int32)ieType;

            Packet.playerID = iPlayerInfo.PID;
            Packet.type = iPlayerInfo.IsFaker() ? 1 : 0;
            Packet.fightingNumber = BattleValueInterFace.GetRolesPower(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Per-fight data written by a challenge response and read by the score request and the team
    /// and score getters. A FightToken of -1 marks that the result was already reported.
    /// </summary>
    private class PvPFightingCache
    {
        public Int32 WinScore;
        public Int32 LoseScore;
        public Int32 FightToken;
        public PvP_PlayerInfo TargetPlayerInfo;

        public RoleMain[] OpponentTeamRole;
        public RoleMain[] MyTeamRole;
    }

    /// <summary>
    /// Client-side error categories; None marks unmapped server codes, and only Success is not
    /// treated as an error.
    /// </summary>
    public enum eResErrCode
    {
        None = -1,
        Success = 0,
        Error_Data = 1,
        HaveBeen_Received = 2,
        HaveBeen_Whirship = 3,
        HaveBeen_LimitedToBuy = 4,
        Cant_Receive = 5,
        Cant_FindTargetPlayer = 6,
        Cant_Find_Target_Team = 7,
        NonEnough_ChallangeCount = 8,
        NonEnough_DiamondRequest = 9,
        Full_Item = 10,
        Full_Equip = 11,
        Full_Gem = 12,
        InSettlement = 13
    }
}
