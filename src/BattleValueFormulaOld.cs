/*
 * Builds the battle-ready stat snapshot for player and enemy roles and computes a power score for
 * display. Each InitBattleValueFor* entry point clones or takes the player roles, gathers enemies
 * into a dictionary keyed by wave number, runs InitRoleInfo on every role, and hands both sides to
 * a callback with a success flag. InitRoleInfo fills every Total field of a role's battle number
 * by calling one GetTotal* method per stat. Those methods add up equipment, destiny, costume,
 * goddess, role-table and, when requested, astrolabe values, most of them stored in
 * ten-thousandths. FormulaRolePower scores a role from its quality, star, level, skills,
 * equipment, destiny and costumes, and a second overload scores a runtime actor. All of this is
 * reached through the lazily created Ins instance, which also holds the cached star-bonus table.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using ExcelEnum;

/// <summary>
/// 客戶端:戰值公式
/// </summary>
public class BattleValueFormulaOld
{
    //RPG戰值 :  角色展示用(陣型頁)
    //ＦＯＲＭＵＬＡ :  [(主屬性總值) * (1 + 其他來源加成) / 10000 * (characters.number * (6 + characters.number) / 2)* 100]/ 10
    public const float k = 0.00536f;
    public const float c = 900f;
    public const float E = 2f;
    public const float f = 100f;
    /// <summary>
    /// Divisor for table values stored in ten-thousandths: dividing by it turns 2500 into 0.25 and
    /// 10000 into 1.0. Percentage stats and the extra power rate given to InitRoleInfo go through
    /// it before use.
    /// </summary>
    public const float ValuePercent = 10000f;
    public const float OverFlowValueMax = 1f;// 1%
    /// <summary>
    /// Star-bonus table cache. It is filled from SettingsModule the first time GetRoleForTypeValue
    /// is asked for roleStarPlus and reused after that. Because callers go through the one Ins
    /// instance, the table is read only once for that instance.
    /// </summary>
    List<RoleStarPlusData> mStarPlusData;
    /// <summary>
    /// Static switch for the Debug.Log output in the power helper methods; it starts false and
    /// nothing in this class sets it.
    /// </summary>
    static bool LogOpenOfClose = false;
    //戰力公式(經驗法則)
    public const float Quality_Power_Rate = 1.429969f;
    /// <summary>
    /// Quality_Power_Rate, Star_Power_Rate, Level_Power_Rate and the two skill rates are bases for
    /// Mathf.Pow in FormulaRolePower. Each is raised to the number of steps above the first
    /// quality, star or level. For example star 3 multiplies by Star_Power_Rate squared, about
    /// 2.512, while star 1 or 0 multiplies by 1.
    /// </summary>
    public const float Star_Power_Rate = 1.584893f;
    public const float Level_Power_Rate = 1.01639f;
    public const float Skill_Star_Power_Rate = 1.349282f;
    public const float Skill_Level_Power_Rate = 1.01639f;
    public const float EquipQuality_Power_Rate = 1.566976f;
    public const float EquipStar_Power_Rate = 1.851702f;
    public const float EquipLevel_Power_Rate = 1.025206f;

    //=======================================================================================================================//
    static BattleValueFormulaOld m_BattleValueFormula = null;
    /// <summary>
    /// Creates the shared instance on the first read and returns that same object on every later
    /// read, so the mStarPlusData cache is kept between calls.
    /// </summary>
    public static BattleValueFormulaOld Ins
    {
        get
        {
            if (m_BattleValueFormula == null)
            {
                m_BattleValueFormula = new BattleValueFormulaOld();
            }
            return m_BattleValueFormula;
        }
    }

    /// <summary>
    /// 體線 
    /// I.P Trial
    /// </summary>
    public void InitBattleValueForExperiment(int iBattleID, RoleMain[] iPlayer, System.Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        //角色複製
        var newPlayer = Singleton<RoleMainModule>.Ins.Get_CloneNewRoleMain(iPlayer);
        // Stats are recalculated on the roles returned by Get_CloneNewRoleMain, not on iPlayer,
        // and iNeedCalAstro is set so the astrolabe bonuses and passive are included. Null entries
        // are skipped.
        foreach (var rolemain in newPlayer)
        {
            if (rolemain != null)
            {
                InitRoleInfo(rolemain, -1, true);
            }
        }
        // iTempEnemyList holds all five lineup slots in order, nulls included, so its index lines
        // up with the 1-based team number used by GetOneEnemyTeamHpRate. newEnemy collects only
        // the slots that pass the HP check.
        List<RoleMain> iTempEnemyList = new List<RoleMain>();
        List<RoleMain> newEnemy = new List<RoleMain>();

        //設定enemy
        iTempEnemyList.AddRange(GetExperimentSectionMonsterInfoList(iBattleID));
        // Slot i is kept only when ExperimentModule reports a team HP rate above zero for team i +
        // 1. A slot at zero drops out and later survivors move down, so newEnemy's indices no
        // longer match slot numbers. For example, rates 0, 5000 and 10000 for teams 1 to 3 keep
        // slots 2 and 3 at indices 0 and 1.
        for (int i = 0; i < iTempEnemyList.Count; i++)
        {
            if (Singleton<ExperimentModule>.Ins.GetOneEnemyTeamHpRate(i + 1) > 0)
                newEnemy.Add(iTempEnemyList[i]);
        }
        //屬性不是Key值dic
        Dictionary<byte, RoleMain[]> enemy = new Dictionary<byte, RoleMain[]>();
        // All experiment enemies go into a single wave keyed 1, so enemy.Count is always 1. The
        // success flag below therefore depends only on the callback being set and newPlayer having
        // at least one entry, even when newEnemy is empty.
        enemy.Add(1, newEnemy.ToArray());
        if (iCallback != null && (newPlayer.Length > 0 && enemy.Count > 0))
        {
            iCallback(true, newPlayer, enemy);
        }
        else
        {
            // The failure branch still hands over the cloned players and the enemy dictionary that
            // were built.
            iCallback(false, newPlayer, enemy);
        }
    }

    /// <summary>
    /// PVP
    /// </summary>
    public void InitBattleValueForPVP(RoleMain[] iPlayer, RoleMain[] iOpponent, System.Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback, bool iNeedCal = false)
    {
        // As in the experiment path, only the clones receive recalculated stats; this method does
        // not write to iPlayer.
        var newPlayer = Singleton<RoleMainModule>.Ins.Get_CloneNewRoleMain(iPlayer);
        foreach (var rolemain in newPlayer)
        {
            if (rolemain != null)
            {
                InitRoleInfo(rolemain, -1, true);
            }
        }

        //屬性不是Key值dic
        Dictionary<byte, RoleMain[]> iEnemy = new Dictionary<byte, RoleMain[]>();

        // Opponent roles are recalculated only when iNeedCal is true, and then in place on the
        // iOpponent objects without cloning. iNeedCalAstro is false for them, so the module-wide
        // astrolabe values read by GetAstrolabeForTypeValue are left out of their totals.
        if (iNeedCal)
        {
            foreach (var rolemain in iOpponent)
            {
                if (rolemain != null)
                    InitRoleInfo(rolemain, -1, false);
            }
        }

        // The opponent array becomes wave 1 whether or not it was recalculated, so iEnemy.Count is
        // always 1 and success depends on newPlayer alone.
        iEnemy.Add(1, iOpponent);
        //enemy

        if (iCallback != null && (newPlayer.Length > 0 && iEnemy.Count > 0))
        {
            iCallback(true, newPlayer, iEnemy);
        }
        else
        {
            iCallback(false, newPlayer, iEnemy);
        }
    }

    /// <summary>
    /// PVE部分
    /// </summary>
    /// <param name="iPlayer"></param>
    /// <param name="iSectionID"></param>
    /// <param name="iCallback"></param>
    public void InitBattleValueForPVE(RoleMain[] iPlayer, int iSectionID, System.Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        StageSectionData section = null;

        //主庫找不到，使用副本庫資訊
        if (iSectionID >= 129000000)
        {
            section = new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, iSectionID), true);
        }
        else
        {
            // Below that threshold, the Daily and Activity difficulties also read
            // SpecialSectionData; only the other difficulties use the StageSectionData table
            // directly.
            if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)//每日關卡
            {
                section = new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, iSectionID), true);
            }
            else
            {
                section = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(ExcelEnum.StageSectionData.sectionID, iSectionID);
            }
        }

        // If section is null here, GetEnemyDataForWave logs an error and returns an empty
        // dictionary, and the callback receives false.
        InitBattleValueForPVE(iPlayer, section, iCallback);
    }
    /// <summary>
    /// PVE部分
    /// </summary>
    /// <param name="iPlayer"></param>
    /// <param name="iOpponent"></param>
    /// <param name="iCallback"></param>
    void InitBattleValueForPVE(RoleMain[] iPlayer, StageSectionData iSectionData, System.Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        //角色複製
        var newPlayer = Singleton<RoleMainModule>.Ins.Get_CloneNewRoleMain(iPlayer);
        // Player clones are recalculated with the astrolabe. The enemies are built and
        // recalculated inside GetEnemyDataForWave, so both sides carry fresh Total values by the
        // time the callback runs.
        foreach (var rolemain in newPlayer)
        {
            if (rolemain != null)
            {
                InitRoleInfo(rolemain, -1, true);
            }
        }

        //屬性不是Key值dic
        Dictionary<byte, RoleMain[]> iEnemy = GetEnemyDataForWave(iSectionData);
        //enemy
        if (iCallback != null && (newPlayer.Length > 0 && iEnemy.Count > 0))
        {
            // Success needs a callback, at least one player slot and at least one wave. A section
            // whose three enemy groups are all null gives an empty dictionary and so reports
            // false.
            iCallback(true, newPlayer, iEnemy);
        }
        else
        {
            iCallback(false, newPlayer, iEnemy);
        }
    }

    /// <summary>
    /// Turns a section's three enemy groups into RoleMain arrays keyed by wave number 1 to 3. Each
    /// role is built with RPSUtility.Convert.ToElite and recalculated through InitRoleInfo with its
    /// table power coefficient.
    /// </summary>
    public Dictionary<byte, RoleMain[]> GetEnemyDataForWave(StageSectionData iSectionData)
    {
        if(iSectionData == null)
        {
            Debug.LogError("Section Data 為空請檢察 ~!!!");
            // A new empty dictionary is returned rather than null, so callers can still read Count
            // and get 0.
            return new Dictionary<byte, RoleMain[]>();

        }

        List<EnemyGroupData> enemyGroups = new List<EnemyGroupData>();
        if (iSectionData != null)
        {
            // The order enemyGroup1, 2, 3 fixes the wave keys: list index i becomes key i + 1
            // below.
            enemyGroups.Add(iSectionData.enemyGroup1);//一波次
            enemyGroups.Add(iSectionData.enemyGroup2);//二波次
            enemyGroups.Add(iSectionData.enemyGroup3);//三波次
        }


        Dictionary<byte, RoleMain[]> newDic = new Dictionary<byte, RoleMain[]>();
        // Number of positions probed per wave, read from OtherSettingsData. GetEnemyDataByPos only
        // recognises positions 0 to 4, so a value above 5 probes extra positions that return null,
        // and a value below 5 leaves the later lineup slots unread.
        int iMaxSize = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.OneWaveMaxEnemys).value;

        //怪物解析
        for (int i = 0; i < enemyGroups.Count; i++)
        {
            List<RoleMain> wave_new = new List<RoleMain>();

            EnemyGroupData data = enemyGroups[i];
            // A missing group only logs a warning and is skipped, so its key is never added. With
            // group 2 null the dictionary holds keys 1 and 3; callers must not assume the keys are
            // consecutive.
            if (data == null)
            {
                Debug.LogWarning("enemyGroups 第" + (i + 1) + "筆   是空的");
                continue;
            }

            //怪物解析
            for (int index = 0; index < iMaxSize; index++)
            {
                // Null means the position is outside 0 to 4 or its resolved enemy ID is not
                // positive. Such positions are left out of the wave array, so array indices do not
                // always match lineup positions.
                EnemyGroupMember member = GetEnemyDataByPos(index, data);
                if (member == null)
                    continue;

                // Nine skill level slots are filled, all with the same value, matching the
                // nine-entry array built in GetExperimentSectionMonsterInfoList.
                int[] skillLv = new int[9];
                for (int j = 0; j < skillLv.Length; j++)
                {
                    skillLv[j] = member.enemyLV;//技能Lv取敵人Lv
                }

                // ToElite takes a list of elite data; only this member's single entry is passed.
                List<EnemyTypeData> EliteData = new List<EnemyTypeData>();
                EliteData.Add(member.EliteData);
                //從以前為Read方法，現改為Get
                RoleMain m = RPSUtility.Convert.ToElite(member.enemyID, member.enemyStar, member.enemyLV, skillLv, EliteData);
                // The raw table coefficient is stored on the role before InitRoleInfo, so
                // InitBattleValueForTool can later apply it again from rolemain.ExtraPowerRate. In
                // InitRoleInfo, 10000 leaves the stats unchanged and 15000 multiplies HP, attacks,
                // defences and base damage by 1.5.
                m.ExtraPowerRate = member.enemyPowerRate;

                // A missing InfoSetting is only logged with the role ID. Execution continues into
                // InitRoleInfo, which reads InfoSetting for several stats.
                if(m.InfoSetting == null)
                {
                    Debug.LogError(m.RoleMainID);
                }

                // Enemies are calculated without the astrolabe, because the astrolabe lookup
                // returns the module's current values and is not tied to this role.
                InitRoleInfo(m, m.ExtraPowerRate);
                wave_new.Add(m);
            }
            // The wave array is stored even when it is empty. A group whose positions all resolve
            // to null still produces its key, with a zero-length array.
            newDic.Add((byte)(i + 1), wave_new.ToArray());
        }
        return newDic;
    }

    /// <summary>
    /// 取得實驗場敵人資訊
    /// </summary>
    public List<RoleMain> GetExperimentSectionMonsterInfoList(int iSectionID)
    {
        // Enemy level, star and fallback quality come from sectionData. The five enemy IDs, types
        // and power coefficients come from the lineup found through
        // allSectionData.ExPerimentLineUpID.
        ExperimentSectionData sectionData = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(iSectionID);
        ExperimentAllSectionData allSectionData = Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(iSectionID);
        ExperimentLineupData lineupData = Singleton<ExperimentModule>.Ins.GetExperimentLineupData(allSectionData.ExPerimentLineUpID);

        //技能等級
        int[] skilllv = new int[9];
        // All nine skill levels equal the section's enemy level, shared by every enemy in the
        // lineup.
        for (int i = 0; i < skilllv.Length; i++)
        {
            skilllv[i] = sectionData.enemyLV;//技能Lv取敵人Lv
        }

        List<int> List_enemyID = new List<int>();
        List<EnemyTypeData> List_EliteData = new List<EnemyTypeData>();
        List<int> List_enemyPowerRate = new List<int>();
        
        // Each lineup slot resolves its final ID with its own lineup quality first and the
        // section's enemyQuality as the fallback. An unset slot ID gives -1, which the loop below
        // treats as empty.
        List_enemyID.Add(GetRealMainID(lineupData.enemyLineupID.enemyID_1, lineupData.enemyLineupID.enemyQuality_1, sectionData.enemyQuality));
        List_enemyID.Add(GetRealMainID(lineupData.enemyLineupID.enemyID_2, lineupData.enemyLineupID.enemyQuality_2, sectionData.enemyQuality));
        List_enemyID.Add(GetRealMainID(lineupData.enemyLineupID.enemyID_3, lineupData.enemyLineupID.enemyQuality_3, sectionData.enemyQuality));
        List_enemyID.Add(GetRealMainID(lineupData.enemyLineupID.enemyID_4, lineupData.enemyLineupID.enemyQuality_4, sectionData.enemyQuality));
        List_enemyID.Add(GetRealMainID(lineupData.enemyLineupID.enemyID_5, lineupData.enemyLineupID.enemyQuality_5, sectionData.enemyQuality));

        List_EliteData.Add(lineupData.enemyLineupID.enemyType_1);
        List_EliteData.Add(lineupData.enemyLineupID.enemyType_2);
        List_EliteData.Add(lineupData.enemyLineupID.enemyType_3);
        List_EliteData.Add(lineupData.enemyLineupID.enemyType_4);
        List_EliteData.Add(lineupData.enemyLineupID.enemyType_5);

        // The three lists are filled in slot order 1 to 5 and read through the same tempIndex
        // below, so their orders must stay in step.
        List_enemyPowerRate.Add(lineupData.enemy1PowerCoef);
        List_enemyPowerRate.Add(lineupData.enemy2PowerCoef);
        List_enemyPowerRate.Add(lineupData.enemy3PowerCoef);
        List_enemyPowerRate.Add(lineupData.enemy4PowerCoef);
        List_enemyPowerRate.Add(lineupData.enemy5PowerCoef);

        // Sized to the five slots. Empty slots stay null, so each element's index equals its slot
        // number minus one.
        RoleMain[] newWave = new RoleMain[List_enemyID.Count];

        int tempIndex = 0;
        foreach (int m_enemyID in List_enemyID)
        {
            // Non-positive IDs, including the -1 from GetRealMainID, are skipped. tempIndex still
            // advances so the following enemies keep their slot positions.
            if (m_enemyID <= 0)
            {
                Debug.Log("第" + (tempIndex + 1) + "隻怪物是空的");
                tempIndex += 1;
                continue;
            }

            List<EnemyTypeData> List_EliteData_temp = new List<EnemyTypeData>();
            List_EliteData_temp.Add(List_EliteData[tempIndex]);
            // The 1-based slot number is passed as the first constructor argument. Star and level
            // are shared by all slots, while the elite type belongs to this slot only.
            newWave[tempIndex] = new RoleMain(tempIndex + 1, m_enemyID, sectionData.enemyStar, sectionData.enemyLV, skilllv, List_EliteData_temp);
            newWave[tempIndex].ExtraPowerRate = List_enemyPowerRate[tempIndex];
            // Each enemy's stats are scaled by its slot coefficient; for example, an
            // enemy3PowerCoef of 12000 gives 1.2 times the HP, attack, defence and base damage
            // values. Astrolabe values are not applied.
            InitRoleInfo(newWave[tempIndex], newWave[tempIndex].ExtraPowerRate);

            tempIndex += 1;
        }
        List<RoleMain> newList = new List<RoleMain>();
        // AddRange copies the nulls too, so the returned list has one entry per slot and
        // InitBattleValueForExperiment can map index i to team i + 1.
        newList.AddRange(newWave);
        return newList;
    }

    /// <summary>
    /// 依照位置尋找EnemyGroupMember
    /// </summary>
    /// <param name="iPos"></param>
    /// <param name="iEnemyGroups"></param>
    /// <returns></returns>
    public EnemyGroupMember GetEnemyDataByPos(int iPos, EnemyGroupData iEnemyGroups)
    {
        // Returns null for a null group. Otherwise it fills an EnemyGroupMember from the lineup
        // slot for iPos, where positions 0 to 4 stand for slots 1 to 5.
        if (iEnemyGroups == null)
        {
            return null;
        }

        EnemyGroupMember member = new EnemyGroupMember();

        // Each case reads the slot's ID, lineup quality and type through lineupID and the slot's
        // power coefficient from the group. Level, star and fallback quality are the same for
        // every slot of the group.
        switch (iPos)
        {
            case 0:
                member.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_1, iEnemyGroups.lineupID.enemyQuality_1, iEnemyGroups.enemyQuality);
                member.enemyLV = iEnemyGroups.enemyLV;
                member.enemyStar = iEnemyGroups.enemyStar;
                member.EliteData = iEnemyGroups.lineupID.enemyType_1;
                member.enemyPowerRate = iEnemyGroups.enemy1PowerCoef;
                break;
            case 1:
                member.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_2, iEnemyGroups.lineupID.enemyQuality_2, iEnemyGroups.enemyQuality);
                member.enemyLV = iEnemyGroups.enemyLV;
                member.enemyStar = iEnemyGroups.enemyStar;
                member.EliteData = iEnemyGroups.lineupID.enemyType_2;
                member.enemyPowerRate = iEnemyGroups.enemy2PowerCoef;
                break;
            case 2:
                member.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_3, iEnemyGroups.lineupID.enemyQuality_3, iEnemyGroups.enemyQuality);
                member.enemyLV = iEnemyGroups.enemyLV;
                member.enemyStar = iEnemyGroups.enemyStar;
                member.EliteData = iEnemyGroups.lineupID.enemyType_3;
                member.enemyPowerRate = iEnemyGroups.enemy3PowerCoef;
                break;
            case 3:
                member.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_4, iEnemyGroups.lineupID.enemyQuality_4, iEnemyGroups.enemyQuality);
                member.enemyLV = iEnemyGroups.enemyLV;
                member.enemyStar = iEnemyGroups.enemyStar;
                member.EliteData = iEnemyGroups.lineupID.enemyType_4;
                member.enemyPowerRate = iEnemyGroups.enemy4PowerCoef;
                break;
            case 4:
                member.enemyID = GetRealMainID(iEnemyGroups.lineupID.enemyID_5, iEnemyGroups.lineupID.enemyQuality_5, iEnemyGroups.enemyQuality);
                member.enemyLV = iEnemyGroups.enemyLV;
                member.enemyStar = iEnemyGroups.enemyStar;
                member.EliteData = iEnemyGroups.lineupID.enemyType_5;
                member.enemyPowerRate = iEnemyGroups.enemy5PowerCoef;
                break;
            // Any other position leaves member.enemyID at its default 0, so the check below
            // returns null.
            default:
                break;
        }

        // The enemyID > 0 test also rejects the -1 that GetRealMainID returns for an unset slot.
        if (member != null && member.enemyID > 0)
        {
            return member;
        }

        return null;
    }
    /// <summary>
    /// 取得敵方真實待的id
    /// DefMainID = Monster Table 裡的 enemyID，LineUpQuality = LineUpTable 裡的Quality，GroupQuality = Stage InputID 裡的Quality加總
    /// </summary>
    /// <param name="iDefMainId"></param>
    /// <param name="iLineUpQ"></param>
    /// <param name="iGroupQ"></param>
    /// <returns></returns>
    public int GetRealMainID(int iDefMainId, int iLineUpQ, int iGroupQ)
    {
        // Starts at -1, so a base ID of 0 or less returns -1, which callers treat as an empty
        // slot. Otherwise the lineup quality is added if it is positive, else the group quality if
        // that is positive, else the base ID is kept. Base 1000 with lineup quality 3 and group
        // quality 2 gives 1003; lineup 0 and group 2 gives 1002; both 0 gives 1000. The two
        // qualities are never added together.
        int m_RealMainID = -1;
        if (iDefMainId <= 0)
            return m_RealMainID;

        if (iLineUpQ > 0)
        {
            m_RealMainID = iDefMainId + iLineUpQ;
        }
        else if (iGroupQ > 0)
        {
            m_RealMainID = iDefMainId + iGroupQ;
        }
        else
        {
            m_RealMainID = iDefMainId;
        }
        return m_RealMainID;
    }

    /// <summary>
    /// Recalculates the given roles in place, without cloning. Players get the astrolabe; every
    /// enemy in every wave uses the power coefficient already stored in its ExtraPowerRate.
    /// </summary>
    public void InitBattleValueForTool(RoleMain[] iPlayer, Dictionary<byte, RoleMain[]> iEnemy, System.Action<bool, RoleMain[], Dictionary<byte, RoleMain[]>> iCallback)
    {
        //更新角色基礎資訊
        foreach (var rolemain in iPlayer)
        {
            if (rolemain != null)
            {
                InitRoleInfo(rolemain, -1, true);
            }
        }
        Dictionary<byte, RoleMain[]> enemy = iEnemy;
        // Each wave's roles are recalculated with their own stored ExtraPowerRate, so the
        // coefficients set when the enemies were built are applied again on every run.
        foreach (var key in enemy.Keys)
        {
            foreach (var rolemain in enemy[key])
            {
                InitRoleInfo(rolemain, rolemain.ExtraPowerRate);
            }
        }
        // Success requires a callback, at least one player slot and at least one wave key.
        if (iCallback != null && (iPlayer.Length > 0 && enemy.Count > 0))
        {
            iCallback(true, iPlayer, enemy);
        }
        else
        {
            iCallback(false, iPlayer, enemy);
        }
    }

    // ========================================================================================================================================
    // 計算各項屬性
    // ========================================================================================================================================
    /// <summary>
    /// 初始流程
    /// </summary>
    public void InitRoleInfo(RoleMain iRoleMain, int iPowerRate = -1, bool iNeedCalAstro = false)
    {
        // Writes every Total field on the role's battle number. Only HP, the two attacks, the two
        // defences and base damage are multiplied by the power rate; all ratio stats are stored
        // unscaled. A null role is ignored.
        if (iRoleMain != null)
        {
            //玩家設定
            float m_ExtraPowerRate = 1f;
            // iPowerRate is in ten-thousandths, and only a positive value changes the multiplier.
            // -1 (the default) and 0 leave 1.0, 15000 gives 1.5, and 5000 gives 0.5, so a 2000 HP
            // enemy ends with 1000.
            if (iPowerRate > 0)
            {
                m_ExtraPowerRate = iPowerRate / ValuePercent;
                if (m_ExtraPowerRate <= 0f)
                    m_ExtraPowerRate = 1f;
            }

            // Called before any total is computed, so the destiny-based contributions below read
            // the role's destiny list after this check.
            Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(iRoleMain, true);
            //HP
            iRoleMain.GetBattleNumber().TotalHP = BattleFormula.FloatToInt(GetTotalRoleHP(iRoleMain, iNeedCalAstro) * m_ExtraPowerRate);
            //物理攻擊
            iRoleMain.GetBattleNumber().TotalPhysicalAtk = BattleFormula.FloatToInt(GetTotalPhysicalAtk(iRoleMain, iNeedCalAstro) * m_ExtraPowerRate);
            //魔法攻擊
            iRoleMain.GetBattleNumber().TotalMagicAtk = BattleFormula.FloatToInt(GetTotalMagicAtk(iRoleMain, iNeedCalAstro) * m_ExtraPowerRate);
            //物理防禦
            iRoleMain.GetBattleNumber().TotalPhyDef = BattleFormula.FloatToInt(GetTotalPhyDef(iRoleMain, iNeedCalAstro) * m_ExtraPowerRate);
            //魔法防禦
            iRoleMain.GetBattleNumber().TotalMagDef = BattleFormula.FloatToInt(GetTotalMagDef(iRoleMain, iNeedCalAstro) * m_ExtraPowerRate);

            // 所有區塊的傷害應用跟減傷 (毒 詛咒 灼燒傷害除外)

            //傷害量(百分)
            iRoleMain.GetBattleNumber().TotalDmgAmp = GetTotalDmgAmp(iRoleMain, iNeedCalAstro);
            //傷害減免(百分)
            iRoleMain.GetBattleNumber().TotalDmgRdc = GetTotalDmgRdc(iRoleMain, iNeedCalAstro);
            // dmg_rdc 系統減傷 + 近戰(物理減傷) + 遠程(魔法減傷)
            
            //物理減傷(近戰)(百分)
            iRoleMain.GetBattleNumber().TotalPhyDmgRdc = GetTotalPhyDmgRdc(iRoleMain);
            //魔法減傷(遠程)(百分)
            iRoleMain.GetBattleNumber().TotalMagDmgRdc = GetTotalMagDmgRdc(iRoleMain);

            //(1) 水系攻擊力
            iRoleMain.GetBattleNumber().TotalWaterElemAtk = GetTotalElemAtk(iRoleMain, ePropertyTypeData.waterAtk_per, iNeedCalAstro);
            //(2) 塵系攻擊力
            iRoleMain.GetBattleNumber().TotalEarthElemAtk = GetTotalElemAtk(iRoleMain, ePropertyTypeData.earthAtk_per, iNeedCalAstro);
            //(3) 風系攻擊力
            iRoleMain.GetBattleNumber().TotalWindElemAtk = GetTotalElemAtk(iRoleMain, ePropertyTypeData.windAtk_per, iNeedCalAstro);
            //(4)火系攻擊力
            iRoleMain.GetBattleNumber().TotalFireElemAtk = GetTotalElemAtk(iRoleMain, ePropertyTypeData.fireAtk_per, iNeedCalAstro);
            //(5)光系攻擊力
            iRoleMain.GetBattleNumber().TotalLightElemAtk = GetTotalElemAtk(iRoleMain, ePropertyTypeData.lightAtk_per, iNeedCalAstro);
            //(6)暗系攻擊力
            iRoleMain.GetBattleNumber().TotalDarkElemAtk = GetTotalElemAtk(iRoleMain, ePropertyTypeData.darkAtk_per, iNeedCalAstro);

            //(1) 水系防禦力:對方的水系攻擊力*(1-水系防禦力)
            iRoleMain.GetBattleNumber().TotalWaterElemRes = GetTotalElemRes(iRoleMain, ePropertyTypeData.waterRes_per, iNeedCalAstro);
            //(2) 塵系防禦力:對方的塵系攻擊力*(1-塵系防禦力)
            iRoleMain.GetBattleNumber().TotalEarthElemRes = GetTotalElemRes(iRoleMain, ePropertyTypeData.earthRes_per, iNeedCalAstro);
            //(3) 風系防禦力:對方的風系攻擊力*(1-風系防禦力)
            iRoleMain.GetBattleNumber().TotalWindElemRes = GetTotalElemRes(iRoleMain, ePropertyTypeData.windRes_per, iNeedCalAstro);
            //(4)火系防禦力:對方的火系攻擊力*(1-火系防禦力)
            iRoleMain.GetBattleNumber().TotalFireElemRes = GetTotalElemRes(iRoleMain, ePropertyTypeData.fireRes_per, iNeedCalAstro);
            //(5)光系防禦力:對方的光系攻擊力*(1-光系防禦力)
            iRoleMain.GetBattleNumber().TotalLightElemRes = GetTotalElemRes(iRoleMain, ePropertyTypeData.lightRes_per, iNeedCalAstro);
            //(6)暗系防禦力:對方的暗系攻擊力*(1-暗系防禦力)
            iRoleMain.GetBattleNumber().TotalDarkElemRes = GetTotalElemRes(iRoleMain, ePropertyTypeData.darkRes_per, iNeedCalAstro);
            /////////基礎四維
            //命中
            iRoleMain.GetBattleNumber().TotalHit = GetTotalHit(iRoleMain, iNeedCalAstro);
            //迴避
            iRoleMain.GetBattleNumber().TotalDDg = GetTotalDDg(iRoleMain, iNeedCalAstro);
            //暴擊
            iRoleMain.GetBattleNumber().TotalCrit = GetTotalCrit(iRoleMain, iNeedCalAstro);
            //暴傷
            iRoleMain.GetBattleNumber().TotalCritAmp = GetTotalCritAmp(iRoleMain, iNeedCalAstro);

            //穿透
            iRoleMain.GetBattleNumber().TotalPhyDefPen = GetTotalDefPen(iRoleMain, ePropertyTypeData.pDefPen, ePropertyTypeData.pDefPen_per, iNeedCalAstro);
            // Magic penetration pairs the flat mDefPen with mDefPen_per, just as the physical line
            // above pairs pDefPen with pDefPen_per. GetTotalDefPen combines the two parts.
            iRoleMain.GetBattleNumber().TotalMagDefPen = GetTotalDefPen(iRoleMain, ePropertyTypeData.mDefPen, ePropertyTypeData.mDefPen_per, iNeedCalAstro);
            //格/cd
            //格檔
            iRoleMain.GetBattleNumber().TotalBlk = GetTotalBlk(iRoleMain, iNeedCalAstro);
            //破格
            iRoleMain.GetBattleNumber().TotalBlkRdc = GetTotalBlkRdc(iRoleMain, iNeedCalAstro);
            //治療加強
            iRoleMain.GetBattleNumber().TotalHealAmp = GetTotalHealAmp(iRoleMain, iNeedCalAstro);
            //MP加強
            iRoleMain.GetBattleNumber().TotalManaAmp = GetTotalManaAmp(iRoleMain, iNeedCalAstro);
            //速度:
            iRoleMain.GetBattleNumber().TotalAtkSpeed = GetTotalAtkSpeed(iRoleMain);
            //加速GetTotalAtkAddSpeed
            iRoleMain.GetBattleNumber().TotalAtkAddSpeed = GetTotalAtkAddSpeed(iRoleMain, iNeedCalAstro);
            //生命回復(手續費)
            iRoleMain.GetBattleNumber().TotalHPRcv = GetTotalHPRcv(iRoleMain, iNeedCalAstro);
            //魔法回復(手續費)
            iRoleMain.GetBattleNumber().TotalMPRcv = GetTotalMPRcv(iRoleMain, iNeedCalAstro);
            //CC減免
            iRoleMain.GetBattleNumber().TotalCCRdc = GetTotalCCRdc(iRoleMain, iNeedCalAstro);
            //cdHaste
            iRoleMain.GetBattleNumber().TotalCDHaste = GetTotalCDHaste(iRoleMain, iNeedCalAstro);
            //＃基礎傷害
            iRoleMain.GetBattleNumber().TotalBaseDmg = BattleFormula.FloatToInt(GetTotalBaseDmg(iRoleMain) * m_ExtraPowerRate);
            //CC 時間
            iRoleMain.GetBattleNumber().TotalccTimeRes = GetTotalCCTimeRdc(iRoleMain, iNeedCalAstro);
            //角色星加乘(百分)
            iRoleMain.GetBattleNumber().TotalStarPlus = ((float)GetRoleForTypeValue(iRoleMain, ePropertyTypeData.roleStarPlus) / ValuePercent);
            // The astrolabe passive is attached only when astrolabe values were included, which in
            // the entry points above means player roles. Enemies and PVP opponents never get it.
            if (iNeedCalAstro)
                Singleton<AstrolabeModule>.Ins.SetNowAstroPassiveSkill(iRoleMain);//星盤被動
        }
    }
    /// <summary>
    /// HP總和
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int GetTotalRoleHP(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // HP is the grow value scaled by the combined percentage bonuses, plus all flat bonuses. A
        // null role returns 0.
        int m_TotalHP = 0;
        if (iRoleMain == null)
        {
            return m_TotalHP;
        }
        // The HP grow value is the base that the percentages multiply. Flat equipment, costume,
        // destiny and astrolabe HP are added after scaling, so the percentages never enlarge them.
        int m_GrowValueHP = iRoleMain.GetGrowValue(eGrowAbility.HP);
        //原始
        int m_RoleMaxHP_per = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.hpMax_per);
        int m_DestinyHP_per = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.hpMax_per);
        int m_CostomsHP_per = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.hpMax_per);
        int m_AstrolabeHP_per = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.hpMax_per) : 0;
        // HP is the only main stat whose percentage list includes the goddess buff; the attack and
        // defence totals leave it out.
        int m_GoddessHP_per = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.hpMax_per);
        int m_RoleHP_per = 0;
        //原始
        int m_RoleMaxHP = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.hpMax);
        int m_GemMaxHP = GetGemForTypeValue(iRoleMain, ePropertyTypeData.hpMax);
        int m_CostomsHP = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.hpMax);
        // GetDestinyForTypeValue counts only destiny properties for which IsPercentage() is true,
        // for this flat hpMax request as well as for hpMax_per.
        int m_DestinyHP = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.hpMax);
        // The flat star-chart HP is added only when iNeedCalAstro is set, like the
        // star-chart percentage above it.
        int m_AstrolabeHP = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.hpMax) : 0;
        float m_Percent_Value = BattleFormula.Add_Formula(new List<int> { m_RoleMaxHP_per, m_DestinyHP_per, m_CostomsHP_per, m_AstrolabeHP_per, m_GoddessHP_per, m_RoleHP_per }) / ValuePercent;//加乘 百分比
        // Worked example: grow 1000, percentages for which Add_Formula returns 2500 (0.25), flat
        // equipment 200 and costume 100, other flat terms 0. FloorToInt(1000 * 1.25 + 300) = 1550.
        // The floor is applied once to the whole sum, after the percentage step.
        m_TotalHP = Mathf.FloorToInt((m_GrowValueHP * (1 + m_Percent_Value)) + m_RoleMaxHP + m_GemMaxHP + m_CostomsHP + m_DestinyHP + m_AstrolabeHP);//固定

        return m_TotalHP;
    }
    /// <summary>
    /// 物理攻總和
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int GetTotalPhysicalAtk(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Same shape as GetTotalRoleHP, using the physicalAtk grow value and the pAtk and pAtk_per
        // types. The percentages come from equipment, costume, astrolabe and destiny, with no
        // goddess term. The role is dereferenced without a null test, so callers pass a non-null
        // role.
        int m_TotalValue = 0;

        //原始
        int m_GrowValue = iRoleMain.GetGrowValue(eGrowAbility.physicalAtk);
        //百分比
        int m_RoleEquipValue_per = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.pAtk_per);
        int m_CustomValue_per = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.pAtk_per);
        int m_AstrolabeValue_per = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.pAtk_per) : 0;
        int m_DestinyValue_per = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.pAtk_per);
        int m_RoleValue_per = 0;
        //原始加防
        int m_RoleEquipValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.pAtk);
        int m_GemValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.pAtk);
        int m_CustomValue = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.pAtk);
        int m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.pAtk);
        int m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.pAtk) : 0;
        //百分
        float m_Percent_Value = BattleFormula.Add_Formula(new List<int> { m_RoleEquipValue_per, m_CustomValue_per, m_AstrolabeValue_per, m_RoleValue_per, m_DestinyValue_per }) / ValuePercent;//加乘 百分比
        //固定
        m_TotalValue = Mathf.FloorToInt((m_GrowValue * (1 + m_Percent_Value)) + m_RoleEquipValue + m_GemValue + m_CustomValue + m_DestinyValue + m_AstrolabeValue);//固定

        return m_TotalValue;
    }
    /// <summary>
    /// 魔法攻總和
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int GetTotalMagicAtk(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Magic attack: the magicAtkGrow grow value is scaled by the mAtk_per sources, then the
        // flat mAtk sources are added and the result is floored once, as in the physical version.
        int m_TotalValue = 0;

        //原始
        int m_GrowValue = iRoleMain.GetGrowValue(eGrowAbility.magicAtkGrow);
        //百分比
        int m_RoleEquipValue_per = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.mAtk_per);
        int m_CustomValue_per = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.mAtk_per);
        int m_AstrolabeValue_per = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.mAtk_per) : 0;
        int m_DestinyValue_per = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.mAtk_per);
        int m_RoleValue_per = 0;
        //原始加防
        int m_RoleEquipValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.mAtk);
        int m_GemValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.mAtk);
        int m_CustomValue = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.mAtk);
        int m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.mAtk);
        int m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.mAtk) : 0;
        //百分
        float m_Percent_Value = BattleFormula.Add_Formula(new List<int> { m_RoleEquipValue_per, m_CustomValue_per, m_AstrolabeValue_per, m_RoleValue_per, m_DestinyValue_per }) / ValuePercent;//加乘 百分比
        //固定
        m_TotalValue = Mathf.FloorToInt((m_GrowValue * (1 + m_Percent_Value)) + m_RoleEquipValue + m_GemValue + m_CustomValue + m_DestinyValue + m_AstrolabeValue);//固定
        return m_TotalValue;
    }
    /// <summary>
    /// 物理防總和
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int GetTotalPhyDef(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Physical defence follows the same pattern with physicalDefGrow and pDef/pDef_per. Its
        // result also feeds GetStatPhyDmgRdc, which calls this method with the astrolabe off.
        int m_TotalValue = 0;

        //原始
        int m_GrowValue = iRoleMain.GetGrowValue(eGrowAbility.physicalDefGrow);
        //百分比
        int m_RoleEquipValue_per = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.pDef_per);
        int m_CustomValue_per = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.pDef_per);
        int m_AstrolabeValue_per = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.pDef_per) : 0;
        int m_DestinyValue_per = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.pDef_per);
        int m_RoleValue_per = 0;
        //原始加防
        int m_RoleEquipValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.pDef);
        int m_GemValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.pDef);
        int m_CustomValue = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.pDef);
        int m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.pDef);
        int m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.pDef) : 0;
        //百分
        float m_Percent_Value = BattleFormula.Add_Formula(new List<int> { m_RoleEquipValue_per, m_CustomValue_per, m_AstrolabeValue_per, m_RoleValue_per, m_DestinyValue_per }) / ValuePercent;//加乘 百分比
        //固定
        m_TotalValue = Mathf.FloorToInt((m_GrowValue * (1 + m_Percent_Value)) + m_RoleEquipValue + m_GemValue + m_CustomValue + m_DestinyValue + m_AstrolabeValue);//固定

        return m_TotalValue;
    }
    /// <summary>
    /// 魔法防總和
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int GetTotalMagDef(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Magic defence uses magicDefGrow and mDef/mDef_per. GetStatMagDmgRdc reuses it, also
        // without the astrolabe.
        int m_TotalValue = 0;

        //原始
        int m_GrowValue = iRoleMain.GetGrowValue(eGrowAbility.magicDefGrow);
        //百分比
        int m_RoleEquipValue_per = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.mDef_per);
        int m_CustomValue_per = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.mDef_per);
        int m_AstrolabeValue_per = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.mDef_per) : 0;
        int m_DestinyValue_per = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.mDef_per);
        int m_RoleValue_per = 0;
        //原始加防
        int m_RoleEquipValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.mDef);
        int m_GemValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.mDef);
        int m_CustomValue = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.mDef);
        int m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.mDef);
        int m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.mDef) : 0;
        //百分
        float m_Percent_Value = BattleFormula.Add_Formula(new List<int> { m_RoleEquipValue_per, m_CustomValue_per, m_AstrolabeValue_per, m_RoleValue_per, m_DestinyValue_per }) / ValuePercent;//加乘 百分比
        //固定
        m_TotalValue = Mathf.FloorToInt((m_GrowValue * (1 + m_Percent_Value)) + m_RoleEquipValue + m_GemValue + m_CustomValue + m_DestinyValue + m_AstrolabeValue);//固定
        return m_TotalValue;
    }
    /// <summary>
    /// 傷害量
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalDmgAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Damage amplification is a ratio. Each source's dmgAmp is divided by ValuePercent first
        // (2000 becomes 0.2), and the five ratios are combined by BattleFormula.Mulit_Add_Formula.
        // The passive slot is 0 in this calculation.
        float m_DmgAmp = 0;
        float m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.dmgAmp) / ValuePercent;//加乘
        float m_EquipValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.dmgAmp) / ValuePercent;//加乘
        float m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.dmgAmp) / ValuePercent;//加乘
        float m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.dmgAmp) / ValuePercent : 0;
        float m_Passive = 0;

        float m_Percent_Value = BattleFormula.Mulit_Add_Formula(new List<float> { m_DestinyValue, m_EquipValue, m_GoddessValue, m_AstrolabeValue, m_Passive });

        m_DmgAmp = m_Percent_Value;

        return m_DmgAmp;
    }
    /// <summary>
    /// 傷害減免
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalDmgRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Damage reduction is the system part only, taken from GetSysDmgRdc; a null role gives 0.
        float m_DmgRdc = 0;
        if (iRoleMain == null)
        {
            return m_DmgRdc;
        }

        m_DmgRdc = GetSysDmgRdc(iRoleMain, iNeedCalAstro);
        return m_DmgRdc;
    }
    /// <summary>
    /// 系統減傷
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysDmgRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        // Mirrors GetTotalDmgAmp with dmgRdc: four sources are turned into ratios and then
        // combined by Mulit_Add_Formula. The null test is left to GetTotalDmgRdc.
        float m_SysDmgRdc = 0;
        float m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.dmgRdc) / ValuePercent;//加乘
        float m_EquipValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.dmgRdc) / ValuePercent;//加乘
        float m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.dmgRdc) / ValuePercent;//加乘
        float m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.dmgRdc) / ValuePercent : 0;
        float m_Passive = 0;

        float m_Percent_Value = BattleFormula.Mulit_Add_Formula(new List<float> { m_DestinyValue, m_EquipValue, m_GoddessValue, m_AstrolabeValue, m_Passive });

        m_SysDmgRdc = m_Percent_Value;

        return m_SysDmgRdc;
    }
    /// <summary>
    /// 物理減傷
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalPhyDmgRdc(RoleMain iRoleMain)
    {
        // Physical reduction comes only from the defence stat, through GetStatPhyDmgRdc; a null
        // role returns 0.
        float m_TotalPhysicalReduction = 0;
        if (iRoleMain == null)
        {
            return m_TotalPhysicalReduction;
        }

        m_TotalPhysicalReduction = GetStatPhyDmgRdc(iRoleMain);
        return m_TotalPhysicalReduction;
    }

    /// <summary>
    /// 數值減傷
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatPhyDmgRdc(RoleMain iRoleMain)
    {
        float m_StatPhysicalReduction = 0;
        if (iRoleMain == null)
        {
            return m_StatPhysicalReduction;
        }
        // Defence is recomputed with default arguments. The astrolabe share is excluded, and the
        // power rate applied to TotalPhyDef in InitRoleInfo is not part of this value.
        float m_StatPhysicalReductionValue = GetTotalPhyDef(iRoleMain);

        // The flat defence total becomes a reduction ratio through Diminishing_Return_Formula,
        // with the role's level as the second argument.
        m_StatPhysicalReduction = BattleFormula.Diminishing_Return_Formula(m_StatPhysicalReductionValue, iRoleMain.Level);

        return m_StatPhysicalReduction;
    }
    /// <summary>
    /// 魔法減傷
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalMagDmgRdc(RoleMain iRoleMain)
    {
        float m_TotalMagicalReduction = 0;
        if (iRoleMain == null)
        {
            return m_TotalMagicalReduction;
        }

        // Magic reduction mirrors the physical path, using magic defence instead.
        m_TotalMagicalReduction = GetStatMagDmgRdc(iRoleMain);
        return m_TotalMagicalReduction;
    }

    /// <summary>
    /// 數值魔法減傷
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatMagDmgRdc(RoleMain iRoleMain)
    {
        float m_StatMagicalReduction = 0;
        if (iRoleMain == null)
        {
            return m_StatMagicalReduction;
        }
        // As for physical reduction, magic defence is recomputed without the astrolabe and without
        // the InitRoleInfo power rate before conversion.
        float m_StatMagicalReductionValue = GetTotalMagDef(iRoleMain);

        m_StatMagicalReduction = BattleFormula.Diminishing_Return_Formula(m_StatMagicalReductionValue, iRoleMain.Level);

        return m_StatMagicalReduction;
    }

    /// <summary>
    /// 水火風地光暗屬性攻擊
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    public float GetTotalElemAtk(RoleMain iRoleMain, ePropertyTypeData iPropertyType, bool iNeedCalAstro = false)
    {
        // Element attack uses only the system part from GetSysElemAtk. InitRoleInfo passes the six
        // *Atk_per types, and the same type is read from every source.
        float m_TotalElemAtk = 0;
        if (iRoleMain == null)
        {
            return m_TotalElemAtk;
        }
        float m_TotalElemAtk_Sys = GetSysElemAtk(iRoleMain, iPropertyType, iNeedCalAstro);
        m_TotalElemAtk = m_TotalElemAtk_Sys;//只做系統端

        return m_TotalElemAtk;
    }
    /// <summary>
    /// 水火風地光暗屬性攻擊(系統端)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysElemAtk(RoleMain iRoleMain, ePropertyTypeData iPropertyType, bool iNeedCalAstro = false)
    {
        float m_SysElemAtk = 0;
        if (iRoleMain == null)
        {
            return m_SysElemAtk;
        }
        // Each source is divided by ValuePercent before summing, and the sum is plain addition:
        // role 500 and equipment 300, with the other sources at 0, give 0.05 + 0.03 = 0.08.
        float m_RoleElemAtk = GetRoleForTypeValue(iRoleMain, iPropertyType) / ValuePercent;
        float m_EquipElemAtk = GetEquipForTypeValue(iRoleMain, iPropertyType) / ValuePercent;
        float m_DestinyElemAtk = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), iPropertyType) / ValuePercent;
        float m_GoddessElemAtk = GetGoddessForTypeValue(iRoleMain, iPropertyType) / ValuePercent;
        float m_Passive = 0;//被動技能及天賦      
        float m_Astrolabe = iNeedCalAstro ? GetAstrolabeForTypeValue(iPropertyType) / ValuePercent : 0;

        m_SysElemAtk = m_RoleElemAtk + m_EquipElemAtk + m_DestinyElemAtk + m_GoddessElemAtk + m_Passive + m_Astrolabe;
        return m_SysElemAtk;
    }

    /// <summary>
    /// 數值屬性攻擊
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatElemAtk(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        float m_StatElemAtk = 0;
        if (iRoleMain == null)
        {
            return m_StatElemAtk;
        }
        float m_StatElemAtkDrop = GetEquipForTypeValue(iRoleMain, iPropertyType);
        m_StatElemAtk = BattleFormula.Diminishing_Return_Formula(m_StatElemAtkDrop, iRoleMain.Level);
        return m_StatElemAtk;
    }

    /// <summary>
    /// 所有屬性防禦
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    public float GetTotalElemRes(RoleMain iRoleMain, ePropertyTypeData iPropertyType, bool iNeedCalAstro = false)
    {
        float m_TotalElemRes = 0;
        if (iRoleMain == null)
        {
            return m_TotalElemRes;
        }
        // Element resistance takes only the system part, from GetSysElemRes, using the *Res_per
        // types passed by InitRoleInfo.
        float m_TotalElemRdc_Sys = GetSysElemRes(iRoleMain, iPropertyType, iNeedCalAstro);

        m_TotalElemRes = m_TotalElemRdc_Sys;//只做系統端

        return m_TotalElemRes;
    }
    /// <summary>
    /// 水火風地光暗屬性防禦(系統端)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysElemRes(RoleMain iRoleMain, ePropertyTypeData iPropertyType, bool iNeedCalAstro = false)
    {
        float m_SysElemRdc = 0;
        if (iRoleMain == null)
        {
            return m_SysElemRdc;
        }
        // GetRoleForTypeValue maps each *Res_per type to the matching *Def_per element setting;
        // for example, waterRes_per reads ElementSetting.waterDef_per.
        float m_RoleElemRdc = GetRoleForTypeValue(iRoleMain, iPropertyType) / ValuePercent;
        float m_EquipElemRdc = GetEquipForTypeValue(iRoleMain, iPropertyType) / ValuePercent;
        float m_DestinyElemRdc = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), iPropertyType) / ValuePercent;
        float m_GoddessElemRdc = GetGoddessForTypeValue(iRoleMain, iPropertyType) / ValuePercent;
        float m_Passive = 0;//被動技能及天賦         
        float m_Astrolabe = iNeedCalAstro ? GetAstrolabeForTypeValue(iPropertyType) / ValuePercent : 0;

        // A plain sum of ratios, like the element attack version: 1000 from the role and 500 from
        // destiny give 0.15.
        m_SysElemRdc = m_RoleElemRdc + m_EquipElemRdc + m_DestinyElemRdc + m_GoddessElemRdc + m_Passive + m_Astrolabe;

        return m_SysElemRdc;
    }

    /// <summary>
    /// 數值屬性防禦
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatElemRes(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        float m_StatElemRdc = 0;
        if (iRoleMain == null)
        {
            return m_StatElemRdc;
        }
        int m_StatElemRdcDrop = GetEquipForTypeValue(iRoleMain, iPropertyType);
        m_StatElemRdc = BattleFormula.Diminishing_Return_Formula(m_StatElemRdcDrop, iRoleMain.Level);

        return m_StatElemRdc;
    }

    /// <summary>
    /// 命中
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalHit(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalHit = 0;
        if (iRoleMain == null)
        {
            return m_TotalHit;
        }
        // Hit is the percentage part plus the flat part after Diminishing_Return_Formula, added
        // directly.
        float m_TotalHit_Sys = GetSysHit(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatHit(iRoleMain);

        m_TotalHit = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalHit;
    }

    /// <summary>
    /// 命中(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysHit(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        int m_RoleHitValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.hit_per);
        int m_EquipHitValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.hit_per);
        int m_DestinyHitValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.hit_per);
        int m_AstrolabeHitValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.hit_per) : 0;
        int m_GoddessHitValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.hit_per);
        // Integer sum of the five hit_per sources in ten-thousandths, divided once: 9500 from the
        // role plus 500 from equipment gives 1.0.
        int m_TotalValue = m_RoleHitValue + m_EquipHitValue + m_DestinyHitValue + m_AstrolabeHitValue + m_GoddessHitValue;

        float m_Sys_Value = m_TotalValue / ValuePercent;
        return m_Sys_Value;
    }
    /// <summary>
    /// 數值命中(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatHit(RoleMain iRoleMain)
    {
        // The flat hit values are summed before the level-based conversion, so the diminishing
        // curve applies to the total rather than to each source separately.
        int m_Drop = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.hit) + GetGemForTypeValue(iRoleMain, ePropertyTypeData.hit) + GetAstrolabeForTypeValue(ePropertyTypeData.hit);
        return BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);
    }
    /// <summary>
    /// 迴避
    /// </summary>
    /// iRoleMain
    /// <returns></returns>
    public float GetTotalDDg(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalDDg = 0;
        if (iRoleMain == null)
        {
            return m_TotalDDg;
        }

        // Dodge differs from hit: the system and flat parts are combined with Mulit_Add_Formula
        // rather than by plain addition.
        float m_TotalHit_Sys = GetSysDDg(iRoleMain, iNeedCalAstro);
        float m_StatDDg = GetStatDDg(iRoleMain);

        //閃避
        m_TotalDDg = BattleFormula.Mulit_Add_Formula(new List<float> { m_TotalHit_Sys, m_StatDDg });

        return m_TotalDDg;
    }
    /// <summary>
    /// 系統迴避(有無效化，最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysDDg(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalDDg = 0;
        // No equipment ddg_per term is read here, only role, destiny, astrolabe and goddess. Each
        // becomes a ratio before Mulit_Add_Formula combines them.
        float m_RoleValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.ddg_per) / ValuePercent;
        float m_DestinyValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.ddg_per) / ValuePercent;
        float m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.ddg_per) / ValuePercent : 0;
        float m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.ddg_per) / ValuePercent;

        m_TotalDDg = BattleFormula.Mulit_Add_Formula(new List<float> { m_RoleValue, m_DestinyValue, m_AstrolabeValue, m_GoddessValue });

        return m_TotalDDg;

    }
    /// <summary>
    /// 數值迴避
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatDDg(RoleMain iRoleMain)
    {
        float m_TotalDDg = 0;

        int m_EquipDdgValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.ddg);
        int m_GemDdgValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.ddg);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.ddg);
        int m_Drop = m_EquipDdgValue + m_GemDdgValue + m_AstrolabeValue;

        // Converts the summed flat dodge through Diminishing_Return_Formula, using the role's
        // level.
        m_TotalDDg = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_TotalDDg;
    }
    /// <summary>
    /// 暴擊
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalCrit(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCrit = 0;
        if (iRoleMain == null)
        {
            return m_TotalCrit;
        }
        // Crit chance is the system ratio plus the flat crit converted by level, added together.
        float m_TotalCrit_Sys = GetSysCrit(iRoleMain, iNeedCalAstro);
        float m_TotalCrit_Stat = GetStatCrit(iRoleMain);

        m_TotalCrit = m_TotalCrit_Sys + m_TotalCrit_Stat;

        return m_TotalCrit;
    }
    /// <summary>
    /// 系統暴擊(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysCrit(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCrit = 0;

        int m_RoleCritValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.crit_per);
        int m_EquipCritValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.crit_per);
        int m_DestinyCritValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.crit_per);
        int m_AstrolabeCritValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.crit_per) : 0;
        int m_GoddessCritValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.crit_per);

        // The integer sources are combined by Add_Formula and only then divided by ValuePercent.
        m_TotalCrit = BattleFormula.Add_Formula(new List<int> { m_RoleCritValue, m_EquipCritValue, m_DestinyCritValue, m_AstrolabeCritValue, m_GoddessCritValue }) / ValuePercent;

        return m_TotalCrit;
    }
    /// <summary>
    /// 數值暴擊(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatCrit(RoleMain iRoleMain)
    {
        float m_StatCrit = 0;

        int m_EquipCritValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.crit);
        int m_GemCritValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.crit);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.crit);
        int m_Drop = m_EquipCritValue + m_GemCritValue + m_AstrolabeValue;

        // Flat crit is converted through Diminishing_Return_Formula with the role's level.
        m_StatCrit = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);
        return m_StatCrit;
    }
    /// <summary>
    /// 暴傷
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalCritAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalAmp = 0;
        if (iRoleMain == null)
        {
            return m_TotalAmp;
        }
        // Crit damage is critDmg_per from the system side plus the flat critAmp converted by
        // level.
        float m_TotalCrit_Sys = GetSysCritAmp(iRoleMain, iNeedCalAstro);
        float m_TotalCrit_Stat = GetStatCritAmp(iRoleMain);

        m_TotalAmp = m_TotalCrit_Sys + m_TotalCrit_Stat;

        return m_TotalAmp;
    }
    /// <summary>
    /// 系統暴傷(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysCritAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCritAmp = 0;

        //百分比
        int m_RoleCritAmpValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.critDmg_per);
        int m_EquipCritAmpValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.critDmg_per);
        int m_DestinyCritAmpValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.critDmg_per);
        int m_AstrolabeCritAmpValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.critDmg_per) : 0;
        int m_GoddessCritAmpValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.critDmg_per);

        // Same pattern as GetSysCrit, using critDmg_per.
        m_TotalCritAmp = BattleFormula.Add_Formula(new List<int> { m_RoleCritAmpValue, m_EquipCritAmpValue, m_DestinyCritAmpValue, m_AstrolabeCritAmpValue, m_GoddessCritAmpValue }) / ValuePercent;
        return m_TotalCritAmp;
    }
    /// <summary>
    /// 數值暴傷(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatCritAmp(RoleMain iRoleMain)
    {
        float m_StatCritAmp = 0;

        // The flat side reads critAmp, a different property type from the critDmg_per used by the
        // system part.
        int m_EquipCritAmpValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.critAmp);
        int m_GemCritAmpValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.critAmp);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.critAmp);
        int m_Drop = m_EquipCritAmpValue + m_GemCritAmpValue + m_AstrolabeValue;

        m_StatCritAmp = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);
        return m_StatCritAmp;
    }
    /// <summary>
    /// 穿甲(魔)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalDefPen(RoleMain iRoleMain, ePropertyTypeData iPropertyType, ePropertyTypeData iPropertyTypePer, bool iNeedCalAstro = false)
    {
        float m_PenAtk = 0;
        if (iRoleMain == null)
        {
            return m_PenAtk;
        }

        //穿透 * 地方目標防禦減免% = 穿透
        int m_EquipValue = GetEquipForTypeValue(iRoleMain, iPropertyType) + GetGemForTypeValue(iRoleMain, iPropertyType) + (iNeedCalAstro ? GetAstrolabeForTypeValue(iPropertyType) : 0);
        // Penetration sums three parts: the flat value from equipment, gems and, when enabled, the
        // astrolabe, converted by level; the equipment percentage; and the astrolabe percentage
        // when enabled. Destiny, role and goddess sources are not read for penetration.
        float m_Percent_EquipValue = GetEquipForTypeValue(iRoleMain, iPropertyTypePer) / ValuePercent;
        float m_Percent_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(iPropertyTypePer) / ValuePercent : 0;

        // The flat and percentage parts are added directly; for example, a conversion result of
        // 0.1 plus equipment 500 (0.05) gives 0.15.
        m_PenAtk = BattleFormula.Diminishing_Return_Formula(m_EquipValue, iRoleMain.Level) + m_Percent_EquipValue + m_Percent_AstrolabeValue;

        return m_PenAtk;
    }
    /// <summary>
    /// 格檔
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalBlk(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalBlk = 0;
        if (iRoleMain == null)
        {
            return m_TotalBlk;
        }
        // Block is the system ratio plus the flat block converted by level.
        float m_TotalHit_Sys = GetSysBlk(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatBlk(iRoleMain);

        m_TotalBlk = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalBlk;
    }
    /// <summary>
    /// 系統格檔(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysBlk(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalBlk = 0;

        int m_RoleBlkValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.blk_per);
        int m_AstrolabeBlkValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.blk_per) : 0;
        int m_DestinyBlkValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.blk_per);
        int m_GoddessBlkValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.blk_per);
        int m_EquipBlkValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.blk_per);

        // Five sources, including equipment blk_per, are combined by Add_Formula and then scaled
        // by ValuePercent.
        m_TotalBlk = BattleFormula.Add_Formula(new List<int> { m_RoleBlkValue, m_DestinyBlkValue, m_AstrolabeBlkValue, m_GoddessBlkValue, m_EquipBlkValue }) / ValuePercent;

        return m_TotalBlk;
    }

    /// <summary>
    /// 數值格檔(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatBlk(RoleMain iRoleMain)
    {
        float m_StatBlk = 0;

        int m_EquipBlkValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.blk);
        int m_GemBlkValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.blk);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.blk);
        int m_Drop = m_EquipBlkValue + m_GemBlkValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat block.
        m_StatBlk = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatBlk;
    }

    /// <summary>
    /// 破格
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalBlkRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalBlkRdc = 0;
        if (iRoleMain == null)
        {
            return m_TotalBlkRdc;
        }
        // Block break mirrors block, using blkRdc_per for the system part and blkRdc for the flat
        // part.
        float m_TotalHit_Sys = GetSysBlkRdc(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatBlkRdc(iRoleMain);

        m_TotalBlkRdc = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalBlkRdc;
    }
    /// <summary>
    /// 系統破格(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysBlkRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalBlkRdc = 0;

        int m_RoleBlkRdcValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.blkRdc_per);
        int m_AstrolabeValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.blkRdc_per) : 0;
        int m_DestinyBlkValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.blkRdc_per);
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.blkRdc_per);
        int m_EquipBlkValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.blkRdc_per);

        // Five blkRdc_per sources are combined by Add_Formula, then divided by ValuePercent.
        m_TotalBlkRdc = BattleFormula.Add_Formula(new List<int> { m_RoleBlkRdcValue, m_DestinyBlkValue, m_AstrolabeValue, m_GoddessValue, m_EquipBlkValue }) / ValuePercent;

        return m_TotalBlkRdc;
    }

    /// <summary>
    /// 數值破格(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatBlkRdc(RoleMain iRoleMain)
    {
        float m_StatBlkRdc = 0;

        int m_EquipBlkRdcValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.blkRdc);
        int m_GemBlkRdcValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.blkRdc);
        int m_AstrolabeBlkRdcValue = GetAstrolabeForTypeValue(ePropertyTypeData.blkRdc);
        int m_Drop = m_EquipBlkRdcValue + m_GemBlkRdcValue + m_AstrolabeBlkRdcValue;

        // Level-based conversion of the summed flat block break.
        m_StatBlkRdc = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatBlkRdc;
    }
    /// <summary>
    /// 治療加強(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalHealAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalHealAmp = 0;

        if (iRoleMain == null)
        {
            return m_TotalHealAmp;
        }
        // Heal amplification is the healAmp_per system ratio plus the flat healAmp converted by
        // level.
        float m_TotalHit_Sys = GetSysHealAmp(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatHealAmp(iRoleMain);

        m_TotalHealAmp = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalHealAmp;
    }
    /// <summary>
    /// 系統治療加強
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysHealAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalHealAmp = 0;

        int m_RoleHealAmpValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.healAmp_per);
        int m_EquipHealAmpValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.healAmp_per);
        int m_DestinyHealAmpValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.healAmp_per);
        int m_AstrolabeHealAmpValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.healAmp_per) : 0;
        int m_GoddessHealAmpValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.healAmp_per);

        // The five healAmp_per sources go through Add_Formula, then ValuePercent.
        m_TotalHealAmp = BattleFormula.Add_Formula(new List<int> { m_RoleHealAmpValue, m_EquipHealAmpValue, m_DestinyHealAmpValue, m_AstrolabeHealAmpValue, m_GoddessHealAmpValue }) / ValuePercent;

        return m_TotalHealAmp;
    }

    /// <summary>
    /// 數值治療加強(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatHealAmp(RoleMain iRoleMain)
    {
        float m_StatHealAmp = 0;

        int m_EquipHealAmpValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.healAmp);
        int m_GemHealAmpValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.healAmp);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.healAmp);
        int m_Drop = m_EquipHealAmpValue + m_GemHealAmpValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat heal amplification.
        m_StatHealAmp = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatHealAmp;
    }
    /// <summary>
    /// manaAmp
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalManaAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalManaAmp = 0;
        if (iRoleMain == null)
        {
            return m_TotalManaAmp;
        }
        // Mana amplification uses manaAmp_per and manaAmp, split into the same two parts.
        float m_TotalHit_Sys = GetSysManaAmp(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatManaAmp(iRoleMain);

        m_TotalManaAmp = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalManaAmp;
    }
    /// <summary>
    /// 系統manaAmp(有無效化最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysManaAmp(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalManaAmp = 0;

        int m_RoleManaAmpValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.manaAmp_per);
        int m_EquipManaAmpValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.manaAmp_per);
        int m_DestinyManaAmpValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.manaAmp_per);
        int m_AstrolabeManaAmpValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.manaAmp_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.manaAmp_per);

        // The five manaAmp_per sources go through Add_Formula, then ValuePercent.
        m_TotalManaAmp = BattleFormula.Add_Formula(new List<int> { m_RoleManaAmpValue, m_EquipManaAmpValue, m_DestinyManaAmpValue, m_AstrolabeManaAmpValue, m_GoddessValue }) / ValuePercent;
        return m_TotalManaAmp;
    }

    /// <summary>
    /// 數值manaAmp(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatManaAmp(RoleMain iRoleMain)
    {
        float m_StatManaAmp = 0;

        int m_EquipManaAmpValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.manaAmp);
        int m_GemManaAmpValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.manaAmp);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.manaAmp);
        int m_Drop = m_EquipManaAmpValue + m_GemManaAmpValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat mana amplification.
        m_StatManaAmp = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatManaAmp;
    }

    /// <summary>
    /// 生命回復 給玩家看
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalHPRcv(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalHpRcv = 0;
        if (iRoleMain == null)
        {
            return m_TotalHpRcv;
        }

        // HP recovery is the system hprcv_per ratio plus the flat hpRcv converted by level.
        float m_TotalHit_Sys = GetSysHpRcv(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatHPRcv(iRoleMain);

        m_TotalHpRcv = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalHpRcv;
    }
    /// <summary>
    /// 系統生命回復(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysHpRcv(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalHpRcv = 0;
        if (iRoleMain == null)
        {
            return m_TotalHpRcv;
        }
        // Equipment is not among the hprcv_per sources; only role, destiny, astrolabe and goddess
        // are combined.
        int m_RoleHpRcvValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.hprcv_per);
        int m_DestinyHpRcvValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.hprcv_per);
        int m_AstrolabeHpRcvValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.hprcv_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.hprcv_per);

        m_TotalHpRcv = BattleFormula.Add_Formula(new List<int> { m_RoleHpRcvValue, m_DestinyHpRcvValue, m_AstrolabeHpRcvValue, m_GoddessValue }) / ValuePercent;
        return m_TotalHpRcv;
    }
    /// <summary>
    /// 數值生命回復(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatHPRcv(RoleMain iRoleMain)
    {
        float m_StatHpRcv = 0;
        if (iRoleMain == null)
        {
            return m_StatHpRcv;
        }

        int m_EquipHpRcvValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.hpRcv);
        int m_GemHpRcvValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.hpRcv);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.hpRcv);
        int m_Drop = m_EquipHpRcvValue + m_GemHpRcvValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat HP recovery.
        m_StatHpRcv = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatHpRcv;
    }

    /// <summary>
    /// 魔法回復 給玩家看
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalMPRcv(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalMpRcv = 0;
        if (iRoleMain == null)
        {
            return m_TotalMpRcv;
        }

        // MP recovery mirrors HP recovery, using mprcv_per and mpRcv.
        float m_TotalHit_Sys = GetSysMPRcv(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatMPRcv(iRoleMain);

        m_TotalMpRcv = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalMpRcv;
    }
    /// <summary>
    /// 系統魔法回復(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysMPRcv(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalMpRcv = 0;
        if (iRoleMain == null)
        {
            return m_TotalMpRcv;
        }
        int m_RoleMpRcvValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.mprcv_per);
        int m_DestinyMpRcvValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.mprcv_per);
        int m_AstrolabeMpRcvValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.mprcv_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.mprcv_per);

        // Role, destiny, astrolabe and goddess mprcv_per values go through Add_Formula, then
        // ValuePercent; equipment is not read.
        m_TotalMpRcv = BattleFormula.Add_Formula(new List<int> { m_RoleMpRcvValue, m_DestinyMpRcvValue, m_AstrolabeMpRcvValue, m_GoddessValue }) / ValuePercent;
        return m_TotalMpRcv;
    }
    /// <summary>
    /// 數值魔法回復(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatMPRcv(RoleMain iRoleMain)
    {
        float m_StatMpRcv = 0;
        if (iRoleMain == null)
        {
            return m_StatMpRcv;
        }

        int m_EquipMpRcvValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.mpRcv);
        int m_GemMpRcvValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.mpRcv);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.mpRcv);
        int m_Drop = m_EquipMpRcvValue + m_GemMpRcvValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat MP recovery.
        m_StatMpRcv = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatMpRcv;
    }

    /// <summary>
    /// 魔法回復 給玩家看
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalManaRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalMpRdc = 0;
        if (iRoleMain == null)
        {
            return m_TotalMpRdc;
        }

        float m_TotalHit_Sys = GetSysManaRdc(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatManaRdc(iRoleMain);

        m_TotalMpRdc = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalMpRdc;
    }
    /// <summary>
    /// 系統魔法回復(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysManaRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalMpRdc = 0;
        int m_RoleMpRcvValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.mprcv_per);
        int m_DestinyMpRcvValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.mprcv_per);
        int m_AstrolabeMpRcvValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.mprcv_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.mprcv_per);

        m_TotalMpRdc = BattleFormula.Add_Formula(new List<int> { m_RoleMpRcvValue, m_DestinyMpRcvValue, m_AstrolabeMpRcvValue, m_GoddessValue }) / ValuePercent;
        return m_TotalMpRdc;
    }
    /// <summary>
    /// 數值魔法回復(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatManaRdc(RoleMain iRoleMain)
    {
        float m_StatMpRdc = 0;

        int m_EquipMpRcvValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.mpRcv);
        int m_GemMpRcvValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.mpRcv);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.mpRcv);
        int m_Drop = m_EquipMpRcvValue + m_GemMpRcvValue + m_AstrolabeValue;

        m_StatMpRdc = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatMpRdc;
    }
    /// <summary>
    /// cc時間減少(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalCCTimeRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCCRdc = 0;
        if (iRoleMain == null)
        {
            return m_TotalCCRdc;
        }

        // CC duration reduction has only the system part; there is no flat conversion step for
        // ccTimeRes.
        float m_TotalHit_Sys = GetSysCCTimeRdc(iRoleMain, iNeedCalAstro);

        m_TotalCCRdc = m_TotalHit_Sys;

        return m_TotalCCRdc;
    }
    /// <summary>
    /// 系統CC時間減少
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysCCTimeRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCCValue = 0;

        int m_RoleCCRdcValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.ccTimeRes);
        int m_DestinyRdcValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.ccTimeRes);
        int m_EquipRdcValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.ccTimeRes);
        int m_AstrolabeRdcValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.ccTimeRes) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.ccTimeRes);

        // The role's ccTimeRes reads InfoSetting.ccTimeRes_per. Together with equipment, destiny,
        // astrolabe and goddess it goes through Add_Formula and ValuePercent.
        m_TotalCCValue = BattleFormula.Add_Formula(new List<int> { m_RoleCCRdcValue, m_EquipRdcValue, m_DestinyRdcValue, m_AstrolabeRdcValue, m_GoddessValue }) / ValuePercent;
        return m_TotalCCValue;
    }
    /// <summary>
    /// cc回抗率(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalCCRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCCRdc = 0;
        if (iRoleMain == null)
        {
            return m_TotalCCRdc;
        }

        // CC resistance is the ccRes_per system ratio plus the flat ccRes converted by level.
        float m_TotalHit_Sys = GetSysCCRdc(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatCCRdc(iRoleMain);

        m_TotalCCRdc = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalCCRdc;
    }
    /// <summary>
    /// 系統cc回抗率
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysCCRdc(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCCValue = 0;

        int m_RoleCCRdcValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.ccRes_per);
        int m_DestinyRdcValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.ccRes_per);
        int m_EquipRdcValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.ccRes_per);
        int m_AstrolabeRdcValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.ccRes_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.ccRes_per);

        // The five ccRes_per sources go through Add_Formula, then ValuePercent.
        m_TotalCCValue = BattleFormula.Add_Formula(new List<int> { m_RoleCCRdcValue, m_EquipRdcValue, m_DestinyRdcValue, m_AstrolabeRdcValue, m_GoddessValue }) / ValuePercent;
        return m_TotalCCValue;
    }

    /// <summary>
    /// 數值cc回抗率(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatCCRdc(RoleMain iRoleMain)
    {
        float m_StatCCRdc = 0;

        int m_EquipCCRdcValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.ccRes);
        int m_GemCCRdcValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.ccRes);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.ccRes);
        int m_Drop = m_EquipCCRdcValue + m_GemCCRdcValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat CC resistance.
        m_StatCCRdc = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatCCRdc;
    }
    /// <summary>
    /// 攻擊速度 : Role.csv的AtkSpeed
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalAtkSpeed(RoleMain iRoleMain)
    {
        float m_AtkSpeed = 0;
        if (iRoleMain == null)
        {
            return m_AtkSpeed;
        }

        // Attack speed is the role table's atkSpeed in ten-thousandths, with no other sources:
        // 12000 gives 1.2. InitRoleInfo does not scale it by the power rate.
        int m_InfoSettingAtkSpeed = iRoleMain.InfoSetting.atkSpeed;

        m_AtkSpeed = m_InfoSettingAtkSpeed / ValuePercent;

        return m_AtkSpeed;
    }
    /// <summary>
    /// 加速 (Ａ
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalAtkAddSpeed(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        if (iRoleMain == null)
        {
            return 0;
        }

        // A null role gives 0; otherwise GetAtkHaste combines the two haste parts.
        return GetAtkHaste(iRoleMain, iNeedCalAstro);
    }
    /// <summary>
    /// 加速 (Ａ
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetAtkHaste(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalAtkHaste = 0;

        //加速
        float m_TotalHit_Sys = GetSysAtkHaste(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatAtkHaste(iRoleMain);
        // The two parts stack multiplicatively: system 0.2 and flat 0.1 give 1 - 0.8 * 0.9 = 0.28,
        // not 0.3. A part of 1.0 makes the total 1.0 whatever the other part is.
        m_TotalAtkHaste = 1 - (1 - m_TotalHit_Sys) * (1 - m_TotalHit_Stat);
        return m_TotalAtkHaste;
    }
    /// <summary>
    /// 系統攻擊加速(有無效化最大值)
    /// 這邊是百分比跟除10000
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetSysAtkHaste(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalAtkHaste = 0;

        int m_RoleAtkHasteValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.atkHaste_per);
        int m_EquipAtkHasteValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.atkHaste_per);
        int m_DestinyAtkHasteValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.atkHaste_per);
        int m_AstrolabeAtkHasteValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.atkHaste_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.atkHaste_per);

        // GetRoleForTypeValue has no case for atkHaste_per, so the role term is 0. The haste here
        // comes from equipment, destiny, astrolabe and goddess.
        m_TotalAtkHaste = BattleFormula.Add_Formula(new List<int> { m_RoleAtkHasteValue, m_EquipAtkHasteValue, m_DestinyAtkHasteValue, m_AstrolabeAtkHasteValue, m_GoddessValue }) / ValuePercent;

        return m_TotalAtkHaste;
    }
    /// <summary>
    /// 數值物理攻擊加速(最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetStatAtkHaste(RoleMain iRoleMain)
    {
        float m_StatAtkHaste = 0;

        int m_EquipAtkHasteValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.atkHaste);
        int m_GemAtkHasteValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.atkHaste);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.atkHaste);
        int m_Drop = m_EquipAtkHasteValue + m_GemAtkHasteValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat attack haste.
        m_StatAtkHaste = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_StatAtkHaste;
    }
    /// <summary>
    /// 基礎傷害
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int GetTotalBaseDmg(RoleMain iRoleMain)
    {
        int m_TotalBaseDmg = 0;
        if (iRoleMain == null)
        {
            return m_TotalBaseDmg;
        }
        // Base damage adds the role's baseDmg grow value to the flat equipment, costume and
        // destiny amounts, with no percentage or astrolabe part. InitRoleInfo later multiplies the
        // sum by the power rate.
        int m_RoleBaseDmg = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.baseDmg);
        int m_EquipBaseDmg = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.baseDmg);
        int m_CostomsBaseDmg = GetCostomsForTypeValue(iRoleMain, ePropertyTypeData.baseDmg);
        int m_DestinyBaseDmg = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.baseDmg);
        m_TotalBaseDmg = m_RoleBaseDmg + m_EquipBaseDmg + m_CostomsBaseDmg + m_DestinyBaseDmg;

        return m_TotalBaseDmg;
    }
    /// <summary>
    /// 技能再利用增減 cdHaste (最大值10000) 技能戰鬥中「再利用時間」的增減。
    /// CD時間減少(有無效化最大值)
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public float GetTotalCDHaste(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCdHaste = 0;
        if (iRoleMain == null)
        {
            return m_TotalCdHaste;
        }

        // Cooldown haste adds the system ratio and the level-converted flat value.
        float m_TotalHit_Sys = GetSysCdHaste(iRoleMain, iNeedCalAstro);
        float m_TotalHit_Stat = GetStatCdHaste(iRoleMain);

        m_TotalCdHaste = m_TotalHit_Sys + m_TotalHit_Stat;

        return m_TotalCdHaste;
    }

    /// <summary>
    /// 系統CD時間減少
    /// </summary>
    /// <param name="iRoleMain"></param>
    float GetSysCdHaste(RoleMain iRoleMain, bool iNeedCalAstro = false)
    {
        float m_TotalCdValue = 0;
        if (iRoleMain == null)
        {
            return m_TotalCdValue;
        }

        int m_RoleCCRdcValue = GetRoleForTypeValue(iRoleMain, ePropertyTypeData.cdHaste_per);
        int m_DestinyRdcValue = GetDestinyForTypeValue(iRoleMain.GetAllRoleDestiny(), ePropertyTypeData.cdHaste_per);
        int m_AstrolabeHasteValue = iNeedCalAstro ? GetAstrolabeForTypeValue(ePropertyTypeData.cdHaste_per) : 0;
        int m_GoddessValue = GetGoddessForTypeValue(iRoleMain, ePropertyTypeData.cdHaste_per);

        // Unlike most system parts, this is a direct integer sum rather than Add_Formula: destiny
        // 1000 and goddess 500 give 1500 / 10000 = 0.15. GetRoleForTypeValue returns 0 for
        // cdHaste_per, so the role term adds nothing.
        m_TotalCdValue = (m_RoleCCRdcValue + m_DestinyRdcValue + m_AstrolabeHasteValue + m_GoddessValue) / ValuePercent;
        return m_TotalCdValue;
    }

    /// <summary>
    /// 數值CD時間減少
    /// </summary>
    /// <param name="iRoleMain"></param>
    float GetStatCdHaste(RoleMain iRoleMain)
    {
        float m_TotalCdValue = 0;
        if (iRoleMain == null)
        {
            return m_TotalCdValue;
        }

        int m_EquipCDRdcValue = GetEquipForTypeValue(iRoleMain, ePropertyTypeData.cdHaste);
        int m_GemCDRdcValue = GetGemForTypeValue(iRoleMain, ePropertyTypeData.cdHaste);
        int m_AstrolabeValue = GetAstrolabeForTypeValue(ePropertyTypeData.cdHaste);
        int m_Drop = m_EquipCDRdcValue + m_GemCDRdcValue + m_AstrolabeValue;

        // Level-based conversion of the summed flat cooldown haste.
        m_TotalCdValue = BattleFormula.Diminishing_Return_Formula(m_Drop, iRoleMain.Level);

        return m_TotalCdValue;
    }


    /// <summary>
    /// 裝備屬性
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    int GetEquipForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        // Sums one property type across the worn equipment. For every matching buff on an item it
        // adds the base value plus equipLV times the strengthening value, rounded down: base 100,
        // level 10 and strengthening 2.5 add 100 + 25 = 125. Several matching buffs on the same
        // item each add their own amount.
        int iValue = 0;
        // WearedEquips must not be null; empty slots inside it are skipped.
        foreach (var equip in iRoleMain.WearedEquips)
        {
            if (equip != null)
            {
                EquipPropertyBuff[] m_PropertyList = equip.EquipDataSetting.GetPropertyBuff();
                foreach (var item in m_PropertyList)
                {
                    if (!item.IsSameProperty(iPropertyType))
                        continue;
                    iValue += item.BaseValue + RPSUtility.Convert.RoundDownToInt(equip.equipLV * RPSUtility.Convert.ToDouble(item.StrenValue));
                }
            }
        }
        return iValue;
    }

    /// <summary>
    /// 命定達成
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    int GetDestinyForTypeValue(List<RoleDestiny> iRoleDestiny, ePropertyTypeData iPropertyType)
    {
        int iValue = 0;
        // A null or empty destiny list gives 0.
        if (iRoleDestiny == null || iRoleDestiny.Count == 0)
        {
            return iValue;
        }

        foreach (var item in iRoleDestiny)
        {
            //有效
            if (item.IsActive())
            {
                // Destinies with no properties are skipped.
                if (item.DestinySetting.FatePropertys == null || item.DestinySetting.FatePropertys.Count == 0)
                    continue;

                foreach (RoleDestinyData.FateProperty itemProperty in item.DestinySetting.FatePropertys)
                {
                    // A property counts only when it matches the requested type and IsPercentage()
                    // is true. The same filter applies whether the caller asked for a flat type
                    // such as hpMax or a _per type.
                    if (itemProperty.IsSameProperty(iPropertyType) && itemProperty.IsPercentage())
                        iValue += itemProperty.Value;
                }
            }
        }
        return iValue;
    }

    /// <summary>
    /// 取得星盤數值
    /// </summary>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    int GetAstrolabeForTypeValue(ePropertyTypeData iPropertyType)
    {
        // The astrolabe lookup takes only the property type, so it returns the module's current
        // value whichever role is being calculated. The enemy and opponent paths keep it out of
        // the gated terms by passing iNeedCalAstro false.
        return Singleton<AstrolabeModule>.Ins.GetNowAstroValue(iPropertyType);
    }

    /// <summary>
    /// 取得寶石等級　
    /// </summary>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    int GetGemForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        int iValue = 0;

        return iValue;
    }

    /// <summary>
    /// 取得角色其他屬性 
    /// </summary>
    /// <param name="iRole"></param>
    /// <param name="iPropertyType"></param>
    /// <returns></returns>
    int GetRoleForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        int iValue = 0;
        if (iRoleMain == null)
        {
            return iValue;
        }

        // Maps the property type to a value stored on the role itself: main stats from grow
        // values, ratio stats from InfoSetting, element stats from ElementSetting. Types not
        // listed fall to default and give 0, and cdHaste and cdHaste_per give 0 explicitly.
        switch (iPropertyType)
        {
            case ePropertyTypeData.atkHaste:
                iValue += iRoleMain.InfoSetting.atkSpeed;
                break;
            case ePropertyTypeData.hpMax:
                iValue += iRoleMain.GetGrowValue(eGrowAbility.HP);
                break;
            case ePropertyTypeData.pAtk:
                iValue += iRoleMain.GetGrowValue(eGrowAbility.physicalAtk);
                break;
            case ePropertyTypeData.mAtk:
                iValue += iRoleMain.GetGrowValue(eGrowAbility.magicAtkGrow);
                break;
            case ePropertyTypeData.pDef:
                iValue += iRoleMain.GetGrowValue(eGrowAbility.physicalDefGrow);
                break;
            case ePropertyTypeData.mDef:
                iValue += iRoleMain.GetGrowValue(eGrowAbility.magicDefGrow);
                break;
            case ePropertyTypeData.hit_per:
                iValue += iRoleMain.InfoSetting.hit_per;
                break;
            case ePropertyTypeData.ddg_per:
                iValue += iRoleMain.InfoSetting.ddg_per;
                break;
            case ePropertyTypeData.crit_per:
                iValue += iRoleMain.InfoSetting.crit_per;
                break;
            case ePropertyTypeData.critDmg_per:
                iValue += iRoleMain.InfoSetting.critDmg_per;
                break;
            case ePropertyTypeData.blk_per:
                iValue += iRoleMain.InfoSetting.blk_per;
                break;
            case ePropertyTypeData.blkRdc_per:
                iValue += iRoleMain.InfoSetting.blkRdc_per;
                break;
            case ePropertyTypeData.hprcv_per:
                iValue += iRoleMain.InfoSetting.hpRcv_per;
                break;
            case ePropertyTypeData.mprcv_per:
                iValue += iRoleMain.InfoSetting.mpRcv_per;
                break;
            case ePropertyTypeData.healAmp_per:
                iValue += iRoleMain.InfoSetting.healAmp_per;
                break;
            case ePropertyTypeData.manaAmp_per:
                iValue += iRoleMain.InfoSetting.manaAmp_per;
                break;
            case ePropertyTypeData.ccRes_per:
                iValue += iRoleMain.InfoSetting.ccRes_per;
                break;
            case ePropertyTypeData.waterAtk_per:
                iValue += iRoleMain.ElementSetting.waterAtk_per;
                break;
            case ePropertyTypeData.earthAtk_per:
                iValue += iRoleMain.ElementSetting.earthAtk_per;
                break;
            case ePropertyTypeData.windAtk_per:
                iValue += iRoleMain.ElementSetting.windAtk_per;
                break;
            case ePropertyTypeData.fireAtk_per:
                iValue += iRoleMain.ElementSetting.fireAtk_per;
                break;
            case ePropertyTypeData.lightAtk_per:
                iValue += iRoleMain.ElementSetting.lightAtk_per;
                break;
            case ePropertyTypeData.darkAtk_per:
                iValue += iRoleMain.ElementSetting.darkAtk_per;
                break;


            case ePropertyTypeData.waterRes_per:
                iValue += iRoleMain.ElementSetting.waterDef_per;
                break;
            case ePropertyTypeData.earthRes_per:
                iValue += iRoleMain.ElementSetting.earthDef_per;
                break;
            case ePropertyTypeData.windRes_per:
                iValue += iRoleMain.ElementSetting.windDef_per;
                break;
            case ePropertyTypeData.fireRes_per:
                iValue += iRoleMain.ElementSetting.fireDef_per;
                break;
            case ePropertyTypeData.lightRes_per:
                iValue += iRoleMain.ElementSetting.lightDef_per;
                break;
            case ePropertyTypeData.darkRes_per:
                iValue += iRoleMain.ElementSetting.darkDef_per;
                break;
            case ePropertyTypeData.baseDmg:
                iValue += iRoleMain.GetGrowValue(eGrowAbility.baseDmg);
                break;
            case ePropertyTypeData.cdHaste:
                break;
            case ePropertyTypeData.cdHaste_per:
                break;
            case ePropertyTypeData.ccTimeRes:
                iValue += iRoleMain.InfoSetting.ccTimeRes_per;
                break;
            case ePropertyTypeData.roleStarPlus:
                // The star-bonus table is loaded on the first roleStarPlus request and kept in
                // mStarPlusData for later calls.
                if (mStarPlusData == null)
                    mStarPlusData = Singleton<SettingsModule>.Ins.GetSettingsData<RoleStarPlusData>();

                 // Picks the first row whose group matches the role's starPlusGroup and whose
                 // roleNowStar equals the role's current star. If no row matches, the value stays
                 // 0, so that star gets no star bonus.
                 var found = mStarPlusData.Find(x => x.roleStarGroup == iRoleMain.InfoSetting.starPlusGroup.roleStarGroup && x.roleNowStar == iRoleMain.StarLv);
                if(found != null)
                {
                    iValue += found.roleStarPlus_per;
                }
                break;
            default:
                iValue = 0;
                break;
        }

        return iValue;
    }

    /// <summary>
    /// Costume buffs for one property type. An owned role, matched by serialID, with no
    /// BackupAllCostumes passes null to wardrobeBuffValue; any other role, including an owned one
    /// whose backup list is set, passes that backup list.
    /// </summary>
    int GetCostomsForTypeValue(RoleMain iRole, ePropertyTypeData iType)
    {
        if (iRole == null)
            return 0;

        List<PropertyType> buffs = new List<PropertyType>();

        //找自己的自己[玩家Owner使用]
        if (Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(iRole.serialID) && iRole.BackupAllCostumes == null)
        {
            buffs = Singleton<CostumeModule>.Ins.wardrobeBuffValue(iRole, null);
        }
        else
        {
            buffs = Singleton<CostumeModule>.Ins.wardrobeBuffValue(iRole, iRole.BackupAllCostumes);
        }

        // No buffs gives 0.
        if (buffs == null || buffs.Count == 0)
            return 0;

        int value = 0;
        foreach (var itemBuff in buffs)
        {
            // Buff IDs are compared with the enum's integer value through GetHashCode, which for
            // an int-based enum equals that value; GetGoddessForTypeValue makes the same
            // comparison with a cast.
            if (itemBuff.Id == iType.GetHashCode())
                value += itemBuff.Value;
        }
        return value;
    }

    int GetGoddessForTypeValue(RoleMain iRoleMain, ePropertyTypeData iPropertyType)
    {
        int iValue = 0;
        // Goddess buffs come from the module without reference to iRoleMain, so every role
        // receives the same goddess values.
        List<PropertyType> listBuff = Singleton<GoddessModule>.Ins.GoddessBuffValue();
        if (listBuff == null || listBuff.Count == 0)
            return iValue;

        foreach (var buff in listBuff)
        {
            if (buff.Id == (int)iPropertyType)
                iValue += buff.Value;
        }
        return iValue;
    }
    // ==========================================================================================================================================
    // 計算戰力
    // ==========================================================================================================================================
    /// <summary>
    /// 角色戰力
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    public int FormulaRolePower(RoleMain iRoleMain)
    {
        float m_RolePower = 0;
        float m_EquipPower = 0;
        float m_SkillPower = 0;

        // Power sums a role part, a skill part and the equipment fighting power, then applies the
        // destiny and costume bonuses. A null role returns 0.
        if (iRoleMain == null)
        {
            return 0;
        }
        //角色
        float m_Qualification = iRoleMain.GetQualification();
        // Role part = bonusCPPercent / 100 * qualification * 5 * Quality_Power_Rate^(quality-1) *
        // Star_Power_Rate^(star-1) * Level_Power_Rate^(level-1), with each exponent held at 0 when
        // the value is 0. Example: bonusCPPercent 100, qualification 10, quality 2, star 1 and
        // level 1 give 1 * 50 * 1.429969, about 71.5.
        m_RolePower = (iRoleMain.RoleDataSetting.bonusCPPercent / BattleValueFormulaOld.f) * (m_Qualification * 5) * Mathf.Pow(BattleValueFormulaOld.Quality_Power_Rate, iRoleMain.GetCurrentQuality() > 0 ? (iRoleMain.GetCurrentQuality() - 1) : 0) * Mathf.Pow(BattleValueFormulaOld.Star_Power_Rate, iRoleMain.StarLv > 0 ? (iRoleMain.StarLv - 1) : 0) * Mathf.Pow(BattleValueFormulaOld.Level_Power_Rate, iRoleMain.Level > 0 ? (iRoleMain.Level - 1) : 0);
        //角色可升級技能
        Skill[] roleSkill = iRoleMain.GetUpgardeSkills();
        // Counts the skills unlocked at the current quality: a skill counts when its
        // ReqRoleQuality is at most quality - 1 (0 for quality 0). This count shapes every skill's
        // quality factor below, so both loops must use the same test.
        int m_QualifiedSkillCount = 0;
        for (int i = 0; i < roleSkill.Length; i++)
        {
            if (roleSkill[i] != null)
            {
                if (roleSkill[i].ReqRoleQuality <= (iRoleMain.GetCurrentQuality() > 0 ? (iRoleMain.GetCurrentQuality() - 1) : 0))//已開啟技能格數
                {
                    m_QualifiedSkillCount += 1;
                }
            }
        }
        //角色總技能戰力
        for (int k = 0; k < roleSkill.Length; k++)
        {
            if (roleSkill[k] != null)
            {
                if (roleSkill[k].ReqRoleQuality <= (iRoleMain.GetCurrentQuality() > 0 ? (iRoleMain.GetCurrentQuality() - 1) : 0))//已開啟技能格數
                {
                    // Each unlocked skill adds bonusCPPercent / 100 * qualification * 5 * (5n /
                    // sqrt(5))^((quality-1)/9) * Skill_Star_Power_Rate^(star-1) *
                    // Skill_Level_Power_Rate^(skillLevel-1), where n is the unlocked count. With n
                    // = 1 the base 5 / sqrt(5) is about 2.236, and at quality 10 that factor is
                    // 2.236^(9/9) = 2.236.
                    m_SkillPower += (roleSkill[k].SkillData.defSkillData.bonusCPPercent / BattleValueFormulaOld.f) *
                                                    (m_Qualification * 5) *
                                                    Mathf.Pow(Mathf.Pow(5 * m_QualifiedSkillCount / Mathf.Pow(5f, 0.5f), 1.0f / 9), (iRoleMain.GetCurrentQuality() > 0 ? (iRoleMain.GetCurrentQuality() - 1) : 0)) *
                                                    Mathf.Pow(BattleValueFormulaOld.Skill_Star_Power_Rate, iRoleMain.StarLv > 0 ? (iRoleMain.StarLv - 1) : 0) *
                                                    Mathf.Pow(BattleValueFormulaOld.Skill_Level_Power_Rate, roleSkill[k].Level > 0 ? (roleSkill[k].Level - 1) : 0);
                }
            }
        }
        //裝備
        for (int i = 0; i < iRoleMain.WearedEquips.Length; i++)
        {
            // Equipment adds each worn item's GetFightingPower; empty slots add nothing.
            if (iRoleMain.WearedEquips[i] != null)
                m_EquipPower += iRoleMain.WearedEquips[i].GetFightingPower();
        }
        //總和戰力
        int m_TotalPower = BattleFormula.FloatToInt(m_RolePower + m_EquipPower + m_SkillPower + 0.99f);

        //命定加成
        int m_Destiny = 0;
        // Active destinies add flat and percentage power bonuses from their settings; inactive or
        // null entries add nothing.
        int m_DestinyPercent = 0;
        List<RoleDestiny> m_AllFates = iRoleMain.GetAllRoleDestiny();
        foreach (RoleDestiny item in m_AllFates)
        {
            if (item != null)
            {
                if(item.IsActive())
                {
                    m_Destiny += item.DestinySetting.costumesCPBonus;
                    m_DestinyPercent += item.DestinySetting.costumesCPBonusPercent;
                }
            }
        }
        //服裝加成
        int m_CostumesValue = 0;
        int m_CostumesValuePercent = 0;
        // Every costume the role owns adds its flat and percentage power bonus.
        List<Costume> m_cos = Singleton<CostumeModule>.Ins.GetAllHaveCostumes(iRoleMain);
        foreach (Costume item in m_cos)
        {
            if (item != null)
            {
                m_CostumesValue += item.CostumesDataSetting.costumesCPBonus;
                m_CostumesValuePercent += item.CostumesDataSetting.costumesCPBonusPercent;
            }
        }
        // Percentage bonuses are in ten-thousandths, and flat bonuses are added after scaling. A
        // base of 2000 with destiny and costume percentages of 500 each and flat bonuses of 50 and
        // 30 gives 2000 * 1.1 + 80 = 2280 before FloatToInt.
        m_TotalPower = BattleFormula.FloatToInt(m_TotalPower * (1 + ((m_DestinyPercent + m_CostumesValuePercent) / BattleValueFormulaOld.ValuePercent)) + (m_Destiny + m_CostumesValue));

        // A total of 0 or less is logged with the role's name, and a negative total is returned as
        // 0.
        if (m_TotalPower <= 0)
            Debug.LogError("總戰力 <= 0 : " + iRoleMain.Name);

        return m_TotalPower < 0 ? 0 : m_TotalPower;
    }

    /// <summary>
    /// 基礎戰力數值
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetTotalbasePowerNumber(RoleMain iRoleMain)
    {
        float m_TotalbasePower = 0;

        int m_TotalBaseDmg = GetTotalBaseDmg(iRoleMain);
        int m_TotalHP = GetTotalRoleHP(iRoleMain);

        m_TotalbasePower = (m_TotalBaseDmg * 20f + m_TotalHP) / 8f;

        if (LogOpenOfClose)
        {
            Debug.Log("基本戰力 = ( sum_dmg * 20 + sum_hp ) / 8");
            Debug.Log(string.Format("{0} = ( {1} * 20 + {2} ) / 8", m_TotalbasePower, m_TotalBaseDmg, m_TotalHP));
        }
        return m_TotalbasePower;
    }
    /// <summary>
    /// 主屬性加成戰力數值
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetTotalMainPropertyNumber(RoleMain iRoleMain)
    {
        float m_TotalMainProperty = 0;
        int m_TotalPhysicalAtk = GetTotalPhysicalAtk(iRoleMain);
        int m_TotalMagicalAtk = GetTotalMagicAtk(iRoleMain);
        int m_TotalPhysicalDef = GetTotalPhyDef(iRoleMain);
        int m_TotalMagicalDef = GetTotalMagDef(iRoleMain);

        m_TotalMainProperty = (m_TotalPhysicalAtk + m_TotalMagicalAtk + m_TotalPhysicalDef + m_TotalMagicalDef) / 5f;

        if (LogOpenOfClose)
        {
            Debug.Log("主屬性加成戰力 =  ( sum_pAtk + sum_mAtk + sum_pDef + sum_mDef ) / 5");
            Debug.Log(string.Format("{0} = ({1} + {2} + {3} + {4}) / 5", m_TotalMainProperty, m_TotalPhysicalAtk, m_TotalMagicalAtk, m_TotalPhysicalDef, m_TotalMagicalDef));
        }
        return m_TotalMainProperty;
    }
    /// <summary>
    /// 副屬性加成係數
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetTotalDeputyPropertyNumber(RoleMain iRoleMain)
    {
        float m_TotalDeputyProperty = 0;
        float m_TotalHit = GetTotalHit(iRoleMain);
        float m_TotalDDg = GetTotalDDg(iRoleMain);
        float m_TotalCrit = GetTotalCrit(iRoleMain);
        float m_TotalBlk = GetTotalBlk(iRoleMain);

        m_TotalDeputyProperty = (m_TotalHit + m_TotalDDg + m_TotalCrit + m_TotalBlk - 1) * 2500;
        if (LogOpenOfClose)
        {
            Debug.Log("副屬性加成係數 = ( sum_hit% + sum_ddg% + sum_crit% + sum_blk% - 1) * 2500");
            Debug.Log(string.Format("{0} = ({1} + {2} + {3} + {4} - 1) * 2500",
                                                                          m_TotalDeputyProperty,
                                                                          m_TotalHit,
                                                                          m_TotalDDg,
                                                                          m_TotalCrit,
                                                                          m_TotalBlk));
        }
        return m_TotalDeputyProperty;
    }
    /// <summary>
    /// 技能等級加成係數
    /// </summary>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    float GetTotalSkillPlusLvNumber(RoleMain iRoleMain)
    {
        float m_TotalSkillPlusLvP = 0;
        int m_TotalSkillPlusLv = 0;
        foreach (Skill item in iRoleMain.GetUpgardeSkills())
        {
            m_TotalSkillPlusLv += item.Level;
        }
        m_TotalSkillPlusLvP = m_TotalSkillPlusLv * 6;
        if (LogOpenOfClose)
        {
            Debug.Log("技能等級加成係數 = 技能等級加總 * 6");
            Debug.Log(string.Format("{0} = {1} * 6", m_TotalSkillPlusLvP, m_TotalSkillPlusLv));
        }
        return m_TotalSkillPlusLvP;
    }

    /// <summary>
    /// 怪物專用戰力
    /// </summary>
    public int FormulaRolePower(Actor iActor)
    {
        // Power for a battle actor, read directly from its runtime actorData rather than from
        // tables: HP, plus twice the sum of both attacks and defences, plus hit, dodge and block
        // divided by 100, plus the six element resistances divided by 200. A null actor gives 0.
        int rPower = 0;
        if (iActor == null)
        {
            return rPower;
        }

        int m_Hp = iActor.actorData.MaxHP;
        int m_PhysicalAtk = iActor.actorData.pAtk;
        int m_MagicAtk = iActor.actorData.mAtk;
        int m_PhysicalDef = iActor.actorData.pDef;
        int m_MagicDef = iActor.actorData.mDef;

        float m_TotalHit = iActor.actorData.TotalHit;
        float m_TotalDodge = iActor.actorData.TotalDodge;
        float m_TotalBlk = iActor.actorData.TotalBlk;

        float m_WaterElemRes = iActor.actorData.WaterElemRes;
        float m_EarthElemRes = iActor.actorData.EarthElemRes;
        float m_WindElemRes = iActor.actorData.WindElemRes;
        float m_FireElemRes = iActor.actorData.FireElemRes;
        float m_LightElemRes = iActor.actorData.LightElemRes;
        float m_DarkElemRes = iActor.actorData.DarkElemRes;

        // Example: HP 5000 and attacks plus defences summing to 1000 give 5000 + 2000 = 7000, plus
        // small fractions from the ratio stats. Convert.ToInt32 then rounds to the nearest
        // integer, with halves going to the even one.
        rPower = System.Convert.ToInt32(m_Hp + (m_PhysicalAtk + m_MagicAtk + m_PhysicalDef + m_MagicDef) * 2 + (m_TotalHit + m_TotalDodge + m_TotalBlk) / f + (m_WaterElemRes + m_EarthElemRes + m_WindElemRes + m_FireElemRes + m_LightElemRes + m_DarkElemRes) / 200f);

        return rPower;
    }
    #region 其他
    /// <summary>
    /// Holder for one resolved lineup slot, filled by GetEnemyDataByPos and read by
    /// GetEnemyDataForWave. It holds the resolved enemy ID, the level and star as sbyte, the elite
    /// type data and the power coefficient in ten-thousandths.
    /// </summary>
    public class EnemyGroupMember
    {
        public int enemyID;
        public sbyte enemyLV;
        public sbyte enemyStar;
        public EnemyTypeData EliteData;
        public int enemyPowerRate;
    }

    #endregion
}
