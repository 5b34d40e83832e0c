/*
 * Registers the player's teams by TeamType, tracks which team is in use, and answers membership
 * and fight-power queries. Teams enter through AddPVETeam, which compacts the server's role ids so
 * that -1 slots end up at the back. Edits go through a SetTeam object created by Get_SetTeam and
 * applied by SetTeam. A sorted, de-duplicated cache of role ids from team types 1 to 5 backs
 * IsRoleInTeamBy and is rebuilt only when SetCacheList_InTeamRole is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TeamModule : DataModuleBase 
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    /// <summary>
    /// Write index for AddPVETeam's compaction; it is reset to 0 after each use.
    /// </summary>
    private int _count;
    private Dictionary<TeamType, Team> m_allTeam = new Dictionary<TeamType, Team>();
    
    private List<int> m_list_RoleSidInBattleTeam;
    private SetTeam m_setTeam;
    
    public TeamModule()
    {
    }

    public void AddPVETeam(int iTeamNumber, int[] iRoleSerialID, int iIsTeamInUse)
    {
        // An undefined team number is only logged; execution continues and the team is still
        // registered under that cast value.
        if (System.Enum.IsDefined(typeof(TeamType), iTeamNumber) == false)
        {
            Debug.LogError(this.GetType().ToString() + "執行AddTeam時，teamNumber尚未定義");
        }
        if (iRoleSerialID == null)
        {
            Debug.LogError(this.GetType().ToString() + "執行的AddTeam時，iRoleSubIds陣列是null");
            return;
        }
        if (iRoleSerialID.Length != RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {
            Debug.LogError("隊伍內人數應該要有" + RPS_Const.ROLE_COUNT_IN_PVE_TEAM + "人，目前只有" + iRoleSerialID.Length + "人");
            return;
        }
        int[] roleSubIds = new int[iRoleSerialID.Length];
        //將資料先備份一份
        System.Array.Copy(iRoleSerialID, roleSubIds, iRoleSerialID.Length);
        //如果 Unity Server有發送-1 則將此修正成null
        for (int i = 0 ; i< iRoleSerialID.Length; i++)
        {
            // Each slot is cleared to -1 before the compaction writes to it. Because the write
            // index never passes i, a value moved forward is never overwritten later; for example,
            // [5, -1, 7] becomes [5, 7, -1].
            roleSubIds[i] = -1;
            if (iRoleSerialID[i] != -1)
            {
                roleSubIds[this._count] = iRoleSerialID[i];
                this._count++;
            }
        }
        _count = 0;
        Team newTeam = new Team(iTeamNumber, roleSubIds, iIsTeamInUse);                     //依據team number建立新的物件
        // A duplicate team type is logged and rejected, and the team already registered is kept.
        if (this.IsTeamExist((TeamType)iTeamNumber))
        {
            Debug.LogError("無法新增(註冊)隊伍，因為隊伍List清單內已經存在名子為" + ((TeamType)iTeamNumber).ToString() + "的隊伍");
            return;
        }
        else
        {
          m_allTeam.Add((TeamType)iTeamNumber, newTeam);
        }
    }

    public Team GetPVE_InUseTeam()
    {
        Team inUseTeam = null;
        // If several teams are flagged, the first in dictionary enumeration is returned and an
        // error is logged; null is returned when none is flagged.
        foreach (Team team in m_allTeam.Values)
        {
            if (team.isInUse)
            {
                if (inUseTeam == null)
                {
                    inUseTeam = team;
                }
                else
                {
                    Debug.LogError("錯誤 使用中的隊伍 大於一");
                }
            }
        }
        if (inUseTeam == null)
        {
            Debug.Log("沒有隊伍被設定使用中");
        }
        return inUseTeam;
    }

    public int GetFightPower_InUseTeam()
    {
        // Dereferences the in-use team directly, so this throws NullReferenceException when no
        // team is in use.
        return GetFightPowerBy(GetPVE_InUseTeam().teamType);
    }

    public int GetFightPowerBy(TeamType iTeamType)
    {
        if (IsTeamExist(iTeamType))
        {
            return BattleValueInterFace.GetRolesPower(GetTeam(iTeamType).GetAllMember());
        }
        return 0;
    }

    public bool IsTeamExist(TeamType iTeamType)
    {
        return m_allTeam.ContainsKey(iTeamType);
    }

    public Team GetTeam(TeamType iTeamType)
    {
        if (IsTeamExist(iTeamType))
        {
            return m_allTeam[iTeamType];
        }
        else
        {
            Debug.LogError("要取得的隊伍並未先被Add, (null) --- " + iTeamType.ToString());
            return null;
        }
    }

    /// <summary>
    /// 設定各隊伍使用中，要將其他非iTeamType的全部設為未使用
    /// </summary>
    public bool SetPVETeamInUse(TeamType iTeamType)
    {
        if (!IsTeamExist(iTeamType))
        {
            return false;
        }
        Team targetTeam = GetTeam(iTeamType);
        // Clearing every flag before setting the target's keeps exactly one team in use.
        foreach (Team team in m_allTeam.Values)
        {
            team.SetUseType(false);
        }
        targetTeam.SetUseType(true);

        // Keeps a PVE edit session from Get_SetTeam pointing at the team that was just made active.
        if (m_setTeam != null && m_setTeam.eTeamType != TeamType.PVE6 && m_setTeam.eTeamType != TeamType.WuDouPVP)
        {
            m_setTeam.eTeamType = targetTeam.teamType;
        }
        return true;
    }

    public int GetAllPVETeamCount()
    {
        return m_allTeam.Count;
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException if a PVE6 team was never added.
    /// </summary>
    public Team GetPVPTeam()
    {
        //從玩家配對完成進入的隊伍
        return m_allTeam[TeamType.PVE6];
    }

    public Team GetWuDouPvPTeam()
    {
        // The indexer throws KeyNotFoundException if a WuDouPVP team was never added.
        return m_allTeam[TeamType.WuDouPVP];
    }

    public Team SetTeam(SetTeam iSetTeam)
    {
        // Replaces the members of the team named by the edit session; a type that was never added
        // throws KeyNotFoundException.
        Team _Team = m_allTeam[iSetTeam.eTeamType];
        _Team.SetTeamMembers(iSetTeam.Arr_TeamRole);
        return _Team;
    }

    public List<RoleMain> SortTeamPos(List<RoleMain> iMembers)
    {
        if (iMembers == null)
        {
            Debug.LogError("要排序的隊伍為空請檢查~!!");
            return null;
        }

        List<RoleMain> list_sortTeamMembers = new List<RoleMain>();

        List<RoleMain> list_teamMemberWithOutNull = new List<RoleMain>();

        foreach (RoleMain roleMain in iMembers)
        {
            if (roleMain != null && roleMain.RoleDataSetting != null && roleMain.InfoSetting != null)
            {
                list_teamMemberWithOutNull.Add(roleMain);
            }
        }

        // Entries that are null or lack RoleDataSetting or InfoSetting are dropped before
        // ordering, so the result can be shorter than the input.
        list_teamMemberWithOutNull = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(list_teamMemberWithOutNull);

        list_sortTeamMembers = list_teamMemberWithOutNull;
        return list_sortTeamMembers;
    }

    public List<int> GetList_AllTeamRoleBySortSID()
    {
        // Covers team types 1 to 5 by numeric value; GetTeam logs an error and returns null for
        // each missing type, and those are skipped.
        List<int> list_roleSids = new List<int>(25);

        for (int i = 1; i <= 5; i++)
        {
            Team tempTeam = GetTeam((TeamType)i);

            if (tempTeam != null)
            {
                list_roleSids.AddRange(tempTeam.GetAllMemberSID());
            }
        }
        // The HashSet removes roles shared between teams, and sorting keeps the list valid for the
        // BinarySearch in IsRoleInTeamBy.
        HashSet<int> list_removeRepeatRoleSid = new HashSet<int>(list_roleSids);
        list_roleSids.Clear();

        list_roleSids.AddRange(list_removeRepeatRoleSid);
        list_roleSids.Sort();

        return list_roleSids;
    }


    public void SetCacheList_InTeamRole()
    {
        m_list_RoleSidInBattleTeam = GetList_AllTeamRoleBySortSID();
    }

    /// <summary>
    /// The cache is built once on first use and never refreshed here, so SetCacheList_InTeamRole
    /// must be called again after team membership changes.
    /// </summary>
    public bool IsRoleInTeamBy(int iRoleSid)
    {
        if (m_list_RoleSidInBattleTeam == null)
        {
            SetCacheList_InTeamRole();
        }

        // A non-negative BinarySearch result means the role was found.
        return m_list_RoleSidInBattleTeam.BinarySearch(iRoleSid) > -1;
    }


    public SetTeam Get_SetTeam(eEditTeamType ieEditTeamType)
    {
        // Each call replaces the stored session that SetPVETeamInUse later repoints. Other edit
        // types follow the in-use team, so they throw NullReferenceException when no team is in
        // use.
        m_setTeam = new SetTeam();
        if (ieEditTeamType == eEditTeamType.PVP_DEF)
        {
            m_setTeam.eTeamType = TeamType.PVE6;
        }
        else if (ieEditTeamType == eEditTeamType.WuDouPVP_DEF)
        {
            m_setTeam.eTeamType = TeamType.WuDouPVP;
        }
        else
        {
            m_setTeam.eTeamType = GetPVE_InUseTeam().teamType;
        }
        return m_setTeam;
    }
}

/// <summary>
/// Edit payload naming the team to change and the role ids that TeamModule.SetTeam applies to it.
/// </summary>
public class SetTeam
{
    public TeamType eTeamType;
    public int[] Arr_TeamRole;
}
