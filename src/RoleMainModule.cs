/*
 * Keeps the player's owned roles in one list, and keeps hash sets of their main IDs, serial IDs
 * and info IDs in step with it. Role data from the server goes through SetServerRole: a serial ID
 * that is not yet owned is added by AddServerRole, and a known one is updated by SetRole and then
 * has its destiny skills rechecked. Lookups by an ID go through a single-entry cache in
 * GetCacheRole, and ownership checks use the hash sets. Start creates every collection, so the
 * fields are null until it has run. The rest filters and sorts role lists for the UI, reports
 * fighting power to the network module, and answers red-dot, fate and CG questions by scanning the
 * owned roles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

public class RoleMainModule : DataModuleBase
{
    /// <summary>
    /// Returns Singleton&lt;RoleMainModule&gt;.Ins; the new modifier hides an inherited member with
    /// the same name.
    /// </summary>
    public static new RoleMainModule Ins => Singleton<RoleMainModule>.Ins;
    /// <summary>
    /// Holds the last looked-up int and its result. GetRoleByMainID, GetRoleBySerialID,
    /// GetRoleByPieceID and GetRoleByInfoID all share it through GetCacheRole.
    /// </summary>
    private RoleMainModule.CacheTargetRole m_cacheTargetRole;

    /// <summary>
    /// The list of owned roles. GetAllRole hands out this same instance, so adding or removing
    /// roles through it bypasses the ID hash sets.
    /// </summary>
    private List<RoleMain> m_list_OwnRole;

    /// <summary>
    /// Main IDs of the owned roles. AddServerRole adds to it, and
    /// ReplaceTargetValue_RoleMainIDHashSet swaps an entry when a role transfers.
    /// </summary>
    private HashSet<int> m_hashSet_RoleMainID;

    /// <summary>
    /// Serial IDs of the owned roles. SetServerRole checks this set to decide between adding a role
    /// and updating one.
    /// </summary>
    private HashSet<int> m_hashSet_RoleSID;

    /// <summary>
    /// Info IDs of the owned roles. GetList_AllRoleInfoID rebuilds it when its count differs from
    /// the list's count.
    /// </summary>
    private HashSet<int> m_hashSet_RoleInfoID;

    /// <summary>
    /// A fresh instance has IdentifyValue 0 and CacheRole null, so the first lookup always scans
    /// the list.
    /// </summary>
    private class CacheTargetRole
    {
        public int IdentifyValue;

        public RoleMain CacheRole;

        public CacheTargetRole()
        {
        }
    }
    public RoleMainModule()
    {
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Creates every collection. Methods that touch these fields before Start would meet null; only
    /// CheckAllRoleDesSkill guards against that. The capacity of 20 only presizes the list.
    /// </summary>
    private void Start()
    {
        this.m_hashSet_RoleInfoID = new HashSet<int>();
        this.m_hashSet_RoleMainID = new HashSet<int>();
        this.m_hashSet_RoleSID = new HashSet<int>();
        this.m_list_OwnRole = new List<RoleMain>(20);
        this.m_cacheTargetRole = new RoleMainModule.CacheTargetRole();
    }

    /// <summary>
    /// Adds each owned role's power to NetWorkModule's serial-to-power map, but only under serial
    /// IDs that are not in the map yet, so earlier values stay. It then sends every map entry,
    /// including entries from earlier calls. Example: with the map at {5:100}, role 5 at power 120
    /// and role 7 at power 80 give {5:100, 7:80}, and both pairs are sent.
    /// </summary>
    public void SendAllRoleFightingForce_AndSetDataStruct()
    {
        List<RoleMain> allRole = this.GetAllRole();
        foreach (RoleMain roleMain in allRole)
        {
            // The power is computed before the skip checks, so it is also computed for roles that
            // are then skipped.
            int rolesPower = BattleValueInterFace.GetRolesPower(roleMain);
            int serialID = roleMain.serialID;
            if (serialID == -1)
            {
                continue;
            }
            Dictionary<int, int> roleSeiralIDToRolePower = Singleton<NetWorkModule>.Ins.RoleSeiralID_To_RolePower;
            if (roleSeiralIDToRolePower.ContainsKey(serialID))
            {
                continue;
            }
            // The key is new here, so Add cannot throw for a duplicate.
            Singleton<NetWorkModule>.Ins.RoleSeiralID_To_RolePower.Add(serialID, rolesPower);
        }
        SetRoleForcePacket setRoleForcePacket = new SetRoleForcePacket();
        foreach (KeyValuePair<int, int> roleSeiralIDToRolePower1 in Singleton<NetWorkModule>.Ins.RoleSeiralID_To_RolePower)
        {
            setRoleForcePacket.roleForceClass.Add(new RoleForceClass()
            {
                roleSid = roleSeiralIDToRolePower1.Key,
                force = roleSeiralIDToRolePower1.Value
            });
        }
        // An empty map means no roles with a valid serial ID, so no packet is sent.
        if (setRoleForcePacket.roleForceClass.Count <= 0)
        {
            return;
        }
        Singleton<NetWorkModule>.Ins.SendPacket(setRoleForcePacket, null, false);
    }

    /// <summary>
    /// Returns a new list with the matching roles in list order; an owned list with no matches
    /// gives an empty list.
    /// </summary>
    private List<RoleMain> GetList_OwnRolePredicate(Func<RoleMain, bool> iPredicate)
    {
        List<RoleMain> roleMains = new List<RoleMain>(this.m_list_OwnRole.Count);
        foreach (RoleMain roleMain in this.m_list_OwnRole)
        {
            if (!iPredicate(roleMain))
            {
                continue;
            }
            roleMains.Add(roleMain);
        }
        return roleMains;
    }

    /// <summary>
    /// Stops at the first match; an empty owned list gives false.
    /// </summary>
    private bool IsTrueByPredicateCase(Func<RoleMain, bool> iPredicate)
    {
        foreach (RoleMain roleMain in this.m_list_OwnRole)
        {
            if (!iPredicate(roleMain))
            {
                continue;
            }
            return true;
        }
        return false;
    }

    private int[] ConvertSkillClz(SkillClass iSkillClz)
    {
        return RPSUtility.Convert.ToSkillLvArray(iSkillClz);
    }

    private RoleMainData FindRoleSettingBy(int iRoleMainID)
    {
        return RPSUtility.Convert.ToRoleData(iRoleMainID);
    }

    /// <summary>
    /// Passes false so new roles skip the destiny check, but an already owned role is still
    /// rechecked inside SetServerRole. OffNewState is called on each result, so every entry must
    /// produce a role: positive IDs, and an unused roleID when the serial ID is new.
    /// </summary>
    public void InitialAllRole(List<RoleClass> iList_RoleClz)
    {
        int index = 0;
        while (index < iList_RoleClz.Count)
        {
            this.SetServerRole(iList_RoleClz[index], false).OffNewState();
            index++;
        }
    }

    /// <summary>
    /// Decides by serial ID only. iNeedCalDes applies only to newly added roles, and the result is
    /// null when AddServerRole rejects the data.
    /// </summary>
    public RoleMain SetServerRole(RoleClass iRoleClz, bool iNeedCalDes = true)
    {
        RoleMain roleMain;
        if (!this.IsOwnedRolebySID(iRoleClz.roleSid))
        {
            roleMain = this.AddServerRole(iRoleClz, iNeedCalDes);
        }
        else
        {
            // This lookup goes through the single-entry cache. See GetCacheRole for how a cached
            // entry is checked.
            roleMain = this.GetRoleBySerialID(iRoleClz.roleSid);
            this.SetRole(roleMain, iRoleClz);
            this.CheckRoleDestinyForSkill(roleMain, false);
        }
        return roleMain;
    }

    /// <summary>
    /// Swaps the main ID in the hash set, copies star, exp and skills, lets the role switch its
    /// main ID, then recomputes destiny skills. The serial ID set is unchanged, and a cached entry
    /// for the old main ID fails its predicate on the next lookup.
    /// </summary>
    public void TargetRoleOnTransfer(RoleMain iTargetRole, RoleClass iRoleClz)
    {
        // This runs while iTargetRole still carries its old RoleMainID, which is the value removed
        // from the set.
        this.ReplaceTargetValue_RoleMainIDHashSet(iTargetRole.RoleMainID, iRoleClz.roleID);
        this.SetRole(iTargetRole, iRoleClz);
        iTargetRole.OnTransferRoleMainID(iRoleClz.roleID);
        this.CheckRoleDestinyForSkill(iTargetRole, false);
    }

    /// <summary>
    /// The result has one entry per input, in input order, and holds null where an add was
    /// rejected. Empty input logs a warning and returns an empty list.
    /// </summary>
    public List<RoleMain> SetServerRoles(List<RoleClass> iRoleClassList)
    {
        List<RoleMain> roleMains = new List<RoleMain>(iRoleClassList.Count);
        if (iRoleClassList.Count != 0)
        {
            for (int i = 0; i < iRoleClassList.Count; i++)
            {
                roleMains.Add(this.SetServerRole(iRoleClassList[i], true));
            }
        }
        else
        {
            Debug.LogWarning("欲新增的角資料長度為0");
        }
        return roleMains;
    }

    /// <summary>
    /// Copies only star level, exp and skill levels. Skill levels are converted to an int array by
    /// RPSUtility first.
    /// </summary>
    private void SetRole(RoleMain iTargetRole, RoleClass iRoleClz)
    {
        iTargetRole.StarLv = iRoleClz.roleStar;
        iTargetRole.Exp = iRoleClz.roleExp;
        iTargetRole.SetSkillData(this.ConvertSkillClz(iRoleClz.skillsLV));
    }

    /// <summary>
    /// Returns null, and logs an error, in three cases: a serial or main ID of 0 or below, a serial
    /// ID already owned, or a main ID already owned. So no two owned roles share a main ID or a
    /// serial ID.
    /// </summary>
    private RoleMain AddServerRole(RoleClass iRoleClz, bool iNeedCalDes = true)
    {
        int roleSID = iRoleClz.roleSid;
        int roleMainID = iRoleClz.roleID;
        RoleMain roleMain = null;
        if (roleSID <= 0 || roleMainID <= 0)
        {
            Debug.LogError(string.Concat(new object[] { "RoleMain資料生成異常，SerialID : ", roleSID, ", RoleMainID : ", roleMainID }));
        }
        else if (!this.IsOwnedRolebySID(roleSID))
        {
            if (!this.IsOwnedRolebyMainID(roleMainID))
            {
                roleMain = new RoleMain(iRoleClz);
                // The list and both ID sets are kept in step. The info-ID set is not touched here
                // and is rebuilt lazily in GetList_AllRoleInfoID.
                this.m_list_OwnRole.Add(roleMain);
                this.m_hashSet_RoleMainID.Add(roleMainID);
                this.m_hashSet_RoleSID.Add(roleSID);
                if (iNeedCalDes)
                {
                    this.CheckRoleDestinyForSkill(roleMain, false);
                }
            }
            else
            {
                Debug.LogError(string.Concat(new object[] { "新增角色 RoleMainID: ", roleMainID, "(RoleSID: ", roleSID, ")時，本地已擁有的角色 RoleMainID : ", roleMainID, "(RoleSID : ", this.GetRoleByMainID(roleMainID).serialID, ")" }));
            }
        }
        else
        {
            // The serial ID is known to be owned here, so this lookup finds the existing role for
            // the log message.
            int ownedRoleMainID = this.GetRoleBySerialID(roleSID).RoleMainID;
            Debug.LogError(string.Concat(new object[] { "新增角色 RoleSID : ", roleSID, "(RoleMainID : ", roleMainID, ")時，本地已擁有的角色 RoleSID : ", roleSID, "(RoleMainID : ", ownedRoleMainID, ")" }));
        }
        return roleMain;
    }

    /// <summary>
    /// Resolves the main ID to its setting, then the setting's info roleID, then a role by info ID,
    /// and promotes it. Any exception along that chain is caught and logged. GetRoleByInfoID falls
    /// back to a new initial role, so an unowned role is promoted on that fresh object.
    /// </summary>
    public void OnPromoteRoleStarBy(int iRepeatRoleMainID)
    {
        bool isFullStarBeforePromote;
        try
        {
            this.OnPromoteRoleStarBy(this.GetRoleByInfoID(this.FindRoleSettingBy(iRepeatRoleMainID).info.roleID), out isFullStarBeforePromote);
        }
        catch
        {
            Debug.LogError(string.Concat("執行FindRoleSettingBy時，RoleMainData找不到RoleMainID : ", iRepeatRoleMainID, ", 或是info關連異常"));
        }
    }

    /// <summary>
    /// Builds a RoleClass from the role and raises roleStar by one unless the role was already
    /// full. It then writes that back with SetRole and returns the new StarLv. Example: StarLv 3,
    /// not full, becomes 4 and returns 4; a full role keeps its level.
    /// </summary>
    public int OnPromoteRoleStarBy(RoleMain iTargetRole, out bool iOut_IsFullStarBeforePromote)
    {
        iOut_IsFullStarBeforePromote = false;
        if (iTargetRole != null)
        {
            iOut_IsFullStarBeforePromote = iTargetRole.IsFullStar();
            RoleClass roleClz = RPSUtility.Convert.ToRoleClass(iTargetRole);
            if (!iOut_IsFullStarBeforePromote)
            {
                roleClz.roleStar++;
            }
            this.SetRole(iTargetRole, roleClz);
        }
        return iTargetRole.StarLv;
    }

    /// <summary>
    /// Returns a role only when exactly one owned role matches. No match, or several matches, gives
    /// null.
    /// </summary>
    private RoleMain GetTargetRoleMain(Func<RoleMain, bool> iPredicate)
    {
        List<RoleMain> list_OwnRolePredicate = this.GetList_OwnRolePredicate(iPredicate);
        return (list_OwnRolePredicate.Count != 1 ? null : list_OwnRolePredicate[0]);
    }

    /// <summary>
    /// Adds the new ID only when the old one was present, so an unknown old ID leaves the set
    /// unchanged.
    /// </summary>
    private void ReplaceTargetValue_RoleMainIDHashSet(int iOldRoleMainID, int iNewRoleMainID)
    {
        if (!this.m_hashSet_RoleMainID.Remove(iOldRoleMainID))
        {
            return;
        }
        this.m_hashSet_RoleMainID.Add(iNewRoleMainID);
    }

    private RoleMain GetCacheRole(int iIdentifyValueID, Func<RoleMain, bool> iIfChangeCacheEvent)
    {
        // The cache holds only the last lookup and is keyed by the bare int value, not by which ID
        // kind was asked. A cached role is reused only while it still matches the requested
        // lookup, and a cached null is always looked up again, so roles added later are found.
        if (this.m_cacheTargetRole.IdentifyValue != iIdentifyValueID || this.m_cacheTargetRole.CacheRole == null || !iIfChangeCacheEvent(this.m_cacheTargetRole.CacheRole))
        {
            // Example: after GetRoleByMainID(12), a call to GetRoleBySerialID(12) sees the same
            // value 12. It reuses the cached role only if that role's serialID is also 12, and
            // otherwise rescans the list.
            this.m_cacheTargetRole.IdentifyValue = iIdentifyValueID;
            this.m_cacheTargetRole.CacheRole = this.GetTargetRoleMain(iIfChangeCacheEvent);
        }
        return this.m_cacheTargetRole.CacheRole;
    }

    /// <summary>
    /// Returns null with a warning when no single owned role has this main ID.
    /// </summary>
    public RoleMain GetRoleByMainID(int iRoleMainID)
    {
        RoleMain cacheRole = this.GetCacheRole(iRoleMainID, (RoleMain iRole) => iRole.RoleMainID.Equals(iRoleMainID));
        if (cacheRole == null)
        {
            Debug.LogWarning(string.Concat("執行GetRoleByMainID時，不擁有對應角色 roleMainID : ", iRoleMainID));
        }
        return cacheRole;
    }

    public RoleMain GetRoleBySerialID(int iRoleSerialID)
    {
        RoleMain cacheRole = this.GetCacheRole(iRoleSerialID, (RoleMain iRole) => iRole.serialID.Equals(iRoleSerialID));
        if (cacheRole == null)
        {
            Debug.LogWarning(string.Concat("執行GetRoleBySerialID時，不擁有對應角色 serialID : ", iRoleSerialID));
        }
        return cacheRole;
    }

    /// <summary>
    /// Matches an owned role whose info setting's roleShred equals the piece ID. Without one, it
    /// builds an initial role from the RoleInfoData row keyed by roleShred, so the result is not
    /// proof of ownership.
    /// </summary>
    public RoleMain GetRoleByPieceID(int iPieceID)
    {
        RoleMain cacheRole = this.GetCacheRole(iPieceID, (RoleMain iRole) => iRole.InfoSetting.roleShred.Equals(iPieceID));
        if (cacheRole == null)
        {
            RoleInfoData settingsObjByPrimaryKey = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleInfoData>(ExcelEnum.RoleInfoData.roleShred, iPieceID);
            cacheRole = RoleMain.GetInitialRole(settingsObjByPrimaryKey);
        }
        return cacheRole;
    }

    /// <summary>
    /// Falls back to an initial role built from RoleInfoData by roleID. Use IsOwnedRolebyInfoID to
    /// test ownership instead of checking for null.
    /// </summary>
    public RoleMain GetRoleByInfoID(int iRoleInfo)
    {
        RoleMain cacheRole = this.GetCacheRole(iRoleInfo, (RoleMain iRole) => iRole.IsSameRoleInfo(iRoleInfo));
        if (cacheRole == null)
        {
            cacheRole = RoleMain.GetInitialRole(ExcelEnum.RoleInfoData.roleID, iRoleInfo);
        }
        return cacheRole;
    }

    /// <summary>
    /// A linear scan that bypasses the cache and returns the first role whose setting's tipInfo
    /// roleID matches.
    /// </summary>
    public RoleMain GetRoleByTipInfoMainID(int iTipInfoMainID)
    {
        RoleMain role = null;
        int index = 0;
        while (index < this.m_list_OwnRole.Count)
        {
            if (this.m_list_OwnRole[index].RoleDataSetting.tipInfo.roleID != iTipInfoMainID)
            {
                index++;
            }
            else
            {
                role = this.m_list_OwnRole[index];
                break;
            }
        }
        if (role == null)
        {
            Debug.LogWarning(string.Concat("執行GetRoleByTipInfoMainID時，不擁有對應角色 iTipInfoMainID : ", iTipInfoMainID));
        }
        return role;
    }

    /// <summary>
    /// Builds a role from an Item with this ID through RPSUtility, independent of the owned list.
    /// </summary>
    public RoleMain GetRoleByPreview(int iRoleShedItemId)
    {
        return RPSUtility.Convert.ToRoleMain(new Item(iRoleShedItemId, -1));
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<RoleMain> GetAllRole()
    {
        return this.m_list_OwnRole;
    }

    /// <summary>
    /// The null check covers calls before Start has created the list. Passing false resets skill
    /// data only for roles whose destiny part count changes.
    /// </summary>
    public void CheckAllRoleDesSkill()
    {
        if (this.m_list_OwnRole == null)
        {
            return;
        }
        foreach (RoleMain mListOwnRole in this.m_list_OwnRole)
        {
            this.CheckRoleDestinyForSkill(mListOwnRole, false);
        }
    }

    /// <summary>
    /// The count comparison is the only rebuild test. Example: two roles sharing info ID 8 make a
    /// set of 1 against a list of 2, so the set is rebuilt on every call, though the answer stays
    /// correct.
    /// </summary>
    private HashSet<int> GetList_AllRoleInfoID()
    {
        if (this.m_hashSet_RoleInfoID.Count != this.m_list_OwnRole.Count)
        {
            HashSet<int> roleInfoIDs = new HashSet<int>();
            int index = 0;
            while (index < this.m_list_OwnRole.Count)
            {
                roleInfoIDs.Add(this.m_list_OwnRole[index].RoleInfoID);
                index++;
            }
            this.m_hashSet_RoleInfoID = roleInfoIDs;
        }
        return this.m_hashSet_RoleInfoID;
    }

    public bool IsOwnedRolebyMainID(int iRoleMainID)
    {
        return this.isExistInHashSet(iRoleMainID, this.m_hashSet_RoleMainID);
    }

    public bool IsOwnedRolebySID(int iRoleSeirialID)
    {
        return this.isExistInHashSet(iRoleSeirialID, this.m_hashSet_RoleSID);
    }

    public bool IsOwnedRolebyInfoID(int iRoleInfoID)
    {
        return this.isExistInHashSet(iRoleInfoID, this.GetList_AllRoleInfoID());
    }

    /// <summary>
    /// Values of 0 or below are never reported as owned, whatever the set holds.
    /// </summary>
    private bool isExistInHashSet(int iValue, HashSet<int> iHashSet)
    {
        if (iValue <= 0)
        {
            return false;
        }
        return iHashSet.Contains(iValue);
    }

    /// <summary>
    /// Enumerable.Except yields the distinct owned roles not in the argument, in owned-list order.
    /// </summary>
    public List<RoleMain> GetRoleUnInclude(IEnumerable<RoleMain> iIEnumerable_BeAssignRole)
    {
        return new List<RoleMain>(Enumerable.Except<RoleMain>(this.m_list_OwnRole, iIEnumerable_BeAssignRole));
    }

    /// <summary>
    /// Null or empty input gives a new empty list, and None becomes FightingPower. Filtering builds
    /// a new list, so the caller's list keeps its order.
    /// </summary>
    public List<RoleMain> GetRoleMainSort(List<RoleMain> iInputOrgRoleMainList, List<eSexType> iCondition_Sex = null, List<eAttributeType> iCondition_Atk = null, List<eRoleSort> iCondition_Hero = null, List<eJobData> iConditon_Job = null, List<eAttributes> iCondition_Ele = null, List<eActiveSkillType> iCondition_Activeskill = null, eSequenceCondition iSequenceCondition = eSequenceCondition.LV, eSequenceOrder iSequenceOrder = eSequenceOrder.Down)
    {
        if (iInputOrgRoleMainList == null || iInputOrgRoleMainList.Count == 0)
        {
            return new List<RoleMain>();
        }
        if (iSequenceCondition == eSequenceCondition.None)
        {
            iSequenceCondition = eSequenceCondition.FightingPower;
        }
        List<RoleMain> roleMains = new List<RoleMain>();
        roleMains.AddRange(this.GetRoleMainOnlySort(iInputOrgRoleMainList, iCondition_Sex, iCondition_Atk, iCondition_Hero, iConditon_Job, iCondition_Ele, iCondition_Activeskill));
        roleMains = this.GetRoleMainOnlyOrder(roleMains, iSequenceCondition, iSequenceOrder);
        return roleMains;
    }

    /// <summary>
    /// A null condition list becomes an empty one, and an empty attack, hero, job, element or
    /// active-skill list returns no roles. So an empty list means nothing is selected, not "no
    /// filter".
    /// </summary>
    public List<RoleMain> GetRoleMainOnlySort(List<RoleMain> iRoleList, List<eSexType> iCondition_Sex = null, List<eAttributeType> iCondition_Atk = null, List<eRoleSort> iCondition_Hero = null, List<eJobData> iConditon_Job = null, List<eAttributes> iCondition_Ele = null, List<eActiveSkillType> iCondition_Activeskill = null)
    {
        if (iRoleList == null || iRoleList.Count == 0)
        {
            return new List<RoleMain>();
        }
        if (iCondition_Sex == null)
        {
            iCondition_Sex = new List<eSexType>();
        }
        if (iCondition_Atk == null)
        {
            iCondition_Atk = new List<eAttributeType>();
        }
        if (iCondition_Hero == null)
        {
            iCondition_Hero = new List<eRoleSort>();
        }
        if (iConditon_Job == null)
        {
            iConditon_Job = new List<eJobData>();
        }
        if (iCondition_Ele == null)
        {
            iCondition_Ele = new List<eAttributes>();
        }
        if (iCondition_Activeskill == null)
        {
            iCondition_Activeskill = new List<eActiveSkillType>();
        }
        List<RoleMain> roleMains = new List<RoleMain>();
        if (iCondition_Atk.Count == 0 || iCondition_Hero.Count == 0 || iConditon_Job.Count == 0 || iCondition_Ele.Count == 0 || iCondition_Activeskill.Count == 0)
        {
            return roleMains;
        }
        foreach (RoleMain mILstRoleMain in iRoleList)
        {
            // Maps the attribute type ID to the enum by its last digit minus one. Example: ID 12
            // gives 12 % 10 - 1 = 1.
            if (!iCondition_Atk.Contains((eAttributeType)(mILstRoleMain.InfoSetting.roleAttributeType.roleAttributeTypeID % 10 - 1)))
            {
                continue;
            }
            if (!iCondition_Hero.Contains((eRoleSort)mILstRoleMain.InfoSetting.roleSort))
            {
                continue;
            }
            if (!iConditon_Job.Contains((eJobData)mILstRoleMain.InfoSetting.jobType.enumNum))
            {
                continue;
            }
            if (!iCondition_Ele.Contains((eAttributes)mILstRoleMain.ElementSetting.elementType))
            {
                continue;
            }
            List<eActiveSkillType> skillUsageType = RPSUtility.Logic.GetSkillUsageType(mILstRoleMain.GetSkill(SkillEnum.eSkillType.active));
            // Enum.GetHashCode gives the enum's integer value here. The skill check runs only when
            // fewer types are selected than Max's value; with all types selected, every role
            // passes, even one with no usage types.
            if (iCondition_Activeskill.Count < eActiveSkillType.Max.GetHashCode())
            {
                bool hasSelectedSkillType = false;
                foreach (eActiveSkillType skillType in skillUsageType)
                {
                    if (!iCondition_Activeskill.Contains(skillType))
                    {
                        continue;
                    }
                    hasSelectedSkillType = true;
                    break;
                }
                if (!hasSelectedSkillType)
                {
                    continue;
                }
            }
            roleMains.Add(mILstRoleMain);
        }
        return roleMains;
    }

    /// <summary>
    /// Sorts the given list in place and returns that same instance. Only null or empty input gets
    /// a new list.
    /// </summary>
    public List<RoleMain> GetRoleMainOnlyOrder(List<RoleMain> iRoleList, eSequenceCondition iSequenceCondition = eSequenceCondition.LV, eSequenceOrder iSequenceOrder = eSequenceOrder.Down)
    {
        if (iRoleList == null || iRoleList.Count == 0)
        {
            return new List<RoleMain>();
        }
        SortHeroOrder sortHeroOrder = new SortHeroOrder(iSequenceCondition, iSequenceOrder);
        iRoleList.Sort(sortHeroOrder);
        return iRoleList;
    }

    /// <summary>
    /// Same in-place contract as GetRoleMainOnlyOrder, but with the qualification-weighted
    /// comparer.
    /// </summary>
    public List<RoleMain> GetRoleMainOrder_QualificationWeighted(List<RoleMain> iRoleList, eSequenceCondition iSequenceCondition = eSequenceCondition.LV, eSequenceOrder iSequenceOrder = eSequenceOrder.Down)
    {
        if (iRoleList == null || iRoleList.Count == 0)
        {
            return new List<RoleMain>();
        }
        SortRole_QualificationWeighted sortRoleQualificationWeighted = new SortRole_QualificationWeighted(iSequenceCondition, iSequenceOrder);
        iRoleList.Sort(sortRoleQualificationWeighted);
        return iRoleList;
    }

    /// <summary>
    /// Takes a copy of the owned roles or of PreviewModule's roles. Any other view value passes an
    /// empty list, and the view always opens with LV descending.
    /// </summary>
    public void GetRoleSequenceUIView(eSequenceRoleView ieSequenceRoleView, Action<List<RoleMain>> iCallback, bool iIsNeedSort)
    {
        List<RoleMain> roleMains = new List<RoleMain>();
        switch (ieSequenceRoleView)
        {
            case eSequenceRoleView.CharacterGrowth:
            {
                roleMains.AddRange(Singleton<RoleMainModule>.Ins.GetAllRole());
                break;
            }
            case eSequenceRoleView.Costum:
            {
                roleMains.AddRange(Singleton<PreviewModule>.Ins.GetAllRoleList());
                break;
            }
        }
        this.GetRoleSequenceUIView(roleMains, iCallback, eSequenceCondition.LV, eSequenceOrder.Down);
    }

    /// <summary>
    /// Shows loading first and hides it in the creation callback. The view receives its arguments
    /// as list, callback, condition, order.
    /// </summary>
    public void GetRoleSequenceUIView(List<RoleMain> iRoleMain, Action<List<RoleMain>> iCallback, eSequenceCondition iCondition = eSequenceCondition.LV, eSequenceOrder iOrder = eSequenceOrder.Down)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<RoleSequence_UIView_CBT2>("Role0_team_Filter", (RoleSequence_UIView_CBT2 iUIView) => Singleton<LoadingViewModule>.Ins.Loading(false, false), new object[] { iRoleMain, iCallback, iCondition, iOrder });
    }

    /// <summary>
    /// The loop does not break, so when several upgrade skills need the role's current quality, the
    /// last one wins; with none it returns null.
    /// </summary>
    public Skill GetNewSkill(RoleMain iTargetRole)
    {
        Skill[] upgardeSkills = iTargetRole.GetUpgardeSkills();
        Skill skill = null;
        for (int i = 0; i < upgardeSkills.Length; i++)
        {
            if (upgardeSkills[i].ReqRoleQuality == iTargetRole.RoleDataSetting.quality)
            {
                skill = upgardeSkills[i];
            }
        }
        return skill;
    }

    /// <summary>
    /// True when any owned role reports a red dot; no roles gives false.
    /// </summary>
    public bool IsRedDotOpen()
    {
        return this.IsTrueByPredicateCase((RoleMain iRole) => iRole.IsRedDot());
    }

    /// <summary>
    /// Null or empty input logs an error and returns null. Null entries are dropped, so [a, null,
    /// b] gives two clones.
    /// </summary>
    public RoleMain[] Get_CloneNewRoleMain(RoleMain[] iRoleMain)
    {
        if (iRoleMain == null || iRoleMain.Length == 0)
        {
            Debug.LogError("RoleMain == NULL || RoleMain.Length == 0");
            return null;
        }
        List<RoleMain> roleMains = new List<RoleMain>();
        RoleMain[] roleMainArray = iRoleMain;
        for (int i = 0; i < roleMainArray.Length; i++)
        {
            RoleMain roleMain = roleMainArray[i];
            if (roleMain != null)
            {
                roleMains.Add(roleMain.Clone());
            }
        }
        return roleMains.ToArray();
    }

    /// <summary>
    /// Takes settings rows with initialRoleMainID above -1 and removes those equal to an owned
    /// role's InfoSetting, by the type's default equality.
    /// </summary>
    public List<RoleInfoData> GetRoleInfoData_PlayerDontOwnedRole()
    {
        List<RoleInfoData> roleInfoDatas = new List<RoleInfoData>(Enumerable.Select<RoleMain, RoleInfoData>(this.GetAllRole(), (RoleMain iRole) => iRole.InfoSetting));
        List<RoleInfoData> settingsData = Singleton<SettingsModule>.Ins.GetSettingsData<RoleInfoData>();
        List<RoleInfoData> obtainableRoleInfos = new List<RoleInfoData>(Enumerable.Where<RoleInfoData>(settingsData, (RoleInfoData iRoleInfo) => iRoleInfo.initialRoleMainID > -1));
        return new List<RoleInfoData>(Enumerable.Except<RoleInfoData>(obtainableRoleInfos, roleInfoDatas));
    }

    /// <summary>
    /// Rebuilds the role's destiny skills from its active destinies. ReSetSkillData runs only when
    /// the number of destiny skill parts differs from the value read before ClearDestinySkill, or
    /// when iFourceCheck is set.
    /// </summary>
    public void CheckRoleDestinyForSkill(RoleMain iTarget, bool iFourceCheck = false)
    {
        if (iTarget == null)
        {
            return;
        }
        List<RoleDestiny> allRoleDestiny = iTarget.GetAllRoleDestiny();
        if (allRoleDestiny == null)
        {
            return;
        }
        List<SkillEnum.eSkillType> destinySkillPart = iTarget.DestinySkillPart;
        iTarget.ClearDestinySkill();
        foreach (RoleDestiny mILstDestiny in allRoleDestiny)
        {
            if (mILstDestiny == null || !mILstDestiny.IsActive())
            {
                continue;
            }
            // Skips destinies with no skill ID or a negative skill part, since skillPart is cast
            // to a skill type.
            if (mILstDestiny.DestinySetting.skillID == null || mILstDestiny.DestinySetting.skillPart < 0)
            {
                continue;
            }
            iTarget.AddDestinySkill((SkillEnum.eSkillType)mILstDestiny.DestinySetting.skillPart, mILstDestiny.DestinySetting.skillID);
        }
        if (destinySkillPart.Count != iTarget.DestinySkillPart.Count || iFourceCheck)
        {
            iTarget.ReSetSkillData();
        }
    }

    /// <summary>
    /// Sorts in place by battlePosition, ascending, and returns the same list; a null list returns
    /// null. Any comparison involving a null entry counts as equal.
    /// </summary>
    public List<RoleMain> GetSortPosForTeam(List<RoleMain> iRoleMain)
    {
        if (iRoleMain == null)
        {
            return null;
        }
        iRoleMain.Sort((RoleMain x, RoleMain y) => {
            if (x == null || y == null)
            {
                return 0;
            }
            return x.InfoSetting.battlePosition.CompareTo(y.InfoSetting.battlePosition);
        });
        return iRoleMain;
    }

    /// <summary>
    /// Keeps the star-up rows for this qualification ID, sorted by starLV ascending. No match gives
    /// an empty list.
    /// </summary>
    public List<RoleStarUpData> GetRoleStarUpDataBy(int iRoleQualificationId)
    {
        List<RoleStarUpData> starUpSettings = Enumerable.ToList<RoleStarUpData>(Enumerable.Where<RoleStarUpData>(Singleton<SettingsModule>.Ins.GetSettingsData<RoleStarUpData>(), (RoleStarUpData iSetting) => iSetting.roleQualification.roleQualificationID == iRoleQualificationId));
        if (starUpSettings == null)
        {
            Debug.LogError(string.Concat("RoleStarUpData 找不到 資質設定 : ", iRoleQualificationId, " 的資料，請確認是否漏填資料"));
            starUpSettings = new List<RoleStarUpData>();
        }
        else
        {
            starUpSettings.Sort((RoleStarUpData iStarUp1, RoleStarUpData iStarUp2) => iStarUp1.starLV.CompareTo(iStarUp2.starLV));
        }
        return starUpSettings;
    }

    /// <summary>
    /// Role pieces check whether any owned role is fate-linked to the piece's role info. Equip
    /// pieces check whether any owned role's fate group includes the equip. Other items give false.
    /// </summary>
    public bool IsShowFateTip(Item iRoleOrEquipPiece)
    {
        if (iRoleOrEquipPiece.ItemDataSetting.IsRolePieces())
        {
            RoleInfoData roleInfoDatum = RPSUtility.Convert.ToRoleInfo(iRoleOrEquipPiece);
            return this.IsTrueByPredicateCase((RoleMain iRole) => iRole.IsFateRoleBy(roleInfoDatum));
        }
        if (!iRoleOrEquipPiece.ItemDataSetting.IsEquipPieces())
        {
            return false;
        }
        EquipData equipDatum = RPSUtility.Convert.ToEquipData(iRoleOrEquipPiece);
        return this.IsTrueByPredicateCase((RoleMain iRole) => iRole.IsFateGroupEquip(equipDatum));
    }

    public bool IsShowFateTip(Equip iEquip)
    {
        return this.IsTrueByPredicateCase((RoleMain iRole) => iRole.IsFateGroupEquip(iEquip));
    }

    /// <summary>
    /// Clears the new flag on every owned role.
    /// </summary>
    public void OnCloseAllRoleNewState()
    {
        for (int i = 0; i < this.m_list_OwnRole.Count; i++)
        {
            this.m_list_OwnRole[i].OffNewState();
        }
    }

    /// <summary>
    /// Both asset IDs must be non-empty and not "-1"; one missing ID means no CG.
    /// </summary>
    public bool IsNeedCG(RoleMain iRoleMain)
    {
        string cgAssetId = iRoleMain.InfoSetting.cg_assetId;
        string cgRootAssetId = iRoleMain.InfoSetting.cgRoot_AssetId;
        bool needCG = false;
        if (cgAssetId != "-1" && !string.IsNullOrEmpty(cgAssetId) && cgRootAssetId != "-1" && !string.IsNullOrEmpty(cgRootAssetId))
        {
            needCG = true;
        }
        return needCG;
    }

    /// <summary>
    /// Sets each owned role's in-team flag from TeamModule by serial ID. This is a one-time
    /// snapshot that does not follow later team changes.
    /// </summary>
    public void SetRoleInTeamState()
    {
        foreach (RoleMain mListOwnRole in this.m_list_OwnRole)
        {
            mListOwnRole.InGrowth.IsInTeam = Singleton<TeamModule>.Ins.IsRoleInTeamBy(mListOwnRole.serialID);
        }
    }
}
