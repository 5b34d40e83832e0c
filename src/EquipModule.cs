/*
 * Keeps the player's owned equipment in two indexes and answers equip queries from them.
 * m_list_OwnEquipment is ordered by Equip.SortBySID, so an equip can be found by binary search on
 * its ID and serial ID. Per-part EquipsWithAttribute buckets group the same equips by attribute ID
 * for best-equip and same-group queries. Server lists enter through InitialAllEquip or
 * SetEquipsForBattle; both pass through SetEquipsForServer, which resets an existing Equip or adds
 * a new one to both indexes, and RemoveEquip takes it out of both. Per-role RoleWearBestEquip
 * caches hold each role's best equip per part. The other methods work out property values and
 * promote, inherit and breakdown costs from setting data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// Start must run before any other member, because it creates the lists and the dictionary that
/// nearly every method reads or writes.
/// </summary>
public class EquipModule : DataModuleBase
{
    /// <summary>
    /// Hides the base Ins with this module's singleton. Nested classes reach the module through
    /// Singleton&lt;EquipModule&gt;.Ins in the same way.
    /// </summary>
    public static new EquipModule Ins => Singleton<EquipModule>.Ins;
    /// <summary>
    /// Filled on first read through the ItemModule property.
    /// </summary>
    private ItemModule m_itemModule;
    /// <summary>
    /// Filled on first read through List_RoleInfoSetting. GetRoles_CanFateBy is the only reader.
    /// </summary>
    private List<RoleInfoData> m_list_RoleInfoSetting; //紀錄所有會用到的裝備設定檔，排序方式依遊戲分類，資料經過初始化動作
    /// <summary>
    /// Must stay ordered by Equip.SortBySID. AddEquip inserts at the binary-search insertion point
    /// and RemoveEquip only removes, so the order holds without re-sorting.
    /// </summary>
    private List<Equip> m_list_OwnEquipment; //紀錄玩家目前擁有的裝備
    /// <summary>
    /// Distinct equip IDs among the owned equips. A duplicate ID with another serial adds no entry,
    /// and RemoveEquip drops an ID only when its last copy goes.
    /// </summary>
    private List<int> m_list_OwnEquipID;

    // Cache
    private Dictionary<int, EquipsWithAttribute> m_dic_cacheCollectByAtrribute;
    /// <summary>
    /// One cache per tracked role. Entries are created by the implicit RoleMain conversion, which
    /// computes the role's best equips at once.
    /// </summary>
    private List<RoleWearBestEquip> m_list_roleWearBestEquip;
    /// <summary>
    /// Single-entry lookup cache for GetRoleWearBestEqBy, so repeated queries for the same role
    /// skip the linear Find.
    /// </summary>
    private RoleWearBestEquip m_cacheRoleWearBestEq;

    /// <summary>
    /// Unequipped-equip count at the last bucket sort. GetEquipAmount never returns a negative
    /// value, so -1 makes the first check always report a change.
    /// </summary>
    private int m_cache_equipLength = -1;
    /// <summary>
    /// Owned-role count at the last role-cache refresh. -1 forces the first
    /// OnSettingListRoleWearBestEquip call to build caches for every role.
    /// </summary>
    private int m_cache_roleLenght = -1;

    #region 屬性方法
    /// <summary>
    /// Fetched lazily from the singleton and then reused.
    /// </summary>
    private ItemModule ItemModule
    {
        get
        {
            if (m_itemModule == null)
            {
                m_itemModule = Singleton<ItemModule>.Ins;
            }
            return m_itemModule;
        }
    }

    /// <summary>
    /// Loaded lazily from SettingsModule the first time it is read.
    /// </summary>
    private List<RoleInfoData> List_RoleInfoSetting
    {
        get
        {
            if (m_list_RoleInfoSetting == null)
            {
                m_list_RoleInfoSetting = Singleton<SettingsModule>.Ins.GetSettingsData<RoleInfoData>();
            }
            return m_list_RoleInfoSetting;
        }
    }
    #endregion

    #region 實作DataModuleBase
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    #endregion

    /// <summary>
    /// Capacities of 50 only size the first allocation, and the lists grow past it. Until this runs
    /// the collections are null, and any add, lookup or count throws NullReferenceException.
    /// </summary>
    void Start()
    {
        m_list_OwnEquipment = new List<Equip>(50);
        m_list_OwnEquipID = new List<int>(50);

        m_dic_cacheCollectByAtrribute = new Dictionary<int, EquipsWithAttribute>();
        m_list_roleWearBestEquip = new List<RoleWearBestEquip>(50);
    }

    /// <summary>
    /// GetEquipAmount counts only unequipped equips. Equipping or unequipping one therefore counts
    /// as a change just like gaining or losing one. The count itself runs CreateListBy, which calls
    /// RevertState on every unequipped equip.
    /// </summary>
    private bool IsEquipLengthChange()
    {
        return m_cache_equipLength != GetEquipAmount();
    }

    /// <summary>
    /// The new count is stored before the buckets are sorted. The return value tells the caller
    /// whether sorting happened, so it can decide whether role caches need recomputing.
    /// </summary>
    private bool SortCacheCollectEquip()
    {
        bool isEquipLengthChange = IsEquipLengthChange();
        if (isEquipLengthChange)
        {
            m_cache_equipLength = GetEquipAmount();
            SortEquipsWithAttriute();
        }

        return isEquipLengthChange;
    }

    /// <summary>
    /// Sorting has to come first, because the role caches take their best equips from the bucket
    /// order and the sort result decides whether they are recomputed.
    /// </summary>
    private void OnUpdateCount_RedDotForEquipModule()
    {
        var isSortEquip = SortCacheCollectEquip();
        OnSettingListRoleWearBestEquip(isSortEquip);
    }

    /// <summary>
    /// Each bucket sorts all of its attribute lists. SortEquip's CompareTo then places the
    /// strongest equip of each attribute at index 0.
    /// </summary>
    private void SortEquipsWithAttriute()
    {
        foreach (var collectByAttribute in m_dic_cacheCollectByAtrribute.Values)
        {
            collectByAttribute.Sort();
        }
    }

    /// <summary>
    /// Three cases. If the role count changed and caches exist, refresh them when the equips were
    /// resorted, then add caches only for untracked roles. If the count changed and no caches exist
    /// yet, create one for every role. If the count is unchanged, recompute only when the equips
    /// were resorted. Example: 3 roles tracked, 4 owned now and equips resorted, so 3 caches are
    /// recomputed and 1 new cache is added.
    /// </summary>
    private void OnSettingListRoleWearBestEquip(bool iIsSortEquip)
    {

        var _ownRoles = Singleton<RoleMainModule>.Ins.GetAllRole();

        if (m_cache_roleLenght != _ownRoles.Count)
        {
            m_cache_roleLenght = _ownRoles.Count;
            if (m_list_roleWearBestEquip.Count > 0)
            {
                //裝備數量改了再去更新(反之沒改過，代表不用去比較)
                if (iIsSortEquip)
                {
                    UpdateListRoleWearBestEquip();
                }
                // Except yields the owned roles with no cache yet, without duplicates. Each of
                // them gets a freshly computed cache below.
                var _diffRole = new List<RoleMain>(_ownRoles.Except(m_list_roleWearBestEquip.Select(iRole => iRole.GetCacheRole())));

                CreateListRoleWearBestEquip(_diffRole);
            }
            else
            {
                CreateListRoleWearBestEquip(_ownRoles);
            }
        }
        else if (iIsSortEquip)//集和長度改變除了新角色直接重算外，角色一樣就需要判斷是否要重算
        {
            UpdateListRoleWearBestEquip();
        }
    }

    /// <summary>
    /// Each Add converts a RoleMain through the implicit operator. That builds a RoleWearBestEquip
    /// whose constructor computes all six best slots right away.
    /// </summary>
    private void CreateListRoleWearBestEquip(List<RoleMain> RoleMain)
    {
        foreach (RoleMain _role in RoleMain)
        {
            m_list_roleWearBestEquip.Add(_role);
        }
    }

    /// <summary>
    /// Recomputes every tracked role's six best slots from the current bucket lists.
    /// </summary>
    private void UpdateListRoleWearBestEquip()
    {
        foreach (RoleWearBestEquip iRole in m_list_roleWearBestEquip)
        {
            iRole.OnUpdate_CacheBestEq();
        }

    }

    /// <summary>
    /// Get-or-create keyed by the integer equip part. Asking for a part with no equips creates an
    /// empty bucket, so callers never receive null.
    /// </summary>
    private EquipsWithAttribute GetEquipsWithAttriute(int iEquipPart)
    {
        EquipsWithAttribute _equipsWithAttriute;
        if (!m_dic_cacheCollectByAtrribute.TryGetValue(iEquipPart, out _equipsWithAttriute))
        {
            _equipsWithAttriute = new EquipsWithAttribute();
            m_dic_cacheCollectByAtrribute.Add(iEquipPart, _equipsWithAttriute);
        }
        return _equipsWithAttriute;
    }

    /// <summary>
    /// When the cached entry is for another role, it scans the list. A role with no entry is
    /// converted and appended, so any query for a role registers a cache for it.
    /// </summary>
    private RoleWearBestEquip GetRoleWearBestEqBy(RoleMain iRole)
    {
        if (m_cacheRoleWearBestEq == null || !m_cacheRoleWearBestEq.IsSameRole(iRole))
        {
            m_cacheRoleWearBestEq = m_list_roleWearBestEquip.Find(_iRole => _iRole.IsSameRole(iRole));
            if (m_cacheRoleWearBestEq == null)
            {
                m_cacheRoleWearBestEq = iRole;
                m_list_roleWearBestEquip.Add(m_cacheRoleWearBestEq);
            }
        }
        return m_cacheRoleWearBestEq;
    }

    /// <summary>
    /// After each equip is reset or added, an equip carrying a positive role serial ID is handed to
    /// that role when the player owns the role, and its ID is recorded. The final Sort matters
    /// because AddEquip and the callback append IDs unsorted, and SetEquipsForBattle later
    /// binary-searches this list.
    /// </summary>
    public void InitialAllEquip(List<EquipClass> iEquipClzFromServer)
    {
        RoleMainModule _roleModule = Singleton<RoleMainModule>.Ins;
        SetEquipsForServer(iEquipClzFromServer, iEq =>
        {
            // A role serial ID of 0 or below means the server reports the equip as not worn.
            if (iEq.EquipRoleSID > 0 && _roleModule.IsOwnedRolebySID(iEq.EquipRoleSID))
            {
                RoleMain _role = _roleModule.GetRoleBySerialID(iEq.EquipRoleSID);
                _role.OnWearEquip_ServerSet(iEq);
            }
            if (!m_list_OwnEquipID.Contains(iEq.equipID))
            {
                m_list_OwnEquipID.Add(iEq.equipID);
            }
        });
        m_list_OwnEquipID.Sort();
    }

    /// <summary>
    /// 玩家每次返回和戰鬥入口時都要做資料刷新
    /// </summary>
    /// <param name="iEquipClzFromServer"></param>
    public List<Equip> SetEquipsForBattle(List<EquipClass> iEquipClzFromServer)
    {
        // New IDs must be detected before SetEquipsForServer runs. AddEquip also records IDs in
        // m_list_OwnEquipID, so a later check would always find them and never report a new equip.
        foreach (EquipClass _equipClz in iEquipClzFromServer)
        {
            // BinarySearch is only valid while m_list_OwnEquipID stays sorted. That is why the list
            // is re-sorted right after each Add below and once at the end of InitialAllEquip.
            if (m_list_OwnEquipID.BinarySearch(_equipClz.equipID) < 0)
            {//取得新裝備，為讓推薦機制可以偵測到該裝備是否為此次最新的，會先將裝備ID存起來，當關閉戰鬥時會讀取裝備ID若為新裝備ID會做出提示，要先索引背包中的推薦裝備是否存在再短路判斷
                m_list_OwnEquipID.Add(_equipClz.equipID);
                m_list_OwnEquipID.Sort();
                // Only the first equip of a new ID in this batch is reported. Later equips with
                // the same ID find it in the list and are skipped.
                Singleton<RecommendModule>.Ins.OnObjectAmountCheck(_equipClz.equipID, 1);
            }
        }

        // Returns the module's Equip instances in the same order as the server list.
        return SetEquipsForServer(iEquipClzFromServer);
    }
    #region 伺服器部分
    /// <summary>
    /// The result list has the same length and order as the input. The optional callback sees each
    /// equip after it has been reset or added, so it reads current server state.
    /// </summary>
    private List<Equip> SetEquipsForServer(List<EquipClass> iEquipClzFromServer, Action<Equip> iEqAction = null)
    {
        List<Equip> _list_Eq = new List<Equip>(iEquipClzFromServer.Count);
        foreach (EquipClass _equipClz in iEquipClzFromServer)
        {
            Equip _targetEq = SetServerEquip(_equipClz);
            if (iEqAction != null)
            {
                iEqAction(_targetEq);
            }
            _list_Eq.Add(_targetEq);
        }

        return _list_Eq;
    }

    /// <summary>
    /// An equip is identified by equipID plus serial ID. A match is reset in place, keeping the
    /// same instance in both indexes. Otherwise a new equip is created and registered.
    /// </summary>
    private Equip SetServerEquip(EquipClass iEquipClz)
    {
        Equip _equip;
        if (IsExistEq(iEquipClz, out _equip))
        {
            _equip.OnServerResetEvent(iEquipClz);
        }
        else
        {
            _equip = AddEquip(iEquipClz.equipID, iEquipClz.equipSid,
                                       iEquipClz.equipLV, iEquipClz.roleSid);
        }
        return _equip;
    }
    #endregion

    #region 新增、刪除
    /// <summary>
    /// 新增一個裝備，從Server那讀，裝備有在角色手上
    /// </summary>
    /// <param name="iEquipSID"></param>
    private Equip AddEquip(int iEquipID, int iEquipSID, int iEquipLv, int iRoleSIDWhoEquippedIt)
    {
        // New equips are registered in both indexes here: the part bucket and the ordered owned
        // list.
        Equip _equip = new Equip(iEquipID, iEquipSID, iEquipLv, iRoleSIDWhoEquippedIt);
        // Appended unsorted to its attribute list. Bucket order is restored only by a later Sort
        // or SortBy.
        GetEquipsWithAttriute(_equip.EquipPart).AddEquip(_equip);
        // Callers reach this only after IsExistEq found no match, so _idx is negative. A
        // non-negative index would make ~_idx negative and Insert would throw.
        int _idx = FindIdxTargetEquipBy(iEquipID, iEquipSID);
        // FindIdxTargetEquipBy returns a negative value whenever the equip is not yet in the list,
        // and its bitwise complement is the insertion point that keeps m_list_OwnEquipment ordered
        // by Equip.SortBySID. GetEquip relies on that order for its binary search, so adding with
        // Add instead of Insert would break every later lookup.
        m_list_OwnEquipment.Insert(~_idx, _equip);
        // Contains is a linear scan, and the ID is appended at the end. InitialAllEquip re-sorts
        // the list afterwards.
        if (!m_list_OwnEquipID.Contains(iEquipID))
        {
            m_list_OwnEquipID.Add(iEquipID);
        }

        return _equip;
    }

    /// <summary>
    /// True with the stored instance when the server equip's ID and serial ID are already owned.
    /// Otherwise false with null.
    /// </summary>
    private bool IsExistEq(EquipClass iEqClz, out Equip iOut_Eq)
    {
        iOut_Eq = GetEquip(iEqClz.equipID, iEqClz.equipSid);
        return iOut_Eq != null;
    }

    /// <summary>
    /// 移除一個裝備(玩家失去的裝備不算是被吃掉或被分解，所以需要移除它)
    /// →目前背包中合成用本來就沒在背包中的裝備會打Server，不知為什麼，所以報錯也沒差，推測是因為進戰鬥時必定會打stone，要拿回在手上的藍色裝備資料？
    /// </summary>
    /// <param name="iRemoveEquipID"></param>
    /// <param name="iRemoveEquipSID"></param>
    public void RemoveEquip(Equip iRemoveEquip)
    {
        // Fast path when the given instance is in the owned list. Otherwise the else branch looks
        // up the stored equip by ID and serial, and the recursive call takes this branch with it.
        if (m_list_OwnEquipment.Remove(iRemoveEquip))
        {
            // The ID is dropped from m_list_OwnEquipID only when no other copy with the same
            // equipID remains. Duplicates of one equipID with different serial IDs share a single
            // entry.
            if (m_list_OwnEquipment.Where(iEq => iEq.IsSameEquipID(iRemoveEquip.equipID)).Count() == 0)
            {
                m_list_OwnEquipID.Remove(iRemoveEquip.equipID);
            }
            // The bucket removal finds the equip by part, then attribute ID, then reference. It
            // only logs on success; a miss here is silent.
            if (GetEquipsWithAttriute(iRemoveEquip.EquipPart).RemoveEquip(iRemoveEquip))
            {
                Debug.Log("移除目標裝備 : " + iRemoveEquip.Name);
            }
        }
        else
        {
            // Example: a display copy with equipID 5 and serial 42 is not in the list, so the
            // stored equip 5/42 is found by binary search and removed instead.
            Equip _targetEq = GetEquip(iRemoveEquip.equipID, iRemoveEquip.numberSerialID);
            if (_targetEq != null)
            {
                RemoveEquip(_targetEq);
            }
            else
            {
                Debug.LogError("移除裝備失敗，目標裝備 : " + iRemoveEquip.Name + "(SID :　" + iRemoveEquip.numberSerialID + ")不在EquipModule的 m_EquipList 資料中");
            }
        }
    }

    public void RemoveEquips(List<Equip> iEquipList)
    {
        // Removes in list order. A failure is only logged and does not stop the rest.
        for (int i = 0; i < iEquipList.Count; i++)
        {
            RemoveEquip(iEquipList[i]);
        }
    }

    public void BreakDownEquips(List<Equip> iEquipList)
    {
        // Only removes the equips from the local indexes. No returned materials are added here.
        RemoveEquips(iEquipList);
    }
    #endregion

    #region Getter
    /// <summary>
    /// 取得一個裝備，IDSID會在這邊做區分，因為substone不需要給SN
    /// </summary>
    /// <param name="iEquipID"></param>
    /// <param name="iEquip_SerialID"></param>
    /// <returns></returns>
    public Equip GetEquip(int iEquipID, int iEquip_SerialID)
    {
        // BinarySearch returns a non-negative index only on a match, so a negative result maps to
        // null. This relies on the list staying in SortBySID order.
        int _idx = FindIdxTargetEquipBy(iEquipID, iEquip_SerialID);
        return _idx > -1 ? m_list_OwnEquipment[_idx] : null;
    }

    public Equip GetEquip(EquipData iEquipSetting)
    {
        // Every group member returned here has RevertState called on it through
        // GetRevertUIStateEq.
        var _list_equip = GetEquips_SameGroup(iEquipSetting);
        foreach (var _Eq in _list_equip)
        {
            if (_Eq.IsSameEquipID(iEquipSetting.equipID))
            {
                return _Eq;
            }
        }
        // Preference order: an owned equip with the exact equipID, then the first group member,
        // then a new level-1 Equip that is not in any index.
        return _list_equip.Count > 0 ? _list_equip[0] : new Equip(iEquipSetting.equipID, 1);
    }

    /// <summary>
    /// Picks up to maxUPAmount spare equips of the target's group as material, walking from the end
    /// of the group list. It skips the target itself and any worn equip, then pads the shortfall
    /// with level-1 equips of the target's ID. Example: maxUPAmount 3 and one spare found gives 1
    /// owned equip plus 2 padding entries.
    /// </summary>
    private List<BagGoods> GetEquips_forPromote(EquipStarUpData iStarUpSetting, Equip iTargetPromoteEq)
    {
        var _lztobj = new List<BagGoods>(5);
        // A negative maxUPAmount means the step needs no material equips, and the list stays
        // empty.
        if (iStarUpSetting.maxUPAmount > -1)
        {
            var _listEq = GetEquips_SameGroup(iTargetPromoteEq.EquipDataSetting);
            for (int i = _listEq.Count - 1; -1 < i; i--)
            {
                if (_lztobj.Count < iStarUpSetting.maxUPAmount)
                {
                    var _eq = _listEq[i];
                    if (_eq != iTargetPromoteEq && !_eq.IsEquipped)
                    {
                        _lztobj.Add(_eq);
                    }
                }
                else
                {
                    break;
                }
            }

            if (_lztobj.Count < iStarUpSetting.maxUPAmount)
            {
                int _emptyEqCount = iStarUpSetting.maxUPAmount - _lztobj.Count;
                for (int i = 0; i < _emptyEqCount; i++)
                {
                    _lztobj.Add(new Equip(iTargetPromoteEq.equipID, 1));//要是發生不夠映射的裝備再把裝備驗證(或推薦裝備)塞進位置來
                }
            }
        }

        return _lztobj;
    }

    public List<Equip> GetEquips_SameGroup(EquipData iEquipSetting)
    {
        // The bucket is chosen by the setting's armorPart and the list by its AttributeID. Only
        // equips passing IsSameGroup are returned, each after RevertState.
        return GetEquipsWithAttriute(iEquipSetting.armorPart).GetEquipGroup(iEquipSetting.AttributeID, iEquipSetting);
    }

    public List<Equip> GetEquips_SameGroup_WithOut(EquipData iEquipSetting, List<Equip> iList_Equip)
    {
        // Works on a copy, so the bucket is untouched. Each listed equip removes only its first
        // occurrence.
        List<Equip> _list_equipFilter = new List<Equip>(GetEquips_SameGroup(iEquipSetting));
        foreach (Equip _equip in iList_Equip)
        {
            _list_equipFilter.Remove(_equip);
        }
        return _list_equipFilter;
    }

    public int GetCount_SameGroup(EquipData iEquipSetting)
    {
        // Counts the same group as GetEquips_SameGroup, but without building a list or calling
        // RevertState.
        return GetEquipsWithAttriute(iEquipSetting.armorPart).GetCountSameGroupBy(iEquipSetting.AttributeID, iEquipSetting);
    }

    /// <summary>
    /// 此方法會算出隸屬於此裝備的差異裝備(s)數量
    /// </summary>
    /// <param name="iEquipID"></param>
    /// <returns></returns>
    public int GetPlayerEquipAmount(int iEquipID)
    {
        // Counts worn and unworn owned equips with exactly this equipID. Building the list also
        // calls RevertState on each match.
        return CreateListBy(iEquips => iEquips.equipID == iEquipID).Count;
    }

    public Equip GetEquipByPreview(int iEquipID, int iEquip_SerialID)
    {
        // Falls back to a new level-1 Equip when the ID and serial pair is not owned. That Equip
        // is for display only and never joins any index.
        Equip _ownEq = GetEquip(iEquipID, iEquip_SerialID);
        if (_ownEq == null)
        {
            _ownEq = new Equip(iEquipID, 1);
        }
        return _ownEq;
    }

    /// <summary>
    /// 預覽裝備(更進一步的方法是依據目標進入必要等級在去做裝備構造)
    /// </summary>
    /// <param name="iPieceOfEquipItem"></param>
    /// <returns></returns>
    public Equip GetEquipByPreview(Item iPieceOfEquipItem)
    {
        // The item is mapped back to its equip setting, and serial -1 is passed to the overload
        // above.
        EquipData _canEquipItemSetting = RPSUtility.Convert.ToEquipData(iPieceOfEquipItem);//反向方式取得裝備ID
        return GetEquipByPreview(_canEquipItemSetting.equipID, -1);
    }

    public Equip GetEquipByPreview(int iPieceOfEquipItemId)
    {
        // Wraps the ID in an Item with -1 as its second argument, then goes through the item-based
        // overload.
        return GetEquipByPreview(new Item(iPieceOfEquipItemId, -1));
    }

    /// <summary>
    /// 取得玩家實際裝備數量(沒被裝備)
    /// </summary>
    public int GetEquipAmount()
    {
        // Worn equips are excluded. This is the count IsEquipLengthChange compares against.
        return GetList_NoneEquipEq().Count;
    }

    /// <summary>
    /// 取得玩家實際裝備數量(包含被裝備)
    /// </summary>
    /// <returns></returns>
    public int GetEquipAmount_All()
    {
        // Includes worn equips, and does not call RevertState.
        return m_list_OwnEquipment.Count;
    }

    /// <summary>
    /// 未被裝備的裝備數量是否已達背包上限
    /// </summary>
    /// <returns></returns>
    public bool IsEquipBagFull()
    {
        // Only unworn equips count toward the limit, and reaching it exactly already counts as
        // full.
        return RPS_Const.AmountLimit_Equip <= GetList_NoneEquipEq().Count;
    }
    #endregion

    #region 取得玩家目前所擁有的裝備
    /// <summary>
    /// Worn equips come first. Ties fall back to CompareTwoEquipSort, which orders higher quality,
    /// tier, star and level first.
    /// </summary>
    private int CompareEquip(Equip iEquip1, Equip iEquip2)
    {//因為 iEquip1是以 -1前置動作 來使之算大於流程，則需要越舊越強的比較
        if (iEquip1.IsEquipped && !iEquip2.IsEquipped)
        {//eq1裝備著代表強，而反其道
            return -1;
        }
        else if (!iEquip1.IsEquipped && iEquip2.IsEquipped)
        {//eq2裝備著代表強，而反其道
            return 1;
        }
        return CompareTwoEquipSort(iEquip1, iEquip2);
    }

    #region 取得目標角色能穿的裝備(主要提供給 推薦裝備機制用)
    public List<Equip> GetEquips(RoleMain iTargetRole)
    {
        // Keeps equips that are unworn or worn by this role, and that the role may wear. Equips
        // worn by other roles never appear.
        List<Equip> _listCanWearEqInfo = CreateListBy(iEquip => (!iEquip.IsEquipped || iEquip.IsEquippedBy(iTargetRole)) && iEquip.IsCouldBeWearedBy(iTargetRole));
        // Since other roles' equips are filtered out, the worn equips sorted first are this role's
        // own.
        _listCanWearEqInfo.Sort(CompareEquip);
        return _listCanWearEqInfo;
    }

    public List<Equip> GetEquips(RoleMain iTargetRole, EquipFilter iEquipFilter)
    {
        List<Equip> _listEqs = GetEquips(iTargetRole);
        return PickListEq_ByEquipFilter(_listEqs, iEquipFilter);
    }
    #endregion

    #region 取得擁有的實際裝備(可分解)
    /// <summary>
    /// 取得擁有的實際裝備(可分解)
    /// </summary>
    /// <param name="iEquipFilter"></param>
    /// <returns></returns>
    public List<Equip> GetEquips_forBreakdown(EquipFilter iEquipFilter)
    {
        //獲取實際裝備(Sub stone可否獨立出來給玩家看?)
        List<Equip> _listRealEq = GetList_NoneEquipEq();
        // Negating CompareTwoEquipSort reverses it. Lowest quality, tier, star and level come
        // first, and parts and IDs run in descending order.
        _listRealEq.Sort((iEquip1, iEquip2) => -1 * CompareTwoEquipSort(iEquip1, iEquip2));
        return PickListEq_ByEquipFilter(_listRealEq, iEquipFilter);
    }
    #endregion


    #region 共用
    /// <summary>
    /// Material items come first, for each of the two slots whose ID is non-null, followed by the
    /// material equips. GetPromoteReqItem and IsCanPromote read the list in that order.
    /// </summary>
    private List<BagGoods> GetList_PromoteReqObj(EquipStarUpData iSetting, Equip iEquip)
    {
        var _lztobj = new List<BagGoods>(5);
        if (iSetting.materialItemID1 != null)
        {
            _lztobj.Add(RPSUtility.Convert.ToItem(iSetting.materialItemID1, iSetting.materialItemAmount1));
        }
        if (iSetting.materialItemID2 != null)
        {
            _lztobj.Add(RPSUtility.Convert.ToItem(iSetting.materialItemID2, iSetting.materialItemAmount2));
        }

        _lztobj.AddRange(GetEquips_forPromote(iSetting, iEquip));
        return _lztobj;
    }

    /// <summary>
    /// A null filter or a null quality set returns the input list itself. With fewer than five
    /// qualities picked, equips are kept by quality and also by part unless the part is Max, which
    /// means every part. An empty quality set therefore yields an empty list. With exactly five
    /// qualities and a specific part, only the part is filtered. Example: {quality A, quality B}
    /// with Max keeps every part's A and B equips.
    /// </summary>
    private List<Equip> PickListEq_ByEquipFilter(List<Equip> iList_Eqs, EquipFilter iEquipFilter)
    {//擁有裝備列表需篩選的目標 Attr
        if (iEquipFilter != null)
        {
            if (iEquipFilter.Hash_PickQuality != null)
            {
                HashSet<eQualityTypeData> _hash_PickQuality = iEquipFilter.Hash_PickQuality;
                eEquipParts _eParts = iEquipFilter.eEquipPart;
                int _hashCount = iEquipFilter.Hash_PickQuality.Count;
                if (_hashCount < 5)//5為全部條件(防止玩家手殘)
                {
                    if (_eParts == eEquipParts.Max)
                    {
                        return iList_Eqs.Where(iEq => _hash_PickQuality.Contains(iEq.eQuality)).ToList();
                    }
                    return iList_Eqs.Where(iEq => _hash_PickQuality.Contains(iEq.eQuality) && iEq.eEquipPart == _eParts).ToList();
                }
                else if (_hashCount == 5 && _eParts != eEquipParts.Max)
                {//防止玩家在做結構顯示點反選
                    return iList_Eqs.Where(iEq => iEq.eEquipPart == _eParts).ToList();
                }
            }
        }

        return iList_Eqs;
    }

    /// <summary>
    /// IsEqual gets its arguments as (second, first) for quality, tier, star and level, which makes
    /// those descending, and as (first, second) for part, which makes it ascending. Example:
    /// qualities 4 and 3 give 3.CompareTo(4) = -1, so the quality-4 equip sorts first. The first
    /// unequal field decides.
    /// </summary>
    private int CompareTwoEquipSort(Equip iEquip1, Equip iEquip2)
    {
        int _CompareValue;
        if (IsEqual(iEquip2.Qualty, iEquip1.Qualty, out _CompareValue) &&
            IsEqual(iEquip2.Tier, iEquip1.Tier, out _CompareValue) &&
            IsEqual(iEquip1.EquipPart, iEquip2.EquipPart, out _CompareValue) &&
            IsEqual(iEquip2.Star, iEquip1.Star, out _CompareValue) &&
            IsEqual(iEquip2.equipLV, iEquip1.equipLV, out _CompareValue))
        {
            // The final tie-break is ascending equipID. Equips equal on every field compare as 0,
            // and List.Sort is not stable, so their relative order can vary.
            return iEquip1.equipID.CompareTo(iEquip2.equipID);
        }

        return _CompareValue;
    }

    private bool IsEqual(int iEq1, int iEq2, out int iOut_CompareValue)
    {
        // The out value carries the comparison so the caller can return it straight away when the
        // fields differ.
        iOut_CompareValue = iEq1.CompareTo(iEq2);
        return iOut_CompareValue == 0;
    }

    private List<Equip> CreateListBy(Func<Equip, bool> iPredicateCase)
    {
        // Scans in SortBySID order and returns a new list holding the module's own Equip
        // instances.
        List<Equip> _listEquip = new List<Equip>(m_list_OwnEquipment.Count);
        foreach (Equip _eq in m_list_OwnEquipment)
        {
            if (iPredicateCase(_eq))
            {
                // Every equip returned by CreateListBy has RevertState called on it. That changes
                // state on the shared instances, not on copies.
                _eq.RevertState();
                _listEquip.Add(_eq);
            }
        }
        return _listEquip;
    }

    private int FindIdxTargetEquipBy(int iEquipID, int iEquip_SerialID)
    {
        // Probe equip with level 1 and role serial 0. Equip.SortBySID decides which fields take
        // part in the match. A miss returns the bitwise complement of the insertion point.
        return m_list_OwnEquipment.BinarySearch
            (new Equip(iEquipID, iEquip_SerialID, 1, 0), Equip.SortBySID);
    }

    private bool IsNotEquipped(Equip iEquip)
    {
        return !iEquip.IsEquipped;
    }

    private bool IsNotEquippedAndBeSelected(Equip iEquip)
    {
        // Unworn and flagged through beSelected.
        return IsNotEquipped(iEquip) && iEquip.beSelected;
    }

    private bool IsNotEquippedAndIsChosen(Equip iEquip)
    {
        // Unworn and flagged through IsChosen, a separate flag from beSelected.
        return IsNotEquipped(iEquip) && iEquip.IsChosen;
    }

    /// <summary>
    /// 取得裝備列表中未被裝備於各角色上的裝備
    /// </summary>
    /// <returns></returns>
    private List<Equip> GetList_NoneEquipEq()
    {
        return CreateListBy(IsNotEquipped);
    }
    #endregion

    #region 取得共用
    /// <summary>
    /// 取得玩家擁有裝備，又被選取的裝備
    /// </summary>
    /// <returns></returns>
    public List<Equip> GetList_EqOnSelected()
    {
        // Returns unworn equips with beSelected set, after RevertState on each.
        return CreateListBy(IsNotEquippedAndBeSelected);
    }

    /// <summary>
    /// 取得玩家擁有裝備，又被選取的裝備
    /// </summary>
    public List<Equip> GetList_EqOnChosen()
    {
        // Same as GetList_EqOnSelected but keyed on IsChosen.
        return CreateListBy(IsNotEquippedAndIsChosen);
    }

    /// <summary>
    /// 取得玩家是否有同一個Group的裝備，並輸出(會回傳true或false代表有沒有找到同Group的裝備清單)
    /// </summary>
    /// <param name="iTargetEquip"></param>
    /// <param name="iOut_ListEquip"></param>
    public bool IsOwnEq_OneOfEquipGroup(Equip iEquipGroup, out List<Equip> iOut_ListEquip)
    {
        // Worn and unworn equips are both included. The out list is always a new list, empty when
        // nothing matches.
        iOut_ListEquip = CreateListBy(iEquip => iEquip.IsSameGroup(iEquipGroup));

        return iOut_ListEquip.Count > 0;
    }

    /// <summary>
    /// 用前置角色命定作為索引此裝備是否在角色的命定裝備組合中，是的話會回傳true，並輸出欲查找相同命定裝備組合的清單
    /// </summary>
    /// <param name="iFateEq"></param>
    /// <param name="iOut_ListEquip"></param>
    /// <returns></returns>
    public bool IsOwnEq_OneOfEquipGroup(RoleDestiny iFateEq, out List<Equip> iOut_ListEquip)
    {
        // Membership is decided by the destiny's IsFateEq. As with the group overload, worn equips
        // count too.
        iOut_ListEquip = CreateListBy(iEquip => iFateEq.IsFateEq(iEquip));

        return iOut_ListEquip.Count > 0;
    }
    #endregion
    #endregion

    #region 裝備屬性
    /// <summary>
    /// 取得裝備各屬性數值(基礎值加上依改良等級的成長值)
    /// </summary>
    /// <param name="iEquip"></param>
    /// <returns></returns>
    public List<PropertyType> GetEquipPropValues(Equip iEquip)
    {
        // A null equip yields an empty list instead of throwing.
        List<PropertyType> _listProperty = new List<PropertyType>(5);
        if (iEquip != null)
        {
            EquipPropertyBuff[] _aryPropertyBuff = iEquip.EquipDataSetting.GetPropertyBuff();
            foreach (EquipPropertyBuff _propertyBuff in _aryPropertyBuff)
            {
                PropertyType _property = new PropertyType(_propertyBuff.PropertyData);
                int _baseValue = _propertyBuff.BaseValue;
                if (_property.IsPercentage)
                {
                    // Percentage properties have their base value converted with TENMILLToPercent
                    // before the growth is added.
                    _baseValue = RPSUtility.Convert.TENMILLToPercent(_baseValue);
                }
                _property.Value = _baseValue + RPSUtility.Convert.RoundDownToInt(iEquip.equipLV * RPSUtility.Convert.ToDouble(_propertyBuff.StrenValue));
                _listProperty.Add(_property);
            }
        }
        return _listProperty;
    }

    /// <summary>
    /// 取得下一星數的屬性數值(已是最大星數則取自身)
    /// </summary>
    /// <param name="iEquip"></param>
    /// <returns></returns>
    public List<PropertyType> GetNextStarPropValues(Equip iEquip)
    {
        // At max star the equip's own values are shown. Otherwise a new Equip of the promoted ID
        // at the same level is evaluated.
        Equip _nextStarEquip = iEquip.IsMaxStar() ? iEquip : new Equip(iEquip.GetPromoteEquipId(), iEquip.equipLV);
        return GetEquipPropValues(_nextStarEquip);
    }

    /// <summary>
    /// 合併兩個裝備的屬性做比較，比較裝備獨有的屬性會以當前數值為0的方式加入
    /// </summary>
    /// <param name="iCurrentEquip"></param>
    /// <param name="iCompareEquip"></param>
    /// <returns></returns>
    public List<PropertyCompare> CombineProperty(Equip iCurrentEquip, Equip iCompareEquip)
    {
        // Current properties are matched by BinarySearch against the sorted compare list, using
        // PropertyType's default ordering. A missing match contributes 0.
        List<PropertyType> _listCurrentProperty = GetEquipPropValues(iCurrentEquip);
        List<PropertyType> _listCompareProperty = GetEquipPropValues(iCompareEquip);
        List<PropertyCompare> _listCombine = new List<PropertyCompare>(10);
        if (_listCurrentProperty.Count > 0)
        {
            // The compare list is sorted only when current properties exist. Otherwise it is
            // appended below in its original order.
            _listCompareProperty.Sort();
            foreach (PropertyType _currentProperty in _listCurrentProperty)
            {
                int _idx = _listCompareProperty.BinarySearch(_currentProperty);
                int _compareValue = _idx >= 0 ? _listCompareProperty[_idx].Value : 0;
                _listCombine.Add(new PropertyCompare(_currentProperty, _compareValue));
            }
        }
        // Properties only the compare equip has are appended after the matched ones, each with a
        // new PropertyType built from its Id as the current side.
        foreach (PropertyType jProperty in _listCompareProperty)
        {
            if (!_listCurrentProperty.Exists(iProperty => iProperty.Id == jProperty.Id))
            {
                _listCombine.Add(new PropertyCompare(new PropertyType(jProperty.Id), jProperty.Value));
            }
        }
        return _listCombine;
    }
    #endregion

    #region 裝備預覽(進化界面) 精練所需的道具處理
    /// <summary>
    /// 取得強化媒材
    /// </summary>
    /// <param name="iWannaPromoteEquip"></param> 
    public PromoteFragment GetPromoteReqItemAmount(Equip iWannaPromoteEquip)
    {//神板本的apk下若取出因內部類別紀錄轉型問題在強制轉成UInt32(256000)時會崩潰，猜測是壓碎實際數值了
        int _equipNextStar = iWannaPromoteEquip.EquipDataSetting.GetStars();//裝備當前星數是否為最大星數，若是把值回滾1
        int _equipStar = _equipNextStar - 1;
        // Keeps star-up rows for the setting's star and the star below it. Only exactly two rows
        // produce costs; any other count returns an empty PromoteFragment.
        List<EquipStarUpData> _temp =
            new List<EquipStarUpData>(iWannaPromoteEquip.PromoteSetting.
                                                            Where(iStarUpData => iStarUpData.starNow == _equipStar || iStarUpData.starNow == _equipNextStar));

        PromoteFragment _fragItem = new PromoteFragment();
        if (_temp.Count == 2)
        {
            EquipStarUpData _supply = _temp[0];
            EquipStarUpData _promote = _temp[1];
            // Puts the lower-star row in _supply, so every cost below is the difference between
            // the two stars.
            if (_supply.starNow > _promote.starNow)
            {
                _supply = _temp[1];
                _promote = _temp[0];
            }
            // A non-zero gain rate marks the physical or magic fragment type. An equip with both
            // rates gets the common cost on both.
            bool isPhyEq = iWannaPromoteEquip.EquipAttribute.itemGainRate != 0;
            bool isMagEq = iWannaPromoteEquip.EquipAttribute.itemGainRate2 != 0;

            int _costCommonItem = _promote.starUpCommonCost - _supply.starUpCommonCost;
            if (isPhyEq)
            {
                _fragItem.PhyFragAmount = _costCommonItem;
            }
            if (isMagEq)
            {
                _fragItem.MagFragAmount = _costCommonItem;
            }
            _fragItem.RareFragAmount = _promote.starUpRareCost - _supply.starUpRareCost;
            _fragItem.UltFragAmount = _promote.starUpUltraCost - _supply.starUpUltraCost;
            // Each difference is then scaled by its gain rate and rounded up. Example: common
            // costs 30 and 10 with a converted rate of 1.5 give 20 × 1.5 = 30.
            SetFragItemAmount(iWannaPromoteEquip.EquipAttribute, _fragItem);
        }

        return _fragItem;
    }

    /// <summary>
    /// 判斷裝備當前的強化素材(如果16升到18星，因得設定中有18星資料所以會是獲得18星所需強化素材)
    /// </summary>
    /// <returns></returns>
    public PromoteItem GetPromoteReqItem(Equip iWannaPromoteEquip)
    {
        PromoteItem _promoteItem = new PromoteItem();

        // Only rows for the current star count, and the first one is used. With none, the
        // PromoteItem keeps whatever its constructor sets.
        var _listPromoteData = new List<EquipStarUpData>(iWannaPromoteEquip.PromoteSetting
                                                        .Where(iStarUpData => iStarUpData.starNow == iWannaPromoteEquip.Star));

        if (_listPromoteData.Count > 0)
        {
            _promoteItem.List_Request = GetList_PromoteReqObj(_listPromoteData[0], iWannaPromoteEquip);
            _promoteItem.List_ConsumeEq = new List<Equip>(5);
            // List_ConsumeEq collects the Equip entries of the request, including any level-1
            // padding entries from GetEquips_forPromote.
            foreach (var _request in _promoteItem.List_Request)
            {
                if (_request is Equip)
                {
                    _promoteItem.List_ConsumeEq.Add(_request as Equip);
                }
            }
        }
        return _promoteItem;
    }

    /// <summary>
    /// 強化所需碎片是否足夠?
    /// </summary>
    /// <returns></returns>
    public bool IsFragmentEnoughToPromote(Equip iWannaPromoteEquip)
    {
        PromoteFragment _fragAmount = GetPromoteReqItemAmount(iWannaPromoteEquip);
        // All four fragment types must be covered. A type whose required amount is 0 always
        // passes.
        return ItemModule.GetItem(RPS_Const.UltFrgmtItemID).amount >= _fragAmount.UltFragAmount &&
                    ItemModule.GetItem(RPS_Const.RareFrgmtItemID).amount >= _fragAmount.RareFragAmount &&
                    ItemModule.GetItem(RPS_Const.MagFrgmtItemID).amount >= _fragAmount.MagFragAmount &&
                    ItemModule.GetItem(RPS_Const.PhyFrgmtItemID).amount >= _fragAmount.PhyFragAmount;
    }

    /// <summary>
    /// 此方法是預先檢查所需素材是否足夠給予強化
    /// (素材裝備目前不列入檢查，但指定的素材裝備不可強化此項未設定)
    /// </summary>
    /// <param name="iWannaPromoteEq"></param>
    /// <returns></returns>
    public bool IsEnoughItemToPromote(Equip iWannaPromoteEq)
    {
        // Checks requests in order and stops at the first shortfall. Items need enough stock in
        // the bag, and equips must be owned and not worn.
        var _isEnough = true;
        var _listData = GetPromoteReqItem(iWannaPromoteEq).List_Request;
        foreach (var _data in _listData)
        {
            if(_isEnough)
            {
                if (_data is Item)
                {
                    var _item = _data as Item;
                    _isEnough &= ItemModule.GetItem(_item.itemID).amount >= _item.amount;
                }
                else if (_data is Equip)
                {//檢查是否可以拿來使用的是指定素材裝備的設定
                    var _eq = _data as Equip;
                    _isEnough &= (_eq.IsOwned && !_eq.IsEquipped);//自已有擁有又不能是被裝備中的，因為強化會直接拔走
                }
            }
            else
            {
                break;
            }
        }
        return _isEnough;
    }
    #endregion

    #region 裝備預覽(進化界面) 繼承
    public InheritItemAmout GetIneritSurplusItem(Equip iCurrentEquip, Equip iInheritEquip)
    {
        InheritItemAmout _inheritItem = new InheritItemAmout();

        // This overload takes an Equip and returns the raw breakdown, without the dust rate that
        // the BreakdownItem overload applies.
        BreakdownItem _supplyItem = GetBreakdownEqReturnItem(iCurrentEquip);//取得分解後剩餘物品
        // GetPromoteStartBy subtracts the items each successful step uses from _supplyItem, so the
        // Surplus it reports holds what is left.
        _inheritItem.SetInheritNeedData(GetPromoteStartBy(iInheritEquip, _supplyItem));//取得目標繼承裝備的強化狀況


        ImproveCost _costImprove;
        // The improve simulation then spends the breakdown's dust on the inherit target and is not
        // capped.
        Equip _targetEqAfterImprove = GetImproveEqByImproveDust(iInheritEquip, _supplyItem.ImproveDustAmout,
                                                                out _costImprove);
        // Levels gained = simulated level minus the inherit target's current level.
        _inheritItem.ImproveLv = _targetEqAfterImprove.equipLV - iInheritEquip.equipLV;
        _inheritItem.ImproveDustAmout = _costImprove.Remain_Dust;
        _inheritItem.ImproveCost = _costImprove.Cost_Coin;
        return _inheritItem;
    }

    /// <summary>
    /// 取得純粹以剩餘精晶粉末判斷該殘留多少粉末後能升到幾等
    /// </summary>
    public Equip GetImproveEqUseImproveDustAtBag(Equip iEquip, out ImproveCost iImproveSurplus)
    {
        // Supplies the bag count of item 200200049 and caps the simulation at 10 levels.
        return GetImproveEqByImproveDust(iEquip, ItemModule.GetItem(200200049).amount, out iImproveSurplus, 10);
    }

    /// <summary>
    /// 依據精晶粉末數量去做裝備改良等級和剩餘粉末歸還數量的計算
    /// </summary>
    /// <param name="iEquip"></param>
    /// <param name="iSupply_ImproveDustAmount"></param>
    /// <param name="iOut_ImproveDust"></param>
    /// <param name="iMaxPromoteLv">最大改良等級限制</param>
    /// <returns></returns>
    private Equip GetImproveEqByImproveDust(Equip iEquip, int iSupply_ImproveDustAmount,
                                                                    out ImproveCost iSurplus_ImproveEquip,
                                                                    int iMaxPromoteLv = int.MaxValue)
    {
        // Simulates improving a copy, so iEquip never changes. Coins start at the player's current
        // amount.
        iSurplus_ImproveEquip = new ImproveCost() { Remain_Dust = iSupply_ImproveDustAmount, Cost_Coin = 0 };
        Equip _tempImprove = new Equip(iEquip.equipID, iEquip.equipLV);

        int _ownCoin = Singleton<PlayerModule>.Ins.coins.amount;

        int _dustLvSetting = _tempImprove.ToImproveDustAmount();
        List<ImproveCost> _listImproveCost = _tempImprove.GetImproveDustBiggerThanSelfLv();
        int _promoteAmount = 0;
        for (int i = 0; i < _listImproveCost.Count; i++)
        {
            if (_tempImprove.IsCanImprove() && _promoteAmount < iMaxPromoteLv)
            {
                var _cost = _listImproveCost[i];
                // Each step's dust cost is measured from the current level's setting and checked
                // against the whole supply, not the amount left after the last step. Example:
                // setting 100, next rows 150 and 220, supply 130. The step costs are 50 and 120,
                // the surpluses 80 and 10, and the final Remain_Dust is 10.
                int _costImproveDust = _cost.DustLvSetting - _dustLvSetting;
                int _surplusDust = iSupply_ImproveDustAmount - _costImproveDust;
                // Coins are subtracted cumulatively and before the check. A step that leaves them
                // negative ends the loop.
                _ownCoin -= _cost.Cost_Coin;
                if (_surplusDust > -1 && _ownCoin > -1)
                {
                    iSurplus_ImproveEquip.Remain_Dust = _surplusDust;
                    iSurplus_ImproveEquip.Cost_Dust = _costImproveDust;
                    iSurplus_ImproveEquip.Cost_Coin += _cost.Cost_Coin;
                    _tempImprove.equipLV++;
                    _promoteAmount++;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        return _tempImprove;
    }

    /// <summary>
    /// 取得當前繼承目標裝備還能強化的最大星數，並且可強化星數會因為分解所獲強化素材而額外增加
    /// </summary>
    /// <param name="iEquip"></param>
    /// <param name="iSupplyItem"></param>
    /// <returns></returns>
    private InheritNeedData GetPromoteStartBy(Equip iEquip, BreakdownItem iSupplyItem)
    {
        // Rows start at the equip's current star. Each row is one promote step, tried in star
        // order.
        var _listPromoteStarResource = GetList_PromoteStarResource(iEquip);
        int _ownCoin = Singleton<PlayerModule>.Ins.coins.amount;

        int _curEquipID = iEquip.equipID;
        int _promoteAmount = 0;
        int _costCoin = 0;
        for (int i = 0; i < _listPromoteStarResource.Count; i++)
        {
            Equip _equipPrview = new Equip(_curEquipID, 1);
            // A promote ID of 0 or below means the preview equip cannot be promoted further, which
            // ends the walk.
            if (_equipPrview.GetPromoteEquipId() > 0)
            {
                var _costCoinNext = _equipPrview.GetPromoteCost();
                var _promoteReqItem = _listPromoteStarResource[i];
                // Coin costs add up across steps. Running out of coins ends the walk, but a failed
                // item check only skips the row, and the next row is tried with the same equip ID.
                if (_costCoin + _costCoinNext <= _ownCoin)
                {
                    if (IsCanPromote(iSupplyItem, _promoteReqItem))
                    {
                        _curEquipID = _equipPrview.GetPromoteEquipId();
                        _costCoin += _costCoinNext;
                        _promoteAmount++;
                    }
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return new InheritNeedData() { Star = _promoteAmount, EquipId = _curEquipID, CostMoney = _costCoin, Surplus = iSupplyItem };
    }

    private bool IsCanPromote(PromoteFragment iSupplyItem, PromoteFragment iPromoteReqItem, PromoteFragment iNowEquipFrag)
    {
        // Each requirement is reduced by what the equip already holds. Example: rare requirement
        // 10 and already held 4 mean a supply of 6 passes.
        return iSupplyItem.PhyFragAmount >= (iPromoteReqItem.PhyFragAmount - iNowEquipFrag.PhyFragAmount) &&
                                    iSupplyItem.MagFragAmount >= (iPromoteReqItem.MagFragAmount - iNowEquipFrag.MagFragAmount) &&
                                    iSupplyItem.RareFragAmount >= (iPromoteReqItem.RareFragAmount - iNowEquipFrag.RareFragAmount) &&
                                    iSupplyItem.UltFragAmount >= (iPromoteReqItem.UltFragAmount - iNowEquipFrag.UltFragAmount);
    }

    private bool IsCanPromote(BreakdownItem iSupplyItem, PromoteItem iPromoteReqItem)
    {
        // jCount counts matched Item pairs and is compared below with the full List_Request count,
        // which also includes any Equip entries.
        int jCount = 0;
        // _tempList is filled but never read.
        var _tempList = new List<Item>(10);
        var _listDeduct = new List<KeyValuePair<Item, int>>(10);
        foreach (var _itemSupply in iSupplyItem.List_Return)
        {
            _tempList.Add(_itemSupply);
            foreach (Item _itemPromoteReq in iPromoteReqItem.List_Request.OfType<Item>())
            {
                if (_itemSupply.itemID.Equals(_itemPromoteReq.itemID) &&
                    (_itemSupply.amount - _itemPromoteReq.amount >= 0))
                {
                    // Matching requirements are subtracted from the supplied Item instances
                    // themselves. That mutates the BreakdownItem shared across iterations, so
                    // every later step sees the reduced supply when this step succeeds.
                    _itemSupply.AddAmount(_itemSupply.serialID, -1 * _itemPromoteReq.amount);
                    _listDeduct.Add(new KeyValuePair<Item, int>(_itemSupply, _itemPromoteReq.amount));
                    jCount++;
                }
            }
        }
        // On a mismatch every deduction is added back, so a failed step leaves the supply as it
        // was.
        if (iPromoteReqItem.List_Request.Count != jCount)
        {
            foreach (var _deduct in _listDeduct)
            {
                _deduct.Key.AddAmount(_deduct.Key.serialID, _deduct.Value);
            }
            return false;
        }
        return true;
    }
    #endregion

    #region 裝備預覽(進化界面) 分解

    /// <summary>
    /// 取得分解會的到的回傳物件(粉末和強化素材)
    /// </summary>
    /// <param name="iBreakdownEq"></param>
    private BreakdownItem GetBreakItemBy(Equip iBreakdownEq)
    {
        // Dust comes from ToBreakdownAmount. Materials come from the first breakdown row for the
        // equip's current star, and an empty return list means no such row.
        BreakdownItem _breakItem = new BreakdownItem();//所返還內容
        _breakItem.ImproveDustAmout = iBreakdownEq.ToBreakdownAmount();


        var _temp = new List<EquipBreakOreData>(iBreakdownEq.BreakdownSetting.
                                                Where(iBreakdown => iBreakdown.starNow == iBreakdownEq.Star));

        _breakItem.List_Return = new List<Item>(2);
        if (_temp.Count > 0)
        {
            EquipBreakOreData _breakCondition = _temp[0];
            Item _item1 = RPSUtility.Convert.ToItem(_breakCondition.materialItemID1, _breakCondition.materialItemAmount1);
            if (_item1 != null)
            {
                _breakItem.List_Return.Add(_item1);
            }
            Item _item2 = RPSUtility.Convert.ToItem(_breakCondition.materialItemID2, _breakCondition.materialItemAmount2);
            if (_item2 != null)
            {
                _breakItem.List_Return.Add(_item2);
            }
        }
        return _breakItem;
    }

    private BreakdownItem GetBreakdownEqReturnItem(BreakdownItem iBkItemAmout)
    {
        BreakdownItem _targetBreakItem = new BreakdownItem();//所返還內容
        // Dust is scaled by RPS_Const.RateOfImproveDustForBackdown and rounded up. List_Return is
        // the same list instance as the input's, not a copy.
        _targetBreakItem.ImproveDustAmout = GetBkItemRoundUpToInt(RPS_Const.RateOfImproveDustForBackdown * iBkItemAmout.ImproveDustAmout);
        _targetBreakItem.List_Return = iBkItemAmout.List_Return;

        return _targetBreakItem;
    }

    private void SetFragItemAmount(EquipAttributeTypeData iEquipAttrData, PromoteFragment iFragItems)
    {
        // Each fragment amount is multiplied by its own gain rate and rounded up. A rate of 0
        // turns that fragment's amount into 0.
        iFragItems.PhyFragAmount = GetBkItemRoundUpToInt(BreakGainRate(iEquipAttrData.itemGainRate) * iFragItems.PhyFragAmount);
        iFragItems.MagFragAmount = GetBkItemRoundUpToInt(BreakGainRate(iEquipAttrData.itemGainRate2) * iFragItems.MagFragAmount);
        iFragItems.RareFragAmount = GetBkItemRoundUpToInt(BreakGainRate(iEquipAttrData.itemGainRate3) * iFragItems.RareFragAmount);
        iFragItems.UltFragAmount = GetBkItemRoundUpToInt(BreakGainRate(iEquipAttrData.itemGainRate4) * iFragItems.UltFragAmount);
    }

    /// <summary>
    /// Rounds up through RoundUpToInt. For example, 2.1 becomes 3.
    /// </summary>
    private int GetBkItemRoundUpToInt(double iAmount)
    {
        return RPSUtility.Convert.RoundUpToInt(iAmount);
    }

    private double BreakGainRate(int iTENMILLValue)
    {
        return RPSUtility.Convert.ToDouble(iTENMILLValue);
    }
    #endregion

    #region 巢狀遍歷
    List<PromoteItem> GetList_PromoteStarResource(Equip iEquip)
    {
        bool _isPromoteMax = false;
        // Where runs in setting order, before OrderBy. It keeps rows at or above the current star
        // up to and including the first row with a negative money cost, and the closure flag drops
        // every row after it. The query is deferred and runs once, when the list below is built.
        var _orderedQuery = iEquip.PromoteSetting.Where(iStarUpData =>
           (iStarUpData.starNow >= iEquip.Star && !_isPromoteMax) ? (_isPromoteMax = (iStarUpData.starUpMoneyCost < 0)) || true : false)
                                                    .OrderBy(iStarUpData => iStarUpData.starNow);

        EquipModule _eqModule = Singleton<EquipModule>.Ins;
        // Each kept row becomes a PromoteItem whose request list contains material items followed
        // by material equips.
        var _listPromoteRes = new List<PromoteItem>(_orderedQuery.Select(iSetting => new PromoteItem { List_Request = _eqModule.GetList_PromoteReqObj(iSetting, iEquip) }));
        return _listPromoteRes;
    }
    #endregion

    public BreakdownItem GetBreakdownEqReturnItem(Equip iBkEquip)
    {
        // Returns the raw breakdown for the equip without applying the dust rate.
        BreakdownItem _breakItem = GetBreakItemBy(iBkEquip);
        return _breakItem;
    }

    #region 角色裝備比較
    /// <summary>
    /// 依據指定的 iRoleMain 角色去檢視此裝備是否為目標角色最強裝備(找出這個裝備是否要去替換目標欄位)
    /// LZT和Cache一開始會從伺服器下傳資料時去建立一次，規劃為 取得進入戰鬥和返回戰鬥選單時(或角色更換裝備時)才會更新
    /// 裝備更換SOP : 
    /// 1.檢查該欄位現在是否有穿，沒穿直接推
    /// 2.檢查最佳裝備是否為同欄位上的裝備，是就比，不是就未來比較別欄位等級
    /// 3.比較現在欄位和最佳裝備的強度，最佳裝備的權重比自身強度還大則推薦
    /// </summary>
    #region 獨立方法
    public List<Equip> GetCanWearBestEquipFor(RoleMain iTargetRole)
    {
        // Uses the role's cached best array, creating a cache when the role has none, and lists
        // the best equips the role does not already wear in that part.
        return GetRoleWearBestEqBy(iTargetRole).GetList_BestEquip();
    }

    private List<Equip> GetCanWearBestEquipFor(RoleMain iTargetRole, EquipsWithAttribute.SortEquip[] iAryBestEquips)
    {
        // Null slots, including index 0, are skipped. So is any best equip that is the one the
        // role already wears in its part.
        List<Equip> _canPutOnEq = new List<Equip>(iAryBestEquips.Length);

        foreach (var _bestEquip in iAryBestEquips)
        {
            if (_bestEquip != null)
            {
                var _bestEqipment = _bestEquip.GetEquip();
                if (iTargetRole.GetRoleEquip(_bestEqipment.eEquipPart) != _bestEqipment)
                {
                    _canPutOnEq.Add(_bestEquip.GetEquip());
                }
            }
        }

        return _canPutOnEq;
    }

    private EquipsWithAttribute.SortEquip[] GetRoleAllBestEquipFor(RoleMain iTargetRole)
    {
        // Seven slots, so parts 1 to 6 can be used as indices directly. Index 0 stays null.
        var _listBestEq = new EquipsWithAttribute.SortEquip[7];
        for (int i = 1; i < _listBestEq.Length; i++)
        {
            _listBestEq[i] = GetRoleBestEquipFor(iTargetRole, i);
        }
        return _listBestEq;
    }

    /// <summary>
    /// 比較裝備此方法會逐一比較背包裡是否有指定角色當前缺的裝備欄位，並且檢視是否為該欄位強度最高，
    /// 若有則點亮推薦(PutOnEquipment)燈號，或者會通知玩家是否穿戴身上階級較低的裝備(穿著舊裝備)。
    /// </summary>
    /// <param name="iEquipPart"></param>
    private EquipsWithAttribute.SortEquip GetRoleBestEquipFor(RoleMain iTargetRole, int iEquipPart)
    {
        // Finds the best equip for each of the role's two wear types in this part. A type ID of 0
        // or below yields null.
        EquipsWithAttribute _equipsWithAttriute = GetEquipsWithAttriute(iEquipPart);
        var _firstSpecialty = _equipsWithAttriute.GetBestEquipFor(iTargetRole.RoleDataSetting.WearEquipType1, iTargetRole);
        var _secondSpecialty = _equipsWithAttriute.GetBestEquipFor(iTargetRole.RoleDataSetting.WearEquipType2, iTargetRole);
        if (_firstSpecialty == null)
        {
            return _secondSpecialty;
        }
        // WorseThan returns 1 for a null argument, so the first result wins when the second is
        // missing. Otherwise the strictly stronger second result replaces the first.
        return _firstSpecialty.WorseThan(_secondSpecialty) < 0 ? _secondSpecialty : _firstSpecialty;
    }

    public bool IsBestEqNotEquipbyRole(RoleMain iTargetRole, int iEquipPart)
    {
        // Computed fresh from the buckets, not taken from the role cache.
        var _bestEqipment = GetRoleBestEquipFor(iTargetRole, iEquipPart);
        if (_bestEqipment != null)
        {
            Equip _currentEq = iTargetRole.GetRoleEquip((eEquipParts)iEquipPart);
            if (_currentEq != null)
            {
                // The worn equip gets SetRole too, so its power includes the role's fate bonus
                // before comparing. A positive result means the best is stronger.
                int _compareValue = _bestEqipment.WorseThan(new EquipsWithAttribute.SortEquip(_currentEq).SetRole(iTargetRole));
                if (_compareValue > 0)
                {
                    if (_bestEqipment.IsEquippedBy(iTargetRole))
                    {
                        return false;
                    }
                    if (!_bestEqipment.IsEquipped())
                    {
                        return true;
                    }
                }
            }
            else
            {
                // An empty slot with any wearable best equip counts as a recommendation.
                return true;
            }
        }
        return false;
    }

    public bool IsBetterThanNowRoleWearBy(RoleMain iTargetRole, Equip iCompareEq)
    {
        Equip _roleWearEquip = iTargetRole.GetRoleEquip(iCompareEq.eEquipPart);
        if (_roleWearEquip != null)
        {
            var _currentEqipment = new EquipsWithAttribute.SortEquip(_roleWearEquip).SetRole(iTargetRole);
            // The compare SortEquip needs no role of its own, because WorseThan measures its power
            // with the worn equip's role. The result is true only when the compare equip is
            // strictly stronger. An empty slot is always true.
            return _currentEqipment.WorseThan(new EquipsWithAttribute.SortEquip(iCompareEq)) < 0;
        }
        return true;
    }

    /// <summary>
    /// 藉由角色找出目標角色是否穿戴的裝備比背包中最佳的裝備還差?
    /// </summary>
    /// <param name="iTargetRole"></param>
    /// <param name="iEquipPart"></param>
    public bool IsRoleNowWearEqWorseThanBestEq(RoleMain iTargetRole, int iEquipPart)
    {
        // Reads the cached best array instead of recomputing, so the answer reflects the last
        // cache update.
        eEquipParts iEquipParts = (eEquipParts)iEquipPart;
        Equip _roleWearEquip = iTargetRole.GetRoleEquip(iEquipParts);
        var _roleWearBestEq = GetRoleWearBestEqBy(iTargetRole);
        if (_roleWearEquip != null)
        {
            bool _isCompareEq;
            // True only when the cached best is strictly stronger than the worn equip. A tie, a
            // missing cached best or a weaker best give false.
            return (!_roleWearBestEq.IsBestEquipWorseThan(_roleWearEquip, out _isCompareEq) && !_isCompareEq);
        }
        // With nothing worn, any cached best for the part counts.
        return _roleWearBestEq.IsExistBestEq(iEquipParts);
    }
    #endregion

    #region 角色裝備比較的物件方法
    //這兩段方法主要攔截比較當下欄位是否需要重算，從伺服器取得或下載完角色的裝備清單都可以用

    public void OnUpdateRoleBestEquip(RoleMain iTargetRole)
    {
        // Recomputes all six slots for the role, creating its cache first if needed.
        var _RoleWearBestEquip = GetRoleWearBestEqBy(iTargetRole);
        _RoleWearBestEquip.OnUpdate_CacheBestEq();
    }

    public bool OnUpdateRoleBestEquipBy(RoleMain iTargetRole, Equip iCompareEquip)
    {
        bool _iCompareEqual;
        // Only the compared equip's own slot is replaced, and only when it beats the cached best
        // or the slot is empty. The second GetRoleWearBestEqBy call hits the single-entry cache.
        bool _isRenew = GetRoleWearBestEqBy(iTargetRole).IsBestEquipWorseThan(iCompareEquip, out _iCompareEqual);
        if (_isRenew)
        {
            GetRoleWearBestEqBy(iTargetRole).OnUpdate_ChangeBestEq(iCompareEquip.EquipPart, iCompareEquip);
        }
        return _isRenew;
    }
    #endregion

    #region 玩家功能
    public bool IsExistNotEquipBestEqforRole(RoleMain iTargetRole)
    {
        // Checks parts 1 through 6 and returns on the first part that has a recommendation.
        for (int i = 6, jEqPart = 1; jEqPart <= i; jEqPart++)
        {
            if (IsBestEqNotEquipbyRole(iTargetRole, jEqPart))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #endregion

    #region 取得調整選單用的物件集合
    #region 調整裝備陣列位置
    public void OnRearrangeCacheEquipCollection(Equip iEquip)
    {
        // Sorts only this equip's attribute list in its part. The dictionary indexer throws
        // KeyNotFoundException when no equip of that attribute was ever added to the bucket.
        GetEquipsWithAttriute(iEquip.EquipPart).SortBy(iEquip.AttributeID);
    }

    /// <summary>
    /// 僅有調整畫面會有推薦封印石提示綠燈的功能
    /// </summary>
    public void CheckAndUpdate_forEqCollection()
    {
        // After this check succeeds, SortCacheCollectEquip sees the same change, so the role
        // caches are always refreshed with the sorted flag set.
        if (IsEquipLengthChange())
        {
            OnUpdateCount_RedDotForEquipModule();
        }
    }
    #endregion

    /// <summary>
    /// 取得可開啟命定關卡角色(供進化介面)
    /// </summary>
    /// <returns></returns>
    public List<RoleMain> GetRoles_CanFateBy(Equip iEquip)
    {
        // Scans every role setting's fate entries. A role is added once per matching entry, so it
        // can appear more than once.
        var _listRoles = new List<RoleMain>(10);

        var _listRoleSetting = List_RoleInfoSetting;
        for (int i = 0; i < _listRoleSetting.Count; i++)
        {
            RoleDestinyData[] _aryDestinyEqData = _listRoleSetting[i].GetAry_FateEquip();
            foreach (var _iFateEq in _aryDestinyEqData)
            {
                if (_iFateEq.IsOneOfFateEqGroup(iEquip.EquipDataSetting))
                {
                    _listRoles.Add(Singleton<RoleMainModule>.Ins.GetRoleByInfoID(_listRoleSetting[i].roleID));
                }
            }
        }

        return _listRoles;
    }
    #endregion

    #region 內部類別
    /// <summary>
    /// One instance per equip part, mapping attribute ID to a list of SortEquip. Lists stay in
    /// insertion order until Sort or SortBy, after which index 0 is the strongest.
    /// </summary>
    private class EquipsWithAttribute
    {
        private Dictionary<int, List<SortEquip>> m_dic_CollectByAttribute;

        public EquipsWithAttribute()
        {
            m_dic_CollectByAttribute = new Dictionary<int, List<SortEquip>>();
        }

        #region 多載 實作 IComparable<T> 界面方法的內部類別
        /// <summary>
        /// Wraps one shared Equip. An optional role makes power comparisons include that role's
        /// fate bonus.
        /// </summary>
        public class SortEquip : IComparable<SortEquip>
        {
            private Equip m_equip;
            /// <summary>
            /// Starts at 0, which GetCachePower treats as already computed. SetRole resets it to -1
            /// so the next read computes the power for the role that was set.
            /// </summary>
            private int m_cachePower;
            private RoleMain m_role;

            public SortEquip(Equip iEquip)
            {
                m_equip = iEquip;
            }

            /// <summary>
            /// Negates ThisEquipWorseThan so that List.Sort places the stronger equip first.
            /// List&lt;SortEquip&gt;.Sort uses this explicit implementation.
            /// </summary>
            int IComparable<SortEquip>.CompareTo(SortEquip iOtherSortEquip)
            {
                int _compareValue = m_equip.ThisEquipWorseThan(iOtherSortEquip.GetEquip());
                return -1 * _compareValue;
            }

            public bool IsSameEquip(Equip iEquip)
            {
                // Reference comparison, so only the very same instance matches.
                return m_equip == iEquip;
            }

            public bool IsSameGroup(EquipData iEquipData)
            {
                return m_equip.IsSameGroup(iEquipData);
            }

            public Equip GetEquip()
            {
                return m_equip;
            }

            public Equip GetRevertUIStateEq()
            {
                m_equip.RevertState();//裝備剛回收時需要將樣式藉由此操作回推穿戴者
                return m_equip;
            }

            #region 判斷被誰穿戴的方法
            public bool IsEquipped()
            {
                return m_equip.IsEquipped;
            }

            public bool IsEquippedBy(RoleMain iRole)
            {
                return m_equip.IsEquippedBy(iRole);
            }

            public bool IsCanBeWornBy(RoleMain iRole)
            {
                // Requires a wear type the role accepts and either no wearer or this role as
                // wearer.
                return m_equip.IsCouldBeWearedBy(iRole) && (!IsEquipped() || IsEquippedBy(iRole));
            }
            #endregion

            /// <summary>
            /// 取得裝備裸戰力，如果裝備有鎖命定攜帶隱藏的戰力加成
            /// </summary>
            /// <param name="iRole"></param>
            /// <returns></returns>
            public int GetEquipPower(RoleMain iRole)
            {
                // Base fighting power, plus the fate buff when the role's fate group includes this
                // equip.
                var _equipPower = m_equip.GetFightingPower();
                RoleDestiny _fateEq;
                if (iRole.IsFateGroupEquip(m_equip, out _fateEq))
                {
                    _equipPower += _fateEq.GetFatePowerBuff1();
                }
                return _equipPower;
            }

            private int GetCachePower()
            {
                if (m_cachePower < 0)
                {
                    // Computed once per SetRole call and reused across comparisons.
                    m_cachePower = GetEquipPower(m_role);
                }
                return m_cachePower;
            }

            /// <summary>
            /// 裝備去比較前先指定要比對的對象
            /// </summary>
            /// <param name="iRole"></param>
            /// <returns></returns>
            public SortEquip SetRole(RoleMain iRole)
            {
                // Returns this so construction and role assignment chain in one expression.
                m_role = iRole;
                m_cachePower = -1;
                return this;
            }

            public int WorseThan(SortEquip iSortEq)
            {
                // Positive means this equip is stronger, negative means weaker, and 0 means the
                // same instance or an exact tie. Both powers use this entry's role. Example: 1200
                // against 1000 returns 1. Equal powers fall back to CompareByOtherCase, and a null
                // argument returns 1.
                if (this != iSortEq)
                {
                    if (iSortEq != null)
                    {
                        var target = iSortEq.GetEquipPower(m_role);
                        if (GetCachePower() != target)
                        {
                            return GetCachePower().CompareTo(target);
                        }
                        return m_equip.CompareByOtherCase(iSortEq.GetEquip());
                    }
                    else
                    {
                        return 1;
                    }
                }


                return 0;
            }
        }
        #endregion

        #region 建立排序完的裝備陣列集合

        private SortEquip CreateSortEquip(Equip iEquip)
        {
            return new SortEquip(iEquip);
        }

        private List<SortEquip> GetList_SortEquip(int iEquipAttributeID)
        {
            List<SortEquip> _list_sortEq;
            // Get-or-create, so a never-seen attribute ID gets an empty list rather than null.
            if (!m_dic_CollectByAttribute.TryGetValue(iEquipAttributeID, out _list_sortEq))
            {
                _list_sortEq = new List<SortEquip>();
                m_dic_CollectByAttribute.Add(iEquipAttributeID, _list_sortEq);
            }
            return _list_sortEq;
        }

        /// <summary>
        /// 取得目標欄位(属性)的最佳裝備不一定會給使用者
        /// </summary>
        /// <param name="iEquipAttributeID"></param>
        /// <returns></returns>
        private SortEquip GetTargetAttributeBestEquip(int iEquipAttributeID)
        {
            // Index 0 is the best only after the list has been sorted. Before that it is the
            // earliest added equip.
            List<SortEquip> _sortedEqs = GetList_SortEquip(iEquipAttributeID);
            if (_sortedEqs.Count > 0)
            {
                return _sortedEqs[0];//有排序過的最根裝備
            }
            return null;
        }
        #endregion

        #region 其他裝備邏輯
        public void AddEquip(Equip iEquip)
        {
            // Appends without sorting.
            GetList_SortEquip(iEquip.AttributeID).Add(CreateSortEquip(iEquip));
        }

        public bool RemoveEquip(Equip iEquip)
        {
            var _asortedEqs = GetList_SortEquip(iEquip.AttributeID);
            int _targetIdx = _asortedEqs.FindIndex(iSortEq => iSortEq.IsSameEquip(iEquip));
            if (_targetIdx > -1)
            {
                // GetList_SortEquip returns the same list looked up above, so this removes from the
                // list that was searched.
                GetList_SortEquip(iEquip.AttributeID).RemoveAt(_targetIdx);
            }
            return _targetIdx > -1;
        }
        #endregion

        /// <summary>
        /// 取得最強裝備，若無法取得可用裝備 → return null
        /// </summary>
        /// <param name="iEquipAttributeId"></param>
        /// <param name="iTargetRole"></param>
        /// <returns></returns>
        public SortEquip GetBestEquipFor(int iEquipAttributeId, RoleMain iTargetRole)
        {
            // An attribute ID of 0 or below means the role has no such wear type and returns null.
            SortEquip _bestEquipForRole = null;
            if (iEquipAttributeId > 0)
            {
                List<SortEquip> _cacheSortedEquip = GetList_SortEquip(iEquipAttributeId);
                foreach (var _sortedEq in _cacheSortedEquip)
                {
                    if (_sortedEq.IsCanBeWornBy(iTargetRole))
                    {//不被裝備(直接戰力其實就是比較card power，可以為了效率省去角色身上卡牌的資訊，原封不動去拿第一位會比較快)
                        // Scans the whole list rather than taking index 0, because the sorted
                        // order ignores the role: it skips equips worn by others and adds
                        // role-specific fate power. SetRole runs on a separate SortEquip, so each
                        // role keeps its own cached role.
                        if (_bestEquipForRole == null || _bestEquipForRole.WorseThan(_sortedEq) < 0)
                        {
                            // A new SortEquip is built for each improvement, so the list entry's
                            // role and cached power are never changed.
                            _bestEquipForRole = new SortEquip(_sortedEq.GetEquip());
                            _bestEquipForRole.SetRole(iTargetRole);
                        }
                    }
                }
            }
            return _bestEquipForRole;
        }

        public void Sort()
        {
            // Sorts every attribute list in this part.
            foreach (var _collectByAttribute in m_dic_CollectByAttribute.Values)
            {
                _collectByAttribute.Sort();
            }
        }

        public void SortBy(int iEquipAttributeID)
        {
            m_dic_CollectByAttribute[iEquipAttributeID].Sort();
        }

        /// <summary>
        /// 取得目標裝備欄位中具同種類裝備的裝備清單(代表為相同組合方式的裝備)，同組裝備不可交付給玩家使用，因為還有戰力和等級等差異性
        /// </summary>
        /// <param name="iEquipAttributeId"></param>
        /// <param name="iEquipData"></param>
        /// <returns></returns>
        public List<Equip> GetEquipGroup(int iEquipAttributeId, EquipData iEquipData)
        {
            // Members are returned in list order, each after RevertState resets its UI state.
            List<SortEquip> _sortedEqs = GetList_SortEquip(iEquipAttributeId);
            List<Equip> listEqGroup = new List<Equip>(10);
            foreach (var _sortedEq in _sortedEqs)
            {
                if (_sortedEq.IsSameGroup(iEquipData))
                {
                    listEqGroup.Add(_sortedEq.GetRevertUIStateEq());
                }
            }
            return listEqGroup;
        }

        public int GetCountSameGroupBy(int iEquipAttributeId, EquipData iEquipData)
        {
            // Same membership test as GetEquipGroup, but counting only, with no RevertState calls.
            List<SortEquip> _list_sortEqs = GetList_SortEquip(iEquipAttributeId);
            int _iCountAmount = 0;
            foreach (var _sortedEq in _list_sortEqs)
            {
                if (_sortedEq.IsSameGroup(iEquipData))
                {
                    _iCountAmount++;
                }
            }
            return _iCountAmount;
        }

        public int GetCountBy(int iEquipAttributeId)
        {
            // Counts every equip of the attribute in this part, whether worn or not.
            return GetList_SortEquip(iEquipAttributeId).Count;
        }
    }

    /// <summary>
    /// Caches one role's best equip per part in a 7-slot array indexed by part. The private
    /// constructor leaves the implicit RoleMain conversion as the only way to create one, and the
    /// constructor computes all slots at once through the module singleton.
    /// </summary>
    private class RoleWearBestEquip
    {
        private EquipsWithAttribute.SortEquip[] m_ary_bestEquip;
        private RoleMain m_targetRole;
        private EquipModule m_eqModule;
        private RoleWearBestEquip(RoleMain iTargetRole)
        {
            m_targetRole = iTargetRole;
            m_eqModule = Singleton<EquipModule>.Ins;
            OnSetBestEquips();
        }

        private void OnSetBestEquips()
        {
            m_ary_bestEquip = m_eqModule.GetRoleAllBestEquipFor(m_targetRole);
        }



        public void OnUpdate_CacheBestEq()
        {
            // Recomputes all six slots from the buckets' current state.
            OnSetBestEquips();
        }

        public void OnUpdate_ChangeBestEq(int iEqPart, Equip iEquip)
        {
            // iEqPart indexes the 7-slot array directly, so it must lie between 0 and 6. SetRole
            // gives the new entry this role's fate power.
            m_ary_bestEquip[iEqPart] = new EquipsWithAttribute.SortEquip(iEquip).SetRole(m_targetRole);
        }

        public List<Equip> GetList_BestEquip()
        {
            return m_eqModule.GetCanWearBestEquipFor(m_targetRole, m_ary_bestEquip);
        }

        public bool IsBestEquipWorseThan(Equip iEquip, out bool iIsCompareEqual)
        {
            // A null equip returns false. An empty slot returns true. A tie returns false with the
            // flag set, and otherwise the result is true when the cached best is weaker. Example:
            // best 900 against compared 1000 gives -1, so true.
            iIsCompareEqual = false;
            if (iEquip != null)
            {
                var _bestEqipment = m_ary_bestEquip[iEquip.EquipPart];
                if (_bestEqipment != null)
                {
                    int isCompare = _bestEqipment.WorseThan(new EquipsWithAttribute.SortEquip(iEquip));
                    if (isCompare != 0)
                    {
                        return isCompare < 0;
                    }
                    else
                    {
                        iIsCompareEqual = true;
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public bool IsExistBestEq(eEquipParts ieEquipParts)
        {
            // The enum value is cast to the array index, matching the part numbering used by
            // GetRoleAllBestEquipFor.
            return m_ary_bestEquip[(int)ieEquipParts] != null;
        }

        public bool IsSameRole(RoleMain iRole)
        {
            return m_targetRole == iRole;
        }

        public RoleMain GetCacheRole()
        {
            return m_targetRole;
        }

        /// <summary>
        /// Every conversion builds a new cache and computes all six slots, so adding a RoleMain to
        /// the list does that work on the spot.
        /// </summary>
        public static implicit operator RoleWearBestEquip(RoleMain iRole)
        {
            return new RoleWearBestEquip(iRole);
        }
    }
    #endregion
}
