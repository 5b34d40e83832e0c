/*
 * Keeps the client-side state of the Experiment trial mode and runs its server exchanges. The -4
 * fight error path shows the refresh order: the version reply sets the open flag and version, the
 * section list reply pairs configured sections with server lineups and buffs, and the info reply
 * sets the current section, HP fractions for both sides, energies, the fielded team and the
 * restore count. A fight request sends the team and starts the battle. The result call sends HP
 * back as integer percentages and, on a win, advances the section locally before the server
 * replies. The per-role and per-position HP helpers read AllRoleHpRate and EnemyTeamHpRate, which
 * the info reply fills.
 */
using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using Convert = RPSUtility.Convert;
using ExcelEnum;
using eGameText;
using System.Linq;

/// <summary>
/// Several callbacks below read and write through Singleton&lt;ExperimentModule&gt;.Ins instead of
/// this, so those steps act on the singleton instance.
/// </summary>
public class ExperimentModule : DataModuleBase
{
    #region 基礎
    /// <summary>
    /// Values match the server's isClose field, 0 for open and 1 for closed; NowSystemStatic holds
    /// that raw integer.
    /// </summary>
    public enum eSystemIsOpenType
    {
        SystemOpen = 0,
        SystemClose = 1,
    }
    #endregion
    //─────────────────────────────────────
    public enum eExperimentAutoRewardType
    {
        /// <summary>
        /// Mirrors isAutoReward from the section list reply, which is stored as a plain int in
        /// m_ExperimentAutoReward.
        /// </summary>
        Have = 1,
        Not = 0,
    }
    /// <summary>
    /// These numbers are sectionGroup values in the section table. They are used to load each group
    /// and to recognise the final section.
    /// </summary>
    public enum eExperimentSectionType
    {
        Nomal = 2,
        Finally = 1,
    }
    /// <summary>
    /// Sent as winLose in the fight result. Only Win (1) triggers the local progress update before
    /// the reply.
    /// </summary>
    private enum eExperimentWinOrLoseType
    {
        Lose = 0,
        Win = 1,
    }
    /// <summary>
    /// Mirrors the isTeam flag on role HP entries. The info reply puts roles flagged 1 into the
    /// current team, and the result call flags every role it sends as 1.
    /// </summary>
    private enum eExperimentTeamType
    {
        NotOnTeam = 0,
        IsOnTeam = 1,
    }
    //─────────────────────────────────────


    //─────────────────────────────────────
    private bool mNeedUpdataUI = false;
    /// <summary>
    /// Becomes true when a fight result or a restore request is sent, and stays true until
    /// ResetNeedUpdataUI clears it.
    /// </summary>
    public bool NeedUpdataUI
    {
        get
        {
            return mNeedUpdataUI;
        }
    }
    public void ResetNeedUpdataUI()
    {
        mNeedUpdataUI = false;
    }
    //─────────────────────────────────────
    // for 一些表現的 view.
    Dictionary<int, bool> AllRoleAnimaStatue = new Dictionary<int, bool>();
    /// <summary>
    /// Role serial IDs of the current team. SetNowExperimentTeam stores the given list itself, so
    /// RemoveNowExperimentTeam clears that same list object.
    /// </summary>
    List<int> m_list_RoleSidInTeam = new List<int>();
    /// <summary>
    /// Current section ID. The info reply sets it, a won fight result advances it, and fight
    /// requests and reward lookups read it.
    /// </summary>
    private int NowExperimentSectionID = 0;
    /// <summary>
    /// Set from the info reply (last section and no monster with HP left), or set locally when a
    /// won section has no next section.
    /// </summary>
    private bool mIsAllClear = false;
    public bool IsAllClear
    {
        get
        {
            return mIsAllClear;
        }
    }
    SkillData NowMonsterSkillData = null;
    SkillVFXData NowMonsterSkillVFXData = null;
    /// <summary>
    /// Remaining restore count as reported by the server; zero also clears the home page red dot.
    /// </summary>
    private int mAllReset = 0;
    /// <summary>
    /// HP fraction (0 to 1) of every known role, keyed by role serial ID, plus the role team
    /// energy.
    /// </summary>
    private ExperimentTeamData AllRoleHpRate = null;
    /// <summary>
    /// Last team data passed to a fight result, keyed by role serial ID.
    /// </summary>
    private ExperimentTeamData MyTeamHpRate = null;
    /// <summary>
    /// Enemy HP fractions keyed by position starting at 1, plus monster energy.
    /// </summary>
    private ExperimentTeamData EnemyTeamHpRate = null;
    //關卡資料
    List<ExperimentAllSectionData> NowWeekSectionData = new List<ExperimentAllSectionData>();
    /// <summary>
    /// Version from the last version reply; each fight request sends it back to the server.
    /// </summary>
    private int NowVersion = 0;
    /// <summary>
    /// Raw isClose value from the server, or SystemClose set locally after -4 or -5 fight errors.
    /// </summary>
    private int NowSystemStatic = (int)eSystemIsOpenType.SystemOpen;
    private int FinallyCount = 0;             //最終試煉今天還能打幾次
    private int AllResetCount = 0;
    /// <summary>
    /// Scale between stored HP fractions and the server's integer percentages: 45 received becomes
    /// 0.45, and 0.45 sent becomes 45.
    /// </summary>
    private const int Hundred = 100;
    private bool m_UpdateSectionprogress = false;
    /// <summary>
    /// Set to true when a fight result reports a win; callers reset it through the setter.
    /// </summary>
    public bool UpdateSectionprogress { get { return m_UpdateSectionprogress; } set { m_UpdateSectionprogress = value; } }
    private int m_ExperimentAutoReward = (int)eExperimentAutoRewardType.Not;
    public int ExperimentAutoReward { get { return m_ExperimentAutoReward; } set { m_ExperimentAutoReward = value; } }
    private List<GetObjClass> m_AllAutoReward = null;
    /// <summary>
    /// The getter replaces a null with a new empty list, so readers never get null, even after null
    /// was assigned.
    /// </summary>
    public List<GetObjClass> AllAutoReward { get { if (m_AllAutoReward == null) { m_AllAutoReward = new List<GetObjClass>(); } return m_AllAutoReward; } set { m_AllAutoReward = value; } }
    private bool m_GoBackMainUI = false;
    /// <summary>
    /// Set to true on fight errors -4 and -5; callers reset it through the setter.
    /// </summary>
    public bool GoBackMainUI { get { return m_GoBackMainUI; } set { m_GoBackMainUI = value; } }

