/*
 * Computes the derived battle stats and combat power of roles before a fight, for stage,
 * special-section, trial, PVP and tool battles. Each InitBattleValueFor… entry point prepares the
 * player roster and an enemy dictionary keyed by wave number starting at 1. It runs InitRoleInfo
 * on each role and reports through a callback whose flag is true only when the roster array and
 * the dictionary are both non-empty. InitRoleInfo stores the role in m_calculateRole and then
 * calls the private getters, which all read that field, so they give meaningful results only right
 * after InitRoleInfo has set it. Bonuses from equipment, costumes, destiny, goddess and other
 * sources are summed as integers scaled by ValuePercent, then added as a percentage, passed
 * through a level-based diminishing-return formula, or stacked multiplicatively. FormulaRolePower
 * gives a combat-power number either from a role's quality, star, level, skills, equipment and
 * bonuses, or from an actor's live battle stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色戰鬥數值(含一開始、沒有戰鬥中)
/// </summary>
public class BattleValueFormula
{
	/// <summary>
	/// Shared instance, created lazily by Ins; the class also has a public constructor, so separate
	/// instances can exist, each with its own m_calculateRole and star-plus cache.
	/// </summary>
	static BattleValueFormula m_stc_BattleValueFormula;

	#region Constant
	public const float k = 0.00536f;
	public const float c = 900f;
	public const float E = 2f;
	/// <summary>
	/// Divisor of 100 used by both FormulaRolePower overloads: it scales bonusCPPercent values and
	/// divides the hit, dodge and block sum.
	/// </summary>
	public const float f = 100f;
	/// <summary>
	/// Scale for stored integer stat values: dividing by 10000 turns 2500 into 0.25, which is how
	/// percentage buffs, power rates, attack speed and star plus are read.
	/// </summary>
	public const float ValuePercent = 10000f;
	public const float OverFlowValueMax = 1f;
	#endregion


	/// <summary>
	/// Holds one enemy slot read from an EnemyGroupData by GetEnemyDataByPos: the resolved monster
	/// ID, the group's shared level and star, the slot's type data and its power coefficient.
	/// </summary>
	public class EnemyGroupMember
    {
		public int enemyID;
		public sbyte enemyLV;
		public sbyte enemyStar;

		public EnemyTypeData EliteData;

		/// <summary>
		/// Power coefficient in ValuePercent units; it becomes the role's ExtraPowerRate and then
		/// InitRoleInfo's power rate, so 15000 scales HP, attacks, defenses and base damage by 1.5.
		/// </summary>
		public int enemyPowerRate;
	}

	/// <summary>
	/// 星加成
	/// </summary>
	private List<RoleStarPlusData> mStarPlusData;
    /// <summary>
    /// 用來計算上下限
    /// </summary>
    private RoleMain m_calculateRole;

    /// <summary>
    /// Bases for the combat power formulas; each is raised to (value − 1) for a value such as
    /// quality, star or level, so a value of 1 or below leaves its factor at 1.
    /// </summary>
    public const float Quality_Power_Rate = 1.429969f;
    public const float Star_Power_Rate = 1.584893f;
    public const float Level_Power_Rate = 1.016390f;
    public const float Skill_Star_Power_Rate = 1.349282f;
    public const float Skill_Level_Power_Rate = 1.016390f;
    public const float EquipQuality_Power_Rate = 1.566976f;
    public const float EquipStar_Power_Rate = 1.851702f;
    public const float EquipLevel_Power_Rate = 1.025206f;
    public BattleValueFormula() { }
    /// <summary>
    /// Returns the shared instance, creating it on first access; all later calls get the same
    /// object and therefore share its m_calculateRole and star-plus cache.
    /// </summary>
    public static BattleValueFormula Ins
    {
        get
        {
            if (m_stc_BattleValueFormula == null)
            {
                m_stc_BattleValueFormula = new BattleValueFormula();
            }
            return m_stc_BattleValueFormula;
        }
    }

    /// <summary>
    /// 初始化，試煉場領護信息
    /// </summary>
    public void InitBattleValueForExperiment(int iBattleID, RoleMain[] iPlayer, Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        // Stats are written into the array returned by Get_CloneNewRoleMain, and that array, not
        // iPlayer, is passed to the callback. Player roles get the astrolabe step; the enemies
        // built below do not.
        RoleMain[] RoleMain = Singleton<RoleMainModule>.Ins.Get_CloneNewRoleMain(iPlayer);
        foreach (var item in RoleMain)
        {
            if (item != null)
            {
                InitRoleInfo(item, iNeedCalAstro: true);
            }
        }

        // Trial enemies form a single wave. Slot i of the section's five-slot list is kept only if
        // the trial module reports an HP rate above zero for team index i + 1, so defeated slots
        // drop out and later ones shift forward. Empty slots are null and are kept or dropped by
        // the same test.
        List<RoleMain> tmpEnemyTeamList_All = new List<RoleMain>();
        List<RoleMain> tmpEnemyTeamList = new List<RoleMain>();
        tmpEnemyTeamList_All.AddRange(GetExperimentSectionMonsterInfoList(iBattleID));
        for (int i = 0; i < tmpEnemyTeamList_All.Count; i++)
        {
            if (Singleton<ExperimentModule>.Ins.GetOneEnemyTeamHpRate(i + 1) > 0)
            {
                tmpEnemyTeamList.Add(tmpEnemyTeamList_All[i]);
            }
        }

        Dictionary<byte, RoleMain[]> Monster = new Dictionary<byte, RoleMain[]>();
        Monster.Add(1, tmpEnemyTeamList.ToArray());
        // Monster always holds key 1 here, so the success flag depends only on whether the cloned
        // roster is empty. With no callback nothing is reported, but the work is still done.
        if (iCallback != null && RoleMain.Length != 0 && Monster.Count != 0)
        {
            iCallback(true, RoleMain, Monster);
        }
        else if (iCallback != null)
        {
            iCallback(false, RoleMain, Monster);
        }
    }

    /// <summary>
    ///  取得PVP計算後的資料
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <param name="iDefender"></param>
    /// <param name="iCallback"></param>
    /// <param name="iNeedCal"></param>
    /// <returns></returns>
    public void InitBattleValueForPVP(RoleMain[] iPlayer, RoleMain[] iOpponent, Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback, bool iNeedCal = false)
    {
        // The player side is cloned and given the astrolabe step, as in the other modes.
        RoleMain[] RoleMain = Singleton<RoleMainModule>.Ins.Get_CloneNewRoleMain(iPlayer);
        // 數值計算
        foreach (var item in RoleMain)
        {
            if (item != null)
            {
                InitRoleInfo(item, iNeedCalAstro: true);
            }
        }

        Dictionary<byte, RoleMain[]> Monster = new Dictionary<byte, RoleMain[]>();
        // 取對手的 RoleMain，並進行計算
        if (iNeedCal)
        {
            foreach (var item in iOpponent)
            {
                if (item != null)
                {
                    InitRoleInfo(item);
                }
            }
        }

        // All opponents form wave 1, and the array passed in is the one stored.
        Monster.Add(1, iOpponent);
        if (iCallback != null && RoleMain.Length != 0 && Monster.Count != 0)
        {
            iCallback(true, RoleMain, Monster);
        }
        else if (iCallback != null)
        {
            iCallback(false, RoleMain, Monster);
        }
    }

    /// <summary>
    /// 初始化，關卡上陣角色，怪物信息
    /// </summary>
    /// <param name="mainBattleLevel"></param>
    public void InitBattleValueForPVE(RoleMain[] iPlayer, int iSectionID, Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        StageSectionData mSectionData = null;
        // Sections with an ID of 129000000 or above, and any section played while the stage
        // module's difficulty is Daily or Activity, are read from the special-section table and
        // wrapped in a StageSectionData. Others come straight from the stage-section table. If the
        // section ends up null, GetEnemyDataForWave returns an empty dictionary and the callback
        // gets false.
        if (iSectionID >= 129000000)
        {
            mSectionData = new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, iSectionID), true);
        }
        else
        {
            if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
            {
                mSectionData = new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, iSectionID), true);
            }
            else
            {
                mSectionData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(ExcelEnum.StageSectionData.sectionID, iSectionID);
            }
        }
        // The private overload does the shared work once the section is resolved.
        InitBattleValueForPVE(iPlayer, mSectionData, iCallback);
    }

    
    private void InitBattleValueForPVE(RoleMain[] iPlayer, StageSectionData iSectionData, Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        // Same roster handling as the other modes; enemies come keyed by wave from
        // GetEnemyDataForWave.
        RoleMain[] RoleMain = Singleton<RoleMainModule>.Ins.Get_CloneNewRoleMain(iPlayer);
        foreach (var item in RoleMain)
        {
            if (item != null)
            {
                InitRoleInfo(item, iNeedCalAstro: true);
            }
        }
        Dictionary<byte, RoleMain[]> Monster = GetEnemyDataForWave(iSectionData);
        // Success needs at least one wave key, so a section whose three groups are all null yields
        // a false callback even with players present.
        if (iCallback != null && RoleMain.Length != 0 && Monster.Count != 0)
        {
            iCallback(true, RoleMain, Monster);
        }
        else if (iCallback != null)
        {
            iCallback(false, RoleMain, Monster);
        }
    }

    /// <summary>
    /// 計算關卡怪物數值
    /// </summary>
    /// <param name="iSectionData"></param>
    /// <returns></returns>
    public Dictionary<byte, RoleMain[]> GetEnemyDataForWave(StageSectionData iSectionData)
    {
        // A null section is logged and answered with an empty dictionary rather than an exception.
        if (iSectionData == null) 
        {
            Debug.LogError("Section Data 為空請檢察 ~!!!");
            return new Dictionary<byte, RoleMain[]>();
        }
        // Exactly three groups are taken, one per wave; a null group keeps its place in the list
        // so the wave number stays i + 1.
        List<EnemyGroupData> enemyGroups = new List<EnemyGroupData>();
        if (iSectionData != null)
        {
            enemyGroups.Add(iSectionData.enemyGroup1);
            enemyGroups.Add(iSectionData.enemyGroup2);
            enemyGroups.Add(iSectionData.enemyGroup3);
        }

        Dictionary<byte, RoleMain[]> rMonster = new Dictionary<byte, RoleMain[]>();

        // The slot count per wave comes from the OneWaveMaxEnemys setting. GetEnemyDataByPos only
        // knows positions 0 to 4, so any higher position yields null and is skipped.
        var maxPoxCount = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.OneWaveMaxEnemys).value;

        for (int i = 0; i < enemyGroups.Count; i++)
        {
            List<RoleMain> getOneWaveSource = new List<RoleMain>();

            EnemyGroupData item = enemyGroups[i];

            // A null group adds no dictionary key, so wave keys can have gaps: with group 2 null,
            // the keys are 1 and 3.
            if (item == null)
            {
                Debug.LogWarning("enemyGroups 第" + (i + 1) + "筆   是空的");
                continue;
            }

            for (int iPos = 0; iPos < maxPoxCount; iPos++)
            {
                EnemyGroupMember enemyInfo = GetEnemyDataByPos(iPos, item);
                // Slots whose resolved ID is not positive are skipped, so a wave's array holds
                // only real enemies and may be empty while its key still exists.
                if (enemyInfo == null)
                {
                    continue;
                }

                int[] monsterLevels = new int[9] { enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV, enemyInfo.enemyLV };

                List<EnemyTypeData> ElitTypeData = new List<EnemyTypeData>();
                ElitTypeData.Add(enemyInfo.EliteData);

                // ToElite receives the group level both as the role level and as all nine entries
                // of the level array, plus a one-element type list holding this slot's type data.
                RoleMain roleMainInfo = RPSUtility.Convert.ToElite(enemyInfo.enemyID, enemyInfo.enemyStar, enemyInfo.enemyLV, monsterLevels, ElitTypeData);
                // ExtraPowerRate carries the slot coefficient into InitRoleInfo; a value of 0 or
                // below leaves the power rate at 1.
                roleMainInfo.ExtraPowerRate = enemyInfo.enemyPowerRate;

                // A missing InfoSetting is only logged with the role ID. The role still goes
                // through InitRoleInfo, whose getters read InfoSetting.
                if (roleMainInfo.InfoSetting == null)
                {
                    Debug.LogError(roleMainInfo.RoleMainID);
                }    

                InitRoleInfo(roleMainInfo, roleMainInfo.ExtraPowerRate);
                getOneWaveSource.Add(roleMainInfo);
            }
            // The wave key is the group's index plus one, cast to byte.
            rMonster.Add((byte)(i + 1), getOneWaveSource.ToArray());
        }
        return rMonster;
    }

    /// <summary>
    /// 試煉場，怪物處理
    /// </summary>
    /// <param name="iSectionID"></param>
    /// <returns></returns>
    public List<RoleMain> GetExperimentSectionMonsterInfoList(int iSectionID)
    {

        // The section supplies the level, star and quality shared by all five slots. The lineup,
        // found through the section's lineup ID, supplies the per-slot monster IDs, qualities,
        // types and power coefficients.
        ExperimentSectionData experimentSectionData = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(iSectionID);
        ExperimentAllSectionData tmpExperimentAllSectionData = Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(iSectionID);
        ExperimentLineupData experimentLineupData = Singleton<ExperimentModule>.Ins.GetExperimentLineupData(tmpExperimentAllSectionData.ExPerimentLineUpID);

        int[] monsterLevels = new int[9] { experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV, experimentSectionData.enemyLV };
        // 怪物ID
        List<int> MonsterIDList = new List<int>();
        List<EnemyTypeData> enemyTypeData = new List<EnemyTypeData>();
        List<int> enemyPowerCoef = new List<int>();

        // Each ID is offset by quality through GetRealMainID; an empty slot resolves to -1.
        MonsterIDList.Add(GetRealMainID(experimentLineupData.enemyLineupID.enemyID_1, experimentLineupData.enemyLineupID.enemyQuality_1, experimentSectionData.enemyQuality));
        MonsterIDList.Add(GetRealMainID(experimentLineupData.enemyLineupID.enemyID_2, experimentLineupData.enemyLineupID.enemyQuality_2, experimentSectionData.enemyQuality));
        MonsterIDList.Add(GetRealMainID(experimentLineupData.enemyLineupID.enemyID_3, experimentLineupData.enemyLineupID.enemyQuality_3, experimentSectionData.enemyQuality));
        MonsterIDList.Add(GetRealMainID(experimentLineupData.enemyLineupID.enemyID_4, experimentLineupData.enemyLineupID.enemyQuality_4, experimentSectionData.enemyQuality));
        MonsterIDList.Add(GetRealMainID(experimentLineupData.enemyLineupID.enemyID_5, experimentLineupData.enemyLineupID.enemyQuality_5, experimentSectionData.enemyQuality));

        enemyTypeData.Add(experimentLineupData.enemyLineupID.enemyType_1);
        enemyTypeData.Add(experimentLineupData.enemyLineupID.enemyType_2);
        enemyTypeData.Add(experimentLineupData.enemyLineupID.enemyType_3);
        enemyTypeData.Add(experimentLineupData.enemyLineupID.enemyType_4);
        enemyTypeData.Add(experimentLineupData.enemyLineupID.enemyType_5);

        enemyPowerCoef.Add(experimentLineupData.enemy1PowerCoef);
        enemyPowerCoef.Add(experimentLineupData.enemy2PowerCoef);
        enemyPowerCoef.Add(experimentLineupData.enemy3PowerCoef);
        enemyPowerCoef.Add(experimentLineupData.enemy4PowerCoef);
        enemyPowerCoef.Add(experimentLineupData.enemy5PowerCoef);

        // The array keeps one entry per lineup slot, so slot order matches the HP-rate index used
        // by InitBattleValueForExperiment; empty slots stay null.
        RoleMain[] enemyArray = new RoleMain[MonsterIDList.Count];

        int iPos = 0;

        foreach (int monsterID in MonsterIDList)
        {
            // An ID of 0 or below only produces a log line, and the slot stays null.
            if (monsterID <= 0)
            {
                Debug.Log("第" + (iPos + 1) + "隻怪物是空的");
            }
            else
            {
                List<EnemyTypeData> slotEnemyTypes = new List<EnemyTypeData>();
                slotEnemyTypes.Add(enemyTypeData[iPos]);
                // The RoleMain is built with position iPos + 1, the section's star and level, and
                // a one-element type list for this slot. It is then recalculated with its
                // coefficient as the power rate.
                enemyArray[iPos] = new RoleMain(iPos + 1, monsterID, (int)experimentSectionData.enemyStar, (int)experimentSectionData.enemyLV, monsterLevels, slotEnemyTypes);
                enemyArray[iPos].ExtraPowerRate = enemyPowerCoef[iPos];
                InitRoleInfo(enemyArray[iPos], enemyArray[iPos].ExtraPowerRate);
            }
            // iPos advances for empty slots too, which keeps it aligned with the five per-slot
            // lists.
            iPos++;
        }

        List<RoleMain> rLis = new List<RoleMain>();
        rLis.AddRange(enemyArray);

        return rLis;
    }

    /// <summary>
    /// Maps a slot index 0 to 4 onto the matching numbered fields of the group; level and star are
    /// shared by every slot. Any other index leaves the defaults with ID 0 and so returns null, as
    /// does a null group or a slot whose resolved ID is not positive.
    /// </summary>
    public EnemyGroupMember GetEnemyDataByPos(int iPos, EnemyGroupData iEnemyGroups)
    {
        if (iEnemyGroups == null)
        {
            return null;
        }

        EnemyGroupMember geData = new EnemyGroupMember();

        switch (iPos)
        {
            case 0:
                geData.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_1, iEnemyGroups.lineupID.enemyQuality_1, iEnemyGroups.enemyQuality);
                geData.enemyLV = iEnemyGroups.enemyLV;
                geData.enemyStar = iEnemyGroups.enemyStar;
                geData.EliteData = iEnemyGroups.lineupID.enemyType_1;
                geData.enemyPowerRate = iEnemyGroups.enemy1PowerCoef;
                break;
            case 1:
                geData.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_2, iEnemyGroups.lineupID.enemyQuality_2, iEnemyGroups.enemyQuality);
                geData.enemyLV = iEnemyGroups.enemyLV;
                geData.enemyStar = iEnemyGroups.enemyStar;
                geData.EliteData = iEnemyGroups.lineupID.enemyType_2;
                geData.enemyPowerRate = iEnemyGroups.enemy2PowerCoef;
                break;
            case 2:
                geData.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_3, iEnemyGroups.lineupID.enemyQuality_3, iEnemyGroups.enemyQuality);
                geData.enemyLV = iEnemyGroups.enemyLV;
                geData.enemyStar = iEnemyGroups.enemyStar;
                geData.EliteData = iEnemyGroups.lineupID.enemyType_3;
                geData.enemyPowerRate = iEnemyGroups.enemy3PowerCoef;
                break;
            case 3:
                geData.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_4, iEnemyGroups.lineupID.enemyQuality_4, iEnemyGroups.enemyQuality);
                geData.enemyLV = iEnemyGroups.enemyLV;
                geData.enemyStar = iEnemyGroups.enemyStar;
                geData.EliteData = iEnemyGroups.lineupID.enemyType_4;
                geData.enemyPowerRate = iEnemyGroups.enemy4PowerCoef;
                break;
            case 4:
                geData.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_5, iEnemyGroups.lineupID.enemyQuality_5, iEnemyGroups.enemyQuality);
                geData.enemyLV = iEnemyGroups.enemyLV;
                geData.enemyStar = iEnemyGroups.enemyStar;
                geData.EliteData = iEnemyGroups.lineupID.enemyType_5;
                geData.enemyPowerRate = iEnemyGroups.enemy5PowerCoef;
                break;
        }
        if (geData != null && geData.enemyID > 0)
        {
            return geData;
        }
        return null;
    }

    /// <summary>
    /// 取得怪物的MainID, 配合框體做位移, 這樣設計的好處是可以少打MainID的資料
    /// </summary>
    /// <param name="iLineUp"></param>
    /// <param name="iGroup"></param>
    /// <returns></returns>
    public int GetRealMainID(int iDefMainId, int iLineUpQ, int iGroupQ)
    {
        // Resolves an ID by adding a quality offset: the lineup slot's quality wins, then the
        // group's, otherwise the base ID is used as is. With base 3000, lineup quality 2 gives
        // 3002; lineup 0 and group 3 gives 3003; both 0 gives 3000. A base of 0 or below returns
        // -1, which callers read as an empty slot.
        int realMainID = -1;
        if (iDefMainId <= 0)
        {
            return realMainID;
        }
        if (iLineUpQ > 0)
        {
            realMainID = iDefMainId + iLineUpQ;
        }
        else if (iGroupQ > 0)
        {
            realMainID = iDefMainId + iGroupQ;
        }
        else
        {
            realMainID = iDefMainId;
        }
        return realMainID;
    }


    /// <summary>
    ///  測試工具呼叫 的介面(實作.PVP呼叫的介面) ..這樣名稱比較好查詢
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <param name="iEnemy"></param>
    /// <param name="iCallback"></param>
    /// <returns></returns>
    public void InitBattleValueForTool(RoleMain[] iPlayer, Dictionary<byte, RoleMain[]> iEnemy, Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {

        // Unlike the other modes, tool mode writes into the caller's arrays directly: players are
        // recalculated in place with the astrolabe step.
        foreach (var item in iPlayer)
        {
            if (item != null)
            {
                InitRoleInfo(item, iNeedCalAstro: true);
            }
        }

        // Every enemy of every wave is recalculated with its own ExtraPowerRate, and the same
        // dictionary instance is handed back through the callback.
        Dictionary<byte, RoleMain[]> Monster = iEnemy;

        foreach (var key in Monster.Keys)
        {
            foreach (RoleMain item in Monster[key])
            {
                InitRoleInfo(item, item.ExtraPowerRate);
            }
        }

        // The flag is false when the player array or the wave dictionary is empty.
        if (iCallback != null && iPlayer.Length != 0 && Monster.Count != 0)
        {
            iCallback(true, iPlayer, Monster);
        }
        else if (iCallback != null)
        {
            iCallback(false, iPlayer, Monster);
        }
    }

    /// <summary>
    /// 散裝的屬性計算, 這容易看與除錯 
    /// </summary>
    public void InitRoleInfo(RoleMain iRoleMain, int iPowerRate = -1, bool iNeedCalAstro = false)
    {
        // Null roles are ignored, which lets callers pass rosters with empty slots.
        if (iRoleMain == null)
        {
            return;
        }

        // The power rate defaults to 1; a positive iPowerRate is read in ValuePercent units, so
        // 12000 gives 1.2. It scales only HP, both attacks, both defenses and base damage; the
        // rate-type stats below are left unscaled.
        float rPowerRate = 1f;
        if (iPowerRate > 0)
        {
            rPowerRate = iPowerRate / ValuePercent;
            if (rPowerRate <= 0)
            {
                rPowerRate = 1;
            }
        }

        // Every private getter below reads this field, so it must be set before they run. It keeps
        // pointing at this role after the call, and the public getters GetTotalMagDef,
        // GetTotalCrit and GetTotalCritAmp then read it.
        m_calculateRole = iRoleMain;

        // This call runs before any stat is read, so the getters see the role as the destiny check
        // left it.
        Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(iRoleMain, true);

        // SET
        iRoleMain.GetBattleNumber().TotalHP = BattleFormula.FloatToInt(GetTotalRoleHP() * rPowerRate);           // 最大生命       double, de:1
        iRoleMain.GetBattleNumber().TotalPhysicalAtk = BattleFormula.FloatToInt(GetTotalPhysicalAtk() * rPowerRate);   // 物理攻擊       int, de:1
        iRoleMain.GetBattleNumber().TotalMagicAtk = BattleFormula.FloatToInt(GetTotalMagicAtk() * rPowerRate);       // 魔法攻擊		 int, de:1
        iRoleMain.GetBattleNumber().TotalPhyDef = BattleFormula.FloatToInt(GetTotalPhyDef() * rPowerRate);          // 物理防禦		 int, de:1
        iRoleMain.GetBattleNumber().TotalMagDef = BattleFormula.FloatToInt(GetTotalMagDef() * rPowerRate);          // 魔法防禦		 int, de:1
        iRoleMain.GetBattleNumber().TotalBaseDmg = BattleFormula.FloatToInt(GetTotalBaseDmg() * rPowerRate);         // 所有普攻傷害    attackAmp int, de:0
        // Damage amp and damage reduction are fractions from GetPecentageRate_Decrease, stacked
        // multiplicatively and not scaled by the power rate.
        iRoleMain.GetBattleNumber().TotalDmgAmp = GetTotalDmgAmp();                // 所有傷害倍率 dmgAmp float, de:0
        iRoleMain.GetBattleNumber().TotalDmgRdc = GetTotalDmgRdc();                // 系統傷害 dmgRdc float, de:0

        // These reductions come from GetTotalPhyDef and GetTotalMagDef recomputed inside, so they
        // use the defense before the power rate is applied, passed through the level-based
        // diminishing-return formula.
        iRoleMain.GetBattleNumber().TotalPhyDmgRdc = GetTotalPhyDmgRdc();          // 物理傷害減免
        iRoleMain.GetBattleNumber().TotalMagDmgRdc = GetTotalMagDmgRdc();          // 魔法傷害減免

        // Elemental attack and resistance are the role's own element value plus all summed buffs,
        // divided by ValuePercent: 1500 from the element setting and 500 from equipment give 0.2.
        iRoleMain.GetBattleNumber().TotalWaterElemAtk = GetTotalElem(ePropertyTypeData.waterAtk_per);    // 水屬性 int, waterAtk, new:覺,星,等,裝
        iRoleMain.GetBattleNumber().TotalEarthElemAtk = GetTotalElem(ePropertyTypeData.earthAtk_per);    // int
        iRoleMain.GetBattleNumber().TotalWindElemAtk = GetTotalElem(ePropertyTypeData.windAtk_per);      // int
        iRoleMain.GetBattleNumber().TotalFireElemAtk = GetTotalElem(ePropertyTypeData.fireAtk_per);      // int
        iRoleMain.GetBattleNumber().TotalLightElemAtk = GetTotalElem(ePropertyTypeData.lightAtk_per);    // int
        iRoleMain.GetBattleNumber().TotalDarkElemAtk = GetTotalElem(ePropertyTypeData.darkAtk_per);      // int

        iRoleMain.GetBattleNumber().TotalWaterElemRes = GetTotalElem(ePropertyTypeData.waterRes_per);  // 水屬性抗性 int
        iRoleMain.GetBattleNumber().TotalEarthElemRes = GetTotalElem(ePropertyTypeData.earthRes_per);  // int
        iRoleMain.GetBattleNumber().TotalWindElemRes = GetTotalElem(ePropertyTypeData.windRes_per);   // int
        iRoleMain.GetBattleNumber().TotalFireElemRes = GetTotalElem(ePropertyTypeData.fireRes_per);  // int
        iRoleMain.GetBattleNumber().TotalLightElemRes = GetTotalElem(ePropertyTypeData.lightRes_per);    // int
        iRoleMain.GetBattleNumber().TotalDarkElemRes = GetTotalElem(ePropertyTypeData.darkRes_per);      // int

        // Hit, crit and crit damage add the percentage sum to the diminishing-return value of the
        // flat sum; dodge instead stacks its parts multiplicatively.
        iRoleMain.GetBattleNumber().TotalHit = GetTotalHit();                      // 命中 hit, new:覺,星,等,裝, 畫面上顯示個位數是 % ~!!
        iRoleMain.GetBattleNumber().TotalDDg = GetTotalDDg();                      // 迴避 ddg
        iRoleMain.GetBattleNumber().TotalCrit = GetTotalCrit();       // 暴擊 crit var = crit_per
        iRoleMain.GetBattleNumber().TotalCritAmp = GetTotalCritAmp();       // 暴擊傷害

        // Penetration pairs the flat and _per types of the same kind through GetTotalDefPen.
        iRoleMain.GetBattleNumber().TotalPhyDefPen = GetTotalDefPen(ePropertyTypeData.pDefPen, ePropertyTypeData.pDefPen_per);
        iRoleMain.GetBattleNumber().TotalMagDefPen = GetTotalDefPen(ePropertyTypeData.mDefPen, ePropertyTypeData.mDefPen_per);

        iRoleMain.GetBattleNumber().TotalBlk = GetTotalBlk();                      // 格擋 blk
        iRoleMain.GetBattleNumber().TotalBlkRdc = GetTotalBlkRdc();                // 格傷減免
        iRoleMain.GetBattleNumber().TotalHealAmp = GetTotalHealAmp();              // 治療效果 healAmp
        iRoleMain.GetBattleNumber().TotalManaAmp = GetTotalManaAmp();              // 法力轉換 manaAmp
        // Base attack speed is the role's setting over ValuePercent; the added speed combines the
        // two haste sources multiplicatively.
        iRoleMain.GetBattleNumber().TotalAtkSpeed = GetTotalAtkSpeed();            // 攻撃速度
        iRoleMain.GetBattleNumber().TotalAtkAddSpeed = GetTotalAtkAddSpeed();       // 攻撃速度加成

        iRoleMain.GetBattleNumber().TotalHPRcv = GetTotalHPRcv();                  // 生命還復  hpRcv
        iRoleMain.GetBattleNumber().TotalMPRcv = GetTotalMPRcv();                  // 法術還復  mpRcv
        iRoleMain.GetBattleNumber().TotalCCRdc = GetTotalCCRdc();                  // 控制減免
        iRoleMain.GetBattleNumber().TotalCDHaste = GetTotalCDHaste();              // 技能冷卻
        iRoleMain.GetBattleNumber().TotalccTimeRes = GetTotalCCTimeRdc();          //控制時間減免
        iRoleMain.GetBattleNumber().TotalStarPlus = GetRoleForTypeValue(ePropertyTypeData.roleStarPlus) / ValuePercent;  // 星加乘數

        // Only the player rosters in this class pass true here; enemies and PVP opponents skip the
        // astrolabe passive step.
        if (iNeedCalAstro)
        {
            Singleton<AstrolabeModule>.Ins.SetNowAstroPassiveSkill(iRoleMain);
        }


    }

    #region private function

    /// <summary>
    /// 回傳所有加成+角色初始值
    /// </summary>
    /// <param name="iePropertyTypeData"></param>
    /// <param name="iParams_OtherBuff"></param>
    /// <returns></returns>
    private float GetSumBuff_Pecentage(ePropertyTypeData iePropertyTypeData, params int[] iParams_OtherBuff)
    {
        // Sums the integer values from equipment, costumes, destiny, astrolabe and goddess plus
        // any extra values, then divides by ValuePercent: equipment 1500 and costume 500 give 0.2.
        int buffValue_Equip = GetEquipForTypeValue(m_calculateRole, iePropertyTypeData);
        int buffValue_Costomes = GetCostomsForTypeValue(m_calculateRole, iePropertyTypeData);
        int buffValue_Destiny = GetDestinyForTypeValue(m_calculateRole.GetAllRoleDestiny(), iePropertyTypeData);
        int buffValue_Astrolabe = GetAstrolabeForTypeValue(iePropertyTypeData);
        int buffValue_Goddess = GetGoddessForTypeValue(m_calculateRole, iePropertyTypeData);
        int totalBuffValue = buffValue_Equip + buffValue_Costomes + buffValue_Destiny + buffValue_Astrolabe + buffValue_Goddess;

        foreach (int item in iParams_OtherBuff)
        {
            totalBuffValue += item;
        }

        return totalBuffValue / ValuePercent;
    }

    private int GetSumBuff_Const(ePropertyTypeData iePropertyTypeData, params int[] iParams_OtherBuff)
    {
        // 覺醒(命格)
        int buffValue_Equip = GetEquipForTypeValue(m_calculateRole, iePropertyTypeData);
        // The flat sum works like the percentage sum, but uses the gem source in place of goddess
        // and is returned as an integer without scaling.
        int buffValue_Costomes = GetCostomsForTypeValue(m_calculateRole, iePropertyTypeData);
        int buffValue_Destiny = GetDestinyForTypeValue(m_calculateRole.GetAllRoleDestiny(), iePropertyTypeData);
        int buffValue_Astrolabe = GetAstrolabeForTypeValue(iePropertyTypeData);
        int buffValue_Gem = GetGemForTypeValue(m_calculateRole, iePropertyTypeData);
        int totalBuffValue = buffValue_Equip + buffValue_Costomes + buffValue_Destiny + buffValue_Astrolabe + buffValue_Gem;

        foreach (int item in iParams_OtherBuff)
        {
            totalBuffValue += item;
        }
        return totalBuffValue;
    }

    // 正向值
    private int GetFinalValue_NormProperty(eGrowAbility ieGrowAbility, float iPercentageBuff, int iConsBuff)
    {
        // The result is floor(base × (1 + percentage) + flat): base 1000, percentage 0.25 and flat
        // 37 give 1287.
        int roleBasicValue = m_calculateRole.GetGrowValue(ieGrowAbility);
        return Mathf.FloorToInt(roleBasicValue * (1 + iPercentageBuff) + iConsBuff);
    }

    // 減算數值
    private float GetPecentageRate_Decrease(ePropertyTypeData iePropertyTypeData, params float[] iParams_OtherBuff)
    {
        // Each source becomes a fraction, and the sources stack multiplicatively: the result is 1
        // − Π(1 − x). Equipment 2000 and costume 1000 give 1 − 0.8 × 0.9 = 0.28, not 0.3, so the
        // total grows more slowly than a plain sum.
        float buffValue_Equip = GetEquipForTypeValue(m_calculateRole, iePropertyTypeData) / ValuePercent;
        float buffValue_Costomes = GetCostomsForTypeValue(m_calculateRole, iePropertyTypeData) / ValuePercent;
        float buffValue_Destiny = GetDestinyForTypeValue(m_calculateRole.GetAllRoleDestiny(), iePropertyTypeData) / ValuePercent;
        float buffValue_Astrolabe = GetAstrolabeForTypeValue(iePropertyTypeData) / ValuePercent;
        float buffValue_Goddess = GetGoddessForTypeValue(m_calculateRole, iePropertyTypeData) / ValuePercent;
        float totalBuffValue = (1f - buffValue_Equip) * (1f - buffValue_Costomes) * (1f - buffValue_Destiny) * (1f - buffValue_Astrolabe) * (1f - buffValue_Goddess);

        foreach (var item in iParams_OtherBuff)
        {
            // Extra values are cut to int and then read as basis points. A fractional value below
            // 1 truncates to 0, so it is skipped.
            int paramesValue = (int)item;
            if (paramesValue != 0)
            {
                totalBuffValue *= (1f - paramesValue / ValuePercent);
            }
        }
        return 1f - totalBuffValue;
    }


    // 計算公用區 -- Start

    /// <summary>
    /// 屬性加成參數 (一般很多計算屬性值、都用Percent 屬性加成、計算)
    /// </summary>
    /// <param name="iePropertyType_Percent"></param>
    /// <returns></returns>
    private float CalculateProperty_Percent(ePropertyTypeData iePropertyType_Percent)
    {
        // For a percentage stat, the role's own base value from GetRoleForTypeValue is added as
        // one more source before the division by ValuePercent.
        return GetSumBuff_Pecentage(iePropertyType_Percent, GetRoleForTypeValue(iePropertyType_Percent));
    }

    /// <summary>
    /// 屬性值加算 Diminishing_Return_Formula  Sum_Const
    /// </summary>
    /// <param name="iePropertyTypeData_Const"></param>
    /// <returns></returns>
    private float CalculateProperty_Const(ePropertyTypeData iePropertyTypeData_Const)
    {
        // For a flat stat, the unscaled flat sum is passed to BattleFormula's diminishing-return
        // formula together with the role's level.
        return Diminishing_Return_Formula(GetSumBuff_Const(iePropertyTypeData_Const));
    }

    private float Diminishing_Return_Formula(float iSum_N)
    {
        return BattleFormula.Diminishing_Return_Formula(iSum_N, m_calculateRole.Level);
    }

    /// <summary>
    /// 屬性加成參數 + 屬性值加算
    /// </summary>
    /// <param name="iePropertyType_Percent"></param>
    /// <param name="iePropertyTypeData_Const"></param>
    /// <returns></returns>
    private float CalculateProperty_PercentAndCosnt(ePropertyTypeData iePropertyType_Percent, ePropertyTypeData iePropertyTypeData_Const)
    {
        // The two parts are simply added, so percentage and flat contributions combine linearly,
        // unlike the multiplicative stacking in GetPecentageRate_Decrease.
        return CalculateProperty_Percent(iePropertyType_Percent) + CalculateProperty_Const(iePropertyTypeData_Const);
    }

    // 計算公用區 -- End


    /// <summary>
    /// 最大生命
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <returns></returns>
    private int GetTotalRoleHP()
    {
        int hpRate_destiny = 0;

        // A zero extra value is passed, so the result is only the standard sources.
        float percentageBuff = GetSumBuff_Pecentage(ePropertyTypeData.hpMax_per, hpRate_destiny);
        int constBuff = GetSumBuff_Const(ePropertyTypeData.hpMax);

        // The HP base is the role's growth value for HP; the attack and defense getters below
        // follow the same pattern with their own growth ability.
        return GetFinalValue_NormProperty(eGrowAbility.HP, percentageBuff, constBuff);
    }

    /// <summary>
    /// 取得物理攻擊
    /// </summary>
    /// <returns></returns>
    private int GetTotalPhysicalAtk()
    {
        int atkRate_destiny = 0;

        float percentageBuff = GetSumBuff_Pecentage(ePropertyTypeData.pAtk_per, atkRate_destiny);
        int constBuff = GetSumBuff_Const(ePropertyTypeData.pAtk);

        return GetFinalValue_NormProperty(eGrowAbility.physicalAtk, percentageBuff, constBuff);
    }

    /// <summary>
    /// 取得魔法攻擊
    /// </summary>
    /// <returns></returns>
    private int GetTotalMagicAtk()
    {
        int atkRate_destiny = 0;
        float percentageBuff = GetSumBuff_Pecentage(ePropertyTypeData.mAtk_per, atkRate_destiny);
        int constBuff = GetSumBuff_Const(ePropertyTypeData.mAtk);

        return GetFinalValue_NormProperty(eGrowAbility.magicAtkGrow, percentageBuff, constBuff);
    }

    /// <summary>
    /// 取得物理防禦
    /// </summary>
    /// <returns></returns>
    private int GetTotalPhyDef()
    {
        int defRate_destiny = 0;

        float percentageBuff = GetSumBuff_Pecentage(ePropertyTypeData.pDef_per, defRate_destiny);
        int constBuff = GetSumBuff_Const(ePropertyTypeData.pDef);

        return GetFinalValue_NormProperty(eGrowAbility.physicalDefGrow, percentageBuff, constBuff);
    }

    /// <summary>
    /// 取得魔法防禦
    /// </summary>
    /// <returns>magDef</returns>
    public int GetTotalMagDef() // 給 PVP 使用 (PVP 的獨立出來運算)
    {
        // This getter is public, but like the private ones it reads m_calculateRole, so it returns
        // the magic defense of the role last passed to InitRoleInfo.
        int defRate_destiny = 0;

        float percentageBuff = GetSumBuff_Pecentage(ePropertyTypeData.mDef_per, defRate_destiny);
        int constBuff = GetSumBuff_Const(ePropertyTypeData.mDef);

        return GetFinalValue_NormProperty(eGrowAbility.magicDefGrow, percentageBuff, constBuff);
    }

    /// <summary>
    /// 基礎傷害 attackAmp
    /// </summary>
    /// <returns></returns>
    private int GetTotalBaseDmg()
    {
        // Base damage is a flat integer: the role's base-damage growth value is added to the flat
        // sources, with no diminishing return and no division.
        return GetSumBuff_Const(ePropertyTypeData.baseDmg, GetRoleForTypeValue(ePropertyTypeData.baseDmg)); // attackAmp_destiny
    }


    /// <summary>
    /// dmgAmp
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <returns></returns>
    private float GetTotalDmgAmp()
    {
        float dmgAmp_destiny = 0f; // dmgAmp_destiny
        // dmgAmp sources stack multiplicatively through GetPecentageRate_Decrease; the zero extra
        // value is skipped there.
        return GetPecentageRate_Decrease(ePropertyTypeData.dmgAmp, dmgAmp_destiny);
    }

    /// <summary>
    /// 區塊: dmgRdc 系統傷害 = 受到攻擊的總數值  這邊與 PVP 是兩個計算。 PVP 的額外處理
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <returns></returns>
    private float GetTotalDmgRdc()
    {
        float rSumDef = GetSysDmgRdc();

        return rSumDef;
    }

    /// <summary>
    /// 區塊: dmgRdc 系統傷害 = 受到攻擊的總數值  這邊與 PVP 是兩個計算。 PVP 的額外處理
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <returns></returns>
    private float GetSysDmgRdc()
    {
        float dmgRdc_destiny = 0f; // dmgRdc_destiny

        return GetPecentageRate_Decrease(ePropertyTypeData.dmgRdc, dmgRdc_destiny);
    }

    /// <summary>
    /// 物理防禦轉換為傷害減免 區塊
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <returns></returns>
    private float GetTotalPhyDmgRdc()
    {
        float rFinalValue = GetStatPhyDmgRdc();
        return rFinalValue;
    }

    private float GetStatPhyDmgRdc()
    {
        // The computed physical defense is passed to the diminishing-return formula at the role's
        // level, so this reduction has no buff sources of its own.
        return Diminishing_Return_Formula(GetTotalPhyDef());
    }

    /// <summary>
    /// 魔法防禦轉換為傷害減免
    /// </summary>
    /// <param name="iCharacter"></param>
    /// <returns></returns>
    private float GetTotalMagDmgRdc()
    {
        float rFinalValue = GetStatMagDmgRdc();
        return rFinalValue;
    }

    private float GetStatMagDmgRdc()
    {
        return Diminishing_Return_Formula(GetTotalMagDef());
    }

    /// <summary>
    /// 屬性加成 (中間會[先扣除]限制在 0 以下才進入計算屬性)
    /// </summary>
    /// <param name="iPropertyType">屬性名稱</param>
    /// <returns></returns>
    private float GetTotalElem(ePropertyTypeData iPropertyType)
    {
        return CalculateProperty_Percent(iPropertyType);
    }

    /// <summary>
    /// 命中
    /// </summary>
    /// <returns></returns>
    private float GetTotalHit()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.hit_per, ePropertyTypeData.hit);
    }

    /// <summary>
    /// 總迴避
    /// </summary>
    /// <returns></returns>
    private float GetTotalDDg() // PVP 使用
    {
        // Flat dodge first goes through the diminishing-return formula, then is scaled back up by
        // ValuePercent and stacked with the percentage sources and the role's own dodge. Inside,
        // the extra value is truncated to int, so 0.123456 becomes 1234 and counts as 0.1234.
        float rConstDdg = CalculateProperty_Const(ePropertyTypeData.ddg);

        return GetPecentageRate_Decrease(ePropertyTypeData.ddg_per, GetRoleForTypeValue(ePropertyTypeData.ddg_per), rConstDdg * ValuePercent);
    }

    /// <summary>
    /// 暴擊
    /// </summary>
    /// <returns></returns>
    public float GetTotalCrit() // 給 PVP 使用
    {
        // Public for PVP use, but it reads m_calculateRole like the rest, so it must be called
        // only after InitRoleInfo for the role wanted.
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.crit_per, ePropertyTypeData.crit);
    }

    /// <summary>
    /// 暴擊傷害
    /// </summary>
    /// <returns></returns>
    public float GetTotalCritAmp() // 給 PVP 使用
    {
        // Same dependence on m_calculateRole as GetTotalCrit.
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.critDmg_per, ePropertyTypeData.critAmp);
    }

    /// <summary>
    /// 穿透
    /// </summary>
    private float GetTotalDefPen(ePropertyTypeData iPropertyType, ePropertyTypeData iPropertyTypePer)
    {
        // The argument order is swapped here: the percentage type goes first into
        // CalculateProperty_PercentAndCosnt.
        return CalculateProperty_PercentAndCosnt(iPropertyTypePer, iPropertyType);
    }

    /// <summary>
    /// 格擋
    /// </summary>
    /// <returns></returns>
    private float GetTotalBlk()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.blk_per, ePropertyTypeData.blk);
    }

    /// <summary>
    /// 格傷減免
    /// </summary>
    /// <returns></returns>
    private float GetTotalBlkRdc()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.blkRdc_per, ePropertyTypeData.blkRdc);
    }


    /// <summary>
    /// 治療效果
    /// </summary>
    /// <returns></returns>
    private float GetTotalHealAmp()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.healAmp_per, ePropertyTypeData.healAmp);
    }

    /// <summary>
    /// 法力轉換
    /// </summary>
    /// <returns></returns>
    private float GetTotalManaAmp()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.manaAmp_per, ePropertyTypeData.manaAmp);
    }

    /// <summary>
    /// 攻速 (角色的基礎)
    /// </summary>
    /// <returns></returns>
    private float GetTotalAtkSpeed()
    {
        // InfoSetting must be non-null here; an atkSpeed of 15000 gives 1.5.
        var def = m_calculateRole.InfoSetting.atkSpeed;

        return def / ValuePercent;
    }

    /// <summary>
    ///  攻速附加
    /// </summary>
    /// <returns></returns>
    private float GetTotalAtkAddSpeed()
    {
        return GetAtkHaste();
    }
    private float GetAtkHaste()
    {
        float rRPlus = CalculateProperty_Percent(ePropertyTypeData.atkHaste_per);
        float rCPlus = CalculateProperty_Const(ePropertyTypeData.atkHaste);

        // Percentage and flat haste stack multiplicatively: 0.3 and 0.5 give 1 − 0.7 × 0.5 = 0.65.
        float rMaxValue = 1 - ((1 - rRPlus) * (1 - rCPlus));

        return rMaxValue;
    }

    /// <summary>
    /// 技能冷卻
    /// </summary>
    /// <returns></returns>
    private float GetTotalCDHaste()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.cdHaste_per, ePropertyTypeData.cdHaste);
    }

    /// <summary>
    /// 生命還復
    /// </summary>
    /// <returns></returns>
    private float GetTotalHPRcv()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.hprcv_per, ePropertyTypeData.hpRcv);
    }
    /// <summary>
    /// 法術還復
    /// </summary>
    private float GetTotalMPRcv()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.mprcv_per, ePropertyTypeData.mpRcv);
    }

    /// <summary>
    /// 控制時間減免
    /// </summary>
    /// <returns></returns>
    private float GetTotalCCTimeRdc()
    {
        // This stat has only a percentage part: the role's ccTimeRes_per plus buffs, over
        // ValuePercent, with no flat type.
        return CalculateProperty_Percent(ePropertyTypeData.ccTimeRes);
    }

    /// <summary>
    /// 控制減免
    /// </summary>
    /// <returns></returns>
    private float GetTotalCCRdc()
    {
        return CalculateProperty_PercentAndCosnt(ePropertyTypeData.ccRes_per, ePropertyTypeData.ccRes);
    }



    /// <summary>
    /// 裝備屬性加成
    /// </summary>
    /// <param name="iRoleMain"></param>
    private int GetEquipForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        int rTotalValue = 0;

        // For each worn equipment, every property matching the type adds BaseValue plus
        // RoundDownToInt of equipLV × StrenValue: base 100 with strengthen 2.5 at level 10 adds
        // 125. Null slots are skipped.
        foreach (var item in iRoleMain.WearedEquips)
        {
            if (item != null)
            {
                EquipPropertyBuff[] rProperties = item.EquipDataSetting.GetPropertyBuff();
                foreach (EquipPropertyBuff prop in rProperties)
                {
                    if (prop.IsSameProperty(iPropertyType))
                    {
                        rTotalValue += prop.BaseValue + RPSUtility.Convert.RoundDownToInt(item.equipLV * RPSUtility.Convert.ToDouble(prop.StrenValue));
                    }
                }
            }
        }

        return rTotalValue;
    }

    /// <summary>
    /// 取得命格總值
    /// </summary>
    /// <param name="iRoleDestiny"></param>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    private int GetDestinyForTypeValue(List<RoleDestiny> iRoleDestiny, ePropertyTypeData iPropertyType)
    {
        // Null or empty destiny lists give 0.
        if (iRoleDestiny == null || iRoleDestiny.Count == 0)
        {
            return 0;
        }

        int rTotalValue = 0;

        foreach (var item in iRoleDestiny)
        {
            if (item.IsActive())
            {
                if (item.DestinySetting.FatePropertys == null || item.DestinySetting.FatePropertys.Count == 0)
                {
                    continue;
                }

                foreach (var prop in item.DestinySetting.FatePropertys)
                {
                    // Only active destinies count, and only properties that match the type and are
                    // flagged as percentage; this filter applies even when called from
                    // GetSumBuff_Const.
                    if (prop.IsSameProperty(iPropertyType) && prop.IsPercentage())
                    {
                        rTotalValue += prop.Value;
                    }
                }
            }
        }

        return rTotalValue;
    }

    /// <summary>
    /// 星盤屬性加成
    /// </summary>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    private int GetAstrolabeForTypeValue(ePropertyTypeData iPropertyType)
    {
        return 0;
    }

    /// <summary>
    /// 寶石屬性加成
    /// </summary>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    private int GetGemForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        return 0;
    }


    /// <summary>
    /// 角色本身的屬性值
    /// </summary>
    private int GetRoleForTypeValue(ePropertyTypeData iPropertyType)
    {
        // Returns the role's own base value for a property type: growth values for HP, attacks,
        // defenses and base damage, InfoSetting for rate types, and ElementSetting for elements.
        // Resistance types read the *Def_per fields. Types not listed give 0.
        switch (iPropertyType)
        {
            case ePropertyTypeData.atkHaste:
                return m_calculateRole.InfoSetting.atkSpeed;

            case ePropertyTypeData.hpMax:
                return m_calculateRole.GetGrowValue(eGrowAbility.HP);

            case ePropertyTypeData.pAtk:
                return m_calculateRole.GetGrowValue(eGrowAbility.physicalAtk);
            case ePropertyTypeData.mAtk:
                return m_calculateRole.GetGrowValue(eGrowAbility.magicAtkGrow);
            case ePropertyTypeData.pDef:
                return m_calculateRole.GetGrowValue(eGrowAbility.physicalDefGrow);
            case ePropertyTypeData.mDef:
                return m_calculateRole.GetGrowValue(eGrowAbility.magicDefGrow);

            case ePropertyTypeData.hit_per:         // hit (命中) 
                return m_calculateRole.InfoSetting.hit_per;

            case ePropertyTypeData.ddg_per:
                return m_calculateRole.InfoSetting.ddg_per;
            case ePropertyTypeData.crit_per:
                return m_calculateRole.InfoSetting.crit_per;
            case ePropertyTypeData.critDmg_per:
                return m_calculateRole.InfoSetting.critDmg_per;
            case ePropertyTypeData.blk_per:
                return m_calculateRole.InfoSetting.blk_per;
            case ePropertyTypeData.blkRdc_per:
                return m_calculateRole.InfoSetting.blkRdc_per;
            case ePropertyTypeData.hprcv_per:
                return m_calculateRole.InfoSetting.hpRcv_per;
            case ePropertyTypeData.mprcv_per:
                return m_calculateRole.InfoSetting.mpRcv_per;
            case ePropertyTypeData.healAmp_per:
                return m_calculateRole.InfoSetting.healAmp_per;
            case ePropertyTypeData.manaAmp_per:
                return m_calculateRole.InfoSetting.manaAmp_per;
            case ePropertyTypeData.ccRes_per:
                return m_calculateRole.InfoSetting.ccRes_per;


            case ePropertyTypeData.waterAtk_per:
                return m_calculateRole.ElementSetting.waterAtk_per;
            case ePropertyTypeData.earthAtk_per:
                return m_calculateRole.ElementSetting.earthAtk_per;
            case ePropertyTypeData.windAtk_per:
                return m_calculateRole.ElementSetting.windAtk_per;
            case ePropertyTypeData.fireAtk_per:
                return m_calculateRole.ElementSetting.fireAtk_per;
            case ePropertyTypeData.lightAtk_per:
                return m_calculateRole.ElementSetting.lightAtk_per;
            case ePropertyTypeData.darkAtk_per:
                return m_calculateRole.ElementSetting.darkAtk_per;

            case ePropertyTypeData.waterRes_per:
                return m_calculateRole.ElementSetting.waterDef_per;
            case ePropertyTypeData.earthRes_per:
                return m_calculateRole.ElementSetting.earthDef_per;
            case ePropertyTypeData.windRes_per:
                return m_calculateRole.ElementSetting.windDef_per;
            case ePropertyTypeData.fireRes_per:
                return m_calculateRole.ElementSetting.fireDef_per;
            case ePropertyTypeData.lightRes_per:
                return m_calculateRole.ElementSetting.lightDef_per;
            case ePropertyTypeData.darkRes_per:
                return m_calculateRole.ElementSetting.darkDef_per;

            case ePropertyTypeData.baseDmg:
                return m_calculateRole.GetGrowValue(eGrowAbility.baseDmg);

            case ePropertyTypeData.ccTimeRes:
                return m_calculateRole.InfoSetting.ccTimeRes_per;

            case ePropertyTypeData.roleStarPlus:
                // The star-plus table is loaded once and cached in mStarPlusData for all later
                // roles.
                if (mStarPlusData == null)
                {
                    mStarPlusData = Singleton<SettingsModule>.Ins.GetSettingsData<RoleStarPlusData>();
                }
                // The row must match both the role's star group and its current star level; with
                // no such row, the bonus is 0.
                var mRoleStarPlusData = mStarPlusData.Find(x => x.roleStarGroup == m_calculateRole.InfoSetting.starPlusGroup.roleStarGroup && x.roleNowStar == m_calculateRole.StarLv);
                if (mRoleStarPlusData != null)
                {
                    return mRoleStarPlusData.roleStarPlus_per;
                }
                return 0;
        }
        return 0;
    }

    /// <summary>
    /// 時裝屬性加成
    /// </summary>
    /// <param name="iRole"></param>
    /// <param name="iType"></param>
    /// <returns></returns>
    private int GetCostomsForTypeValue(RoleMain iRole, ePropertyTypeData iType)
    {

        List<PropertyType> rPropertyType = new List<PropertyType>();

        // Roles the player owns (matched by serial ID) with no backup costume list pass null to
        // the costume module; every other role passes its BackupAllCostumes.
        if (Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(iRole.serialID) && iRole.BackupAllCostumes == null)
        {
            rPropertyType = Singleton<CostumeModule>.Ins.wardrobeBuffValue(iRole, null);
        }
        else
        {
            rPropertyType = Singleton<CostumeModule>.Ins.wardrobeBuffValue(iRole, iRole.BackupAllCostumes);
        }

        // 沒有時裝
        if (rPropertyType == null || rPropertyType.Count == 0)
        {
            return 0;
        }

        int rValue = 0;

        foreach (var item in rPropertyType)
        {
            // Only entries whose Id equals the numeric value of the property type are summed.
            if (item.Id.Equals((int)iType))
            {
                rValue += item.Value;
            }
        }

        return rValue;
    }

    /// <summary>
    /// 女神負重加成
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    private int GetGoddessForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        // The buff list comes from the goddess module as a whole, so the same totals apply to
        // whichever role is being calculated.
        var totalPropertyBuff = Singleton<GoddessModule>.Ins.GoddessBuffValue();

        if (totalPropertyBuff == null || totalPropertyBuff.Count.Equals(0))
        {
            return 0;
        }

        int rValue = 0;

        foreach (var item in totalPropertyBuff)
        {
            if (item.Id.Equals((int)iPropertyType))
            {
                rValue += item.Value;
            }
        }
        return rValue;
    }
    #endregion


    /// <summary>
    /// 角色戰力計算
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int FormulaRolePower(RoleMain iRoleMain)
    {
        if (iRoleMain == null)
        {
            return 0;
        }
        float BasicPower = 0;
        float EquipPower = 0;
        float SkillPower = 0f;
        float Qualification = iRoleMain.GetQualification();
        // Basic power = bonusCPPercent / 100 × qualification × 5 × Quality_Power_Rate^(quality −
        // 1) × Star_Power_Rate^(star − 1) × Level_Power_Rate^(level − 1). Each exponent is clamped
        // to 0 when its value is 0 or below, so a role at quality, star and level 1 gets just
        // bonusCPPercent / 100 × qualification × 5.
        BasicPower = iRoleMain.RoleDataSetting.bonusCPPercent / f * (Qualification * 5) * Mathf.Pow(Quality_Power_Rate, (iRoleMain.GetCurrentQuality() > 0) ? (iRoleMain.GetCurrentQuality() - 1) : 0) * Mathf.Pow(Star_Power_Rate, (iRoleMain.StarLv > 0) ? (iRoleMain.StarLv - 1) : 0) * Mathf.Pow(Level_Power_Rate, (iRoleMain.Level > 0) ? (iRoleMain.Level - 1) : 0);
        Skill[] rSkills = iRoleMain.GetUpgardeSkills();
        // The first pass counts the skills the role's quality unlocks: a skill counts when
        // ReqRoleQuality is at most quality − 1 (or 0 when quality is 0 or below). The count is
        // needed before the second pass because it enters every skill's term.
        int hasSkillCount = 0;
        for (int i = 0; i < rSkills.Length; i++)
        {
            if (rSkills[i] != null)
            {
                if (rSkills[i].ReqRoleQuality <= ((iRoleMain.GetCurrentQuality() > 0) ? (iRoleMain.GetCurrentQuality() - 1) : 0))
                {
                    hasSkillCount++;
                }
            }
        }
        for (int i = 0; i < rSkills.Length; i++)
        {
            Skill skill = rSkills[i];
            if (skill != null)
            {
                if (skill.ReqRoleQuality <= ((iRoleMain.GetCurrentQuality() > 0) ? (iRoleMain.GetCurrentQuality() - 1) : 0))
                {
                    // Each unlocked skill adds its bonusCPPercent / 100 × qualification × 5, times
                    // (5n / √5)^(1/9) raised to quality − 1 where n is the unlocked count, times
                    // Skill_Star_Power_Rate^(star − 1) and Level_Power_Rate^(skill level − 1).
                    // With one unlocked skill, 5n / √5 is √5.
                    SkillPower += (skill.SkillData.defSkillData.bonusCPPercent / f * Qualification * 5) * Mathf.Pow(Mathf.Pow(5 * hasSkillCount / Mathf.Pow(5, 0.5f), 0.11111111f), (iRoleMain.GetCurrentQuality() > 0) ? (iRoleMain.GetCurrentQuality() - 1) : 0) * Mathf.Pow(Skill_Star_Power_Rate, (iRoleMain.StarLv > 0) ? (iRoleMain.StarLv - 1) : 0) * Mathf.Pow(Level_Power_Rate, (skill.Level > 0) ? (skill.Level - 1) : 0);
                }
            }
        }

        // Equipment power is the sum of GetFightingPower over the worn, non-null items.
        for (int i = 0; i < iRoleMain.WearedEquips.Length; i++)
        {
            if (iRoleMain.WearedEquips[i] != null)
            {
                EquipPower += iRoleMain.WearedEquips[i].GetFightingPower();
            }
        }
        int rTotalValue = BattleFormula.FloatToInt(BasicPower + EquipPower + SkillPower + 0.99f);

        // Flat and percentage bonuses are gathered from active destinies and owned costumes; both
        // read the costumesCPBonus fields of their settings.
        int rDestinyCPBonus = 0;
        int rDestinyCPBonusPercent = 0;
        List<RoleDestiny> rDestiny = iRoleMain.GetAllRoleDestiny();
        foreach (var item in rDestiny)
        {
            if (item != null && item.IsActive())
            {
                rDestinyCPBonus += item.DestinySetting.costumesCPBonus;
                rDestinyCPBonusPercent += item.DestinySetting.costumesCPBonusPercent;
            }
        }

        int rCostumesCPBonus = 0;
        int rCostumesCPBonusPercent = 0;
        List<Costume> rCostumes = Singleton<CostumeModule>.Ins.GetAllHaveCostumes(iRoleMain);

        foreach (var item in rCostumes)
        {
            if (item != null)
            {
                rCostumesCPBonus += item.CostumesDataSetting.costumesCPBonus;
                rCostumesCPBonusPercent += item.CostumesDataSetting.costumesCPBonusPercent;
            }
        }

        // Percentage bonuses are in ValuePercent units and are applied before the flat bonuses:
        // 1000 power with 500 percent points and 20 flat gives 1000 × 1.05 + 20 = 1070.
        rTotalValue = BattleFormula.FloatToInt(rTotalValue * (1 + (rDestinyCPBonusPercent + rCostumesCPBonusPercent) / ValuePercent) + (rDestinyCPBonus + rCostumesCPBonus));

        // A non-positive total is logged with the role's name, and a negative value is then
        // returned as 0.
        if (rTotalValue <= 0)
        {
            Debug.LogError("總戰力 <= 0 : " + iRoleMain.Name);
        }

        return rTotalValue < 0 ? 0 : rTotalValue;
    }

    /// <summary>
    /// 角色的戰鬥參數運
    /// </summary>
    /// <param name="iActor"></param>
    /// <returns></returns>
    public int FormulaRolePower(Actor iActor)
    {
        int rValue = 0;

        // A null actor gives 0.
        if (iActor == null)
        {
            return rValue;
        }

        // Power from live battle data = HP + 2 × (both attacks + both defenses) + (hit + dodge +
        // block) / 100 + (sum of the six resistances) / 200.
        int hp = iActor.actorData.MaxHP;

        int AttackPhysic = iActor.actorData.pAtk;
        int AttackMagic = iActor.actorData.mAtk;

        int DefPhysic = iActor.actorData.pDef;
        int DefMagic = iActor.actorData.mDef;

        float Hit = iActor.actorData.TotalHit;
        float Ddg = iActor.actorData.TotalDodge;
        float Blk = iActor.actorData.TotalBlk;

        float WaterElemRes = iActor.actorData.WaterElemRes;
        float EarthElemRes = iActor.actorData.EarthElemRes;
        float WindElemRes = iActor.actorData.WindElemRes;
        float FireElemRes = iActor.actorData.FireElemRes;
        float LightElemRes = iActor.actorData.LightElemRes;
        float DarkElemRes = iActor.actorData.DarkElemRes;

        // The sum is a float, so Convert.ToInt32 rounds it to the nearest integer, with halves
        // going to the even one. HP 5000, attacks 300 and 200, defenses 150 and 100, hit 95, dodge
        // 5, block 0 and resistances summing 400 give 5000 + 1500 + 1 + 2 = 6503.
        rValue =
            Convert.ToInt32(
                hp +
                (AttackPhysic + AttackMagic + DefPhysic + DefMagic) * 2 +
                (Hit + Ddg + Blk) / f +
                (WaterElemRes + EarthElemRes + WindElemRes + FireElemRes + LightElemRes + DarkElemRes) / 200);

        return rValue;
    }
}
