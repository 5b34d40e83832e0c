/*
 * Holds a team's fixed-size slots as role serial IDs and the matching RoleMain objects.
 * SetTeamMembers fills the ID slots first and then resolves each ID through RoleMainModule, so the
 * two arrays stay in step by index; empty slots hold -1 and null. Getters return copies of the
 * arrays. The other queries search the ID slots or compare them with all of the player's roles.
 */
using UnityEngine;
using System.Collections.Generic;

public class Team
{
    public Team(int iTeamNumber, int[] iRoleSerialIds, int iIsInUse)
    {
        // A value other than 0 or 1 is only logged. Construction goes on, and any value other than
        // 1 gives isInUse false.
        if (iIsInUse != 1 && iIsInUse != 0)
        {
            UnityEngine.Debug.LogError("Team建構子參數錯誤， iIsInUse 非0即1，但是收到的數值為" + iIsInUse);
        }

        // A wrong member count logs an error and returns before the arrays are created. Both
        // arrays are left null and the team type stays at its default.
        if (iRoleSerialIds.Length != RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {
            UnityEngine.Debug.LogError("隊伍內人數應該要有" + RPS_Const.ROLE_COUNT_IN_PVE_TEAM + "人，目前只有" + iRoleSerialIds.Length + "人");
            return;
        }

        m_roleSID_InTeam = new int[RPS_Const.ROLE_COUNT_IN_PVE_TEAM];
        m_roleMain = new RoleMain[m_roleSID_InTeam.Length];

        teamType = (TeamType)iTeamNumber;
        isInUse = iIsInUse == 1 ? true : false;

        SetTeamMembers(iRoleSerialIds);
    }

    int[] m_roleSID_InTeam = null;
    RoleMain[] m_roleMain = null;


    /// <summary>
    /// 使用這個時 會自動初始化m_roleMain
    /// </summary>
    void SetRoleMainList()
    {
        for (int i = 0; i < m_roleSID_InTeam.Length; i++)
        {
            // A -1 slot is empty and gets null, while any other SID is looked up. The RoleMain
            // array must therefore be refilled whenever the IDs change, as SetTeamMembers does.
            if (m_roleSID_InTeam[i] != -1)
            {
                m_roleMain[i] = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(m_roleSID_InTeam[i]);
                continue;
            }

            m_roleMain[i] = null;
        }
    }
    void SetArr_RoleSid(int[] iMembers)
    {
        // Pads missing slots with -1 and ignores extra members. With a team size of 3, members {4,
        // 9} become {4, 9, -1}.
        for (int i = 0; i < m_roleSID_InTeam.Length; i++)
        {
            if (i < iMembers.Length)
            {
                m_roleSID_InTeam[i] = iMembers[i];
            }
            else
            {
                m_roleSID_InTeam[i] = -1;
            }
        }
    }
    T[] CloneArray<T>(T[] iInput)
    {
        // A shallow copy: callers can change the returned array without changing the team, but the
        // RoleMain objects are shared.
        T[] newArr = new T[iInput.Length];
        System.Array.Copy(iInput, newArr, iInput.Length);

        return newArr;
    }

    public void SetTeamMembers(int[] iMembers)
    {
        SetArr_RoleSid(iMembers);
        SetRoleMainList();
    }

    public void SetUseType(bool _isUse)
    {
        this.isInUse = _isUse;
    }

    public int[] GetAllMemberID()
    {
        return CloneArray(m_roleSID_InTeam);
    }

    public RoleMain[] GetAllMember()
    {
        return CloneArray(m_roleMain);
    }

    public List<int> GetAllMemberSID()
    {
        List<int> iList = new List<int>(5);

        // Skips null slots and reads serialID from the resolved roles, not from the stored IDs.
        for (int i = 0; i < m_roleMain.Length; i++)
        {
            if (m_roleMain[i] == null)
            {
                continue;
            }
            iList.Add(m_roleMain[i].serialID);
        }
        return iList;
    }

    /// <summary>
    /// 找出不在隊伍內的隊員，並傳回SID對照
    /// </summary>
    public List<int> Get_NotInTeamMembers()
    {
        List<int> notInTeamMembers_SidList = new List<int>();
        List<RoleMain> allRoleMainList = Singleton<RoleMainModule>.Ins.GetAllRole();
        List<int> teamMembers_SidList = new List<int>(m_roleSID_InTeam);

        foreach (var role in allRoleMainList)
        {
            // Compares against the stored ID slots, so a role is returned when its serial ID is in
            // no slot.
            if (teamMembers_SidList.Contains(role.serialID) == false)
            {
                notInTeamMembers_SidList.Add(role.serialID);
            }
        }

        return notInTeamMembers_SidList;
    }

    public bool IsInTeamBy(int iRoleSidID)
    {
        bool isFind = false;

        for (int i = 0; i < m_roleSID_InTeam.Length; i++)
        {
            // A repeated ID still returns true and only logs an error. Searching for -1 on a team
            // with several empty slots takes this path too.
            if (m_roleSID_InTeam[i] == iRoleSidID)
            {
                if (isFind == false)
                {
                    isFind = true;
                }
                else
                {
                    UnityEngine.Debug.LogError("一個隊伍內存在兩個以上，一樣的RoleSubId");
                }
            }
        }

        return isFind;
    }

    public int GetCount_Member()
    {
        int count = 0;
        for (int i = 0; i < m_roleSID_InTeam.Length; i++)
        {
            // Only IDs above 0 count, so both -1 and 0 slots are treated as empty.
            if (m_roleSID_InTeam[i] > 0)
            {
                count++;
            }
        }
        return count;
    }

    public bool isInUse { get; private set; }
    public TeamType teamType { get; private set; }
};