    /// <summary>
    /// Destroyed by the battle end callback when leaving with BackToMap or GoNext.
    /// </summary>
    private UnityEngine.GameObject m_RoleModelParentRoot = null;
    public UnityEngine.GameObject RoleModelParentRoot
    {
        get { return m_RoleModelParentRoot; }
        set
        {
            m_RoleModelParentRoot = value;
        }
    }

    //─────────────────────────────────────
    public List<int> GetNowExperimentTeam()
    {
        return m_list_RoleSidInTeam;
    }
    /// <summary>
    /// Keeps the caller's list by reference, not a copy, so later changes to either side are
    /// shared.
    /// </summary>
    public void SetNowExperimentTeam(List<int> iRoleSID)
    {
        m_list_RoleSidInTeam = iRoleSID;
    }
    /// <summary>
    /// Clears in place, which empties whatever list was last passed to SetNowExperimentTeam.
    /// </summary>
    public void RemoveNowExperimentTeam()
    {
        m_list_RoleSidInTeam.Clear();
    }
    public void SetNowExperimentSectionID(int iNewSectionID)
    {
        NowExperimentSectionID = iNewSectionID;
    }
    public int GetNowExperimentSection()
    {
        return NowExperimentSectionID;
    }

    //─────────────────────────────────────
    public void SetNowMonsterSkillData(SkillData iSkillData)
    {
        NowMonsterSkillData = iSkillData;
    }
    public SkillData GetNowMonsterSkillData()
    {
        return NowMonsterSkillData;
    }

    //─────────────────────────────────────
    public void SetNowMonsterSkillVFXData(SkillVFXData iSkillVFXData)
    {
        NowMonsterSkillVFXData = iSkillVFXData;
    }
    public SkillVFXData GetNowMonsterSkillVFXData()
    {
        return NowMonsterSkillVFXData;
    }

