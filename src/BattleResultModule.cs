/*
 * Gathers the outcome of a finished battle for several battle types (PVE stages, PVP, WuDou PVP,
 * world boss, Yimo, co-battle, experiment and the tutorial) and opens the matching result screen.
 * Most Set… methods first reset the shared reward lists and floor the battle time into m_time,
 * then report the result through a network singleton. In the reply callback they apply rewards to
 * the player's data modules and record before/after differences such as gained experience and
 * coins. Result views then read this state back through the properties, the copying getters, the
 * time string and the star-condition helpers. GetCompleteCondition reads live actor and
 * battle-counter data, so it must run while the battle's actors are still present; the PVE path
 * calls it before sending the result packet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// Holds the result state between the end of a battle and the result UI. Other code in this class
/// reaches it as Singleton&lt;BattleResultModule&gt;.Ins, so every battle type writes into the same
/// fields and a later battle overwrites an earlier one's results.
/// </summary>
public class BattleResultModule : DataModuleBase
{
    /// <summary>
    /// The module reacts to no data-module messages.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects) { }
    /// <summary>
    /// Nothing is reset here, so the fields keep their last battle's values through a restart until
    /// the next Set… method clears them.
    /// </summary>
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    /// <summary>
    /// Mirrors FightingResultRes.errorCode in SetBattleResulData: -1 shows a data-error dialog, 0
    /// applies the result, and any other value goes to the universal error handler.
    /// </summary>
    public enum eFightingResultErrorCode
    {
        DataError = -1,
        Success = 0
    }

    /// <summary>
    /// Prefab names passed to UIPrefabCreatorModule.CreateUI_OnStack by the result methods below;
    /// the generic argument given there decides which view component the callback receives.
    /// </summary>
    public const string PVE_RESULT_UI = "BattleResult_Main";
    public const string PVE_RESULT_FAIL_UI = "BattleFail_Main";
    public const string PVP_RESULT_UI = "Battle_PVP_Result_Main";
    public const string GLOBAL_FIGHT_RESULT_UI = "Battle_Global_Result_Main";
    public const string BATTLE_RESULT_INFO = "BattleResultInfo";
    public const string BATTLE_RESULT_SHARE = "Battle_Global_Result_Share";
    public const string BATTLE_RESULT_EXP = "BattleExp_Result_Main";
    public const string BATTLE_RESULT_EXPFAIL = "BattleExp_Fail";
    public const string YIMO_RESULT_UI = "Battle_Yimo_Result_Main";
    public const string COBATTLE_RESULT_UI = "CoBattle_Result_Main_V7.0R";

    /// <summary>
    /// Token for the current fight, written from outside through FightToken and sent back in the
    /// PVE, world boss, Yimo and experiment result requests and in both UDP logs.
    /// </summary>
    private int m_fightToken;
    /// <summary>
    /// Reward lists for the result screen. Result methods clear them at their start and then assign
    /// new lists in the server callbacks, so a failed or pending request leaves them empty rather
    /// than stale.
    /// </summary>
    private List<Item> m_itemList = new List<Item>();
    private List<Equip> m_equipList = new List<Equip>();
    private List<Gem> m_gemstoneList = new List<Gem>();
    private List<RoleMain> m_roleMainList = new List<RoleMain>();
    /// <summary>
    /// Experience and coin gained this battle, computed as the player's total after rewards minus
    /// the total captured before; both are zero after a loss.
    /// </summary>
    private int m_playerExp;
    private int m_playerCoin;
    /// <summary>
    /// Battle time in whole seconds, floored from BattleCenter.GetBattleTime; GetTimeString formats
    /// it, and GetCompleteCondition refreshes it when it checks a time condition.
    /// </summary>
    private int m_time;
    private int m_stageId;
    /// <summary>
    /// World boss star tier, set from the current score by GetWB_Star.
    /// </summary>
    private int m_wb_star;
    /// <summary>
    /// Separate from m_time; only InitBattleCountView sets it, for the battle statistics view.
    /// </summary>
    private int m_BattleTime;

    /// <summary>
    /// Five slots preset to -1; this class only exposes it through SerialID and never reads it
    /// itself.
    /// </summary>
    private int[] m_SerialID = new[] { -1, -1, -1, -1, -1 };
    /// <summary>
    /// One entry per PVE team slot. Result paths fill it from the in-use PVE team, writing star 1
    /// and exp 0 for empty slots, and index it by the team's member index, so the team array must
    /// not be longer than ROLE_COUNT_IN_PVE_TEAM.
    /// </summary>
    private int[] m_RoleListStarLv = new int[RPS_Const.ROLE_COUNT_IN_PVE_TEAM];
    private int[] m_RoleListExp = new int[RPS_Const.ROLE_COUNT_IN_PVE_TEAM];
    /// <summary>
    /// One entry per star condition, all zero by default; a won PVE battle replaces it with the
    /// server's starCount.
    /// </summary>
    private List<int> m_stars = new List<int>() { 0, 0, 0 };

    /// <summary>
    /// Role serial ID mapped to the experience that role gained from this battle's rewards.
    /// </summary>
    private Dictionary<int, int> m_roleExp = new Dictionary<int, int>();
    /// <summary>
    /// -1 until a world boss result starts, 0 while the server reply is pending, then the rank
    /// experience gained.
    /// </summary>
    private int m_gainRankExp = -1;
    /// <summary>
    /// World boss star thresholds, loaded from settings on the first GetWB_Star call and reused
    /// afterwards.
    /// </summary>
    private List<WorldBossRankPointData> mWorldBossRankPointData;
    /// <summary>
    /// Per-role battle counters for each side, holding whatever ActorController.GetBattleCountDatas
    /// returned when InitBattleCountView last ran.
    /// </summary>
    private Dictionary<RoleMain, BattleCountData> m_PlayerBattleCountDatas = new Dictionary<RoleMain, BattleCountData>();
    private Dictionary<RoleMain, BattleCountData> m_EnemyBattleCountDatas = new Dictionary<RoleMain, BattleCountData>();

    public int FightToken
    {
        set { m_fightToken = value; }
        get { return m_fightToken; }
    }

    /// <summary>
    /// Hands out the array itself, so a caller that changes an element changes this module's data.
    /// </summary>
    public int[] SerialID
    {
        get { return m_SerialID; }
        set { m_SerialID = value; }
    }

    public int PlayerExp
    {
        get { return m_playerExp; }
    }

    /// <summary>
    /// Returns the live array, unlike GetItems and the other list getters, which return copies.
    /// </summary>
    public int[] RoleListStarLv
    {
        get { return m_RoleListStarLv; }
    }

    public int[] RoleListExp
    {
        get { return m_RoleListExp; }
    }

    public int PlayerCoin
    {
        get { return m_playerCoin; }
    }

    /// <summary>
    /// Formatted anew from m_time on every read, so it follows any later update to m_time.
    /// </summary>
    public string Time
    {
        get { return GetTimeString(); }
    }

    public List<int> Stars
    {
        get { return m_stars; }
    }

    public Dictionary<int, int> RoleExp
    {
        get { return m_roleExp; }
    }

    public int StageId
    {
        get { return m_stageId; }
    }

    /// <summary>
    /// -1 means no world boss result has been started since load.
    /// </summary>
    public int GainRankExp
    {
        get { return m_gainRankExp; }
    }

    public int WB_Star
    {
        get { return m_wb_star; }
    }

    /// <summary>
    /// Grey tones on Unity's 0–1 scale (150/255 ≈ 0.59 and 68/255 ≈ 0.27), public so views can
    /// colour met and unmet conditions.
    /// </summary>
    public Color CompleteConditionColor = new Color(150f / 255, 150f / 255, 150f / 255);
    public Color NotCompleteConditionColor = new Color(68f / 255, 68f / 255, 68f / 255);


    #region //Logiccode

    #region//  設定Data   

    //魔鎮專用 SetResultData
    public void SetBattleResultDataForTool()
    {
        // Only resets the time and reward lists; no request is sent and no UI opens, so stars, exp
        // and coin keep their previous values.
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
    }

    //新手教學用 SetResultData
    public void SetBattleResulDataForTorturial()
    {
        // Builds a fixed result locally for the tutorial: no server call is made, stars are zeroed
        // and a single hard-coded item entry becomes the only reward.
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
        m_stars = new List<int>() { 0, 0, 0 };
        // The list is replaced again right after Clear, so the tutorial item is the only entry.
        m_itemList = new List<Item>();
        m_itemList.Add(new Item(200000059, 20));
        // Every slot's star level is set to 1; RoleListExp keeps whatever the previous battle left
        // in it.
        for (int i = 0; i < m_RoleListStarLv.Length; i++)
        {
            m_RoleListStarLv[i] = 1;
        }
        // Opens the normal PVE result view in tutorial mode with no level-up, section -1 and no
        // new-role box.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_UIView>(PVE_RESULT_UI, delegate(BattleResult_UIView ui)
        {
            ui.SetIsTorturial(true);
            ui.OpenPVEResult(false, -1, null);
        }); 
    }

    private void CheckActorDataSync()
    {
        var actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);
        // Returns quietly when the player team has no actor array.
        if (actors == null) return;
        int power = 0;
        // Adds up FormulaRolePower for each non-null player actor into a local total.
        for (int j = 0; j < actors.Length; j++)
        {
            if (actors[j] != null)
            {
                int rolePower = BattleValueFormula.Ins.FormulaRolePower(actors[j]);
                power += rolePower;
            }
        }
    }

    public void CheckIsNeedSendLog()
    {
        // Two flags choose which battles get logged. Both off: nothing is sent. Both on: every
        // battle type is sent. Only the PVE flag: only Story battles are sent. Only the non-PVE
        // flag: only non-Story battles are sent. For example, PVE flag on, other off, and an
        // Experiment battle returns at the first inner check.
        if(FunctionStatusForReview.isUDP_log_PVE_enable == false && FunctionStatusForReview.isUDP_log_notPVE_enable == false)
        {
            return;
        }
        else if( FunctionStatusForReview.isUDP_log_PVE_enable == true && FunctionStatusForReview.isUDP_log_notPVE_enable == true )
        {
            // Only a debug message; execution continues to the sending code below.
            Debug.Log("都傳送出去~!!");
        }
        else
        {
            if (FunctionStatusForReview.isUDP_log_PVE_enable == true && Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.Story)
            {
                return;
            }
            else if(FunctionStatusForReview.isUDP_log_notPVE_enable == true && Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Story)
            {
                return;
            }
        }
        



        // First UDP packet: battle context plus one entry per player role with skills, worn
        // equipment and damage, heal and tank totals.
        N_CheckRoleInfo iRoleInfo = new N_CheckRoleInfo();
        iRoleInfo.ServerInfo = new N_BaseServerInfo();
        int sectionID = Singleton<BattleMapSystem>.Ins.GetSectionID();
        iRoleInfo.ServerInfo.BattleTime = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        iRoleInfo.ServerInfo.BattleType = Singleton<BattleCenter>.Ins.thisBattleType.ToString();
        // Only Story and Experiment battles send the real section ID here; every other type sends
        // -1.
        if(Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Story
            ||Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Experiment)
        {
            iRoleInfo.ServerInfo.SectionID = sectionID;
        }
        else
        {
            iRoleInfo.ServerInfo.SectionID = -1;
        }
        
        // Reads the token through the singleton instance rather than through this.
        iRoleInfo.ServerInfo.BattleToken = Singleton<BattleResultModule>.Ins.FightToken;

        // One entry per player RoleMain, each paired with that role's battle counters; null keys
        // are skipped below.
        Dictionary<RoleMain, BattleCountData> dic = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);
        iRoleInfo.RoleInfos = new List<N_BaseRoleInfo>();
        foreach (var play in dic.Keys)
        {
            if (play != null)
            {
                N_BaseRoleInfo iBaseRoleInfo = new N_BaseRoleInfo();
                iBaseRoleInfo.Token = Singleton<BattleResultModule>.Ins.FightToken;
                iBaseRoleInfo.RoleInfoID = play.RoleDataSetting.info.roleID;
                iBaseRoleInfo.Level = play.Level;
                iBaseRoleInfo.Quality = play.GetCurrentQuality();
                iBaseRoleInfo.Star = play.StarLv;
                iBaseRoleInfo.SkillInfo = new N_SkillInfo();
                // GetRoleMainSkillLv yields 0 for any skill slot the role lacks, so missing skills
                // appear as level 0 in the log.
                iBaseRoleInfo.SkillInfo.ActiveSkillLv = GetRoleMainSkillLv(play, SkillEnum.eSkillType.active);
                iBaseRoleInfo.SkillInfo.LoopSkillLv = GetRoleMainSkillLv(play, SkillEnum.eSkillType.loop);
                iBaseRoleInfo.SkillInfo.AwakeSkillLv = GetRoleMainSkillLv(play, SkillEnum.eSkillType.awake);
                iBaseRoleInfo.SkillInfo.Passive1_Lv = GetRoleMainSkillLv(play, SkillEnum.eSkillType.passive1);
                iBaseRoleInfo.SkillInfo.Passive2_Lv = GetRoleMainSkillLv(play, SkillEnum.eSkillType.passive2);
                //iBaseRoleInfo.Lanrerel_Equips 是指 equipment
                iBaseRoleInfo.Lanrerel_Equips = new List<N_BaseEquipInfo>();
                // Empty equipment slots are skipped, so Lanrerel_Equips holds only the equipment
                // actually worn.
                for (int i = 0; i < play.WearedEquips.Length; i++)
                {
                    if(play.WearedEquips[i] != null)
                    {
                        N_BaseEquipInfo iEquipInfo = new N_BaseEquipInfo();
                        iEquipInfo.EquipID = play.WearedEquips[i].equipID;
                        iEquipInfo.Level = play.WearedEquips[i].equipLV;
                        iEquipInfo.Star = play.WearedEquips[i].Star;
                        iBaseRoleInfo.Lanrerel_Equips.Add(iEquipInfo);
                    }
                }
                // Totals come from the same counter entry the role was keyed under in dic.
                iBaseRoleInfo.ValueInfo = new N_TotalValueInfo();
                iBaseRoleInfo.ValueInfo.TotalDmg = dic[play].TotalDmg;
                iBaseRoleInfo.ValueInfo.TotalHeal = dic[play].TotalHeal;
                iBaseRoleInfo.ValueInfo.TotalTank = dic[play].TotalTank;
                iRoleInfo.RoleInfos.Add(iBaseRoleInfo);
            }
        }
        //傳送角色屬性
        Singleton<NetWorkUdpModule>.Ins.Send_RoleInfoCheckLog(iRoleInfo);

        //戰鬥Log
        N_BattleLog iBattleLog = new N_BattleLog();
        // Second UDP packet with the battle log text. Unlike the role packet above, it always
        // sends the real section ID, whatever the battle type.
        iBattleLog.ServerInfo = new N_BaseServerInfo();
        sectionID = Singleton<BattleMapSystem>.Ins.GetSectionID();
        iBattleLog.ServerInfo.BattleTime = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        iBattleLog.ServerInfo.BattleType = Singleton<BattleCenter>.Ins.thisBattleType.ToString();
        iBattleLog.ServerInfo.SectionID = sectionID;
        iBattleLog.ServerInfo.BattleToken = Singleton<BattleResultModule>.Ins.FightToken;
        // The log content is taken as-is from BattleCenter.BattleLog.
        iBattleLog.BattleLog = Singleton<BattleCenter>.Ins.BattleLog;
        Singleton<NetWorkUdpModule>.Ins.Send_BattleLog(iBattleLog);
    }

    /// <summary>
    /// Returns the skill's level, or 0 when the role is null or has no skill of that type; GetSkill
    /// is called twice, once to test and once to read.
    /// </summary>
    private int GetRoleMainSkillLv(RoleMain iRole , SkillEnum.eSkillType iType)
    {
        if (iRole == null) return 0;
        if (iRole.GetSkill(iType) == null) return 0;
        return iRole.GetSkill(iType).Level;
    }


    public void SendCheckRoleDataToServer()
    {

        CheckRoleAttributePacket packet = new CheckRoleAttributePacket();
        // GetHashCode on an int-based enum gives its numeric value, so battleType carries the
        // enum's integer.
        packet.battleType = Singleton<BattleCenter>.Ins.thisBattleType.GetHashCode();
        var actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);
        // Each non-null player actor adds one entry keyed by its role serial ID, carrying the
        // totals from its current battle numbers.
        for (int j = 0; j < actors.Length; j++)
        {
            if (actors[j] != null)
            {
                CheckRoleDataClass roleValue = new CheckRoleDataClass();
                roleValue.sid = actors[j].memberData.RoleMain.serialID;
                roleValue.dmgvalue = actors[j].memberData.RoleMain.GetBattleNumber().TotalBaseDmg;
                roleValue.strvalue = actors[j].memberData.RoleMain.GetBattleNumber().TotalPhysicalAtk;
                roleValue.intvalue = actors[j].memberData.RoleMain.GetBattleNumber().TotalMagicAtk;
                roleValue.vitvalue = actors[j].memberData.RoleMain.GetBattleNumber().TotalPhyDef;
                roleValue.sprvalue = actors[j].memberData.RoleMain.GetBattleNumber().TotalMagDef;
                roleValue.hpvalue = actors[j].memberData.RoleMain.GetBattleNumber().TotalHP;
                packet.rolevalue.Add(roleValue);
            }
        }

        // Sent with no callback, so any reply is ignored here.
        Singleton<NetWorkModule>.Ins.SendPacket(packet, null);
    }

    //pve
    public void SetBattleResulData(bool iIsTorturial = false)
    {
        // PVE result path: resets state, reports the outcome, then applies rewards and opens the
        // win or fail screen from the server reply.
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();

#region // Tutorial for input result. 
        // While teaching mode is active the result may only go out after the fighting-button input
        // was taken; if not, it logs and returns before the loading indicator and packet, so no
        // result screen opens.
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            if (TeachingModule.InputID_Occur_GetTeachingInputResult_static(TeachingModule.FighttingBtnID) == false)
            {
                Debug.LogError("一般戰鬥 卡死在教學模式的 fighttingResult 請檢查~!!");
                return;
            }

            // Fires the teaching point for the bundled battle result before the packet is sent.
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000002); //一般戰鬥 結果打包一次性結果
        }
#endregion

        // Turned off first thing in the reply callback, whatever the error code.
        Singleton<LoadingViewModule>.Ins.Loading(true);

        // 戰鬥結果為 1 Win ; -2 Time Over ; -3 Player Died ; 0 Escape 
        int list_GetWinLoseValue = 0;
        // A win takes precedence over FailType. For example WinTheBattle false with FailType 2
        // gives -3, while FailType 5 or 0 falls to the else branch and sends 0.
        if(Singleton<BattleCenter>.Ins.WinTheBattle == true)
        {
            list_GetWinLoseValue = 1;
        }
        else if(Singleton<BattleCenter>.Ins.FailType == 1 )
        {
            list_GetWinLoseValue = -2;
        }
        else if(Singleton<BattleCenter>.Ins.FailType == 2 )
        {
            list_GetWinLoseValue = -3;
        }
        else
        {
            list_GetWinLoseValue = 0;
        }
        // GetCompleteCondition(true) yields 1 or 0 per condition, for example [1,0,1]; combo,
        // interrupt and awake records are included because iNeedSendRecord is true.
        SendFightingResultPacket(FightToken, list_GetWinLoseValue, GetCompleteCondition(true), BattleFormula.FloatToInt(Singleton<BattleCenter>.Ins.GetBattleTime()), true, delegate (RootPacket res)
        {
            bool lvUp = false;
            int stageID = -1;
            Singleton<LoadingViewModule>.Ins.Loading(false);
            switch ((eFightingResultErrorCode)res.FightingResultRes.errorCode)
            {
                case eFightingResultErrorCode.DataError:
                    // A data error only shows a dialog: no result UI opens and no state or costs
                    // are applied.
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error));
                    break;
                case eFightingResultErrorCode.Success:
                    // Reset before branching, so a loss shows zero exp, zero coin and no stars.
                    m_playerExp = 0;
                    m_playerCoin = 0;
                    m_roleExp = new Dictionary<int, int>();
                    m_stars = new List<int> { 0, 0, 0 };
                    if (Singleton<BattleCenter>.Ins.WinTheBattle)
                    {
                        // Stars come from the server's starCount, not from the local condition
                        // check that was sent.
                        m_stars = res.FightingResultPacket.starCount;
                        PlayerModule playerInfo = Singleton<PlayerModule>.Ins;
                        // Player coins, exp and level captured before rewards are applied, so the
                        // differences after SetToDataModule_ReturnDiff give this battle's gains.
                        int coin = playerInfo.coins.amount;
                        int exp = playerInfo.exp.amount;
                        int lv = playerInfo.lv;
                        stageID = Singleton<StageModule>.Ins.nowSection.sectionID;

                        Singleton<RecommendModule>.Ins.OnPassSection(Singleton<StageModule>.Ins.nowSection, 1);
                        // A non-empty newSections list means the clear unlocked something new: an
                        // achieved-level tracking event is sent, the first-pass recommendation
                        // runs and the last section moves to the first new section ID.
                        if (res.FightingResultRes.newSections.Count > 0)
                        {
                            Dictionary<string, object> evt = new Dictionary<string, object>();
                            evt.Add("fb_level", stageID.ToString());
                            Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_ACHIEVED_LEVEL, evt);

                            Singleton<RecommendModule>.Ins.OnFirstPassSection(Singleton<StageModule>.Ins.nowSection);
                            
                            Singleton<StageModule>.Ins.SetLastSectionBySectionID(res.FightingResultRes.newSections[0]);
                            //JpTracking
                            Singleton<TrackingModule>.Ins.JpTrackStageClear(stageID);
                        }
                        else if (stageID == 102000375)
                        {
                            Singleton<TrackingModule>.Ins.JpTrackStageClear(stageID);
                        }

                        // Merges the server's reward list into one GetObjClass so items,
                        // equipment, gems and roles can be handled separately.
                        GetObjClass rewardClass = RPSUtility.Convert.GetObjClassMany_to_One(res.FightingResultRes.rewardList);
                        foreach (RoleClass r in rewardClass.roleList)
                        {
                            if (r == null) continue;
                            // Ownership is checked before the rewards are applied below; after
                            // SetToDataModule_ReturnDiff these roles would count as owned, so
                            // m_roleMainList would stay empty.
                            if (Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(r.roleSid) == false)
                            {
                                m_roleMainList.Add(RPSUtility.Convert.ToRoleLvCstrct(r));
                            }
                        }

                        // Star levels and exp are captured before rewards are applied, so
                        // RoleListExp holds each slot's pre-reward experience.
                        var teamRoles = Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember();
                        for (int i = 0; i < teamRoles.Length; i++)
                        {
                            if (teamRoles[i] != null)
                            {
                                m_RoleListStarLv[i] = teamRoles[i].StarLv;
                                m_RoleListExp[i] = teamRoles[i].Exp;
                            }
                            else
                            {
                                m_RoleListStarLv[i] = 1;
                                m_RoleListExp[i] = 0;
                            }
                        }

                        // Snapshot each reward role's experience before applying rewards. The
                        // later loop reads the experience again, after SetToDataModule_ReturnDiff
                        // has applied the rewards, and the difference between the two becomes the
                        // per-role gain. Role serial IDs that appear more than once are recorded
                        // only once, and roles that are not owned are skipped.
                        Dictionary<int, int> tmpExpDict = new Dictionary<int, int>();
                        for (int i = 0; i < rewardClass.roleList.Count; i++)
                        {
                            if (!tmpExpDict.ContainsKey(rewardClass.roleList[i].roleSid))
                            {
                                if (Singleton<RoleMainModule>.Ins.GetRoleBySerialID(rewardClass.roleList[i].roleSid) == null)
                                {
                                    continue;
                                }
                                int exp_list_0 =rewardClass.roleList.Count > 0 ? Singleton<RoleMainModule>.Ins.GetRoleBySerialID(rewardClass.roleList[i].roleSid).Exp : 0;
                                tmpExpDict.Add(rewardClass.roleList[i].roleSid, exp_list_0);
                            }
                        }

                        // Applies the rewards to the data modules and returns what changed. Items
                        // and equipment come from that difference, while gems are applied from the
                        // raw reward gemList.
                        GetObjClass resultRewardList = RPSUtility.Logic.SetToDataModule_ReturnDiff(rewardClass);
                        m_itemList = RPSUtility.Convert.ToItemList(resultRewardList.itemList);
                        m_equipList = RPSUtility.Convert.ToEquipList(resultRewardList.equipList);
                        m_gemstoneList = Singleton<GemModule>.Ins.SetGemsForBattle(rewardClass.gemList);

                        // Pairs each reward role's new experience with its snapshot: 1200 before
                        // and 1500 after records 300. A serial ID listed twice is recorded once,
                        // and roles missing from the snapshot are skipped.
                        for (int i = 0; i < rewardClass.roleList.Count; i++)
                        {
                            int expIncrease = 0;

                            if (tmpExpDict.ContainsKey(rewardClass.roleList[i].roleSid))
                            {
                                // Despite its name, expIncrease holds the role's new total
                                // experience; the subtraction below turns it into the gain.
                                expIncrease = rewardClass.roleList.Count > 0 ? Singleton<RoleMainModule>.Ins.GetRoleBySerialID(rewardClass.roleList[i].roleSid).Exp : 0;

                                if (!m_roleExp.ContainsKey(rewardClass.roleList[i].roleSid))
                                {
                                    m_roleExp.Add(rewardClass.roleList[i].roleSid, expIncrease - tmpExpDict[rewardClass.roleList[i].roleSid]);
                                }
                            }
                        }

                        // For example coins 5000 before and 5300 after give m_playerCoin 300; lvUp
                        // is true only if the player's level went up.
                        m_playerExp = playerInfo.exp.amount - exp;
                        m_playerCoin = playerInfo.coins.amount - coin;
                        lvUp = playerInfo.lv > lv;

                        // A daily stage increments the daily count, adds one finish to its area
                        // when the special section is found, and flags the daily data for refresh.
                        if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily)
                        {
                            var _specialSectionData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(stageID);
                            Singleton<StageModule>.Ins.DailyCount++;
                            if (_specialSectionData != null)
                            {
                                Singleton<StageModule>.Ins.AddDailyFinishTimes(_specialSectionData.areaID.areaID, 1);
                            }
                            Singleton<StageModule>.Ins.IsNeedUpdateDaily = true;
                        }
                        else if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
                        {

                        }
                        // The role list passed to the reward box is replaced with only the roles
                        // not owned before this battle.
                        resultRewardList.roleList.Clear();
                        resultRewardList.roleList.AddRange(RPSUtility.Convert.ToRoleClass(m_roleMainList));
                        OpenPVE_ResultUI(lvUp, stageID, new UnknowBoxGetNewRole(resultRewardList, res.FightingResultRes.repeatRoleID));
                    }
                    else
                    {
                        // The loss branch resets exp, coin, role exp and stars again and refreshes
                        // the team snapshot without applying any rewards.
                        m_playerExp = 0;
                        m_playerCoin = 0;
                        m_roleExp = new Dictionary<int, int>();
                        m_stars = new List<int> { 0, 0, 0 };

                        var teamRoles = Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember();
                        for (int i = 0; i < teamRoles.Length; i++)
                        {
                            if (teamRoles[i] != null)
                            {
                                m_RoleListStarLv[i] = teamRoles[i].StarLv;
                                m_RoleListExp[i] = teamRoles[i].Exp;
                            }
                            else
                            {
                                m_RoleListStarLv[i] = 1;
                                m_RoleListExp[i] = 0;
                            }
                        }
                        // After a loss, auto fight is switched off and the fail screen opens;
                        // loading stays on until that screen is created.
                        Singleton<RecommendModule>.Ins.OnFailureSection(Singleton<StageModule>.Ins.nowSection);
                        Singleton<StageModule>.Ins.SetAutoFightStatus(false);
                        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                        Singleton<LoadingViewModule>.Ins.Loading(true);
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_Fail_UIView>(PVE_RESULT_FAIL_UI, delegate (BattleResult_Fail_UIView ui)
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false);
                        });
                    }
                    // Costs are applied after either branch of a successful reply; a data error or
                    // any other error code applies none.
                    foreach (GetObjClass costItem in res.FightingResultRes.costList)
                    {
                        RPSUtility.Logic.SetToDataModule_ReturnDiff(costItem);
                    }
                    break;
                default:
                    // Any code other than -1 and 0 goes to the shared error handler.
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)res.FightingResultRes.errorCode);
                    break;
            }
        });
    }

    //pve 勝利
    private void OpenPVE_ResultUI(bool _isLvUp, int _needFreshItemSection, UnknowBoxGetNewRole iUnknowBox)
    {
        // The win camera is disabled while the new-role congratulation is shown and re-enabled in
        // its callback, before the result view is created.
        Singleton<BattleCenter>.Ins.WinCameraRoot.enabled = false;
        Singleton<GlobalUIModule>.Ins.Congradulate_GetNewRole(iUnknowBox, delegate(List<bool> iList_Highlight)
        {
            Singleton<BattleCenter>.Ins.WinCameraRoot.enabled = true;
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_UIView>(PVE_RESULT_UI, delegate (BattleResult_UIView iBattleResultUI)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                // Looks up the section first among normal sections and then among special ones,
                // wrapping a special section in a StageSectionData.
                StageSectionData sectionData = Singleton<StageModule>.Ins.GetSectionBySectionID(_needFreshItemSection);
                if (sectionData == null)
                {
                    SpecialSectionData _specialSectionData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(_needFreshItemSection);
                    if (_specialSectionData != null)
                        sectionData = new StageSectionData(_specialSectionData, true);
                }
                // An unknown section ID opens the result view straight away without map bonus
                // data.
                if (sectionData == null)
                {
                    Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                    iBattleResultUI.OpenPVEResult(_isLvUp, _needFreshItemSection, iUnknowBox);
                }
                else if (sectionData.mapBonusState == -1 || sectionData.mapBonusState == 0)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(true);

                    Singleton<StageModule>.Ins.SyncReceiveMapBonus(sectionData.sectionID, false,delegate(ReceiveMapBonusRes iRes) {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                        iBattleResultUI.SetBonuData(iRes);
                        iBattleResultUI.OpenPVEResult(_isLvUp, _needFreshItemSection, iUnknowBox);
                    });
                }
                else
                {
                    Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                    iBattleResultUI.OpenPVEResult(_isLvUp, _needFreshItemSection, iUnknowBox);
                }
            });
        });
    }

    public void SendFightingResultPacket(int iToken, int iWinLose, List<int> iStarCount, int iUseTime, bool iNeedSendRecord, Action<RootPacket> iCallBack)
    {
        // Builds the result packet; starCount is cleared before the given list is copied in, so
        // only the caller's values are sent.
        FightingResultPacket packet = new FightingResultPacket();
        packet.fightToken = iToken;
        packet.winLose = iWinLose;
        packet.starCount.Clear();
        packet.starCount.AddRange(iStarCount);
        packet.timeCostSec = iUseTime;
        // The three record objects are always created, so they go out as zeroed records when
        // iNeedSendRecord is false.
        packet.ComboRecord = new BattleAchiComboClass();
        packet.InterupRecord = new BattleAchiInterupClass();
        packet.AwakeRecord = new BattleAchiAwakeClass();

        if (iNeedSendRecord)
        {
            Dictionary<RoleMain, BattleCountData> dic = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);
            foreach (var play in dic.Keys)
            {
                // Sums every player role's counters. For example two roles with combo counts 12
                // and 8 send totalComboCount 20; the awake count is accumulated into
                // AwakeRecord.totalInterupCount.
                packet.ComboRecord.killBossCount += dic[play].ComboKillBossCount;
                packet.ComboRecord.totalComboCount += dic[play].TotalComboCount;
                packet.InterupRecord.totalInterupCount += dic[play].TotalInterupCount;
                packet.AwakeRecord.totalInterupCount += dic[play].TotalAwakeCount;
            }
        }

        // The reply is passed unchanged to iCallBack when one was given.
        Singleton<NetWorkModule>.Ins.SendPacket(packet, delegate (RootPacket res)
        {
            if (iCallBack != null)
            {
                iCallBack(res);
            }
        });
    }
    #endregion
    #region//PVP
    public void SetBattleResulData_PVP(bool iWinOrLost)
    {
        // Two asynchronous steps, the score request and the UI creation, each decrement this
        // counter; loading turns off only when both have finished, in either order. For example
        // the UI completing first leaves 1, and the score reply then reaches 0.
        int _loadingCount = 2;
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<PvPNetWorkModule>.Ins.RequestChallengeScore(iWinOrLost, delegate ()
        {
            if (--_loadingCount == 0)
                Singleton<LoadingViewModule>.Ins.Loading(false);
        });

        // The time and reward lists are reset after the score request is issued and before the UI
        // is requested.
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<PVP_BattleResult_UIView>(PVP_RESULT_UI, delegate (PVP_BattleResult_UIView ui)
        {
            if (--_loadingCount == 0)
                Singleton<LoadingViewModule>.Ins.Loading(false);
            Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
            // The score shown depends on the outcome: win or lose score from the PvP network
            // module.
            if (iWinOrLost)
            {
                ui.OpenPVPResult(Singleton<PvPNetWorkModule>.Ins.GetScore_Win());
            }
            else
            {
                ui.OpenPVPResult(Singleton<PvPNetWorkModule>.Ins.GetScore_Lose());
            }
        });
    }
    #endregion
    #region//五鬥大會
    public void SetBattleResulData_WuDouPVP(bool iWinOrLost)
    {
        // The result is sent only after the view exists, and loading turns off when that send
        // replies.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<PVP_BattleResult_UIView>(PVP_RESULT_UI, delegate (PVP_BattleResult_UIView iResultUI)
        {
            Singleton<WuDouPvPNetWorkModule>.Ins.Send_WuDouResult(iWinOrLost, delegate (bool iIsError)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                // An NPC challenge shows the NPC reward list; otherwise the view gets the current
                // rank and the rank change.
                if (Singleton<WuDouPvPNetWorkModule>.Ins.IsChallengeNPC() == true)
                {
                    iResultUI.OpenWuDouPvPResult(Singleton<WuDouPvPNetWorkModule>.Ins.List_NPCReward);
                }
                else
                {
                    iResultUI.OpenWuDouPvPResult(Singleton<WuDouPvPNetWorkModule>.Ins.MyCurrentRank, Singleton<WuDouPvPNetWorkModule>.Ins.GetRankDiff());
                }
            });
        });

        // This reset does not depend on either callback.
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
    }
    #endregion
    #region//WorldBoss
    public void SetGlobalBattleResulData(int iTopScore, int iNowScore)
    {
        // Set to 0 so GainRankExp reads as no gain until the server reply arrives.
        m_gainRankExp = 0;
        m_wb_star = GetWB_Star(iNowScore);
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
        Singleton<LoadingViewModule>.Ins.Loading(true);

        // Reply handler for the world boss result; it is created first and passed to
        // SyncChallegneResult at the end of the method.
        Action<ChallegneResultRes> syncResult = delegate (ChallegneResultRes _Res)
        {
            if (_Res.errorCode == 0)
            {
                GetObjClass _rewardList = RPSUtility.Convert.GetObjClassMany_to_One(_Res.rewardList);
                // The gain is computed before the stored value is overwritten. For example stored
                // 800 and reply 950 give m_gainRankExp 150.
                m_gainRankExp = _Res.rankExp - Singleton<PlayerModule>.Ins.RankExp;
                Singleton<PlayerModule>.Ins.RankExp = _Res.rankExp;
                var teamRoles = Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember();
                for (int i = 0; i < teamRoles.Length; i++)
                {
                    if (teamRoles[i] != null)
                    {
                        m_RoleListStarLv[i] = teamRoles[i].StarLv;
                        m_RoleListExp[i] = teamRoles[i].Exp;
                    }
                    else
                    {
                        m_RoleListStarLv[i] = 1;
                        m_RoleListExp[i] = 0;
                    }
                }
                // Items and equipment are applied through their own modules, which return the
                // lists for the result view.
                m_itemList = Singleton<ItemModule>.Ins.SetItemsForBattle(_rewardList.itemList);
                m_equipList = Singleton<EquipModule>.Ins.SetEquipsForBattle(_rewardList.equipList);

                foreach (RoleClass r in _rewardList.roleList)
                {
                    if (r == null) continue;
                    // New roles are picked out before SetServerRoles below stores them, so
                    // ownership still reflects the state before this reward.
                    if (Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(r.roleSid) == false)
                    {
                        m_roleMainList.Add(RPSUtility.Convert.ToRoleLvCstrct(r));
                    }
                }

                Singleton<RoleMainModule>.Ins.SetServerRoles(_rewardList.roleList);
                m_gemstoneList = Singleton<GemModule>.Ins.SetGemsForBattle(_rewardList.gemList);

                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_BattleResult_UIVIew_CBT2>(GLOBAL_FIGHT_RESULT_UI, delegate (Global_BattleResult_UIVIew_CBT2 ui)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                    ui.OpenGlobalResult(iTopScore, iNowScore, _Res.rank, _Res.totalValue, _Res.itemID);
                });
            }
            else
            {
                // A non-zero error code clears the battle assets and logs an error; no result
                // screen opens.
                Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.None);
                Debug.LogError("共鬥 結算失敗");
            }
        };

        // If the fighting-button teaching input was not taken, the server is never contacted and
        // no result screen appears.
        if (TeachingModule.InputID_Occur_GetTeachingInputResult_static(TeachingModule.FighttingBtnID) == false)
        {
            Debug.LogError("共鬥卡死在 教學模式的 fighttingResult 請檢查~!!");
            return;
        }

        Singleton<WorldBossModule>.Ins.SyncChallegneResult(FightToken, iNowScore, syncResult);
    }
    #endregion

    #region //YimoBattle
    public void SetYimoBattleResult()
    {
        // Yimo result: reports the boss HP fraction removed together with the score, then opens
        // the Yimo result view.
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
        int nowScore = Singleton<BattleCenter>.Ins.Yimo_NowScore;
        int token = m_fightToken;

        // The first actor returned for the player team with eTargetTeam.Them is used as the boss.
        Actor _bossaActor = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them)[0];
        int currentHpRate = 0;
        // A defeated boss reports the part data's DefYimoHpRate.
        if (_bossaActor.actorData.Hp <= 0)
        {
            currentHpRate = Singleton<YimoBattleModule>.Ins.NowBossPartData.DefYimoHpRate;
        }
        else
        {
            // A living boss reports YimoHpRate minus its remaining HP fraction, scaled by 10000.
            // For example YimoHpRate 1.0 and 3000/10000 HP give 0.7, sent as 7000 after
            // BattleFormula.FloatToInt.
            float tmpRate = _bossaActor.actorData.Hp / (float)_bossaActor.actorData.MaxHP;
            tmpRate = Singleton<YimoBattleModule>.Ins.NowBossPartData.YimoHpRate - tmpRate;
            currentHpRate = BattleFormula.FloatToInt(tmpRate * 10000);
        }


        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<YimoBattleModule>.Ins.Send_YimoBattleResult(token, currentHpRate, nowScore, delegate(YimoBattleResultRes iRes)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_Yimo>(YIMO_RESULT_UI, delegate(BattleResult_Yimo ui)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                // Rewards are applied only when errorCode is 0, but the view opens either way with
                // the reply's rank and total value and a first argument of 0.
                if (iRes.errorCode == 0)
                {
                    GetObjClass rewardList = RPSUtility.Convert.GetObjClassMany_to_One(iRes.rewardList);
                    m_itemList = Singleton<ItemModule>.Ins.SetItemsForBattle(rewardList.itemList);
                    m_equipList = Singleton<EquipModule>.Ins.SetEquipsForBattle(rewardList.equipList);
                }
                ui.OpenResultUI(0, nowScore, iRes.rank, iRes.totalValue);
            });
        });
    }
    #endregion

    #region //CoW
    public void SetCoBattleResult()
    {
        // Only opens the co-battle result view; it sends no request and resets no state.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_CoBattle_UIView>(COBATTLE_RESULT_UI, delegate (BattleResult_CoBattle_UIView ui)
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }
    #endregion

    public int GetWB_Star(int iNowScore)
    {
        int tmpStar = 0;
        // Loaded on first use and kept for later calls.
        if (mWorldBossRankPointData == null)
            mWorldBossRankPointData = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossRankPointData>();
        // Picks the highest star whose threshold the score strictly exceeds, regardless of row
        // order. With rows (100,1), (500,2) and (900,3), a score of 600 gives 2, exactly 500 gives
        // 1, and 100 or less gives 0.
        foreach (WorldBossRankPointData data in mWorldBossRankPointData)
        {
            if (iNowScore > data.condition_1 && data.star > tmpStar)
            {
                tmpStar = data.star;
            }
        }
        return tmpStar;
    }


    #region//ExperimentBattle
    public void SetExperimentBattleResulData(bool iWinOrLose)
    {
        m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
        m_itemList.Clear();
        m_equipList.Clear();
        m_gemstoneList.Clear();
        m_roleMainList.Clear();
        //實驗場 結算
        //計算對方料 要扣 auto
        var _enemyActors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our);
        // Each team's HP fractions come from GetExpTeamData, and TeamEnergy takes that team's
        // current mana.
        ExperimentTeamData _enemyTeam = GetExpTeamData(_enemyActors);
        _enemyTeam.TeamEnergy = Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Enemy);

        //計算自方料 要給 auto
        var _playerActors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
        ExperimentTeamData _playerTeam = GetExpTeamData(_playerActors);
        _playerTeam.TeamEnergy = Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player);

        Singleton<LoadingViewModule>.Ins.Loading(true);

        // The outcome is sent as 1 for a win and 0 for a loss, along with both teams' HP and
        // energy.
        Singleton<ExperimentModule>.Ins.SendExperimentFightingResultPacket(FightToken, iWinOrLose ? 1 : 0, _enemyTeam, _playerTeam, delegate (bool iRes, List<GetObjClass> iGetObjClass)
         {
             if (iRes == true)
             {
                 if (iWinOrLose)
                 {
                     GetObjClass tmpClass = null;
                     // Only the first reward entry in the reply is used.
                     if (iGetObjClass[0] != null)
                     {
                         tmpClass = iGetObjClass[0];
                     }

                     if (tmpClass != null)
                     {
                         // Coins are read before and after the items are applied, so m_playerCoin
                         // holds the coins those rewards added; it is left unchanged when there is
                         // no reward entry.
                         int _coinAmount = Singleton<PlayerModule>.Ins.coins.amount;
                         m_itemList = Singleton<ItemModule>.Ins.SetItemsForBattle(tmpClass.itemList);
                         m_playerCoin = Singleton<PlayerModule>.Ins.coins.amount - _coinAmount;
                     }

                     Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_ExperimentUIView>(BATTLE_RESULT_EXP, delegate (BattleResult_ExperimentUIView ui)
                     {
                         Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                         Singleton<LoadingViewModule>.Ins.Loading(false);
                     });
                 }
                 else
                 {
                     // On a loss the enemy HP fractions are read again and written over the stored
                     // ones, so the next attempt starts from this battle's remaining HP.
                     ExperimentTeamData _enemyBlood = GetExpTeamData(_enemyActors);
                     ExperimentTeamData _storeBlood = Singleton<ExperimentModule>.Ins.GetEnemyTeamHpRate();
                     //存
                     foreach (KeyValuePair<int, float> _pair in _enemyBlood.TeamBloodList)
                     {
                         // Only roles already in the stored data are updated; enemy roles missing
                         // from it are ignored.
                         if (_storeBlood.TeamBloodList.ContainsKey(_pair.Key))
                         {
                             _storeBlood.TeamBloodList[_pair.Key] = _enemyBlood.TeamBloodList[_pair.Key];
                         }
                     }
                     Singleton<ExperimentModule>.Ins.SetEnemyTeamHpRate(_storeBlood);

                     Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResult_ExperimentFail>(BATTLE_RESULT_EXPFAIL, delegate (BattleResult_ExperimentFail ui)
                     {
                         Singleton<LoadingViewModule>.Ins.Loading(false);
                     });
                 }

             }
             else
             {
                 // When the server reports failure, the battle assets are cleared and no result
                 // view opens.
                 Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.None);
             }
         });
    }

    private ExperimentTeamData GetExpTeamData(Actor[] _actors)
    {
        ExperimentTeamData _returnData = new ExperimentTeamData();
        // Actors that are null, or have no memberData or RoleMain, are skipped and left out of the
        // result.
        for (int i = 0; i < _actors.Length; i++)
        {
            if (_actors[i] == null)
            {
                continue;
            }

            if(_actors[i].memberData == null)
            {
                continue;
            }

            if(_actors[i].memberData.RoleMain == null)
            {
                continue;
            }
            // HP fraction per role: 0 when dead or when MaxHP is 0 or less, otherwise Hp / MaxHP
            // clamped to 0..1. For example 450/600 gives 0.75, and an Hp above MaxHP is clamped to
            // 1.
            float Blood = 1f;
            if (_actors[i].IsDead)
            {
                Blood = 0f;
            }
            else if (_actors[i].actorData.MaxHP <= 0)
            {
                Blood = 0f;
            }
            else
            {
                Blood = _actors[i].actorData.Hp / (float)_actors[i].actorData.MaxHP;
            }

            Blood = Mathf.Clamp01(Blood);            
            // Keyed by role serial ID; a repeated ID keeps the first value and logs an error.
            if (!_returnData.TeamBloodList.ContainsKey(_actors[i].memberData.RoleMain.serialID))
            {
                _returnData.TeamBloodList.Add(_actors[i].memberData.RoleMain.serialID, Blood);
            }
            else
            {
                Debug.LogError("RoleMain Sid 重覆"+ _actors[i].memberData.RoleMain.serialID);
            }
        }
        return _returnData;
    }
    #endregion
    #endregion

    #region//UI setting

    public int BattleTime { get { return m_BattleTime; } }

    /// <summary>
    /// Returns the stored dictionary itself, not a copy.
    /// </summary>
    public Dictionary<RoleMain, BattleCountData> getPlayerBattleCountDatas()
    {
        return m_PlayerBattleCountDatas;
    }
    public Dictionary<RoleMain, BattleCountData> getEnemyBattleCountDatas()
    {
        return m_EnemyBattleCountDatas;
    }
    public void InitBattleCountView()
    {
        // Snapshots the battle time and both sides' counters, then opens the statistics view with
        // them.
        m_BattleTime = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());

        m_PlayerBattleCountDatas = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);

        m_EnemyBattleCountDatas = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Enemy);

        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResultCountInfo_UIView>(BATTLE_RESULT_INFO, delegate (BattleResultCountInfo_UIView BRCI)
        {
            // The battle type is read when the view is created rather than when the snapshot is
            // taken.
            BRCI.InitBattleResultInfo(m_PlayerBattleCountDatas, m_EnemyBattleCountDatas, Singleton<BattleCenter>.Ins.thisBattleType);
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }



    private string GetTimeString()
    {
        // The format text receives minutes as argument 0 and seconds as argument 1. For example
        // m_time 125 gives 2 and 5.
        string txt = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat);
        int sec = m_time % 60;
        int min = m_time / 60;
        txt = string.Format(txt, min, sec);

        return txt;
    }

    public List<Item> GetItems()
    {
        // These getters return new lists so callers cannot add to or remove from the module's
        // lists; the elements themselves are shared.
        return new List<Item>(m_itemList);
    }
    public List<Equip> GetEquips()
    {
        return new List<Equip>(m_equipList);
    }
    public List<RoleMain> GetRoles()
    {
        return new List<RoleMain>(m_roleMainList);
    }
    public List<Gem> GetGemstones()
    {
        return new List<Gem>(m_gemstoneList);
    }

    public string[] GetStarConditionText()
    {
        // Returns three slots; a missing section or condition leaves its slot null.
        string[] condition = new string[3];
        if (Singleton<BattleMapSystem>.Ins.thisBattleSection == null)
        {
            return condition;
        }
        if (Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition1 != null)
        {
            condition[0] = Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition1.GetRealDesc();
        }
        if (Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition2 != null)
        {
            condition[1] = Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition2.GetRealDesc();
        }
        if (Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition3 != null)
        {
            condition[2] = Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition3.GetRealDesc();
        }

        return condition;
    }

    public int[] GetStarConditionID()
    {
        int[] ID = new int[3];
        // Reads all three condition IDs, so it needs thisBattleSection and all three star
        // conditions to be set.
        ID[0] = Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition1.starConditionID;
        ID[1] = Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition2.starConditionID;
        ID[2] = Singleton<BattleMapSystem>.Ins.thisBattleSection.starCondition3.starConditionID;
        return ID;
    }

    public List<int> GetCompleteCondition(bool IsSimple = false)
    {
        // Evaluates the section's three star conditions against the live battle data and always
        // returns three entries, in condition order.
        StageSectionData sectionData = Singleton<BattleMapSystem>.Ins.thisBattleSection;
        StageStarConditionData[] condition = new StageStarConditionData[] { sectionData.starCondition1, sectionData.starCondition2, sectionData.starCondition3 };
        List<int> getConditionID = new List<int>();
        bool isComplete = false;
        for (int i = 0; i < 3; i++)
        {
            switch (condition[i].conditionType)
            {
                case (int)eStarConditionType.PlayerSurvive://生存
                    // Met when the surviving player count is at least value[0].
                    isComplete = Singleton<ActorController>.Ins.PlayerSurviveCount >= condition[i].value[0];
                    break;
                case (int)eStarConditionType.PlayerDeadCount://死亡次數
                    // Met when player deaths are at most value[0].
                    isComplete = Singleton<ActorController>.Ins.PlayerDeadCount <= condition[i].value[0];
                    break;
                case (int)eStarConditionType.BattleTimeLessThen://戰鬥小於時間以下
                    // Refreshes m_time as a side effect, which also changes what Time shows.
                    m_time = Mathf.FloorToInt(Singleton<BattleCenter>.Ins.GetBattleTime());
                    isComplete = m_time <= condition[i].value[0];
                    break;
                case (int)eStarConditionType.TeamNeedJob:
                case (int)eStarConditionType.TeamNeedAtk:
                case (int)eStarConditionType.TeamNeedEle:
                case (int)eStarConditionType.TeamNeedAmount:
                case (int)eStarConditionType.TeamNotNeedJob:
                case (int)eStarConditionType.TeamNotNeedAtk:
                case (int)eStarConditionType.TeamNotNeedEle:
                    // value holds the accepted IDs (job, attribute or element). Need variants
                    // start false and become true on the first matching actor; NotNeed variants
                    // start true and become false on the first match. For example TeamNeedEle with
                    // [1,3] and team elements 2 and 3 is met.
                    var actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);
                    List<int> tmpConditionMemberIDs = new List<int>();
                    for (int j = 0; j < condition[i].value.Length; j++)
                    {
                        tmpConditionMemberIDs.Add(condition[i].value[j]);
                    }
                    if (condition[i].conditionType == (int)eStarConditionType.TeamNotNeedJob ||
                        condition[i].conditionType == (int)eStarConditionType.TeamNotNeedAtk ||
                        condition[i].conditionType == (int)eStarConditionType.TeamNotNeedEle
                        )
                    {
                        isComplete = true;
                    }
                    else
                    {
                        isComplete = false;
                    }

                    for (int j = 0; j < actors.Length; j++)
                    {
                        if (actors[j] != null)
                        {
                            if (condition[i].conditionType == (int)eStarConditionType.TeamNeedJob)
                            {
                                if (tmpConditionMemberIDs.Contains(actors[j].memberData.RoleMain.InfoSetting.jobType.enumNum))
                                {
                                    isComplete = true;
                                    break;
                                }
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.TeamNeedAtk)
                            {
                                if (tmpConditionMemberIDs.Contains(actors[j].memberData.RoleMain.InfoSetting.roleAttributeType.roleAttributeTypeID))
                                {
                                    isComplete = true;
                                    break;
                                }
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.TeamNeedEle)
                            {
                                if (tmpConditionMemberIDs.Contains((int)actors[j].memberData.RoleMain.ElementSetting.elementType))
                                {
                                    isComplete = true;
                                    break;
                                }
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.TeamNeedAmount)
                            {
                                // Compares the array length, null slots included, with value[0];
                                // this test runs only once a non-null actor is reached.
                                if (actors.Length <= tmpConditionMemberIDs[0])
                                {
                                    isComplete = true;
                                    break;
                                }
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.TeamNotNeedJob)
                            {
                                if (tmpConditionMemberIDs.Contains(actors[j].memberData.RoleMain.InfoSetting.jobType.enumNum))
                                {
                                    isComplete = false;
                                    break;
                                }
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.TeamNotNeedAtk)
                            {
                                if (tmpConditionMemberIDs.Contains(actors[j].memberData.RoleMain.InfoSetting.roleAttributeType.roleAttributeTypeID))
                                {
                                    isComplete = false;
                                    break;
                                }
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.TeamNotNeedEle)
                            {
                                if (tmpConditionMemberIDs.Contains((int)actors[j].memberData.RoleMain.ElementSetting.elementType))
                                {
                                    isComplete = false;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case (int)eStarConditionType.NeedBreakTimes:
                case (int)eStarConditionType.NeedComboTimes:
                case (int)eStarConditionType.CounterCount:
                    isComplete = false;
                    // NeedBreakTimes sums interrupt counts, NeedComboTimes sums combo counts and
                    // CounterCount sums counter counts over player roles, stopping once the
                    // running total reaches value[0]. For example target 10 with roles at 4 and 7
                    // is met after the second role.
                    int tmpTarget1 = condition[i].value[0];
                    Dictionary<RoleMain, BattleCountData> playerDic = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);

                    int totalBreakTimes = 0;
                    foreach (var play in playerDic.Keys)
                    {
                        if (play != null && playerDic[play] != null)
                        {
                            if(condition[i].conditionType == (int)eStarConditionType.NeedBreakTimes)
                            {
                                totalBreakTimes += playerDic[play].TotalInterupCount;
                            }
                            else if (condition[i].conditionType == (int)eStarConditionType.NeedComboTimes)
                            {
                                totalBreakTimes += playerDic[play].TotalComboCount;
                            }
                            else
                            {
                                totalBreakTimes += playerDic[play].TotalCounterCount;
                            }
                            

                            if (totalBreakTimes >= tmpTarget1)
                            {
                                isComplete = true;
                                break;
                            }
                        }
                    }
                    break;
                //最終必殺技要 【火R3】
                case (int)eStarConditionType.FinalSkillEle:
                    isComplete = false;
                    List<int> tmpTarget2 = new List<int>();
                    for (int j = 0; j < condition[i].value.Length; j++)
                    {
                        tmpTarget2.Add(condition[i].value[j]);
                    }
                    // Met when the actor that landed the last hit has an element listed in value.
                    if (Singleton<BattleCenter>.Ins.LastShotActor != null
                                && Singleton<BattleCenter>.Ins.LastShotActor.memberData != null
                                && Singleton<BattleCenter>.Ins.LastShotActor.memberData.RoleMain != null
                                && Singleton<BattleCenter>.Ins.LastShotActor.memberData.RoleMain.RoleDataSetting != null
                                && tmpTarget2.Contains((int)Singleton<BattleCenter>.Ins.LastShotActor.memberData.RoleMain.RoleDataSetting.element.elementType))
                    {
                        isComplete = true;
                        break;
                    }
                    break;
                case (int)eStarConditionType.DestinyEquip: //裝備命格
                    isComplete = false;
                    int tmpOKCount= 0;
                    //達到指定人數發動裝備命格就算達成
                    var actorsDestiny = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);
                    // Counts player actors with at least one active equipment-type destiny, at
                    // most one per actor thanks to the inner break.
                    for (int j = 0; j < actorsDestiny.Length; j++)
                    {
                        if (actorsDestiny[j] != null && actorsDestiny[j].memberData != null && actorsDestiny[j].memberData.RoleMain != null )
                        {
                            List<RoleDestiny> _dList = actorsDestiny[j].memberData.RoleMain.GetAllRoleDestiny();
                            if(_dList != null)
                            {
                                foreach(RoleDestiny _rd in _dList)
                                {
                                    if (_rd != null && _rd.IsFateType_Equip() && _rd.IsActive())
                                    {
                                        tmpOKCount+=1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // A target of 0 or less is always met.
                    if (tmpOKCount >= condition[i].value[0])
                    {
                        isComplete = true;
                    }
                    break;
                case (int)eStarConditionType.Combo_None_Count:
                case (int)eStarConditionType.Combo_Fire_Count:
                case (int)eStarConditionType.Combo_Earth_Count:
                case (int)eStarConditionType.Combo_Wind_Count:
                case (int)eStarConditionType.Combo_Water_Count:
                case (int)eStarConditionType.Combo_Light_Count:
                case (int)eStarConditionType.Combo_Dark_Count:
                    isComplete = false;
                    int tmpTarget3 = condition[i].value[0];
                    Dictionary<RoleMain, BattleCountData> playerDic2 = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);
                    int totalComboCounts = 0;

                    // Combo_None counts only ComboDmg; each element type sums its base, _M, _L and
                    // _EL effect counts over all player roles, stopping once the total reaches
                    // value[0].
                    foreach (var play in playerDic2.Keys)
                    {
                        if (play != null && playerDic2[play] != null)
                        {
                            foreach (int skillTypes in playerDic2[play].ComboSkillType.Keys)
                            {
                                if (condition[i].conditionType == (int)eStarConditionType.Combo_None_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.ComboDmg)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                                else if (condition[i].conditionType == (int)eStarConditionType.Combo_Fire_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.Explode ||
                                        skillTypes == (int)eSkillEffectTypeData.Explode_M ||
                                        skillTypes == (int)eSkillEffectTypeData.Explode_L ||
                                        skillTypes == (int)eSkillEffectTypeData.Explode_EL)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                                else if (condition[i].conditionType == (int)eStarConditionType.Combo_Earth_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.Obliterate ||
                                        skillTypes == (int)eSkillEffectTypeData.Obliterate_M ||
                                        skillTypes == (int)eSkillEffectTypeData.Obliterate_L ||
                                        skillTypes == (int)eSkillEffectTypeData.Obliterate_EL)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                                else if (condition[i].conditionType == (int)eStarConditionType.Combo_Wind_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.Overload ||
                                        skillTypes == (int)eSkillEffectTypeData.Overload_M ||
                                        skillTypes == (int)eSkillEffectTypeData.Overload_L ||
                                        skillTypes == (int)eSkillEffectTypeData.Overload_EL)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                                else if (condition[i].conditionType == (int)eStarConditionType.Combo_Water_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.BrokenFreeze ||
                                        skillTypes == (int)eSkillEffectTypeData.BrokenFreeze_M ||
                                        skillTypes == (int)eSkillEffectTypeData.BrokenFreeze_L ||
                                        skillTypes == (int)eSkillEffectTypeData.BrokenFreeze_EL)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                                else if (condition[i].conditionType == (int)eStarConditionType.Combo_Dark_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.DarkCombo ||
                                        skillTypes == (int)eSkillEffectTypeData.DarkCombo_M ||
                                        skillTypes == (int)eSkillEffectTypeData.DarkCombo_L ||
                                        skillTypes == (int)eSkillEffectTypeData.DarkCombo_EL)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                                else if (condition[i].conditionType == (int)eStarConditionType.Combo_Light_Count)
                                {
                                    if (skillTypes == (int)eSkillEffectTypeData.LightCombo ||
                                        skillTypes == (int)eSkillEffectTypeData.LightCombo_M ||
                                        skillTypes == (int)eSkillEffectTypeData.LightCombo_L ||
                                        skillTypes == (int)eSkillEffectTypeData.LightCombo_EL)
                                    {
                                        totalComboCounts += playerDic2[play].ComboSkillType[skillTypes];
                                    }
                                }
                            }

                            if (totalComboCounts >= tmpTarget3)
                            {
                                isComplete = true;
                                break;
                            }
                        }
                    }
                    break;
                case (int)eStarConditionType.HeroStar1_Count:
                case (int)eStarConditionType.HeroStar2_Count:
                case (int)eStarConditionType.HeroStar3_Count:
                case (int)eStarConditionType.HeroStar4_Count:
                case (int)eStarConditionType.HeroStar5_Count:
                case (int)eStarConditionType.HeroStar6_Count:
                case (int)eStarConditionType.HeroStar7_Count:
                case (int)eStarConditionType.HeroStar8_Count:
                case (int)eStarConditionType.HeroStar9_Count:
                case (int)eStarConditionType.HeroStar10_Count:
                    isComplete = false;
                    // The star threshold is the last digit of the condition type, and only actors
                    // with StarLv strictly above it count. For example a type ending in 3 with
                    // value[0] 2 and actors at star 4, 5 and 2 is met at the second actor.
                    int _star = condition[i].conditionType % 10;
                    int count = condition[i].value[0];
                    int targetStarCount = 0;

                    var actorsStar = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);

                    for (int j = 0; j < actorsStar.Length; j++)
                    {
                        if (actorsStar[j] != null && actorsStar[j].memberData != null && actorsStar[j].memberData.RoleMain != null)
                        {
                            int tmp = actorsStar[j].memberData.RoleMain.StarLv;
 
                            if (tmp > _star)
                            {
                                targetStarCount++; 
                            }
                        }
                        // The target is checked after every slot, null ones included, so a target
                        // of 0 is met at the first slot.
                        if (targetStarCount >= count)
                        {
                            isComplete = true;
                            break;
                        }
                    }
                    break;

            }

            // With IsSimple each result is 1 or 0, the form SetBattleResulData sends; otherwise a
            // met condition gives its starConditionID and an unmet one gives -1. For example met,
            // unmet, met gives [1,0,1] or [id1,-1,id3].
            if (isComplete)
            {
                if (IsSimple)
                {
                    getConditionID.Add(1);
                }
                else
                {
                    getConditionID.Add(condition[i].starConditionID);
                }
            }
            else
            {
                if (IsSimple)
                {
                    getConditionID.Add(0);
                }
                else
                {
                    getConditionID.Add(-1);
                }
            }
        }
        return getConditionID;
    }
    #endregion
}
