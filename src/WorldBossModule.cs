/*
 * Keeps the client-side world boss state in one shared singleton and syncs it with the server.
 * That state covers the remaining fight count and its recovery timer, the buff skill chosen for
 * each boss index, the player's own and friend teams, rank lists, rank-reward states, integral
 * chest boxes and a queue of buff broadcast popups. SyncWorldBossState resets thisBossMode to 0,
 * loads the rank table and then rebuilds WorldBoss_DataDef and the per-index buff lists from the
 * server reply before SetBossDefEventSkill picks a skill per index. Most getters keyed by
 * thisBossMode therefore depend on that sync having finished. Each Sync method sends one packet
 * through NetWorkModule.SendPacket and updates fields inside the reply lambda before calling back,
 * while Update polls server time to toggle the activity flag and restore fight counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// Several partial features share this class: fight setup, rank lists, reward claiming, chest boxes
/// and buff broadcasts. Their fields are declared in separate Variable regions.
/// </summary>
public class WorldBossModule : DataModuleBase
{
    /// <summary>
    /// The new modifier hides the base Ins, so every caller reaches the one
    /// Singleton&lt;WorldBossModule&gt; instance and all of them share the state below.
    /// </summary>
    public static new WorldBossModule Ins => Singleton<WorldBossModule>.Ins;
    #region Variable

    /// <summary>
    /// Set to true by each GetWorldBossState reply and back to false only by ExitWorldBoss.
    /// </summary>
    private bool mIsOpenGlobalFight;
    /// <summary>
    /// Index into WorldBoss_DataDef, and the key for m_GlobalFight_Skill, m_GlobalFight_SkillVfx
    /// and mBossEvent_BuffData. SyncWorldBossState sets it to 0, and callers move it to pick
    /// another boss of the group.
    /// </summary>
    public int thisBossMode;
    /// <summary>
    /// Read and written only through IsWorldBossOpen; no sync method in this class changes it.
    /// </summary>
    private bool m_isWorldBossOpen;

    /// <summary>
    /// Server-time milliseconds of the next fight recovery. It stays -1 until the first
    /// SetNextRecoverTimte, and Update skips recovery while it is not positive.
    /// </summary>
    private long mNextRecoverTime = -1;
    /// <summary>
    /// Exposed only through EndTime. It is separate from mEndTime, which belongs to the chest
    /// boxes.
    /// </summary>
    private long m_endTime;
    /// <summary>
    /// Filled from the reward-state reply. A negative value makes SyncWorldBossRewardState skip
    /// updating the reward rows.
    /// </summary>
    private int m_topRanking;

    /// <summary>
    /// Remaining fight count. Server replies overwrite it, and Update raises it by one per elapsed
    /// recovery period.
    /// </summary>
    private int m_nowTimes;
    /// <summary>
    /// Caches the settings maximum. The value -1 means it has not been read yet.
    /// </summary>
    private int mMaxTime = -1;

    /// <summary>
    /// Token from a successful challenge reply, handed to Battle.GlobalFight with the rest of the
    /// fight setup.
    /// </summary>
    private int m_fightToken;

    /// <summary>
    /// Personal tank and damage scores from the last GetWorldBossState reply; both stay null before
    /// the first sync.
    /// </summary>
    private WorldBossPersonalScoreClass mMyTankRank;
    private WorldBossPersonalScoreClass mMyDpsRank;
    /// <summary>
    /// Refilled in place by SendInvitedListPacket, so references obtained earlier through
    /// CanInvitedList see the new entries.
    /// </summary>
    private List<WorldBossInvitedClass> m_canLnvitedList = new List<WorldBossInvitedClass>();

    /// <summary>
    /// Maps each converted friend battle role to the invite entry it came from. Lookups need the
    /// same RoleMain objects that FriendRoleMains returns.
    /// </summary>
    private Dictionary<RoleMain, WorldBossInvitedClass> mfriendRoleMains = new Dictionary<RoleMain, WorldBossInvitedClass>();
    /// <summary>
    /// Lazily built cache of the keys of mfriendRoleMains. SendInvitedListPacket resets it to an
    /// empty list, and the next FriendRoleMains read then rebuilds it.
    /// </summary>
    private List<RoleMain> mfriendHoldRoles = new List<RoleMain>();

    /// <summary>
    /// Exposed through HadInvitedList; no sync method in this class fills it.
    /// </summary>
    private List<WorldBossInvitedClass> m_hadLnvitedList = new List<WorldBossInvitedClass>();

    /// <summary>
    /// Friend player IDs sent as invitedList in the challenge request. GetFriendIconClass also
    /// scans them to find icons.
    /// </summary>
    private List<int> m_Friendteam = new List<int>();

    /// <summary>
    /// The player's own role serial IDs, sent as roleSid in the challenge request.
    /// </summary>
    private List<int> m_Myteam = new List<int>();

    /// <summary>
    /// Loaded lazily from settings, after which SyncWorldBossRewardState writes server states and
    /// rank bounds into these rows.
    /// </summary>
    private List<WorldBossRankRewardData> m_rankRewardList;

    /// <summary>
    /// Starts as the settings table but is replaced by the assist list of each successful challenge
    /// reply.
    /// </summary>
    private List<WorldBossAssistsClass> m_worldBossAssistsList;

    /// <summary>
    /// Chosen global buff skill per boss index. SetBossDefEventSkill rebuilds it from scratch,
    /// discarding anything SetSkillForoTool stored before.
    /// </summary>
    private Dictionary<int, SkillData> m_GlobalFight_Skill = new Dictionary<int, SkillData>();

    private Dictionary<int, SkillVFXData> m_GlobalFight_SkillVfx = new Dictionary<int, SkillVFXData>();

    /// <summary>
    /// Holds a single listener; AddBattleReportCallBack replaces it rather than adding another.
    /// </summary>
    private Action mAddBattleReport;
    /// <summary>
    /// Report cap from settings, set when SyncGetBattleReportPacket runs. It is 0 until then, which
    /// AddBattleReport uses as the list limit.
    /// </summary>
    private int mMaxBattleReport;

    /// <summary>
    /// 戰鬥結算紀錄(不是檢視戰報)
    /// </summary>
    private List<BattleReportClass> mReport = new List<BattleReportClass>();

    /// <summary>
    /// Rank level to rank row, rebuilt by LoadWorldBossRankData. The friend rank lookup and the
    /// upgrade hint both read it.
    /// </summary>
    private Dictionary<int, WorldBossRankData> mWB_RankLvData = new Dictionary<int, WorldBossRankData>();

    /// <summary>
    /// Assist serialID to rank row. The entry is null when the friend's level has no row; it is
    /// rebuilt for each successful challenge.
    /// </summary>
    private Dictionary<int, WorldBossRankData> mWB_FriendRankLv = new Dictionary<int, WorldBossRankData>();

    /// <summary>
    /// Within this class it is only ever set to true, right before the global fight starts.
    /// </summary>
    public bool IsHasFight = false;

    /// <summary>
    /// Last known player rank level. The value -1 marks the first CheckRankLvUpgrade call, which
    /// only records the level.
    /// </summary>
    private int mRankLv = -1;

    /// <summary>
    /// Chest red-dot flag. It is raised by the state sync when hasIntegralReward is positive and
    /// cleared only by SyncIntegralBoxStatusPacket.
    /// </summary>
    private bool mDefChestRed;

    /// <summary>
    /// Cached rank-list replies keyed by rank type, one dictionary per score type. Type 0 goes to
    /// TopScore, 1 to UseRate and anything else to TotalScore.
    /// </summary>
    private Dictionary<int, GetWorldBossRankListRes> mWorldFight_Rank_TotalScore = new Dictionary<int, GetWorldBossRankListRes>();
    private Dictionary<int, GetWorldBossRankListRes> mWorldFight_Rank_TopScore = new Dictionary<int, GetWorldBossRankListRes>();
    private Dictionary<int, GetWorldBossRankListRes> mWorldFight_Rank_UseRate = new Dictionary<int, GetWorldBossRankListRes>();
    /// <summary>
    /// Tank and damage leaderboards from the last state reply; both stay null until it arrives.
    /// </summary>
    private List<WorldBossRankClass> mTankRank;
    private List<WorldBossRankClass> mDpsRank;

    /// <summary>
    /// Scene roots assigned from outside this class and kept here for shared access.
    /// </summary>
    public GameObject WorldFight_Scene;
    public GameObject WorldFight_Home_3DRoot;
    public GameObject WorldFight_Home_3DModelRoot;
    public GameObject WorldFight_EditTeam_3DRoot;
    public GameObject WorldFight_HomeTeam_3DRoot;

    /// <summary>
    /// 額外購買需要的道具
    /// </summary>
    private Item mExtraBuyNeedItem;

    /// <summary>
    /// Group row whose bossGroupID equals the world boss activity number, chosen during the state
    /// sync.
    /// </summary>
    private WorldBossGroupData mWorldBossGroupData;

    /// <summary>
    /// Boss rows in group order. An ID missing from settings still takes a slot as null so indexes
    /// stay aligned.
    /// </summary>
    public List<WorldBossData> WorldBoss_DataDef = new List<WorldBossData>();

    /// <summary>
    /// Key i holds the buff list of WorldBoss_DataDef[i]. A null list marks a boss whose row was
    /// missing.
    /// </summary>
    private Dictionary<int, List<WorldBossBuffData>> mBossEvent_BuffData = new Dictionary<int, List<WorldBossBuffData>>();

    //BOSS各自活動開始時間與血量
    private WorldBossActivityTimeMember mWB_Activity = new WorldBossActivityTimeMember();

    /// <summary>
    /// 是否開啟活動，由伺服器提供
    /// </summary>
    private bool mIsOpenActivity;

    /// <summary>
    /// DateTime form of mNextRecoverTime. It is compared with TimeModule.ServerTime by Update and
    /// NextRecoverTimeStr.
    /// </summary>
    private DateTime mNextRecoverDateTime;

    #endregion Variable

    #region Public

    /// <summary>
    /// Inserts or overwrites the skill for boss index iMode. A later SetBossDefEventSkill rebuilds
    /// the dictionary and drops this entry.
    /// </summary>
    public void SetSkillForoTool(int iMode, SkillData iData)
    {
        if (m_GlobalFight_Skill.ContainsKey(iMode))
        {
            m_GlobalFight_Skill[iMode] = iData;
        }
        else
        {
            m_GlobalFight_Skill.Add(iMode, iData);
        }
    }

    /// <summary>
    /// 存一級全局使用技能
    /// </summary>
    public SkillData GlobalFight_Skill
    {
        get
        {
            // Returns null when the current index has no skill, for example a boss whose buff list
            // was null or empty.
            if (m_GlobalFight_Skill.ContainsKey(thisBossMode))
                return m_GlobalFight_Skill[thisBossMode];
            else
                return null;
        }
    }

    /// <summary>
    /// 存一級全局使用技能
    /// </summary>
    public void SetSkillVfxForoTool(int iMode, SkillVFXData iData)
    {
        // Inserts or overwrites the VFX entry for boss index iMode. Like the skill entry, it is
        // lost when SetBossDefEventSkill rebuilds the dictionaries.
        if (m_GlobalFight_SkillVfx.ContainsKey(iMode))
        {
            m_GlobalFight_SkillVfx[iMode] = iData;
        }
        else
        {
            m_GlobalFight_SkillVfx.Add(iMode, iData);
        }
    }

    public SkillVFXData GlobalFight_SkillVfx
    {
        get
        {
            // Returns null when the current index has no VFX entry.
            if (m_GlobalFight_SkillVfx.ContainsKey(thisBossMode))
                return m_GlobalFight_SkillVfx[thisBossMode];
            else
                return null;
        }
    }

    public int nowTimes
    {
        get { return m_nowTimes; }
    }

    public int maxTimes
    {
        get
        {
            // Reads the maximum once from OtherSettingsData and caches it. A negative setting
            // value leaves the cache unset, so it is read again on each access.
            if (mMaxTime < 0)
                mMaxTime = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WorldBossMaxFightNum).value;
            return mMaxTime;
        }
    }

    public bool IsOpenGlobalFight
    {
        get
        {
            return mIsOpenGlobalFight;
        }
    }

    public bool IsWorldBossOpen
    {
        get
        {
            return m_isWorldBossOpen;
        }
        set
        {
            m_isWorldBossOpen = value;
        }
    }

    public long EndTime
    {
        get
        {
            return m_endTime;
        }
        set
        {
            m_endTime = value;
        }
    }

    public int TopRanking
    {
        get
        {
            return m_topRanking;
        }
    }

    public WorldBossPersonalScoreClass MyTankRank
    {
        get
        {
            return mMyTankRank;
        }
    }

    public WorldBossPersonalScoreClass MyDpsRank
    {
        get
        {
            return mMyDpsRank;
        }
    }

    public WorldBossGroupData WorldBossGroupData
    {
        get
        {
            return mWorldBossGroupData;
        }
    }

    public WorldBossData WorldBossData
    {
        get
        {
            // Returns null when thisBossMode is at or past the end of the list. A slot inside the
            // range may itself hold null for a boss ID missing from settings.
            if (thisBossMode < WorldBoss_DataDef.Count)
            {
                return WorldBoss_DataDef[thisBossMode];
            }

            return null;
        }
    }

    /// <summary>
    /// 設定下次體力回復時間
    /// </summary>
    /// <param name="iTime"></param>
    public void SetNextRecoverTimte(long iTime)
    {
        // The settings value is multiplied by 60 * 1000, so it is treated as minutes. For example,
        // iTime 1,000,000 and upTime 30 give 1,000,000 + 1,800,000 = 2,800,000. The product is
        // computed in int before it is added to the long, so values above 35,791 minutes would
        // overflow first.
        int upTime = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WorldBossMaxFightNum_Time).value;
        mNextRecoverTime = iTime + ((upTime * 60) * 1000);

        // Keeps a DateTime copy so the per-frame checks compare DateTimes instead of converting
        // the long each time.
        mNextRecoverDateTime = Utility.ServerLongToDateTime(mNextRecoverTime);
    }

    /// <summary>
    /// 下次體力恢復時間
    /// </summary>
    public string NextRecoverTimeStr
    {
        get
        {
            // An empty string means the count is full and no timer is shown.
            if (nowTimes >= maxTimes)
                return string.Empty;
            TimeSpan ts = mNextRecoverDateTime - Singleton<TimeModule>.Ins.ServerTime;
            string textFormat = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
            // Only the Hours, Minutes and Seconds parts are formatted, so a span of 1 day 2 hours
            // shows as 2 hours. A moment already passed but not yet handled by Update gives
            // negative parts.
            return string.Format(textFormat, ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    /// <summary>
    /// 取得寶箱紅點
    /// </summary>
    public bool DefChestRed
    {
        get
        {
            return mDefChestRed;
        }
    }

    /// <summary>
    /// 可邀請好友列表
    /// </summary>
    public List<WorldBossInvitedClass> CanInvitedList
    {
        get
        {
            // Recreates the list if something assigned null, so callers always receive a list.
            if (m_canLnvitedList == null)
            {
                m_canLnvitedList = new List<WorldBossInvitedClass>();
            }
            return m_canLnvitedList;
        }
    }

    /// <summary>
    /// 由角色取得對應的邀請資料
    /// </summary>
    /// <param name="iRole"></param>
    /// <returns></returns>
    public WorldBossInvitedClass RoleMainToIviteClass(RoleMain iRole)
    {
        // Returns null for roles not produced by the last SendInvitedListPacket.
        if (!mfriendRoleMains.ContainsKey(iRole))
        {
            return null;
        }
        return mfriendRoleMains[iRole];
    }

    /// <summary>
    /// 好友角色
    /// </summary>
    /// <param name="iPlayerID"></param>
    /// <returns></returns>
    public RoleMain GetFriendRoleMain(int iPlayerID)
    {
        if (mfriendRoleMains == null)
        {
            Debug.LogError("好友找不到 角色~!!");
            return null;
        }

        RoleMain finalRk = null;
        // Linear scan over the dictionary values. The first entry whose playerID matches supplies
        // its RoleMain key; null is returned when none match.
        foreach (var v in mfriendRoleMains)
        {
            if(v.Value != null && v.Value.playerID == iPlayerID)
            {
                finalRk = v.Key;
                break;
            }
        }

        if (mfriendRoleMains == null)
        {
            Debug.LogError("好友找不到 角色~!!");
        }

        return finalRk;
    }

    public List<RoleMain> FriendRoleMains
    {
        get
        {
            // The cache is rebuilt only when it is empty. With an empty dictionary the read
            // returns the same empty list and tries again next time. The returned list is the
            // cache itself, so changes made by callers stick.
            if (mfriendHoldRoles == null || mfriendHoldRoles.Count == 0)
            {
                if (mfriendRoleMains == null)
                {
                    mfriendRoleMains = new Dictionary<RoleMain, WorldBossInvitedClass>();
                    return new List<RoleMain>();
                }

                foreach (KeyValuePair<RoleMain, WorldBossInvitedClass> _keyValue in mfriendRoleMains)
                {
                    if (_keyValue.Key != null)
                    {
                        mfriendHoldRoles.Add(_keyValue.Key);
                    }
                }
                return mfriendHoldRoles;
            }
            else
            {
                return mfriendHoldRoles;
            }
        }

    }

    public List<WorldBossInvitedClass> HadInvitedList
    {
        get
        {
            if (m_hadLnvitedList == null)
            {
                m_hadLnvitedList = new List<WorldBossInvitedClass>();
            }
            return m_hadLnvitedList;
        }
    }

    /// <summary>
    /// 目前最大隊伍數
    /// </summary>
    public int NowTeamNum
    {
        // Adds the friend and own team sizes, so 2 invited friends and 3 own roles give 5.
        get { return this.FriendTeam.Count + this.MyTeam.Count; }
    }

    /// <summary>
    /// 這次要邀請好友攻打
    /// </summary>
    public List<int> FriendTeam
    {
        get
        {
            if (m_Friendteam == null)
            {
                m_Friendteam = new List<int>();
            }

            return m_Friendteam;
        }
        set
        {
            // This setter replaces the stored list with the assigned one.
            m_Friendteam = value;
        }
    }

    public bool AddFriendTeam(int iFriendPlayerID)
    {
        // Duplicates are rejected and logged, and false is returned, so an ID appears at most once
        // through this method.
        if (FriendTeam.Contains(iFriendPlayerID))
        {
            Debug.LogError("重覆添加 ID : " + iFriendPlayerID);
            return false;
        }

        FriendTeam.Add(iFriendPlayerID);
        return true;
    }

    public bool RemoveOneFriendTeam(int iFriendPlayerID)
    {
        // Returns false and logs when the ID is absent. Otherwise it removes the single
        // occurrence.
        if (FriendTeam.Contains(iFriendPlayerID))
        {
            FriendTeam.Remove(iFriendPlayerID);
            return true;
        }
        Debug.LogError("ID 不存在 : " + iFriendPlayerID);
        return false;
    }

    public void ClearFriendTeam()
    {
        // Also called by the challenge reply on error -2, so the player must choose friends again.
        FriendTeam.Clear();
    }

    /// <summary>
    /// 玩家自身此次攻打
    /// </summary>
    public List<int> MyTeam
    {
        get
        {
            if (m_Myteam == null)
            {
                m_Myteam = new List<int>();
            }

            return m_Myteam;
        }
    }

    public bool AddMyTeam(int iMyPlayerID)
    {
        // Same duplicate rule as AddFriendTeam, applied to the player's own role IDs.
        if (MyTeam.Contains(iMyPlayerID))
        {
            Debug.LogError("重覆添加 ID : " + iMyPlayerID);
            return false;
        }

        MyTeam.Add(iMyPlayerID);
        return true;
    }

    public bool RemoveOneMyTeam(int iMyPlayerID)
    {
        // Returns false and logs when the ID is absent.
        if (MyTeam.Contains(iMyPlayerID))
        {
            MyTeam.Remove(iMyPlayerID);
            return true;
        }

        Debug.LogError("ID 不存在 : " + iMyPlayerID);
        return false;
    }

    public void ClearMyTeam()
    {
        MyTeam.Clear();
    }

    /// <summary>
    /// 存這次TOKEN
    /// </summary>
    public int FightToken
    {
        // Written when a challenge succeeds and passed to the fight. SyncChallegneResult takes its
        // token as a parameter instead.
        get { return m_fightToken; }
        set { m_fightToken = value; }
    }

    /// <summary>
    /// 排名獎勵列表
    /// </summary>
    public List<WorldBossRankRewardData> RankRewardList
    {
        get           
        {
            // Loaded from settings on first access. A null assigned through the setter makes the
            // next read load it again.
            if (m_rankRewardList == null)
            {
               m_rankRewardList =  Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossRankRewardData>(); 
            }

            return m_rankRewardList;
        }
        set { m_rankRewardList = value; }
    }

    /// <summary>
    /// 幫助列表
    /// </summary>
    public List<WorldBossAssistsClass> WorldBossAssistsList
    {
        get
        {
            // Loaded lazily from settings; each successful challenge reply overwrites it with the
            // server's assist list.
            if(m_worldBossAssistsList == null)
            {
                m_worldBossAssistsList =  Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossAssistsClass>(); 
            }
            return m_worldBossAssistsList;
        }

        set
        {
            m_worldBossAssistsList = value;
        }
    }

    /// <summary>
    /// 存這次戰鬥記錄
    /// </summary>
    public List<BattleReportClass> BattleReport
    {
        // Returns the live list. SyncGetBattleReportPacket replaces the instance, so references
        // held from before no longer see new entries.
        get { return mReport; }
    }

    /// <summary>
    /// No module messages are handled; the module state stays as it is.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// 坦克排行榜
    /// </summary>
    public List<WorldBossRankClass> TankRanks
    {
        // Null until the first GetWorldBossState reply.
        get { return mTankRank; }
    }

    /// <summary>
    /// 輸出排行榜
    /// </summary>
    public List<WorldBossRankClass> DpsRanks
    {
        get { return mDpsRank; }
    }

    /// <summary>
    /// 額外購買需要的道具
    /// </summary>
    public Item ExtraBuyNeedItem
    {
        // Null until a state reply carries nextDiamondCost or an extra-count purchase succeeds.
        get { return mExtraBuyNeedItem; }
    }

    #endregion Public

    #region Interface

    /// <summary>
    /// BOSS各自活動開始時間與血量
    /// </summary>
    public WorldBossActivityTimeMember WB_Activity
    {
        // Replaced by a new instance on each activity-time reply. Before that it is the empty
        // instance created with the field.
        get { return mWB_Activity; }
    }

    /// <summary>
    /// 是否開啟活動，由伺服器提供
    /// </summary>
    public bool IsOpenActivity
    {
        get { return mIsOpenActivity; }
    }

    private void Update()
    {
        //處理目前是否開啟的狀態
        if (WB_Activity != null)
        {
            // Open only while server time lies strictly between start and end, so the exact start
            // and end moments count as closed.
            if (WB_Activity.StartDateTime < Singleton<TimeModule>.Ins.ServerTime && WB_Activity.EndDateTime > Singleton<TimeModule>.Ins.ServerTime)
                mIsOpenActivity = true;
            else
                mIsOpenActivity = false;
        }
        else
        {
            mIsOpenActivity = false;
        }

        // Recovery runs only after a recover time has been set and while the count is below the
        // maximum.
        if (mNextRecoverTime > 0 && m_nowTimes < maxTimes)
        {
            // When server time passes the target, one fight is restored and the next target is one
            // period after the old target. If recovery is due at 10:00 with a 30-minute period,
            // 10:00:01 raises the count and sets 10:30. Missed periods are caught up one per
            // Update call, and the red dot is not refreshed here.
            if ((Singleton<TimeModule>.Ins.ServerTime - mNextRecoverDateTime).TotalSeconds > 0)
            {
                m_nowTimes++;
                SetNextRecoverTimte(mNextRecoverTime);
            }
        }
    }

    /// <summary>
    /// 開啟世界王
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncWorldBossState(Action iCallBack)
    {
        // 這裡預設進來要為零 因為之前的一代是沒有差異只有一隻
        thisBossMode = 0;
        // The rank table must be loaded before CheckRankLvUpgrade, because the upgrade hint reads
        // rank names from it.
        LoadWorldBossRankData();
        CheckRankLvUpgrade();

        // The request has no fields; the reply carries counts, scores, rankings, recovery time and
        // extra-buy cost.
        GetWorldBossState vGetWorldBossState = new GetWorldBossState();

        Singleton<NetWorkModule>.Ins.SendPacket(vGetWorldBossState, iRes =>
            {
                // Reaching the reply marks the global fight mode as entered.
                mIsOpenGlobalFight = true;
                m_nowTimes = iRes.GetWorldBossStateRes.remainCount;
                mMyTankRank = iRes.GetWorldBossStateRes.tankScoreClass;
                mMyDpsRank = iRes.GetWorldBossStateRes.powerScoreClass;
                mTankRank = iRes.GetWorldBossStateRes.tankRank;
                mDpsRank = iRes.GetWorldBossStateRes.powerRank;

                // Only raises the chest flag; a zero here leaves an earlier true value in place.
                if (iRes.GetWorldBossStateRes.hasIntegralReward > 0)
                {
                    mDefChestRed = true;
                }

                // The server's recoverTime restarts the local recovery timer used by Update.
                SetNextRecoverTimte(iRes.GetWorldBossStateRes.recoverTime);
                // Refreshes the coliseum page red dot from the new count.
                SetWB_RedDot();

                // Without nextDiamondCost in the reply, the previous extra-buy item is kept.
                if (iRes.GetWorldBossStateRes.nextDiamondCost != null)
                {
                    mExtraBuyNeedItem = new Item(iRes.GetWorldBossStateRes.nextDiamondCost.itemID, iRes.GetWorldBossStateRes.nextDiamondCost.itemAmount);
                }

                int iTempBuffID = iRes.GetWorldBossStateRes.buffID;

                // Without the world boss activity entry, the boss rows, buff lists and skills from
                // an earlier sync stay unchanged.
                SystemActivitiesClass _systemActivitiesClass = Singleton<ActivityModule>.Ins.getSystemActivitiesTypeData((int)eActivityType.WorldBoss);

                if (_systemActivitiesClass != null)
                {
                    // Picks the first group whose bossGroupID equals the activity's number.
                    mWorldBossGroupData =
                        Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossGroupData>().FirstOrDefault(x => x.bossGroupID == _systemActivitiesClass.number);

                    // Both collections are rebuilt fresh so that position i in WorldBoss_DataDef
                    // always matches key i in mBossEvent_BuffData.
                    WorldBoss_DataDef = new List<WorldBossData>();
                    mBossEvent_BuffData = new Dictionary<int, List<WorldBossBuffData>>();
                    foreach (var bossID in mWorldBossGroupData.bossID)
                    {
                        var vWorldBossData =
                            Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossData>().FirstOrDefault(x => x.bossID == bossID);

                        if (vWorldBossData == null)
                        {
                            // A missing boss ID is logged but still added as null below, keeping
                            // later bosses on their group positions.
                            Debug.LogError("BossID = " + bossID + " 內容為空請檢察~!!");
                        }

                        WorldBoss_DataDef.Add(vWorldBossData);

                        // A boss missing from the table gets a null buff list, which
                        // SetBossDefEventSkill skips.
                        var BossEventData = vWorldBossData == null ? null : Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<WorldBossBuffData>>(ExcelEnum.WorldBossBuffData.bossBuffID, vWorldBossData.bossBuff.bossBuffID, true);

                        // Count - 1 is the index just added, so the first boss gets key 0, the
                        // second key 1, and so on.
                        mBossEvent_BuffData.Add(WorldBoss_DataDef.Count - 1, BossEventData);
                    }

                    // Skills are chosen only after every buff list exists, since the choice loops
                    // over all indexes.
                    SetBossDefEventSkill();
                }
                
                // Called on every reply. A null iCallBack throws here, unlike in methods that
                // check it.
                iCallBack();
            }, false);
    }

    /// <summary>
    /// 得到所有可能的 Buff Skill 做為顯示UI
    /// </summary>
    /// <returns></returns>
    public List<SkillData> GetAllBossEventSkill()
    {
        List<SkillData> temp = new List<SkillData>();

        // Requires a completed state sync. A missing key throws KeyNotFoundException, and a null
        // list for a missing boss fails in the foreach.
        List<WorldBossBuffData> vWorldBossBuffData = mBossEvent_BuffData[thisBossMode];

        foreach (WorldBossBuffData _m in vWorldBossBuffData)
        {
            // Entries whose buff is null are still added, so the result can hold null skills.
            temp.Add(_m.buff);
        }

        return temp;
    }

    /// <summary>
    /// 設定 BOSS 各自預設全局技能
    /// </summary>
    public void SetBossDefEventSkill()
    {
        // Fresh dictionaries mean every index is decided again from the buff lists and saved
        // preferences.
        m_GlobalFight_Skill = new Dictionary<int, SkillData>();
        m_GlobalFight_SkillVfx = new Dictionary<int, SkillVFXData>();

        //讀取取UI PLAYER DATA 之號碼擇選 BUFF 組號 之前使用設定等級
        foreach (KeyValuePair<int, List<WorldBossBuffData>> _pair in mBossEvent_BuffData)
        {
            //無時不處理
            if (_pair.Value == null)
                continue;
            // Empty lists are skipped like null ones, leaving no skill for that index, so
            // GlobalFight_Skill returns null.
            if (_pair.Value.Count == 0)
                continue;

            // The saved choice is keyed by bossID rather than index, so it still applies when the
            // boss moves to another position in the group.
            int iSkillID = Singleton<UIPreferecneModule>.Ins.GetWorldBossEevetSkill(WorldBoss_DataDef[_pair.Key].bossID);

            // A negative saved value means nothing was chosen yet, and the first buff of the list
            // becomes the default.
            if (iSkillID < 0)   //未曾選過
            {
                m_GlobalFight_Skill.Add(_pair.Key, _pair.Value[0].buff);
                m_GlobalFight_SkillVfx.Add(_pair.Key, _pair.Value[0].buffVfx);
                iSkillID = _pair.Value[0].buff.skillID;
            }
            else
            {
                // Looks for the buff whose skillID equals the saved choice, skipping null buffs.
                for (int iIn = 0; iIn < _pair.Value.Count; iIn++)
                {
                    if (_pair.Value[iIn].buff == null)
                    {
                        continue;
                    }
                    else if (_pair.Value[iIn].buff.skillID == iSkillID)
                    {
                        m_GlobalFight_Skill.Add(_pair.Key, _pair.Value[iIn].buff);
                        m_GlobalFight_SkillVfx.Add(_pair.Key, _pair.Value[iIn].buffVfx);
                        iSkillID = _pair.Value[iIn].buff.skillID;
                        break;
                    }
                }

                // The saved skill is no longer in the list, so the first buff is used. For
                // example, a saved 500 against a list of 400 and 401 picks 400, and 400 is then
                // saved.
                if (!m_GlobalFight_Skill.ContainsKey(_pair.Key))
                {
                    m_GlobalFight_Skill.Add(_pair.Key, _pair.Value[0].buff);
                    m_GlobalFight_SkillVfx.Add(_pair.Key, _pair.Value[0].buffVfx);
                    iSkillID = _pair.Value[0].buff.skillID;
                }
            }

            //重覆處理片覆蓋目前蓋資料保留保留最後的設定
            Singleton<UIPreferecneModule>.Ins.SetWorldBossEventSkill(WorldBoss_DataDef[_pair.Key].bossID, iSkillID);
        }
    }

    /// <summary>
    /// iNum is a position in the current boss's buff list. For a list of 3, iNum 5 changes nothing,
    /// but the current skill ID is still saved again below.
    /// </summary>
    public void SetBossEventSkill(int iNum)
    {
        List<WorldBossBuffData> vWorldBossBuffData = mBossEvent_BuffData[thisBossMode];

        if (iNum < vWorldBossBuffData.Count)
        {
            m_GlobalFight_Skill[thisBossMode] = vWorldBossBuffData[iNum].buff;
            m_GlobalFight_SkillVfx[thisBossMode] = vWorldBossBuffData[iNum].buffVfx;
        }

        // Needs a skill entry for thisBossMode and a non-null row; otherwise the indexer or the
        // bossID access throws.
        Singleton<UIPreferecneModule>.Ins.SetWorldBossEventSkill(WorldBoss_DataDef[thisBossMode].bossID, m_GlobalFight_Skill[thisBossMode].skillID);
    }

    /// <summary>
    /// 離開世界王介面
    /// </summary>
    public void ExitWorldBoss()
    {
        // Only clears the entered flag; teams, counts and cached lists are kept.
        mIsOpenGlobalFight = false;
    }

    /// <summary>
    /// 紅點處理
    /// </summary>
    private void SetWB_RedDot()
    {
        // Zero or fewer remaining fights removes the coliseum page red dot; any positive count
        // adds it.
        if (m_nowTimes <= 0)
            Singleton<RedDotModule>.Ins.RemoveColiseumPageRedDot(eSystemIDData.WorldBoss);
        else
            Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.WorldBoss);
    }

    /// <summary>
    /// 獲取邀請玩家列表
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SendInvitedListPacket(Action iCallBack)
    {
        InvitedList GrpcGetList = new InvitedList();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcGetList, iRes =>
        {
            // Clears and refills the same list instance rather than replacing it, so references
            // held elsewhere stay valid.
            m_canLnvitedList.Clear();
            m_canLnvitedList.AddRange(iRes.InvitedListRes.canInviteList);

            // Fresh map and empty cache, so the next FriendRoleMains read rebuilds the cache from
            // the new roles.
            mfriendRoleMains = new Dictionary<RoleMain, WorldBossInvitedClass>();
            mfriendHoldRoles = new List<RoleMain>();

            foreach (var item in m_canLnvitedList)
            {
                // Builds a battle role from the friend's leader role and equipment list.
                RoleMain AddRole = RPSUtility.Convert.ToRoleMainForBattle(item.detailClass.iconClassData.leaderRole, item.detailClass.equipClassDataList);

                // Entries whose conversion gives null stay invitable but get no role in the map.
                if (AddRole != null)
                {
                    mfriendRoleMains.Add(AddRole, item);
                }
            }

            // The callback is optional here.
            if (iCallBack != null)
                iCallBack();
        }, false);
    }


    /// <summary>
    /// 同步世界王獎勵狀態
    /// </summary>
    public void SyncWorldBossRewardState(Action iCallBack)
    {
        WorldBossRewardState GrpcMessage = new WorldBossRewardState();
        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            // Stored before the check, so TopRanking reflects the reply even when no rows are
            // updated.
            m_topRanking = iRes.WorldBossRewardStateRes.topRanking;

            // A negative topRanking skips all row updates but still calls back.
            if (m_topRanking < 0)
            {
                iCallBack();
                return;
            }

            // Takes the smaller of the settings row count and the server state count. For example,
            // 5 rows and 3 states update rows 0 to 2.
            int iLimitRankRewardCount = RankRewardList.Count >= iRes.WorldBossRewardStateRes.stateList.Count ? iRes.WorldBossRewardStateRes.stateList.Count : RankRewardList.Count;

            // Each processed row gets its server state. Its upper bound is its own rankInterval,
            // and its lower bound is the next row's interval minus 1, or -1 for the last row. With
            // intervals 1, 4 and 11, the bounds become 1–3, 4–10 and 11 to -1.
            for (int iIn = 0; iIn < iLimitRankRewardCount; iIn++)
            {
                RankRewardList[iIn].m_state = (WorldBossRankRewardData.eWorldBossRankRewardState)iRes.WorldBossRewardStateRes.stateList[iIn];
                RankRewardList[iIn].rankUpperLimit = RankRewardList[iIn].rankInterval;
                RankRewardList[iIn].rankLowerLimit = iIn == RankRewardList.Count - 1 ? -1 : RankRewardList[iIn + 1].rankInterval - 1;
            }

            // Not null-checked, so iCallBack is required.
            iCallBack();

        }, false);
    }

    /// <summary>
    /// 同步當日領取獎勵狀態
    /// </summary>
    /// <param name="iWorldBossRewardDataID"></param>
    /// <param name="iCallBack"></param>
    public void SyncReceiveWorldBossReward(int iWorldBossRewardDataID, Action<int> iCallBack)
    {
        ReceiveWorldBossReward GrpcMessage = new ReceiveWorldBossReward();
        GrpcMessage.worldBossRewardDataID = iWorldBossRewardDataID;
        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            // Looks up the claimed row by ID. When it is null, every branch below only shows its
            // message.
            WorldBossRankRewardData _rData = RankRewardList.FirstOrDefault(rankReward => rankReward.rankRewardID == iWorldBossRewardDataID);
            switch (iRes.ReceiveWorldBossRewardRes.errorCode)
            {
                // Error -3 shows the data-error text and locks the row.
                case -3:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);

                    if (_rData != null)
                        _rData.m_state = WorldBossRankRewardData.eWorldBossRankRewardState.Lock;
                    break;
                // Error -2 shows the already-received text and marks the row as received.
                case -2:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Deposit.Is_Receive), null);

                    if (_rData != null)
                        _rData.m_state = WorldBossRankRewardData.eWorldBossRankRewardState.EndReceive;
                    break;
                // Error -1 shows the not-qualified text and locks the row.
                case -1:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Deposit.Not_Receive_Standard), null);

                    if (_rData != null)
                        _rData.m_state = WorldBossRankRewardData.eWorldBossRankRewardState.Lock;
                    break;
                // On success, the reward list is merged into one through GetObjClassMany_to_One
                // and shown, then the row is marked received.
                case 0:
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(
                                    RPSUtility.Convert.GetObjClassMany_to_One(iRes.ReceiveWorldBossRewardRes.rewardList)
                                    , true, null, null, GlobalUIModule.eCongratutualType.CongratutualGet, false, string.Empty, false);

                    if (_rData != null)
                        _rData.m_state = WorldBossRankRewardData.eWorldBossRankRewardState.EndReceive;
                    break;
                // Any other code goes to the shared error handler as an eErrorCodeType.
                default:
                    RPSUtility.Logic.UniversalErrorCode(
                        (eErrorCodeType)iRes.ReceiveWorldBossRewardRes.errorCode);
                    break;
            }

            // Called for every error code with the raw value, so callers can refresh on their own
            // terms.
            iCallBack(iRes.ReceiveWorldBossRewardRes.errorCode);
        }, false);
    }

    /// <summary>
    /// 一般邀請
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncChallegneRequest(Action<ChallegneRequestRes> iCallBack = null)
    {

        // Shows the loading view, which the reply hides first.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);

        ChallegneRequest GrpcMessage = new ChallegneRequest();

        // Needs a non-null WorldBossData for the current index, since its bossType becomes the
        // mode.
        GrpcMessage.mode = (int)WorldBossData.bossType;

        // Sends the backing lists directly; the server answers -3 or -2 when their contents do not
        // fit.
        GrpcMessage.roleSid.AddRange(m_Myteam);

        GrpcMessage.invitedList.AddRange(m_Friendteam);

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);

            // The recovery timer is reset from the reply before the error code is checked, so
            // failed requests move it too.
            SetNextRecoverTimte(iRes.ChallegneRequestRes.recoverTime);

            switch (iRes.ChallegneRequestRes.errorCode)
            {
                // Codes -199 and -198 report a full item bag and a full equipment bag.
                case -199:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_item_bag_full), null);
                    break;
                case -198:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_equip_bag_full), null);
                    break;
                // Code -5 reports that the activity is not available.
                case -5:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.WB_ActivityError), null);
                    break;
                // Code -4 reports a helper error.
                case -4:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.help_error), null);
                    break;
                case -3: //battle number not equal
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.BATTLENUMBER_INCLUDE), null);
                    break;
                // On a data error, the chosen friends are cleared so the next request starts with
                // an empty invite list.
                case -2:  //data exception
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);

                    ClearFriendTeam();
                    break;
                // Not enough fights: the local count is forced to 0 and the red dot removed to
                // match the server.
                case -1:  //times not enough
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                            Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.times_not_enough), null);

                    m_nowTimes = 0;
                    SetWB_RedDot();
                    break;
                case 0:  //correct not err
                    {
                        Debug.Log("正常戰鬥");

                        // Closes the team edit view before the fight begins.
                        Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(
                            new List<Type>() { typeof(WorldBoss_EditTeamUIView_CBT2) });

                        // Keeps the token and the server's assist list, which replaces the
                        // settings-based list.
                        m_fightToken = iRes.ChallegneRequestRes.fightToken;
                        m_worldBossAssistsList = iRes.ChallegneRequestRes.worldBossAssistsList;

                        // Friend rank data is rebuilt for each fight, so GetActorRankData only
                        // covers the current assists.
                        mWB_FriendRankLv = new Dictionary<int, WorldBossRankData>();

                        List<RoleMain> rightTeam = new List<RoleMain>();
                        if (iRes.ChallegneRequestRes.worldBossAssistsList != null)
                        {
                           
                            foreach (var j in iRes.ChallegneRequestRes.worldBossAssistsList)
                            {
                                if (j != null)
                                {
                                    // Converts each assist's role and equipment into a battle
                                    // role.
                                    RoleMain actor = RPSUtility.Convert.ToRoleMainForBattle(j.battleClass.roleClassData, j.battleClass.equipClassDataList);

                                    //取得時裝 不帶也有
                                    var costumeIds = new List<int>();
                                    if (j.costumeList != null)
                                    {
                                        foreach (var costumeClass in j.costumeList)
                                        {
                                            if (costumeClass != null)
                                            {
                                                costumeIds.Add(costumeClass.costumeID);
                                            }
                                        }

                                        // Backup costumes are set only when at least one non-null
                                        // costume was listed.
                                        if (costumeIds.Count > 0)
                                            actor.SetBackupAllCostumes(costumeIds);
                                    }


                                    //設定目前時裝
                                    if (j.battleClass.roleCostumeID > 0)
                                    {
                                        // A positive roleCostumeID selects the costume worn in
                                        // battle.
                                        actor.SetNowBackupCostume(j.battleClass.roleCostumeID);
                                    }

                                    // Role destinies are added first, then equipment destinies,
                                    // and the combined list is activated on the actor.
                                    List<int> destinyList = new List<int>();

                                    //這裡處理寵物 + 裝備的相關技能
                                    if (j.battleClass.roleDestiny != null && j.battleClass.roleDestiny.Count > 0)
                                        destinyList.AddRange(j.battleClass.roleDestiny);

                                    //這裡處理裝備技能加入
                                    if (j.battleClass.equipDestiny != null && j.battleClass.equipDestiny.Count > 0)
                                        destinyList.AddRange(j.battleClass.equipDestiny);

                                    actor.SetActivityDestiny(destinyList);

                                    // Run for each assist before it joins the right-hand team.
                                    BattleValueInterFace.GetRolesPower(actor);

                                    rightTeam.Add(actor);

                                    // Converts the assist's boss rank experience into a rank level
                                    // for the table lookup.
                                    int iRankLv = Singleton<PlayerModule>.Ins.GetRankLv(j.bossRankExp);

                                    // A known level maps the serialID to its row. A repeated
                                    // serialID is logged, and the first entry stays.
                                    if (mWB_RankLvData.ContainsKey(iRankLv))
                                    {
                                        if (!mWB_FriendRankLv.ContainsKey(actor.serialID))
                                            mWB_FriendRankLv.Add(actor.serialID, mWB_RankLvData[iRankLv]);
                                        else
                                            Debug.LogError("好友 SID 重複請檢察 : " + actor.serialID);
                                    }
                                    else
                                    {
                                        // An unknown level stores null, so GetActorRankData
                                        // returns null for this actor.
                                        mWB_FriendRankLv.Add(actor.serialID, null);
                                    }
                                }
                            }

                        }

                        // A nine-element array with every slot set to 1 is passed as the fourth
                        // argument of ToElite.
                        var myBattleAssist = new int[9];
                        for (int i = 0; i < myBattleAssist.Length; i++)
                        {
                            myBattleAssist[i] = 1;
                        }

                        // The single enemy is built from the boss1 fields of the current boss row.
                        RoleMain enemy = RPSUtility.Convert.ToElite(
                            WorldBossData.boss1_Info.roleMainID, WorldBossData.boss1_StarRank, WorldBossData.boss1_Lv, myBattleAssist,
                            new List<EnemyTypeData> { WorldBossData.boss1_EnemyType });


                        // Only boss types other than Null start a fight; a Null type is logged and
                        // the request callback still runs.
                        if (WorldBossData.GetBossBattleType() != WorldBossData.eWorldBossType.Null)
                        {
                            // Extra NPC roles for the fight; the list stays empty unless the boss
                            // type is Atk.
                            List<RoleMain> test = new List<RoleMain>();

                            //先不考慮殺王玩法
                            if (WorldBossData.GetBossBattleType() == WorldBossData.eWorldBossType.Atk)
                            {
                                // A settings value picks a YimoNpcData row by displayNpcNum. Each
                                // positive needRealNpcID in it becomes a role at its default star
                                // count and the boss level; zero or negative IDs are skipped.
                                int displayNum = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WB_AtkNpcNum).value;
                                YimoNpcData _YimoData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<YimoNpcData>(ExcelEnum.YimoNpcData.displayNpcNum, displayNum);

                                //依顯示序號去找假愚陋本來要顯示的人
                                if (_YimoData != null)
                                {
                                    for (int i = 0; i < _YimoData.needRealNpcID.Length; i++)
                                    {
                                        if (_YimoData.needRealNpcID[i] > 0)
                                        {
                                            RoleMain realNpcRk = RPSUtility.Convert.ToRoleLvCstrct(_YimoData.needRealNpcID[i],
                                            RoleMain.GetDefault_StarNum(_YimoData.needRealNpcID[i]),
                                            WorldBossData.boss1_Lv
                                            );

                                            test.Add(realNpcRk);
                                        }
                                    }
                                }

                                // Arranges the NPC roles into their team positions before handing
                                // them to the fight.
                                test = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(test);
                            }

                            // Arranges the assist team into team positions the same way.
                            rightTeam = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(rightTeam);
                            IsHasFight = true;
                            // The fight gets the server's topScore, the group, the boss ID, the
                            // token, both teams and the NPC list. When it ends, the home
                            // background scene is shown again and the loading view hidden.
                            Singleton<Battle>.Ins.GlobalFight(iRes.ChallegneRequestRes.topScore, mWorldBossGroupData, WorldBossData.bossID, FightToken, rightTeam.ToArray(), new RoleMain[] { enemy },
                                test.ToArray(), (iBattleSceneObj, iIsWinOrLose, iCallBackType)
                                =>
                                {
                                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                });
                        }
                        else
                        {
                            Debug.LogError("出現尚未處理到的BOSS類型 為 : " + WorldBossData.bossType);
                        }
                        break;
                    }
                default:
                    RPSUtility.Logic.UniversalErrorCode(
                        (eErrorCodeType)iRes.ChallegneRequestRes.errorCode);
                    break;
            }

            // The optional callback receives the whole reply for every error code, after the
            // switch has run.
            if (iCallBack != null)
                iCallBack(iRes.ChallegneRequestRes);
        }, false);
    }

    /// <summary>
    /// 戰鬥結果處理
    /// </summary>
    /// <param name="iFightToken"></param>
    /// <param name="iTotalValue"></param>
    /// <param name="iCallBack"></param>
    public void SyncChallegneResult(int iFightToken, int iTotalValue, Action<ChallegneResultRes> iCallBack)
    {
        // Reports the result for a fight token; the server answers with the new remaining count
        // and recovery time.
        ChallegneResult GrpcMessage = new ChallegneResult();
        GrpcMessage.fightToken = iFightToken;
        GrpcMessage.totalValue = iTotalValue;
        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            switch (iRes.ChallegneResultRes.errorCode)
            {
                case -3:  //battle number not equal
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_already_in_battle), null);
                    break;
                // Not enough fights: the count is set to 0 and the red dot removed.
                case -2:  //times not enough
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.times_not_enough), null);

                    m_nowTimes = 0;
                    SetWB_RedDot();
                    break;
                case -1:  //data exception
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                    break;
                // On success the count comes from the server and is clamped at 0. The recovery
                // timer restarts from recoverTime and the red dot is refreshed.
                case 0:  //correct not err
                    Debug.Log("正常戰鬥");
                    m_nowTimes = iRes.ChallegneResultRes.remainCount;

                    //伺服器可能回傳負數，最低保持為零
                    m_nowTimes = Mathf.Max(m_nowTimes, 0);

                    SetNextRecoverTimte(iRes.ChallegneResultRes.recoverTime);
                    SetWB_RedDot();
                    break;
                default:
                    RPSUtility.Logic.UniversalErrorCode(
                        (eErrorCodeType)iRes.ChallegneResultRes.errorCode);
                    break;
            }

            // Not null-checked, so iCallBack is required.
            iCallBack(iRes.ChallegneResultRes);
        }, false);
    }

    /// <summary>
    /// 獲得buff
    /// </summary>
    /// <param name="iPlayerID"></param>
    /// <param name="iBuffID"></param>
    /// <param name="iToken"></param>
    public void SyncWB_FriendBuffPacket(int iPlayerID, int iBuffID, int iToken)
    {
        // Asks the server to grant a friend's buff; the token identifies the broadcast being
        // answered.
        SendWorldBossBuffPacket GrpcMessage = new SendWorldBossBuffPacket();

        GrpcMessage.playerID = iPlayerID;
        GrpcMessage.buffID = iBuffID;
        GrpcMessage.token = iToken;

        // Shows the loading view, which the reply hides first.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
            switch (iRes.SendWorldBossBuffRes.errorCode)
            {
                case 0:           //沒有錯誤
                    Debug.Log("成功獲得BUFF~!!");
                    // Success drops the front broadcast. The gained experience is the new total
                    // minus the local one: going from 1200 to 1250 shows 50, and the new total is
                    // then stored.
                    RemoveOneWorldBossBuffBroadcast();
                    int iGetExp = iRes.SendWorldBossBuffRes.rankExp - Singleton<PlayerModule>.Ins.RankExp;
                    Singleton<PlayerModule>.Ins.RankExp = iRes.SendWorldBossBuffRes.rankExp;
                    string shoWExp = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.WB_GetRankExp), iGetExp);
                    Singleton<HintViewModule>.Ins.ShowText(shoWExp);
                    break;
                // Not enough diamonds: the purchase window opens and the broadcast stays queued so
                // it can be answered again.
                case -1:           //鑽石不足
                    Debug.LogError("鑽石不足~!!");
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    break;
                // A missing buff, like any other code below, drops the front broadcast so the
                // queue moves on.
                case -2:          //Buff不存在
                    Debug.LogError("Buff不存在~!!");
                    RemoveOneWorldBossBuffBroadcast();
                    break;
                default:
                    Debug.LogError("尚未處理到的錯誤類型請找 小明~或是 小華~!~");
                    RemoveOneWorldBossBuffBroadcast();
                    break;
            }

        }, false);
    }

    /// <summary>
    /// 獲取對戰記錄
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncGetBattleReportPacket(Action iCallBack)
    {
        // The cap is read before the request, so AddBattleReport uses it after this method has
        // run.
        mMaxBattleReport = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WorldBoss_Report_Num).value;
        GetBattleReportPacket GrpcMessage = new GetBattleReportPacket();

        Singleton<LoadingViewModule>.Ins.Loading(true, false);

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            // Replaces the whole list with the server's reports.
            mReport = iRes.GetBattleReportRes.battleReportClass;
            if (iCallBack != null)
                iCallBack();
        }, false);
    }

    /// <summary>
    /// 獲取爭榜列表
    /// </summary>
    /// <param name="iScoreType">DPS,Tank,takANDdps</param>
    /// <param name="iRankType"></param>
    /// <param name="iCallBack"></param>
    public void SyncGetWorldBossRankListPacket(int iScoreType, int iRankType, Action iCallBack)
    {
        GetWorldBossRankListPacket GrpcMessage = new GetWorldBossRankListPacket();

        GrpcMessage.actionType = iScoreType;

        GrpcMessage.gameMode = iRankType;

        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            // Score type 0 is cached under TopScore, 1 under UseRate and anything else under
            // TotalScore. In each case the newest reply for a rank type replaces the older one.
            if (iScoreType == 0)
            {
                if (mWorldFight_Rank_TopScore == null)
                {
                    mWorldFight_Rank_TopScore = new Dictionary<int, GetWorldBossRankListRes>();
                }
                if (!mWorldFight_Rank_TopScore.ContainsKey(iRankType))
                {
                    mWorldFight_Rank_TopScore.Add(iRankType, iRes.GetWorldBossRankListRes);
                }
                else
                {
                    mWorldFight_Rank_TopScore[iRankType] = iRes.GetWorldBossRankListRes;
                }
            }
            else if (iScoreType == 1)
            {
                if (mWorldFight_Rank_UseRate == null)
                {
                    mWorldFight_Rank_UseRate = new Dictionary<int, GetWorldBossRankListRes>();
                }
                if (!mWorldFight_Rank_UseRate.ContainsKey(iRankType))
                {
                    mWorldFight_Rank_UseRate.Add(iRankType, iRes.GetWorldBossRankListRes);
                }
                else
                {
                    mWorldFight_Rank_UseRate[iRankType] = iRes.GetWorldBossRankListRes;
                }
            }
            else
            {
                if (mWorldFight_Rank_TotalScore == null)
                {
                    mWorldFight_Rank_TotalScore = new Dictionary<int, GetWorldBossRankListRes>();
                }
                if (!mWorldFight_Rank_TotalScore.ContainsKey(iRankType))
                {
                    mWorldFight_Rank_TotalScore.Add(iRankType, iRes.GetWorldBossRankListRes);
                }
                else
                {
                    mWorldFight_Rank_TotalScore[iRankType] = iRes.GetWorldBossRankListRes;
                }
            }
            if (iCallBack != null)
                iCallBack();
        }, false);
    }

    /// <summary>
    /// 獲取目前差榜資料
    /// <param name="iScoreType">DPS,Tank,takANDdps</param>
    /// </summary>
    public GetWorldBossRankListRes GetNowRankData(int iScoreType, int iRankType)
    {
        // Uses the same score-type mapping as the fetch. It returns null when that rank type has
        // not been fetched yet.
        if (iScoreType == 0)
        {
            if (mWorldFight_Rank_TopScore == null)
            {
                mWorldFight_Rank_TopScore = new Dictionary<int, GetWorldBossRankListRes>();
            }
            if (mWorldFight_Rank_TopScore.ContainsKey(iRankType))
            {
                return mWorldFight_Rank_TopScore[iRankType];
            }
            return null;
        }
        else if (iScoreType == 1)
        {
            if (mWorldFight_Rank_UseRate == null)
            {
                mWorldFight_Rank_UseRate = new Dictionary<int, GetWorldBossRankListRes>();
            }
            if (mWorldFight_Rank_UseRate.ContainsKey(iRankType))
            {
                return mWorldFight_Rank_UseRate[iRankType];
            }
            return null;
        }
        else
        {
            if (mWorldFight_Rank_TotalScore == null)
            {
                mWorldFight_Rank_TotalScore = new Dictionary<int, GetWorldBossRankListRes>();
            }
            if (mWorldFight_Rank_TotalScore.ContainsKey(iRankType))
            {
                return mWorldFight_Rank_TotalScore[iRankType];
            }
            return null;
        }
    }

    public void AddBattleReport(BattleReportClass iReport)
    {
        // Appends, then trims the list back to its first mMaxBattleReport entries. With a cap of
        // 20 and 21 entries, RemoveRange(20, 1) drops the item at index 20; with a cap of 0, every
        // entry is removed.
        mReport.Add(iReport);

        if (mReport.Count > mMaxBattleReport)
        {
            mReport.RemoveRange(mMaxBattleReport, mReport.Count - (mMaxBattleReport));
        }

        // Notifies the single registered listener, if any.
        if (mAddBattleReport != null)
        {
            mAddBattleReport();
        }
    }

    public void AddBattleReportCallBack(Action iCallBack)
    {
        // Replaces any earlier listener; passing null removes it.
        mAddBattleReport = iCallBack;
    }

    private void CheckRankLvUpgrade()
    {
        // The first call only records the current level, so no hint appears when the mode is first
        // opened.
        if (mRankLv < 0)
        {
            mRankLv = Singleton<PlayerModule>.Ins.RankLv;
        }
        else
        {
            int newLv = Singleton<PlayerModule>.Ins.RankLv;
            // Only increases show a hint, using the old and new rank names. Missing names become
            // empty, so going from level 3 to 5 shows the names of rows 3 and 5.
            if (newLv > mRankLv)
            {
                string origin = string.Empty;
                if (mWB_RankLvData.ContainsKey(mRankLv))
                {
                    origin = mWB_RankLvData[mRankLv].worldBossRankName;
                }

                string dest = string.Empty;
                if (mWB_RankLvData.ContainsKey(newLv))
                {
                    dest = mWB_RankLvData[newLv].worldBossRankName;
                }

                string res = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.WRank_Upgrade), origin, dest);

                Singleton<HintViewModule>.Ins.ShowText(res);

                // Stored only on an increase, so a lower level leaves the old value in place.
                mRankLv = newLv;
            }
        }
    }

    private void LoadWorldBossRankData()
    {
        // Rebuilt on every call; a null settings table leaves it empty.
        mWB_RankLvData = new Dictionary<int, WorldBossRankData>();
        var data = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossRankData>();
        if (data == null)
            return;
        foreach (WorldBossRankData _d in data)
        {
            if (_d != null)
            {
                // A repeated rank level is logged, and the first row stays in the table.
                if (!mWB_RankLvData.ContainsKey(_d.worldBossRankLV))
                {
                    mWB_RankLvData.Add(_d.worldBossRankLV, _d);
                }
                else
                {
                    Debug.LogError("軍銜等級重複請檢察~!!");
                }
            }
        }
    }

    /// <summary>
    /// 透過SID傳軍銜等級回去
    /// </summary>
    /// <param name="iSid"></param>
    /// <returns></returns>
    public WorldBossRankData GetActorRankData(int iSid)
    {
        // Returns null for serial IDs not among the last fight's assists, and for assists whose
        // level had no row.
        if (mWB_FriendRankLv.ContainsKey(iSid))
        {
            return mWB_FriendRankLv[iSid];
        }
        return null;
    }

    /// <summary>
    /// 透過戰鬥時可以看到的索引數取得他的ICON資訊
    /// </summary>
    /// <param name="iSid"></param>
    /// <returns></returns>
    public IconClass GetFriendIconClass(int iSid)
    {
        // CanInvitedList creates a list when none exists, so this check does not return null.
        if (CanInvitedList == null)
            return null;

        IconClass _return = null;

        // For each chosen friend, the invite entry is found by playerID, and the leader role's
        // serial ID is compared with iSid. The first match supplies the icon data.
        for (int i = 0; i < m_Friendteam.Count; i++)
        {
            //先搜尋出人
            var res = CanInvitedList.Find(_f => _f.playerID == m_Friendteam[i]);

            if (res != null)
            {
                if (res.detailClass.iconClassData.leaderRole.roleSid == iSid)
                {
                    _return = res.detailClass.iconClassData;
                    break;
                }
            }
        }


        return _return;
    }

    /// <summary>
    /// 同步BOSS開始活動時間
    /// </summary>
    public void SyncWorldBossActivityTime(Action iCallBack)
    {
        GetWorldBossActivityPacket GrpcMessage = new GetWorldBossActivityPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {

            // A null reply returns without calling back and keeps the old activity data.
            if (iRes.GetWorldBossActivityRes == null)
                return;

            // Replaces the activity object and reads only the first activity entry, so the reply
            // needs at least one.
            mWB_Activity = new WorldBossActivityTimeMember();
            // The enemy type row is looked up by the activity's specialEnemyType.
            mWB_Activity.EnemyType = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<EnemyTypeData>
                (ExcelEnum.EnemyTypeData.enemyTypeID, iRes.GetWorldBossActivityRes.worldBossActivityClass[0].specialEnemyType);

            mWB_Activity.StartTime = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].startDate;

            mWB_Activity.EndTime = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].endDate;
            
            mWB_Activity.Url = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].bannerUrl;

            mWB_Activity.RestrainDesc = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].restrainDesc;

            mWB_Activity.RoleInfo_Restrain = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].roleInfoIDs;

            mWB_Activity.SexType = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].sex;

            mWB_Activity.AttributeType = iRes.GetWorldBossActivityRes.worldBossActivityClass[0].attributeType;

            if (iCallBack != null)
                iCallBack();
        }, false);
    }

    /// <summary>
    /// 要求購買額外次數
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncBuyExtraCountPacket(Action iCallBack)
    {
        BuyExtraCountPacket GrpcMessage = new BuyExtraCountPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            // Hides the loading view whatever the outcome.
            Singleton<LoadingViewModule>.Ins.Loading(false, false);

            BuyExtraCountRes _BuyExtraCountRes = iRes.BuyExtraCountRes;

            // A null reply returns without a callback.
            if (_BuyExtraCountRes == null)
                return;

            // Success stores the next purchase cost and the new count, refreshes the red dot and
            // applies the diamond change to item amounts. The callback runs only in this branch.
            if(_BuyExtraCountRes.errorCode == 0)
            {
                //設定下次購買資訊
                mExtraBuyNeedItem = new Item(_BuyExtraCountRes.nextCost.itemID, _BuyExtraCountRes.nextCost.itemAmount);
                m_nowTimes = _BuyExtraCountRes.remainCount;

                SetWB_RedDot();

                Singleton<ItemModule>.Ins.SetItemAmmount(_BuyExtraCountRes.diamondCost);

                if (iCallBack != null)
                    iCallBack();
            }
            else if(_BuyExtraCountRes.errorCode == -1)
            {
                // Shows the missing item's name; when no extra-buy item is known, the message text
                // is empty.
                string ShowTextStr = string.Empty;

                //剩餘道具不足
                if (mExtraBuyNeedItem != null)
                    ShowTextStr = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_something_not_enought), mExtraBuyNeedItem.Name);

                //鑽石不足
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    string.Empty,
                    ShowTextStr,
                    null);
            }
            else if (_BuyExtraCountRes.errorCode == -2)
            {
                // Code -2 reports a data error and code -3 a VIP level that is too low; other
                // codes show nothing.
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                   Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                   Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
            }
            else if (_BuyExtraCountRes.errorCode == -3)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_vip_not_enough), null);
            }
        }, false);
    }

    /// <summary>
    /// 競技場相關COUNT
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncColiseumCountPacket(Action<GetColiseumCountRes> iCallBack)
    {
        GetColiseumCount GrpcMessage = new GetColiseumCount();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
            {
                GetColiseumCountRes _GetColiseumCountRes = iRes.GetColiseumCountRes;

                // The Yimo start and end dates are written to YimoBattleModule before the null
                // check below.
                Singleton<YimoBattleModule>.Ins.YimoStartDayTime = _GetColiseumCountRes.yimo_StartDate;
                Singleton<YimoBattleModule>.Ins.YimoEndDayTime = _GetColiseumCountRes.yimo_EndDate;

                // The optional callback receives the coliseum count reply.
                if (iRes != null)
                {
                    if (iCallBack != null)
                        iCallBack(_GetColiseumCountRes);
                }
            }, false);
    }

    #endregion Interface


    #region 整合成各項服務類

    //------------------------------下面是整合進來的-----------------------------

    #region 寶箱整合

    /// <summary>
    /// 要求開啟時間寶箱的狀態
    /// </summary>
    public enum eBoxOpenStatus
    {
        /// <summary>
        /// Sent as the open-box action type. GetHashCode on an int-backed enum gives its numeric
        /// value, so NormalOpen sends 0 and OpenAgain sends 1.
        /// </summary>
        None = -1,
        NormalOpen = 0,
        OpenAgain = 1,

        Max,
    }

    #region 時空寶箱介紹

    //此寶箱是比照副本活動中的.寶箱系統有所關連但是沒有關係在此做子類~!

    #endregion 時空寶箱介紹

    #region SubMemberClass

    /// <summary>
    /// 要求重新整理時間寶箱的狀態
    /// </summary>
    public enum eAllBoxRefreshStatus
    {
        /// <summary>
        /// Compared by numeric value with isRefresh: HasRefresh is 0 and NoRefresh is 1.
        /// </summary>
        None = -1,

        /// <summary>
        /// 要求使用刷新
        /// </summary>
        HasRefresh = 0,

        /// <summary>
        /// 要求不使用刷新
        /// </summary>
        NoRefresh = 1,

        Max,
    }

    private enum eFightingType
    {
        None = -1,
        CanInvited = 0,
        HadInvited = 1,
        MAX,
    }

    private enum eInvitedType
    {
        None = -1,
        Feiend = 0,
        Mercenary = 1,
        MAX,
    }

    /// <summary>
    /// 時間寶箱是否可以開啟
    /// </summary>
    public enum eIsCanOpenBox
    {
        /// <summary>
        /// Written by number into a box's isOpen: NotOpen is 0 and CanOpen is 1.
        /// </summary>
        None = -1,

        //不可開啟
        NotOpen = 0,

        //可以開啟
        CanOpen = 1,

        Max,
    }

    /// <summary>
    /// 是否已領取該寶箱 0 未領取 1 已中斷遊戲狀態 2 已領取
    /// </summary>
    public enum eIsReciveBox
    {
        /// <summary>
        /// Compared by number with a box's isGet, whose values 0, 1 and 2 match the members below.
        /// </summary>
        None = -1,

        //未領取
        NotRecive = 0,

        //已被中斷遊戲流程
        ReciveInterup = 1,

        //已領取
        HasRecive = 2,

        Max,
    }

    /// <summary>
    /// 寶箱的總分 與 客端範本
    /// </summary>
    public class IntegralBoxMember
    {
        /// <summary>
        /// PACKET寶箱狀態資料
        /// </summary>
        public IntegralBoxStatusClass ServerBoxData;

        /// <summary>
        /// 客端設定的範本資料 integralID 的內容從這找
        /// </summary>
        public WorldBossIntegralRewardData ClientBoxData;
    }

    #endregion SubMemberClass

    #region Variable

    /// <summary>
    /// 本身的寶箱總分
    /// </summary>
    private int mBoxTotalScore = 0;

    /// <summary>
    /// 結束時間
    /// </summary>
    private long mEndTime;

    /// <summary>
    /// 結束時間 DateTime格式
    /// </summary>
    private DateTime mEndTimeDateTime;

    /// <summary>
    /// 所有的寶箱們
    /// </summary>
    private List<IntegralBoxMember> mAllBox = new List<IntegralBoxMember>();

    /// <summary>
    /// 所有世界寶箱的客戶端範本資料
    /// </summary>
    private List<WorldBossIntegralRewardData> mAllWorldBossBoxData;

    /// <summary>
    /// 找尋要拉取寶箱內容的道具數值
    /// </summary>
    private int mBoxID = -1;

    /// <summary>
    /// 能不能刷新寶箱
    /// </summary>
    private bool mIsCanRefresh;

    #endregion Variable

    /// <summary>
    /// 取得結束時間
    /// </summary>
    public string ChestEndTimeStr
    {
        // A non-positive end time gives an empty string. A past end time gives the activity-ended
        // text, and otherwise days, hours, minutes and seconds are formatted.
        get
        {
            //沒時間後 直接回傳空
            if (mEndTime <= 0)
                return string.Empty;

            TimeSpan _ts = mEndTimeDateTime - Singleton<TimeModule>.Ins.ServerTime;

            if (_ts.TotalSeconds <= 0)
            {
                return Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.ChestActivityEnd);
            }
            else
            {
                string textFormat = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.dayTime);
                return string.Format(textFormat, _ts.Days, _ts.Hours, _ts.Minutes, _ts.Seconds);
            }
        }
    }

    /// <summary>
    /// 取得目前的寶箱積分
    /// </summary>
    public int GetNowBoxTotalScore
    {
        get
        {
            return mBoxTotalScore;
        }
    }

    /// <summary>
    /// 取得所有寶箱的結合內容
    /// </summary>
    public List<IntegralBoxMember> AllBox
    {
        // Returns the live list, which each status sync replaces with a new instance.
        get
        {
            return mAllBox;
        }
    }

    /// <summary>
    /// 能不能刷新寶箱
    /// </summary>
    public bool IsCanRefresh
    {
        get
        {
            return mIsCanRefresh;
        }
    }

    /// <summary>
    /// 要求開啟寶箱
    /// </summary>
    /// <param name="iType"></param>
    /// <param name="iBoxID"></param>
    /// <param name="iCallBack"></param>
    public void SyncOpenIntegralBoxPacket(eBoxOpenStatus iType, int iBoxID, Action<List<GetObjClass>,Item> iCallBack)
    {
        // Remembered so SyncGetIntegralBoxItemPacket knows which box to mark as received.
        mBoxID = iBoxID;

        OpenIntegralBoxPacket GrpcMessage = new OpenIntegralBoxPacket();

        GrpcMessage.actionType = iType.GetHashCode();

        GrpcMessage.integralID = iBoxID;

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            OpenIntegralBoxRes _OpenIntegralBoxRes = iRes.OpenIntegralBoxRes;

            // On success, the next opening cost is handed to the callback as an Item, and item
            // amounts are updated from diamondCost.
            if (_OpenIntegralBoxRes.errorCode == 0)
            {
                Item AddItemRef = new Item(_OpenIntegralBoxRes.nextCost.itemID, _OpenIntegralBoxRes.nextCost.itemAmount);

                Singleton<ItemModule>.Ins.SetItemAmmount(_OpenIntegralBoxRes.diamondCost);

                if (iCallBack != null)
                    iCallBack(_OpenIntegralBoxRes.getList, AddItemRef);
            }
            else
            {
                // On failure, only the loading view is hidden and the code logged; no callback
                // runs.
                Singleton<LoadingViewModule>.Ins.Loading(false, false);   
                Debug.LogError("開啟寶箱時錯誤 錯誤代碼 : " + _OpenIntegralBoxRes.errorCode);
            }
        }, false);
    }

    /// <summary>
    /// 要求寶箱狀態PACKET
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncIntegralBoxStatusPacket(Action iCallBack)
    {
        // The client box table is loaded once and reused for every later status sync.
        if (mAllWorldBossBoxData == null)
        {
            //讀取所有客戶端設定資訊
            mAllWorldBossBoxData = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossIntegralRewardData>();
        }

        IntegralBoxStatusPacket GrpcMessage = new IntegralBoxStatusPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            //0 未領取 1 已中斷遊戲狀態 2 已領取
            //紅點移除, 此次新版未有一拉取此PACKET就把紅點拿掉的狀況. 有拿積分或拿積分隊被拿掉才會拿掉
            mDefChestRed = false;

            // The reply's total score, end time and box list replace the local ones.
            IntegralBoxStatusRes _IntegralBoxStatusRes = iRes.IntegralBoxStatusRes;

            //本身的積分總數
            mBoxTotalScore = _IntegralBoxStatusRes.totalScore;

            mEndTime = _IntegralBoxStatusRes.endTime;

            //轉DATETIME格式
            mEndTimeDateTime = Utility.ServerLongToDateTime(mEndTime);

            // Built fresh, so boxes no longer in the reply disappear.
            mAllBox = new List<IntegralBoxMember>();

            foreach (var _box in _IntegralBoxStatusRes.integralBoxStatusClass)
            {
                if (_box == null)
                    continue;

                //取得寶箱整合
                WorldBossIntegralRewardData _keyWorldBossInData = mAllWorldBossBoxData.Find(x => x.integralID == _box.integralID);

                // Boxes whose integralID has no client row are left out of AllBox.
                if (_keyWorldBossInData == null)
                    continue;

                // The open flag is recomputed on the client, replacing the server value. With a
                // total of 350, a box needing 300 becomes CanOpen and one needing 400 becomes
                // NotOpen.
                _box.isOpen = mBoxTotalScore >= _keyWorldBossInData.integration ? eIsCanOpenBox.CanOpen.GetHashCode() : eIsCanOpenBox.NotOpen.GetHashCode();

                //結合報回覆裝資料
                IntegralBoxMember AddMember = new IntegralBoxMember();
                AddMember.ServerBoxData = _box;
                AddMember.ClientBoxData = _keyWorldBossInData;
                mAllBox.Add(AddMember);
            }

            // Refresh is allowed only when isRefresh equals 0, the HasRefresh value.
            mIsCanRefresh = (_IntegralBoxStatusRes.isRefresh == eAllBoxRefreshStatus.HasRefresh.GetHashCode()) ? true : false;

            if (iCallBack != null)
                iCallBack();
        }, false);
    }

    /// <summary>
    /// 刷新寶箱狀態
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncRefreshIntegralBoxPacket(Action iCallBack)
    {
        RefreshIntegralBoxPacket GrpcMessage = new RefreshIntegralBoxPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            RefreshIntegralBoxRes _RefreshIntegralBoxRes = iRes.RefreshIntegralBoxRes;

            // On success, item amounts are updated from diamondCost and the caller refreshes.
            // Failures only hide the loading view and log.
            if (_RefreshIntegralBoxRes.errorCode == 0)
            {
                Singleton<ItemModule>.Ins.SetItemAmmount(_RefreshIntegralBoxRes.diamondCost);

                if (iCallBack != null)
                    iCallBack();
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);   
                Debug.LogError("時空寶箱 刷新錯誤請檢察~!! 錯誤代碼 : " + _RefreshIntegralBoxRes.errorCode);
            }
        }, false);
    }

    /// <summary>
    /// 要求取得實際道具
    /// </summary>
    /// <param name="iCallBack"></param>
    public void SyncGetIntegralBoxItemPacket(Action<GetObjClass> iCallBack)
    {
        GetIntegralBoxItemPacket GrpcMessage = new GetIntegralBoxItemPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(GrpcMessage, iRes =>
        {
            GetIntegralBoxItemRes _GetIntegralBoxItemRes = iRes.GetIntegralBoxItemRes;

            if (_GetIntegralBoxItemRes.errorCode == 0)
            {
                // A null box list returns without a callback.
                if (mAllBox == null)
                    return;

                // Every box whose integralID matches the last opened box ID is marked as received,
                // value 2.
                foreach (var _m in mAllBox)
                {
                    if (_m.ClientBoxData.integralID == mBoxID)
                        _m.ServerBoxData.isGet = eIsReciveBox.HasRecive.GetHashCode();
                }

                // Passes only the first item of getList, so a successful reply must carry at least
                // one.
                if (iCallBack != null)
                    iCallBack(_GetIntegralBoxItemRes.getList[0]);
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);   
                Debug.LogError("取得寶箱內道具時錯誤 錯誤代碼 : " + _GetIntegralBoxItemRes.errorCode);
            }
        }, false);
    }

    /// <summary>
    /// 是否需要紅點
    /// </summary>
    /// <returns></returns>
    public bool GetIsNeedChestRed()
    {
        // With no boxes loaded, the decision falls back to the home page red-dot flag for the
        // chest.
        if (mAllBox == null || mAllBox.Count == 0)
        {
            return Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.WorldBoss_Chest);
        }
        bool ckRed = false;
        for (int i = 0; i < mAllBox.Count; i++)
        {
            // Any openable box that is either not yet received or interrupted turns the dot on. A
            // received box never does.
            if (mAllBox[i].ServerBoxData.isOpen == eIsCanOpenBox.CanOpen.GetHashCode())
            {
                if (mAllBox[i].ServerBoxData.isGet == eIsReciveBox.NotRecive.GetHashCode()
                    || mAllBox[i].ServerBoxData.isGet == eIsReciveBox.ReciveInterup.GetHashCode())
                {
                    ckRed = true;
                    break;
                }
            }
        }

        return ckRed;
    }

    #endregion 寶箱整合

    #region Buff廣告

    /// <summary>
    /// 目前畫面是否在顯示 BUFF廣告
    /// </summary>
    private bool m_IsViewShow = false;

    /// <summary>
    /// 回傳目前Buff廣告是否開啟
    /// </summary>
    public bool IsViewShow
    {
        get
        {
            return m_IsViewShow;
        }

        set
        {
            m_IsViewShow = value;
        }
    }

    /// <summary>
    /// 保存server廣告用
    /// </summary>
    /// <param name="iWorldBossBuffBroadcast"></param>
    public void AddWorldBossBuffBroadcast(WorldBossBuffBroadcast iWorldBossBuffBroadcast)
    {
        // Appends to the queue; this does not show anything by itself.
        m_WorldBossBuffBroadcastList.Add(iWorldBossBuffBroadcast);
    }

    /// <summary>
    /// 移除所有世界王廣告
    /// </summary>
    public void RemoveAllWorldBossBuffBroadcast()
    {
        // Clears the queue and the shown flag only when something was queued. An existing popup
        // object is not destroyed here.
        if (m_WorldBossBuffBroadcastList.Count > 0)
        {
            m_WorldBossBuffBroadcastList.Clear();
            IsViewShow = false;
        }
    }

    /// <summary>
    /// 取得第一個世界王Buff物件
    /// </summary>
    public WorldBossBuffBroadcast GetOneWorldBossBuffBroadcast()
    {
        // An empty queue logs and returns a fresh empty broadcast instead of null.
        if (m_WorldBossBuffBroadcastList.Count > 0)
        {
            return m_WorldBossBuffBroadcastList[0];
        }
        else
        {
            Debug.LogError("沒有Buff邀請");
            return new WorldBossBuffBroadcast();
        }
    }

    /// <summary>
    /// The popup currently on screen. It is set by the creation callback and compared with null to
    /// decide whether to create or wait.
    /// </summary>
    private GameObject BuffBroadcastVIew = null;

    /// <summary>
    /// 移除先前已產生物件
    /// </summary>
    /// <param name="iCallBack"></param>
    /// <returns></returns>
    private IEnumerator RemoveView(Action iCallBack = null)
    {
        //移除產生出來的物件
        if (BuffBroadcastVIew != null)
        {
            // Unity destroys objects at the end of the frame, and a destroyed object compares
            // equal to null. The loop below therefore waits until the removal has actually
            // happened.
            UnityEngine.Object.Destroy(BuffBroadcastVIew);
        }

        //迴圈等待TRUE為舊物件未移除
        while (BuffBroadcastVIew != null)
        {
            //等待0.1秒
            yield return new WaitForSeconds(0.1f);
        }

        // Runs only after the old popup is gone, so the next popup never overlaps it.
        if (iCallBack != null)
            iCallBack();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 移除一個BUFF廣告
    /// </summary>
    public void RemoveOneWorldBossBuffBroadcast()
    {
        //先移除第一個
        if (m_WorldBossBuffBroadcastList.Count > 0)
        {
            // Drops the answered broadcast before the view is torn down.
            m_WorldBossBuffBroadcastList.RemoveAt(0);
        }

        //第一隻會自動呼叫Show之後
        Action _ReemoveBroadcast = new Action(() =>
          {
              //移除乾淨
              if (m_WorldBossBuffBroadcastList.Count == 0)
              {
                  IsViewShow = false;
              }
              else
              {
                  ShowBuffBroadcastView();
              }
          });

        // The coroutine destroys the current popup, then either clears the shown flag when the
        // queue is empty or shows the next popup.
        StartCoroutine(RemoveView(_ReemoveBroadcast));
    }

    /// <summary>
    /// 獲得目前buff廣告狀態
    /// </summary>
    public bool GetBuffBroadcastStatic()
    {
        // True while at least one broadcast is queued.
        return (m_WorldBossBuffBroadcastList.Count == 0) ? false : true;
    }

    /// <summary>
    /// 畫出Buff廣告
    /// </summary>
    public void ShowBuffBroadcastView()
    {
        // A popup is created only when none exists, so repeated calls while one is shown just set
        // the flag again.
        if (BuffBroadcastVIew == null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_WorldFight_Tip>("WorldFight_Tip", iNewMarquee =>
            {
                BuffBroadcastVIew = iNewMarquee.gameObject;
            });
        }

        // Set at once, without waiting for the creation callback.
        IsViewShow = true;
    }

    /// <summary>
    /// 要顯示的動畫廣告物件
    /// </summary>
    private List<WorldBossBuffBroadcast> m_WorldBossBuffBroadcastList = new List<WorldBossBuffBroadcast>();

    #endregion

    #endregion
}