    //─────────────────────────────────────
    public void SetAllReset(int iCount)
    {
        // Only a count of zero touches the red dot. A nonzero count does not add the dot back
        // here.
        mAllReset = iCount;
        if (mAllReset == 0)
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Experiment);
        }
    }
    public int GetAllReset()
    {
        return mAllReset;
    }
    public int GetMaxRestCount()
    {
        // Upper limit of restores, read from the OtherSettings table by its restore-count key.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)OtherSettingsData.eOtherID.playerMaxExperimentRestorCount).value;
    }

    //─────────────────────────────────────
    public void SetMyTeamHpRate(ExperimentTeamData iExperimentTeamData)
    {
        MyTeamHpRate = iExperimentTeamData;
    }

    public ExperimentTeamData GetMyTeamHpRate()
    {
        // Only logs the missing data and still returns null to the caller.
        if (MyTeamHpRate == null)
        {
            Debug.LogError("MyTeamHpRate == NULL");
        }
        return MyTeamHpRate;
    }

    //─────────────────────────────────────
    public void SetEnemyTeamHpRate(ExperimentTeamData iExperimentTeamData)
    {
        EnemyTeamHpRate = iExperimentTeamData;
    }
    public ExperimentTeamData GetEnemyTeamHpRate()
    {
        // Same behaviour as GetMyTeamHpRate: logs and then returns null.
        if (EnemyTeamHpRate == null)
        {
            Debug.LogError("EnemyTeamHpRate == NULL");
        }
        return EnemyTeamHpRate;
    }
    /// <summary>
    /// Returns 0 for a position that is not in the enemy HP list. EnemyTeamHpRate must already be
    /// set, as it is after an info reply or a fight result.
    /// </summary>
    public float GetOneEnemyTeamHpRate(int iPos)
    {
        float mFloat = 0.0f;
        if (EnemyTeamHpRate.TeamBloodList.ContainsKey(iPos))
        {
            mFloat = EnemyTeamHpRate.TeamBloodList[iPos];
        }
        return mFloat;
    }
    public List<ExperimentAllSectionData> GetAllWeekEnemyData()
    {
        return NowWeekSectionData;
    }
    /// <summary>
    /// Linear search of the current week's list. It returns the first entry with a matching section
    /// ID, or null when none matches.
    /// </summary>
    public ExperimentAllSectionData GetOneExperimentAllSectionData(int iSectionID)
    {
        ExperimentAllSectionData iExperimentAllSectionData = null;
        foreach (ExperimentAllSectionData ExperimentAllSectionData in NowWeekSectionData)
        {
            if (ExperimentAllSectionData.ExPerimentSectionID == iSectionID)
            {
                iExperimentAllSectionData = ExperimentAllSectionData;
                break;
            }
        }
        return iExperimentAllSectionData;
    }
    public int GetNowVersion()
    {
        return NowVersion;
    }
    //─────────────────────────────────────
    public ExperimentTeamData GetAllRoleHpRate()
    {
        return AllRoleHpRate;
    }

    /// <summary>
    /// Returns 0 for a role serial ID not in AllRoleHpRate. AllRoleHpRate must already be filled by
    /// an info reply.
    /// </summary>
    public float GetOneRoleHpRate(int iSID)
    {
        float mFloat = 0.0f;
        if (AllRoleHpRate.TeamBloodList.ContainsKey(iSID))
        {
            mFloat = AllRoleHpRate.TeamBloodList[iSID];
        }

        return mFloat;
    }

    /// <summary>
    /// Reading an unknown role registers it with false. The first query for any role therefore
    /// returns false and also adds an entry.
    /// </summary>
    public bool IsPlayDie(int iSID)
    {
        if (!AllRoleAnimaStatue.ContainsKey(iSID))
        {
            AllRoleAnimaStatue.Add(iSID, false);
            return false;
        }
        else
        {
            return AllRoleAnimaStatue[iSID];
        }
    }

    /// <summary>
    /// Adds the role first when missing so that the indexer assignment always targets an existing
    /// key.
    /// </summary>
    public void SetPlayDie(int iSID, bool iStatus)
    {
        if (!AllRoleAnimaStatue.ContainsKey(iSID))
        {
            AllRoleAnimaStatue.Add(iSID, false);
        }
        AllRoleAnimaStatue[iSID] = iStatus;
    }

    public void ClearPlayDie()
    {
        // Replaces the dictionary rather than clearing it, so every role reads as false on its
        // next query.
        AllRoleAnimaStatue = new Dictionary<int, bool>();
    }

    /// <summary>
    /// Only updates roles that are already present. An unknown serial ID is ignored rather than
    /// added.
    /// </summary>
    public void UpdateOneRoleHpRate(int iSID, float iHP)
    {
        if (AllRoleHpRate.TeamBloodList.ContainsKey(iSID))
        {
            AllRoleHpRate.TeamBloodList[iSID] = iHP;
        }
    }

    public void SetAllRoleHpRate(ExperimentTeamData iExperimentTeamData)
    {
        AllRoleHpRate = iExperimentTeamData;
    }
    /// <summary>
    /// Returns the 1-based position of the section in the week list, or 0 when it is absent. For
    /// example, with sections [A, B, C], asking for C returns 3. The list order is normal sections
    /// first, then final ones, as built by the section list reply.
    /// </summary>
    public int GetSectionIsNumber(int iSectionID)
    {
        int iSectionNumber = 0;
        for (int i = 0; i < NowWeekSectionData.Count; i++)
        {
            if (iSectionID == NowWeekSectionData[i].ExPerimentSectionID)
            {
                iSectionNumber = i + 1;
                break;
            }
        }
        return iSectionNumber;
    }
    public int GetFinallyCount()
    {
        return FinallyCount;
    }
    public bool GetNowEXSectionType(int iSectionID)
    {
        // True only for sections whose sectionGroup is 1, the Finally group.
        return (GetExperimentSectionData(iSectionID).sectionGroup == 1);//最後大魔王不能放手下
    }
    //
    public List<ExperimentSectionData> GetAllExperimentSectionDataByGroup(int GroupID)
    {
        List<ExperimentSectionData> iAllExperimentSectionData = new List<ExperimentSectionData>();
        // Copies the table rows into a new list, so callers can change the returned list without
        // touching the settings data.
        iAllExperimentSectionData.AddRange(Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ExperimentSectionData>>(ExcelEnum.ExperimentSectionData.sectionGroup, GroupID, true));
        // An empty group only logs an error and still returns the empty list.
        if (iAllExperimentSectionData.Count == 0)
        {
            Debug.LogError("GroupID : " + GroupID + ",找不到資料!");
        }
        return iAllExperimentSectionData;
    }
    public ExperimentSectionData GetExperimentSectionData(int iSectionID)
    {
        ExperimentSectionData iExperimentSectionData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentSectionData>(ExcelEnum.ExperimentSectionData.experimentSectionID, iSectionID);
        // A missing row is logged, and null is still returned to the caller.
        if (iExperimentSectionData == null)
        {
            Debug.LogError("ExperimentSectionID : " + iSectionID + ",找不到表相關資料,請洽相關企劃");
        }
        return iExperimentSectionData;
    }
    public ExperimentLineupData GetExperimentLineupData(int iID)
    {
        ExperimentLineupData iExperimentLineupData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentLineupData>(ExcelEnum.ExperimentLineupData.experimentLineupID, iID);
        if (iExperimentLineupData == null)
        {
            Debug.LogError("ExperimentLineupData.ExperimentLineupID : " + iID + ",找不到表相關資料,請洽相關企劃");
        }
        return iExperimentLineupData;
    }
    public ExperimentBuffData GetExperimentBuffData(int iID)
    {
        ExperimentBuffData iExperimentBuffData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentBuffData>(ExcelEnum.ExperimentBuffData.experimentBuffID, iID);
        if (iExperimentBuffData == null)
        {
            Debug.LogError("ExperimentBuffData.ExperimentBuffID : " + iID + ",找不到表相關資料,請洽相關企劃");
        }
        return iExperimentBuffData;
    }

    /// <summary>
    /// Needs iSectionID to be in the current week's list. Positions 1 to 5 map to enemyID_1 through
    /// enemyID_5 of that section's lineup; any other position gives 0.
    /// </summary>
    public int GetEnemyIDByPos(int iPos, int iSectionID)
    {
        ExperimentAllSectionData iExperimentAllSectionData = GetOneExperimentAllSectionData(iSectionID);
        ExperimentLineupData iExperimentLineupData = GetExperimentLineupData(iExperimentAllSectionData.ExPerimentLineUpID);
        int mEnemyID = 0;
        switch (iPos)
        {
            case 1:
                mEnemyID = iExperimentLineupData.enemyLineupID.enemyID_1;
                break;
            case 2:
                mEnemyID = iExperimentLineupData.enemyLineupID.enemyID_2;
                break;
            case 3:
                mEnemyID = iExperimentLineupData.enemyLineupID.enemyID_3;
                break;
            case 4:
                mEnemyID = iExperimentLineupData.enemyLineupID.enemyID_4;
                break;
            case 5:
                mEnemyID = iExperimentLineupData.enemyLineupID.enemyID_5;
                break;
        }
        return mEnemyID;
    }

    public GetObjClass GetExperimentReward()
    {
        // Reward of the section stored in NowExperimentSectionID, converted from its reward ID.
        return Convert.ToGetObjClass(GetExperimentSectionData(NowExperimentSectionID).rewardID);//當層獎勵
    }

    public bool GetNoewSystemIsOpen()
    {
        // True only when NowSystemStatic is 0. Any other value the server sends counts as closed.
        return NowSystemStatic == (int)eSystemIsOpenType.SystemOpen ? true : false;
    }

    public void SendExperimentVersionPacket(Action<bool, bool> iCallBack)
    {
        ExperimentVersion mExperimentVersion = new ExperimentVersion();
        Singleton<NetWorkModule>.Ins.SendPacket(mExperimentVersion, (iRes) =>
        {
            // Computed before the fields are overwritten, so the callback gets the open state from
            // before this reply. The second flag is true when the server version equals the one
            // already held.
            bool wasOpen = NowSystemStatic == (int)eSystemIsOpenType.SystemOpen ? true : false;
            bool versionUnchanged = NowVersion == iRes.ExperimentVersionRes.version ? true : false;
            NowSystemStatic = iRes.ExperimentVersionRes.isClose;
            NowVersion = iRes.ExperimentVersionRes.version;
            iCallBack(wasOpen, versionUnchanged);
        });
    }

    public void SendExperimentSectionListPacket(Action iCallBack)
    {
        ExperimentSectionList mExperimentSectionList = new ExperimentSectionList();
        Singleton<NetWorkModule>.Ins.SendPacket(mExperimentSectionList, (iRes) =>
        {
            //關卡怪獸
            //普通怪
            NowWeekSectionData.Clear();
            // Normal group sections come first and final sections second. Server entries are
            // paired with them by index in this same order.
            List<ExperimentSectionData> mAllExperimentSectionData = new List<ExperimentSectionData>();
            mAllExperimentSectionData.AddRange(GetAllExperimentSectionDataByGroup((int)eExperimentSectionType.Nomal));
            //最終頭目
            mAllExperimentSectionData.AddRange(GetAllExperimentSectionDataByGroup((int)eExperimentSectionType.Finally));
            // A count mismatch is only logged; the pairing below still proceeds.
            if (mAllExperimentSectionData.Count != iRes.ExperimentSectionListRes.sectionList.Count)
            {
                Debug.LogError("全關卡數量和怪物數量不一致");
            }
            // Pairs only as many entries as both lists have. For example, 10 configured sections
            // and 9 server entries give 9 entries, and the last configured section is left out.
            int iCount = Math.Min(mAllExperimentSectionData.Count, iRes.ExperimentSectionListRes.sectionList.Count);
            for (int i = 0; i < iCount; i++)
            {
                // Each entry joins a configured section ID with the lineup and buff IDs that the
                // server chose for this week.
                NowWeekSectionData.Add(new ExperimentAllSectionData(mAllExperimentSectionData[i].experimentSectionID, iRes.ExperimentSectionListRes.sectionList[i].lineUpID, iRes.ExperimentSectionListRes.sectionList[i].buffID));
            }
            ExperimentAutoReward = iRes.ExperimentSectionListRes.isAutoReward;
            AllAutoReward = iRes.ExperimentSectionListRes.getRewardList;
            if (iCallBack != null)
            {
                iCallBack();
            }
        });
    }
    public void SendExperimentInfoPacket(Action iCallBack)
    {
        ExperimentInfo mInfo = new ExperimentInfo();
        Singleton<NetWorkModule>.Ins.SendPacket(mInfo, (iRes) =>
        {
            NowExperimentSectionID = iRes.ExperimentInfoRes.sectionID;
            ExperimentSectionData iSection = GetExperimentSectionData(NowExperimentSectionID);
            // Starts as true only on the last section, then any monster still alive turns it false
            // below.
            bool isAllClear = (iSection.next == null);//最後一關 next 就是 null
            Dictionary<int, float> iMonsterBlood = new Dictionary<int, float>();
            int finalmonster_mana = 0;
            // When the monster list is empty, isAllClear stays as the "no next section" test
            // alone.
            if (iRes.ExperimentInfoRes.monsterHpList.Count != 0)
            {
                foreach (ExperimentTeamClass mExperimentTeamClass in iRes.ExperimentInfoRes.monsterHpList)
                {
                    if (mExperimentTeamClass.hp > 0 && isAllClear)
                    {
                        isAllClear = false;
                    }
                    // Dictionary.Add throws on a repeated position. HP arrives as a percentage,
                    // for example 30 becomes 0.3.
                    iMonsterBlood.Add(mExperimentTeamClass.position, (float)mExperimentTeamClass.hp / Hundred);
                }
                finalmonster_mana = iRes.ExperimentInfoRes.monster_mana;
            }
            else
            {
                // With no monster data from the server, positions 1 to ROLE_COUNT_IN_PVE_TEAM
                // start at full HP.
                for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
                {
                    iMonsterBlood.Add(i + 1, 1.0f);
                }
                // The starting monster energy then comes from the settings table instead of the
                // reply.
                finalmonster_mana = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)OtherSettingsData.eOtherID.experimentMonsterRateForUltimateSkill).value;
            }

            // mIsAllClear follows the state reported for the current stage in this response.
            mIsAllClear = isAllClear;
            EnemyTeamHpRate = new ExperimentTeamData(iMonsterBlood, finalmonster_mana);
            // Looks up the current section's buff. When the row is missing, the previously stored
            // skill data is left unchanged.
            ExperimentBuffData iExperimentBuffData = GetExperimentBuffData(GetOneExperimentAllSectionData(NowExperimentSectionID).ExPerimentBuffID);
            if (iExperimentBuffData != null)
            {
                SetNowMonsterSkillData(iExperimentBuffData.buff);
            }

            // Same lookup as above; only the VFX data is stored from it.
            ExperimentBuffData iExperimentBuffData2 = GetExperimentBuffData(GetOneExperimentAllSectionData(NowExperimentSectionID).ExPerimentBuffID);
            if (iExperimentBuffData2 != null)
            {
                SetNowMonsterSkillVFXData(iExperimentBuffData2.buffVfx);
            }

            Dictionary<int, float> iMyBlood = new Dictionary<int, float>();
            List<int> iTeamRole_sid = new List<int>();
            foreach (ExperimentRoleClass mExperimentRoleClass in iRes.ExperimentInfoRes.roleHpList)
            {
                // Every role goes into the HP map, but only roles flagged isTeam 1 join the team
                // list. A repeated role_sid makes Dictionary.Add throw.
                iMyBlood.Add(mExperimentRoleClass.role_sid, (float)mExperimentRoleClass.hp / Hundred);
                if (mExperimentRoleClass.isTeam == 1)
                {
                    iTeamRole_sid.Add(mExperimentRoleClass.role_sid);
                }
            }

            AllRoleHpRate = new ExperimentTeamData(iMyBlood, iRes.ExperimentInfoRes.role_mana);

            FinallyCount = iRes.ExperimentInfoRes.finalTestCount;
            // Clears the old team list in place before the new list replaces it.
            if (Singleton<ExperimentModule>.Ins.GetNowExperimentTeam().Count > 0)
            {
                Singleton<ExperimentModule>.Ins.RemoveNowExperimentTeam();
            }
            // A team that is empty or larger than ROLE_COUNT_IN_PVE_TEAM is only logged and is
            // stored anyway.
            if (iTeamRole_sid.Count > RPS_Const.ROLE_COUNT_IN_PVE_TEAM || iTeamRole_sid.Count == 0)
            {
                Debug.LogError("上陣成員大於五位或沒人");
            }
            Singleton<ExperimentModule>.Ins.SetNowExperimentTeam(iTeamRole_sid);
            // Goes through SetAllReset so that a zero count also clears the red dot.
            SetAllReset(iRes.ExperimentInfoRes.restoreCount);
            if (iCallBack != null)
            {
                iCallBack();
            }
        });
    }

    public void SendExperimentFightingRequestPacket(List<RoleMain> iFightTeam)
    {
        ExperimentFightingRequest mExperimentFightingRequest = new ExperimentFightingRequest();
        mExperimentFightingRequest.sectionID = NowExperimentSectionID;
        mExperimentFightingRequest.version = NowVersion;
        // Skips null slots and roles whose serialID is not positive, so the request may carry
        // fewer IDs than the given list.
        for (int i = 0; i < iFightTeam.Count; i++)
        {
            if (iFightTeam[i] != null && iFightTeam[i].serialID > 0)
            {
                mExperimentFightingRequest.teamSid.Add(iFightTeam[i].serialID);
            }
        }
        Singleton<NetWorkModule>.Ins.SendPacket(mExperimentFightingRequest, (iRes) =>
        {
            if (iRes.ExperimentFightingRequestRes.errorCode == 0)
            {
                // Records the section for the battle flow before the scene switch.
                Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID = GetNowExperimentSection();

                string mBackHomeScenePath = string.Empty;
                if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                {
                    mBackHomeScenePath = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name;
                }
                // Either unloads the home background scene or just hides it, depending on
                // SceneModule's decision for this section.
                if (Singleton<SceneModule>.Ins.isDeleteHomeSceneAsset_HomeToBattle(SceneModule.eBattleSectionType.Experiment, NowExperimentSectionID, mBackHomeScenePath))
                {
                    Singleton<SceneModule>.Ins.DeleteSceneObj(mBackHomeScenePath);
                }
                else
                {
                    GameObject mCurrentHomeBGScene = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene;
                    if (mCurrentHomeBGScene != null)
                    {
                        mCurrentHomeBGScene.SetActive(false);
                    }
                }
                // Refreshes both the monster buff skill and its VFX from the current section
                // before the battle starts.
                ExperimentBuffData iExperimentBuffData = GetExperimentBuffData(GetOneExperimentAllSectionData(NowExperimentSectionID).ExPerimentBuffID);
                if (iExperimentBuffData != null)
                {
                    SetNowMonsterSkillData(iExperimentBuffData.buff);
                    SetNowMonsterSkillVFXData(iExperimentBuffData.buffVfx);
                }

                // Reassigning the parameter builds a new list from the server's battle data. The
                // caller's list is not modified.
                iFightTeam = new List<RoleMain>();
                for (int i = 0; i < iRes.ExperimentFightingRequestRes.battleClass.Count; i++)
                {
                    RoleMain iRole = Convert.ToRoleMainForBattle(iRes.ExperimentFightingRequestRes.battleClass[i].roleClassData, iRes.ExperimentFightingRequestRes.battleClass[i].equipClassDataList);
                    List<int> iAllCostumes = new List<int>();
                    // The costume list comes from the reply as a whole, so every role in the team
                    // gets the same backup costume list.
                    if (iRes.ExperimentFightingRequestRes.costumeClass != null)
                    {
                        foreach (CostumeClass mCostumeClass in iRes.ExperimentFightingRequestRes.costumeClass)
                        {
                            if (mCostumeClass != null)
                            {
                                iAllCostumes.Add(mCostumeClass.costumeID);
                            }
                        }
                        if (iAllCostumes.Count > 0)
                        {
                            iRole.SetBackupAllCostumes(iAllCostumes);
                        }
                    }
                    // A per-role costume ID is applied only when it is positive.
                    if (iRes.ExperimentFightingRequestRes.battleClass[i].roleCostumeID > 0)
                    {
                        iRole.SetNowBackupCostume(iRes.ExperimentFightingRequestRes.battleClass[i].roleCostumeID);
                    }

                    // Role destiny IDs are added first and equipment destiny IDs second, each only
                    // when present and not empty.
                    List<int> allDestinyId = new List<int>();
                    if ((null != iRes.ExperimentFightingRequestRes.battleClass[i].roleDestiny) && (iRes.ExperimentFightingRequestRes.battleClass[i].roleDestiny.Count > 0))
                    {
                        allDestinyId.AddRange(iRes.ExperimentFightingRequestRes.battleClass[i].roleDestiny);
                    }

                    if ((null != iRes.ExperimentFightingRequestRes.battleClass[i].equipDestiny) && (iRes.ExperimentFightingRequestRes.battleClass[i].equipDestiny.Count > 0))
                    {
                        allDestinyId.AddRange(iRes.ExperimentFightingRequestRes.battleClass[i].equipDestiny);
                    }

                    iRole.SetActivityDestiny(allDestinyId);

                    iFightTeam.Add(iRole);
                }
                // Reorders the team by position before it is turned into an array for the battle.
                iFightTeam = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(iFightTeam);

                // The battle calls back with a scene object, the result and the chosen back
                // action. The scene object becomes the new home background.
                Singleton<Battle>.Ins.InitExperimentBattle(Singleton<ExperimentModule>.Ins.GetNowExperimentSection(), iRes.ExperimentFightingRequestRes.fightToken, iFightTeam.ToArray(), (mGameObject, iWinOrLose, iBackType) =>
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = mGameObject;

                    switch (iBackType)
                    {
                        case BattleResult_UIView.eBattleResultBackType.BackToMap:
                            {
                                Debug.Log("BackToMap");
                                GameObject.Destroy(Singleton<ExperimentModule>.Ins.RoleModelParentRoot);

                                // Which team view is destroyed depends on the project setting. The
                                // main Experiment view is destroyed too.
                                if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
                                {
                                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>()
                                {
                                    typeof(Experiment_Team_UIView),
                                    typeof(Experiment_Main_UIView),
                                });
                                }
                                else
                                {
                                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>()
                                {
                                    typeof(Experiment_Editor_UIView),
                                    typeof(Experiment_Main_UIView),
                                });
                                }

                                Singleton<LoadingViewModule>.Ins.Loading(false);
                                break;
                            }
                        // DoAgain destroys no views and only hides the loading screen.
                        case BattleResult_UIView.eBattleResultBackType.DoAgain:
                            {
                                Debug.Log("DoAgain");

                                Singleton<LoadingViewModule>.Ins.Loading(false);
                            }
                            break;
                        // GoNext destroys only the team or editor view and keeps the main
                        // Experiment view.
                        case BattleResult_UIView.eBattleResultBackType.GoNext:
                            {
                                Debug.Log("GoNext");
                                GameObject.Destroy(Singleton<ExperimentModule>.Ins.RoleModelParentRoot);

                                if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
                                {
                                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>()
                                    {
                                        typeof(Experiment_Team_UIView),
                                    });
                                }
                                else
                                {
                                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>()
                                    {
                                        typeof(Experiment_Editor_UIView),
                                    });
                                }

                                Singleton<LoadingViewModule>.Ins.Loading(false);
                            }
                            break;
                        default:
                            {
                                Singleton<LoadingViewModule>.Ins.Loading(false);
                                break;
                            }
                    }
                });
            }
            else
            {
                // Each nonzero error code maps to a dialog. Codes not listed below fall back to
                // the generic data error message.
                if (iRes.ExperimentFightingRequestRes.errorCode == -1)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -2)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.BATTLENUMBER_INCLUDE), null);
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -3)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.BATTLEFAIL_INFOERROR), null);
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -4)
                {
                    // On -4, the OK button runs the version, section list and info refresh chain
                    // under a loading screen.
                    GoBackMainUI = true;
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.INFOUPDATE), () =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(true);
                        Singleton<ExperimentModule>.Ins.SendExperimentVersionPacket((iSystemStatic, iVersion) =>
                        {
                            // This flag is the open state from before the version reply. A reply
                            // that is open is only seen on the next check.
                            if (iSystemStatic == true)
                            {
                                Singleton<ExperimentModule>.Ins.SendExperimentSectionListPacket(() =>
                                {
                                    Singleton<ExperimentModule>.Ins.SendExperimentInfoPacket(() =>
                                    {
                                        Singleton<LoadingViewModule>.Ins.Loading(false);
                                    });
                                });
                            }
                            else
                            {
                                // Marks the mode closed locally and skips the section list and
                                // info refresh.
                                NowSystemStatic = (int)eSystemIsOpenType.SystemClose;
                                Singleton<LoadingViewModule>.Ins.Loading(false);
                            }
                        });
                    });
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -5)
                {
                    // On -5, the mode is marked closed at once and the player is sent back to the
                    // main UI.
                    GoBackMainUI = true;
                    NowSystemStatic = (int)eSystemIsOpenType.SystemClose;
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.SYSTEM_IS_CLOSE), null);
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -197)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_gem_bag_full), null);
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -198)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_equip_bag_full), null);
                }
                else if (iRes.ExperimentFightingRequestRes.errorCode == -199)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_item_bag_full), null);
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                }
                // Runs right after the dialog is shown. The -4 OK handler later turns loading on
                // again.
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        });
    }
    public void SendExperimentFightingResultPacket(int iFightToken, int iFightResult, ExperimentTeamData EnemyTeam, ExperimentTeamData MyTeam, Action<bool, List<GetObjClass>> iCallBack)
    {
        //點完繼續要更新
        mNeedUpdataUI = true;
        // Converts enemy HP fractions to integer percentages keyed by position.
        List<ExperimentTeamClass> iMonsterList = new List<ExperimentTeamClass>();
        foreach (var mMonster in EnemyTeam.TeamBloodList)
        {
            ExperimentTeamClass mExperimentTeamClass = new ExperimentTeamClass();
            mExperimentTeamClass.position = mMonster.Key;
            // The cast truncates, so 0.456 becomes 45.
            mExperimentTeamClass.hp = (int)(mMonster.Value * Hundred);
            iMonsterList.Add(mExperimentTeamClass);
        }

        List<ExperimentRoleClass> iRoleList = new List<ExperimentRoleClass>();
        foreach (var mRole in MyTeam.TeamBloodList)
        {
            ExperimentRoleClass mExperimentRoleClass = new ExperimentRoleClass();
            mExperimentRoleClass.role_sid = mRole.Key;
            mExperimentRoleClass.hp = (int)(mRole.Value * Hundred);
            // Every role in MyTeam is reported as on the team, whatever its earlier isTeam flag
            // was.
            mExperimentRoleClass.isTeam = (int)eExperimentTeamType.IsOnTeam;
            iRoleList.Add(mExperimentRoleClass);
        }

        // Keeps the passed objects themselves, so later changes made by the caller are visible
        // here.
        MyTeamHpRate = MyTeam;
        EnemyTeamHpRate = EnemyTeam;

        // Copies team HP into AllRoleHpRate for known roles only, so AllRoleHpRate must be set
        // before this call.
        foreach (var mTeamData in MyTeam.TeamBloodList)
        {
            UpdateOneRoleHpRate(mTeamData.Key, mTeamData.Value);
        }
        // Role energy after the fight replaces the stored team energy.
        AllRoleHpRate.TeamEnergy = MyTeam.TeamEnergy;


        // for client prediction change scene
        if (iFightResult == (int)eExperimentWinOrLoseType.Win)
        {
            // client result
            UpdateSectionprogress = true;

            ExperimentSectionData CurrentSection = GetExperimentSectionData(NowExperimentSectionID);
            if (CurrentSection.sectionGroup == (int)eExperimentSectionType.Finally)
            {
                // A win on a final-group section uses up one of the final attempts locally.
                FinallyCount--;
            }
            if (CurrentSection != null)
            {
                // Moves to the next section when one exists. Otherwise it marks the whole trial as
                // cleared.
                if (CurrentSection.next != null)
                {
                    NowExperimentSectionID = CurrentSection.next.experimentSectionID;
                    mIsAllClear = false;
                }
                else
                {
                    mIsAllClear = true;
                }
            }

            // After a win, the next enemy team starts at full HP with the configured starting
            // energy. This replaces the enemy data stored just above.
            ExperimentTeamData iExperimentTeamData = new ExperimentTeamData();
            Dictionary<int, float> iMonsterBlood = new Dictionary<int, float>();
            for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
            {
                iMonsterBlood.Add(i + 1, 1.0f);
            }
            iExperimentTeamData.TeamBloodList = iMonsterBlood;
            iExperimentTeamData.TeamEnergy = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)OtherSettingsData.eOtherID.experimentMonsterRateForUltimateSkill).value;
            EnemyTeamHpRate = iExperimentTeamData;

        }
        // The packet uses iMonsterList, built before the reset, so it still carries the enemy HP
        // from the fight just played.
        ExperimentFightingResult mFightingResult = new ExperimentFightingResult();
        mFightingResult.winLose = iFightResult;

        if (EnemyTeam != null)
        {
            // A negative energy is sent as 0, for example -5 becomes 0.
            mFightingResult.monster_mana = EnemyTeam.TeamEnergy >= 0 ? EnemyTeam.TeamEnergy : 0;
        }
        else
        {
            mFightingResult.monster_mana = 0;
        }
        if (MyTeam != null)
        {
            mFightingResult.role_mana = MyTeam.TeamEnergy >= 0 ? MyTeam.TeamEnergy : 0;
        }
        else
        {
            mFightingResult.role_mana = 0;
        }

        mFightingResult.monsterHpList.AddRange(iMonsterList);
        mFightingResult.roleHpList.AddRange(iRoleList);
        // The reply does not undo the local progress made above. On success, the server reward
        // list is passed on.
        Singleton<NetWorkModule>.Ins.SendPacket(mFightingResult, (iRes) =>
        {
            if (iRes.ExperimentFightingResultRes.errorCode == 0)
            {
                iCallBack(true, iRes.ExperimentFightingResultRes.rewardList);
            }
            else
            {
                if (iRes.ExperimentFightingResultRes.errorCode == -1)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                }
                // On any error, the callback gets false and an empty reward list after the dialog
                // is shown.
                iCallBack(false, new List<GetObjClass>());
            }
        });
    }

    public void OpenResetUI(Action<bool> iCallBack)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", "");

        string mTitle = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_experiment_restore);
        // The message shows the restores remaining before this use.
        string mMessage = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_experiment_restore), Singleton<ExperimentModule>.Ins.GetAllReset());
        // The cancel button passes null, so declining does nothing further.
        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(mTitle, mMessage, () =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<ExperimentModule>.Ins.SendUseRestorePacket((ibool) =>
            {
                if (ibool)
                {
                    // A successful restore sets every known role to full HP and energy 0 by
                    // replacing AllRoleHpRate with a new object.
                    ExperimentTeamData iAllRoleHpRate = new ExperimentTeamData();
                    Dictionary<int, float> iAllRoleBlood = new Dictionary<int, float>();
                    foreach (var mHp in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
                    {
                        iAllRoleBlood.Add(mHp.Key, 1);
                    }
                    iAllRoleHpRate.TeamBloodList = iAllRoleBlood;
                    iAllRoleHpRate.TeamEnergy = 0;
                    Singleton<ExperimentModule>.Ins.SetAllRoleHpRate(iAllRoleHpRate);
                }

                Singleton<LoadingViewModule>.Ins.Loading(false);
                // The callback runs after the loading screen is hidden and receives the server's
                // success flag.
                if (iCallBack != null)
                {
                    iCallBack(ibool);
                }
            });
        }, null);
    }
    // 重置 挑戰
    public void SendUseRestorePacket(Action<bool> iCallBack)
    {
        //重置完要更新
        mNeedUpdataUI = true;
        // The UI flag above is set before sending, so it is set even when the restore fails.
        UseRestore mUseRestore = new UseRestore();
        Singleton<NetWorkModule>.Ins.SendPacket(mUseRestore, (iRes) =>
        {
            if (iRes.UseRestoreRes.errorCode == 0)
            {
                // The server's new remaining count goes through SetAllReset, which clears the red
                // dot when it reaches 0.
                SetAllReset(iRes.UseRestoreRes.count);
                iCallBack(true);
            }
            else
            {
                // -3 shows the unachievable challenge message; every other error shows the generic
                // data error. The callback then gets false.
                if (iRes.UseRestoreRes.errorCode == -3)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_unachievable_challange), null);
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                }
                iCallBack(false);
            }
        });


    }
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
}
