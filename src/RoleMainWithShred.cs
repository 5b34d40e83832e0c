/*
 * Wraps one RoleMain with cached ownership, star-up settings and module references that the role
 * growth code reads. Construction chains to a private constructor that fetches the singleton
 * modules before OnSettingCacheRole uses them. OnSummoneRole re-fetches the role and caches it
 * again. Promotion queries index the star-up list by the role's current star level, and a static
 * comparer orders wrappers by the role's eRear value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleMainWithShred
{
    bool m_isNew = true;
    bool m_isOwned;
    RoleMain m_role;
    List<RoleStarUpData> m_list_RoleStarSetting;

    protected SettingsModule m_settings;
    protected ItemModule m_itemModule;
    protected RoleMainModule m_roleModule;

    public bool IsInTeam = false;//改在 Equipment 2.0時打開的排序和状態使用





    #region CreateInstance
    /// <summary>
    /// Must run before OnSettingCacheRole, which uses m_roleModule; the public constructor chains
    /// here for that reason.
    /// </summary>
    RoleMainWithShred() 
    {
        m_settings = Singleton<SettingsModule>.Ins;
        m_itemModule = Singleton<ItemModule>.Ins;
        m_roleModule = Singleton<RoleMainModule>.Ins;
    }
    public RoleMainWithShred(RoleMain iRole):this()
    { OnSettingCacheRole( iRole); }
    /// <summary>
    /// Caches ownership and the star-up list for the role's QulificationId. When the role has a CG,
    /// both the CG root asset and the CG asset must resolve to a type other than None before
    /// GetCharacterNowType is set to 1; otherwise it keeps its prior value.
    /// </summary>
    void OnSettingCacheRole(RoleMain iRole,Item iItem=null)
    {
        m_role = iRole;
        m_isOwned = m_roleModule.IsOwnedRolebyInfoID(iRole.RoleInfoID);
        m_list_RoleStarSetting = m_roleModule.GetRoleStarUpDataBy(m_role.QulificationId);
        if (iRole.IsExistCG())
        {
            AssetRowModule.eAssetType outeType = AssetRowModule.eAssetType.None;

            Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(iRole.InfoSetting.cgRoot_AssetId, out outeType, false);
            if (outeType != AssetRowModule.eAssetType.None)
            {
                Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(iRole.InfoSetting.cg_assetId, out outeType, false);
                if (outeType != AssetRowModule.eAssetType.None)
                {
                    GetCharacterNowType = 1;
                }
            }
        }
    }
    #endregion CreateInstance



    /// <summary>
    /// Star level n maps to list index n-1. For example, star 3 with a 5-entry list returns entry
    /// 2, while star 6 with the same list returns null.
    /// </summary>
    RoleStarUpData GetRoleStarUpData()
    {
        if (m_role.StarLv - 1 < m_list_RoleStarSetting.Count)
            return m_list_RoleStarSetting[m_role.StarLv - 1];

        return null;
    }

    #region UpdateInfo

    public void OnUpdateShredAmount()
    {
    }
    /// <summary>
    /// Reloads the role by RoleMainID so that the cached ownership and star-up data match the
    /// updated record. The power call's result is not stored here.
    /// </summary>
    public void OnSummoneRole()
    {
        RoleMain oRole=m_roleModule.GetRoleByMainID(m_role.RoleMainID);

        //當角色升星，重新計算角色戰力
        BattleValueInterFace.GetRolesPower(oRole);

        OnSettingCacheRole(oRole);
    }
    #endregion UpdateInfo




    #region Status
    public bool IsOwned()
    { return m_isOwned; }
    public bool IsCanSummon()
    { return false; }
    bool IsAmountEnoughToPromote()
    { return GetAmount_PromoteItem() >= GetAmount_ReqPromoteItem(); }
    /// <summary>
    /// A required amount of zero or less blocks promotion no matter how many items are held;
    /// IsFullStar reads a negative amount as full star.
    /// </summary>
    public bool IsCanPromote()
    { return (GetAmount_ReqPromoteItem() > 0) && IsAmountEnoughToPromote(); }
    public bool IsNewState()
    { return m_isNew; }
    public void OffNewState()
    { m_isNew = false; }
    #endregion Status




    #region GetInfo
    public RoleMain GetRole()
    { return m_role; }
    public RoleMain InitialRole()
    { return RoleMain.GetInitialRole(GetRole().InfoSetting); }
    public int GetLv()
    { return GetRole().Level; }
    public int GetStar()
    { return GetRole().StarLv; }
    public int GetRoleInfoID()
    { return GetRole().RoleInfoID; }
    public int GetAmount_PromoteItem()
    { return GetItem_Promote().amount; }
    public int GetAmount_ReqPromoteItem()
    {
        return GetRoleStarUpData().costItemAmount;
    }
    public int GetPromoteCostCoin()
    {
        return GetRoleStarUpData().moneyCost;
    }
    public int GetFightingPower()
    { return BattleValueInterFace.GetRolesPower(GetRole()); }
    public int GetQuality()
    { return GetRole().GetCurrentQuality(); }
    public bool IsFullStar()
    { return GetAmount_ReqPromoteItem() < 0; }
    public bool IsSameRoleInfoID(RoleMain iTargetRole)
    { return GetRoleInfoID() == iTargetRole.RoleInfoID; }
    public bool IsSameRoleInfoID(int iRoleInfoID)
    { return GetRole().IsSameRoleInfo(iRoleInfoID); }
    public bool IsSameRoleReference(RoleMain iTargetRole)
    { return GetRole() == iTargetRole; }
    public int GetID_PromoteItem()
    { return GetRoleStarUpData().PromoteItemID; }
    public Item GetItem_Promote()
    { return m_itemModule.GetItem(GetRoleStarUpData().PromoteItemID); }
    #endregion GetInfo




    #region Compare
    static RoleShredCompare_Rare m_stc_RareComparer = new RoleShredCompare_Rare();


    private class RoleShredCompare_Rare : IComparer<RoleMainWithShred>
    {
        #region IComparer_Comparable
        public int Compare(RoleMainWithShred iRole1, RoleMainWithShred iRole2)
        {
            return iRole1.GetRole().eRear.CompareTo(iRole2.GetRole().eRear);
        }
        #endregion IComparer_Comparable
    }
    /// <summary>
    /// Orders wrappers by the role's eRear in ascending order through CompareTo, using a single
    /// shared comparer instance.
    /// </summary>
    public static int Comparer(RoleMainWithShred iRole1, RoleMainWithShred iRole2)
    {
        return m_stc_RareComparer.Compare(iRole1, iRole2);
    }
    #endregion Compare
    public int SID
    {
        get { return GetRole().serialID; }
    }
    /// <summary>
    /// Stays 0 unless OnSettingCacheRole finds that both CG assets resolve.
    /// </summary>
    public int GetCharacterNowType { get; set; }

}
