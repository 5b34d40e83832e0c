/*
 * Keeps one Costume entry per costume settings row and tracks each entry's state: locked, onsale,
 * have or used. Awake builds the list from settings. SetCostumesState and AddCostume then apply
 * server data, and UseCostume switches which costume a role wears. Queries filter that single list
 * by role, costume ID or SID, and wardrobeBuffValue sums the properties of owned costumes into one
 * entry per property ID. GoToCostumeView chains two network fetches before opening the shop view,
 * and a preview show list is held between SetCostumeShowList and GetCostumeShowList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CostumeModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    public static new CostumeModule Ins => Singleton<CostumeModule>.Ins;
    public const int ShowSaleTip = 1;
    public const int ShowNewTip = 2;
    public const int ShowSaleTipWhenNewToo = 3;

    /// <summary>
    /// Settings rows read once in Awake; CheckRoleCustomeType and both role-list filters query
    /// these rows directly instead of the costume states.
    /// </summary>
    private List<CostumesData> m_ResCostumesList;
    private List<Costume> m_allCostumesList;
    private List<PropertyType> _tarList = new List<PropertyType>();
    private List<Costume> m_ShowList = new List<Costume>();
    public RoleMain SelectRole { get; set; }

    /// <summary>
    /// Builds the list that every other method reads: one entry per CostumesData row, each with SID
    /// -1 and state locked until server data arrives.
    /// </summary>
    private void Awake()
    {
        m_allCostumesList = new List<Costume>();
        m_ResCostumesList = Singleton<SettingsModule>.Ins.GetSettingsData<CostumesData>().ToList();
        Costume iCostume = null;
        for (int i = 0; i < m_ResCostumesList.Count; i++)
        {
            iCostume = new Costume(m_ResCostumesList[i].costumesID, -1, eCostumeState.locked);
            m_allCostumesList.Add(iCostume);
        }
    }
    /// <summary>
    /// Applies the server's owned-costume list. Each server entry gives its matching costume the
    /// server SID, and the role SID picks the state. For costumeID 101 with costumeSid 7 and
    /// roleSid -1, the costume becomes have with SID 7, while roleSid 3 would make it used.
    /// </summary>
    public void SetCostumesState(List<com.teldatia.game.protobuf.CostumeClass> iStateClassList)
    {
        for (int i = 0; i < iStateClassList.Count; i++)
        {
            for (int j = 0; j < m_allCostumesList.Count; j++)
            {
                if (m_allCostumesList[j].costumeID == iStateClassList[i].costumeID)
                {
                    m_allCostumesList[j].costumeSID = iStateClassList[i].costumeSid;
                    if (iStateClassList[i].roleSid < 0)
                    {
                        m_allCostumesList[j].costumeState = eCostumeState.have;
                    }
                    else
                    {
                        m_allCostumesList[j].costumeState = eCostumeState.used;
                    }
                }
            }
        }

        // Costumes with no server entry keep their current state unless either unlock price
        // differs from -1, in which case they become onsale. The query is lazy, so it runs during
        // the foreach below, after the loop above has finished.
        var locked = m_allCostumesList.Where(x => iStateClassList.FirstOrDefault(y => y.costumeID == x.costumeID) == null);

        foreach (var i in locked)
            if (i.CostumesDataSetting.unlockPrice0 != -1 || i.CostumesDataSetting.unlockPrice1 != -1)
                i.costumeState = eCostumeState.onsale;
    }

    /// <summary>
    /// 回傳該角色底下的所有時裝
    /// </summary>
    /// <param name="irole">玩家持有的 RoleMain </param>
    public List<Costume> GetCostumesByRole(RoleMain irole)
    {
        List<Costume> iReturnCostumeList = new List<Costume>();
        // Matches the setting's belongRoleInfo against the role's RoleInfoID and returns a new
        // list, so callers can change the list without touching the module list; the Costume
        // objects themselves are shared.
        iReturnCostumeList = m_allCostumesList.Where(_costume => _costume.CostumesDataSetting.belongRoleInfo == irole.RoleInfoID).ToList();
        return iReturnCostumeList;
    }

    /// <summary>
    /// 取得該角色的單一時裝資訊
    /// </summary>
    /// <param name="irole"></param>
    /// <returns></returns>
    public Costume GetACostumeByRole(RoleMain irole)
    {
        Costume targetCostume = null;
        List<Costume> iReturnList = GetCostumesByRole(irole);
        // Only costumes in state used count. If several are used, the first in settings order
        // wins, and null means the role wears none.
        List<Costume> iList = iReturnList.Where(_icos => _icos.costumeState == eCostumeState.used).ToList();
        if (iList.Count > 0)
        {
            targetCostume = iList[0];
            return targetCostume;
        }
        return null;
    }

    /// <summary>
    /// 查詢指定服裝ID是否存在列表中
    /// </summary>
    /// <param name="iCostumeID">服裝ID(非服裝的SID)</param>
    public Costume GetCostume(int iCostumeID)
    {
        // On a duplicate ID the error is logged and the first match is still returned, so callers
        // only see null when no entry has the ID.
        List<Costume> iList = m_allCostumesList.Where(_costume => _costume.costumeID == iCostumeID).ToList();

        if (iList.Count == 0)
        {
            return null;
        }
        else if (iList.Count == 1)
        {
            return iList[0];
        }
        else
        {
            UnityEngine.Debug.LogError("背包中存在著2件ID一樣的時裝：" + iCostumeID);
            return iList[0];
        }
    }

    public Costume GetCostumeBySerialID(int iCostumeSid)
    {
        // Every entry starts with SID -1 from Awake, so a lookup of -1 matches all costumes not
        // yet given a SID, logs the duplicate error and returns the first of them.
        List<Costume> iList = m_allCostumesList.Where(_costume => _costume.costumeSID == iCostumeSid).ToList();

        if (iList.Count == 0)
        {
            return null;
        }
        else if (iList.Count == 1)
        {
            return iList[0];
        }
        else
        {
            UnityEngine.Debug.LogError("背包中存在著2件SID一樣的時裝：" + iCostumeSid);
            return iList[0];
        }
    }


    /// <summary>
    /// 查詢玩家身上此件特定服裝的數量
    /// </summary>
    /// <param name="iCostumeID"></param>
    public int GetPlayerCostumeAmount(int iCostumeID)
    {
        // Each settings row yields one entry, so the count is 0 or 1 unless the settings table
        // repeats the costume ID.
        List<Costume> iList = m_allCostumesList.Where(_costume => _costume.costumeID == iCostumeID && (_costume.costumeState == eCostumeState.have || _costume.costumeState == eCostumeState.used)).ToList();
        return iList.Count;
    }

    /// <summary>
    /// 增加一件指定ID的時裝到角色身上
    /// </summary>
    /// <param name="iCostumeSid">服裝的sid</param>
    /// <param name="iCostumeID">服裝的ID</param>
    public void AddCostume(int iCostumeSid, int iCostumeID)
    {
        // Only an ID with exactly one entry is changed, and it becomes have with the given SID.
        // With none or several entries the error is logged and nothing changes.
        List<Costume> iList = m_allCostumesList.Where(_costume => _costume.costumeID == iCostumeID).ToList();

        if (iList.Count == 0)
        {
            UnityEngine.Debug.LogError("Settings表中無此件時裝資料");
        }
        else if (iList.Count == 1)
        {
            iList[0].costumeSID = iCostumeSid;
            iList[0].costumeState = eCostumeState.have;
        }
        else
        {
            UnityEngine.Debug.LogError("背包中存在著2件ID一樣的時裝：" + iCostumeID);
        }
    }

    /// <summary>
    /// 穿戴或脫除服飾
    /// </summary>
    /// <param name="iRole"></param>
    /// <param name="iCostume"></param>
    /// <param name="actionType"></param>
    public void UseCostume(RoleMain iRole, Costume iCostume, UseActionType actionType)
    {
        // Equip first puts every used costume of the role back to have, so the newly worn one
        // replaces any other. The change is made on the entry found by iCostume's SID, not on
        // iCostume itself. If no entry has that SID, the lookup returns null and the assignment
        // throws.
        if (actionType == UseActionType.Equip)
        {
            List<Costume> iList = GetCostumesByRole(iRole);
            List<Costume> iUsedList = iList.Where(_cos => _cos.costumeState == eCostumeState.used).ToList();
            foreach (var _cos in iUsedList)
            {
                _cos.costumeState = eCostumeState.have;
            }
            Costume iCos = GetCostumeBySerialID(iCostume.costumeSID);
            iCos.costumeState = eCostumeState.used;
        }
        else if (actionType == UseActionType.Remove)
        {
            Costume iCos = GetCostumeBySerialID(iCostume.costumeSID);
            iCos.costumeState = eCostumeState.have;
        }
    }

    /// <summary>
    /// 穿戴後 衣櫥 增加的技能效果
    /// </summary>
    /// <param name="iRole">角色</param>
    /// <param name="customeIdList">衣櫥表</param>
    public List<PropertyType> wardrobeBuffValue(RoleMain iRole, List<int> customeIdList = null)
    {
        // With no ID list, all of the role's costumes are considered. With a list, only the listed
        // IDs whose belongRoleInfo equals the role's roleID are considered.
        var equipList = customeIdList == null ? GetCostumesByRole(iRole) : m_allCostumesList.Where(x => customeIdList.Contains(x.costumeID) && x.CostumesDataSetting.belongRoleInfo == iRole.RoleDataSetting.info.roleID).ToList();

        // The result is the module's own _tarList, cleared and refilled on every call, so a caller
        // that keeps it sees it change on the next call.
        _tarList.Clear();

        if (equipList == null)
        {
            return _tarList;
        }

        for (int r = 0; r < equipList.Count; r++)
        {
            // Only have and used costumes add their properties; locked and onsale ones are
            // skipped.
            if (equipList[r].costumeState != eCostumeState.have && equipList[r].costumeState != eCostumeState.used)
            {
                continue;
            }
            foreach (var i in equipList[r].GetCostumeProperty())
            {
                IsDuplicatePropertyValue(_tarList, i);
            }
        }

        return _tarList;
    }

    /// <summary>
    /// 找出該角色所有已擁有的時裝列表
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public List<Costume> GetAllHaveCostumes(RoleMain role)
    {
        var qOwn = GetCostumesByRole(role).Where(x => x.costumeState == eCostumeState.have || x.costumeState == eCostumeState.used);
        return qOwn.ToList();
    }
    /// <summary>
    /// 找出該角色已穿在身上的時裝
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public Costume GetUsedCostume(RoleMain role)
    {
        return GetAllHaveCostumes(role).FirstOrDefault(x => x.costumeState == eCostumeState.used);
    }


    /// <summary>
    /// 重複的欄位做加法
    /// </summary>
    public void IsDuplicatePropertyValue(List<PropertyType> iContentList, PropertyType iValue)
    {
        // Merges by property Id. A new Id adds the given object itself, and a repeated Id adds its
        // Value to the entry already in the list. For Id 5 with values 10 and then 3, the list
        // ends with one Id 5 entry of value 13, and the first object's Value is the one changed.
        List<PropertyType> iSameList = iContentList.Where(_value => _value.Id == iValue.Id).ToList();
        if (iSameList.Count == 0)
        {
            iContentList.Add(iValue);
        }
        else
        {
            iSameList[0].Value += iValue.Value;
        }
    }

    /// <summary>
    /// 存入選定的時裝至模型預覽列表
    /// </summary>
    public void SetCostumeShowList(List<int> iCosShowList)
    {
        // Keeps the input order. An ID with no entry adds null at its position, because GetCostume
        // returns null for it.
        m_ShowList.Clear();
        foreach (int id in iCosShowList)
        {
            m_ShowList.Add(GetCostume(id));
        }
    }

    /// <summary>
    /// 取得模型預覽需要使用的時裝列表
    /// </summary>
    public List<Costume> GetCostumeShowList()
    {
        // Returns the stored list itself, which the next SetCostumeShowList clears and refills.
        return m_ShowList;
    }

    /// <summary>
    /// 找出解鎖指定時裝的角色的角色品階
    /// </summary>
    public sbyte GetUnlockCostumeQuality(Costume iCos)
    {
        RoleInfoData iRoleCardData = RPSUtility.Logic.GetRoleInfoData(iCos.CostumesDataSetting.belongRoleInfo); //這個時裝挑誰來做模型 和 給誰來解鎖
        // Candidate roles are the preview roles for the costume's owning role info. The ones whose
        // givingSkin is this costume are taken as the unlockers.
        List<RoleMain> iRoleModel = Singleton<PreviewModule>.Ins.GetRoleListByInfo(iRoleCardData);
        List<RoleMain> iGivingRole = new List<RoleMain>();

        for (int i = 0; i < iRoleModel.Count; i++)
        {
            if (iRoleModel[i].RoleDataSetting.givingSkin != null && iRoleModel[i].RoleDataSetting.givingSkin.costumesID == iCos.costumeID)
            {
                iGivingRole.Add(iRoleModel[i]);
            }
        }

        // A quality is returned only for exactly one unlocker. No unlocker logs a warning, several
        // log an error, and both cases return 0.
        if (iGivingRole.Count == 0)
        {
            Debug.LogWarning("查詢不到時裝解鎖的品質");
            return 0;
        }
        else if (iGivingRole.Count == 1)
        {
            return iGivingRole[0].RoleDataSetting.quality;
        }
        else
        {
            Debug.LogError("查詢到的解鎖品階大於1個");
            return 0;
        }
    }

    /// <summary> CheckRoleCustomeType's answers: 1 new (sales types 1 and 3), 2 on sale. </summary>
    public static class RoleCustomeType { public const int New = 1, Sale = 2; }

    /// <summary>
    /// 判斷該名角色是否擁有指定類型的時裝
    /// </summary>
    /// <param name="role"></param>
    public int CheckRoleCustomeType(RoleMain role)
    {
        // Sales types 1 and 3 outrank type 2. A role with rows of types 2 and 3 gets 1, and a role
        // with none of the three types gets 0.
        var costumes = m_ResCostumesList.Where(x => x.belongRoleInfo == role.RoleInfoID);

        if (costumes.FirstOrDefault(x => x.productSalesType == 1) != null)
            return 1;

        if (costumes.FirstOrDefault(x => x.productSalesType == 3) != null)
            return 1;

        if (costumes.FirstOrDefault(x => x.productSalesType == 2) != null)
            return 2;

        return 0;
    }

    /// <summary>
    /// 取得擁有時裝的所有角色(玩家解鎖時裝後需重新取得列表)
    /// </summary>
    /// <returns></returns>
    private List<RoleMain> roleListWithCostume;
    public List<RoleMain> GetRoleListWithCostume()
    {
        // Built on the first call and cached; later calls return the same list instance without
        // asking PreviewModule again.
        if (roleListWithCostume == null)
        {
            roleListWithCostume = Singleton<PreviewModule>.Ins.GetAllRoleList().
                Where(x => m_ResCostumesList.
                    FirstOrDefault(y => y.belongRoleInfo == x.RoleInfoID) != null).ToList();
        }
        return roleListWithCostume;
    }
    public List<RoleMain> GetRoleListWithCostume(List<RoleMain> _roleList)
    {
       // Same filter as the cached version, but run on the given list on every call, with nothing
       // stored.
       return _roleList.
                Where(x => m_ResCostumesList.
                   FirstOrDefault(y => y.belongRoleInfo == x.RoleInfoID) != null).ToList();
    }

    public void GoToCostumeView(RoleMain role = null)
    {
        // The loading screen goes on first and is turned off only in the UI creation callback.
        // That callback runs after the costume list and then the costume show data have been
        // fetched, and the role is handed to the view creation.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<CostumeNetworkModule>.Ins.GetAllCostume(() =>
        {
            Singleton<CostumeNetworkModule>.Ins.GetCostumeShow(() =>
            {
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<SkinShop_UIView>("SkinShop_Main", (SkinShop_UIView cu) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }, role);
            });
        });
    }

    public enum UseActionType
    {
        Equip,
        Remove
    }
}
