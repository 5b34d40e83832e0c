/*
 * Computes the red-dot hints for one role's growth screens, on top of the base role wrapper. The
 * constructor registers one Func<bool> check per red-dot kind in a ListDictionary. IsRedDotBy
 * looks up and runs a single check, while IsShowRedDot runs them in insertion order and stops at
 * the first true. The checks draw on three cached arrays: per-skill upgrade evaluators and
 * fate-equip states, both built once on first use, and transform materials, rebuilt when the
 * role's quality-up material setting changes. The nested SkillUpgrade works out why a skill can or
 * cannot level up, and TransformItem tracks one material against its required amount.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

public class RoleMainInGrowth : RoleMainWithShred
{
    /// <summary>
    /// Keys for IsRedDotBy. Equipment has no registered check and is resolved through Equipment_Red
    /// or Equipment_Blue; every other value is registered in the constructor.
    /// </summary>
    public enum eRedDotType
    {
        BasisInfo,
        Equipment,        
        Equipment_Red,
        Equipment_Blue,
        SkillUpgrade,
        Transformer,
        Fate,
    }
    /// <summary>
    /// Result of SkillUpgrade's check: Get_eCanUpgrade returns the first condition that fails in a
    /// fixed order, or CanUpgrade when none fails.
    /// </summary>
    public enum eSkillState
    {
        SkillLvMax,
        RoleLvLimit,
        MoneyLimit,
        SkillPointLimit,
        RoleStateLimit,
        CanUpgrade,
        LockState
    }

    /// <summary>
    /// Evaluates one skill of a role by type. TargetSkill re-reads the skill from the role on every
    /// access, so level changes are seen without rebuilding.
    /// </summary>
    public class SkillUpgrade
    {
        RoleMain m_role;
        SkillEnum.eSkillType m_eSkillType;
        int m_upgradeCost;
        int m_cache_SkillLv=-1;

        public SkillUpgrade(RoleMain iRole, SkillEnum.eSkillType ieSkillType)
        {
            m_role = iRole;
            m_eSkillType = ieSkillType;
        }


        public eSkillState eSkillState
        { get { return Get_eCanUpgrade(); } }
        public bool IsSkillCanUpgrade()
        { return eSkillState == eSkillState.CanUpgrade; }
        public Skill TargetSkill
        { get { return m_role.GetSkill(m_eSkillType); } }
        /// <summary>
        /// Checks run in priority order and the first failure wins: role quality below the skill's
        /// required quality, then a negative cost meaning max level, then skill level already
        /// reaching role level, then coins, then fewer than one skill point. For example, a
        /// level-10 skill on a level-10 role with enough quality and a non-negative cost reports
        /// RoleLvLimit even if coins are also short.
        /// </summary>
        eSkillState Get_eCanUpgrade()
        {
            eSkillState iState = eSkillState.CanUpgrade;

            if (TargetSkill.ReqRoleQuality > m_role.RoleDataSetting.quality)
                iState = eSkillState.RoleStateLimit;
            else if (GetCost_UpgradeSkill() < 0)
                iState = eSkillState.SkillLvMax;
            else if (IsSkillLvOverOrEqualRoleLv())
                iState = eSkillState.RoleLvLimit;
            else if (IsCoinNotEnoughToUpgrade())
                iState = eSkillState.MoneyLimit;
            else if (Singleton<PlayerModule>.Ins.skillPoint.amount < 1)
                iState = eSkillState.SkillPointLimit;
            
            return iState;
        }
        /// <summary>
        /// Multiplies the table cost by the qualification's skill-upgrade rate and converts it with
        /// RPSUtility.Convert.RoundUpToInt. Get_eCanUpgrade reads a result below zero as max level,
        /// and the same value is the amount checked against the player's coins.
        /// </summary>
        public int GetCost_UpgradeSkill()
        {
            if (m_cache_SkillLv != TargetSkill.Level)
            {
                //伺服器給技能等級提升成本因子，對本地端表格建議因子修改後重新計算提升成本
                m_upgradeCost = RPSUtility.Convert.RoundUpToInt(TargetSkill.skillUpgradeCost * m_role.QualificationSetting.ReviseFactorRate_SkillUpgrade );
            }
            return m_upgradeCost;
        }
        public bool IsCoinNotEnoughToUpgrade()
        {
            return Singleton<PlayerModule>.Ins.IsCoinNotEnoughToPay(GetCost_UpgradeSkill());
        }
        bool IsSkillLvOverOrEqualRoleLv()
        {
            return TargetSkill.Level >= m_role.Level;
        }
    }
    /// <summary>
    /// Pairs an item with the amount a transform needs. The held item may be a placeholder, which
    /// is swapped for the owned instance when it is checked.
    /// </summary>
    public class TransformItem
    {
        Item m_atBackpack;
        int m_requireAmount;

        public TransformItem(Item iAtBackpack, int iRequireAmount)
        {
            m_atBackpack = iAtBackpack;
            m_requireAmount = iRequireAmount;
        }


        public bool IsEnoughToTransfer()
        {
            CheckItemExistInBackpack();
            return m_atBackpack.amount >= m_requireAmount;
        }
        public Item ToItem()
        { return m_atBackpack; }
        public int GetRequireAmount()
        { return m_requireAmount; }
        /// <summary>
        /// An item with serialID &lt;= 0 is not a backpack instance, so the owned copy is looked up
        /// by itemID. That copy is kept only when it has a positive serialID; otherwise the
        /// placeholder and its amount stay in use.
        /// </summary>
        void CheckItemExistInBackpack()
        {
            if (m_atBackpack.serialID <= 0)
            {
                Item oOwned = Singleton<ItemModule>.Ins.GetItem(m_atBackpack.itemID);

                if (oOwned.serialID > 0)
                { m_atBackpack = oOwned; }
            }
        }
    }

    EquipModule m_eqModule;
    /// <summary>
    /// Compared with the role's current material setting to decide when the material array must be
    /// rebuilt.
    /// </summary>
    RoleQualityMaterialData m_cache_TransformSetting=new RoleQualityMaterialData();


    RoleMainInGrowth.TransformItem[] m_ary_TransformerMaterial;
    SkillUpgrade[] m_ary_SkillUpgrade;
    FateEquipState[] m_ary_FateEquipState;

    /// <summary>
    /// Maps eRedDotType to a Func&lt;bool&gt; check. The insertion order in the constructor is the
    /// order in which IsShowRedDot evaluates the checks.
    /// </summary>
    ListDictionary m_listDic_eRedDot;
    
    public RoleMainInGrowth(RoleMain iRole) : base( iRole)
    {
        m_eqModule = Singleton<EquipModule>.Ins;
        m_listDic_eRedDot = new ListDictionary();
        m_listDic_eRedDot.Add(eRedDotType.SkillUpgrade, new Func<bool>(IsRedDot_forSkillUpgrade));
        m_listDic_eRedDot.Add(eRedDotType.Equipment_Red, new Func<bool>(IsRedDot_forEquipment_Red));
        m_listDic_eRedDot.Add(eRedDotType.Fate, new Func<bool>(IsRedDot_forEqFate));
        m_listDic_eRedDot.Add(eRedDotType.Equipment_Blue, new Func<bool>(IsRedDot_forEquipment_Blue));
        m_listDic_eRedDot.Add(eRedDotType.Transformer, new Func<bool>(IsRedDot_forTransformer));
        m_listDic_eRedDot.Add(eRedDotType.BasisInfo, new Func<bool>(IsRedDot_forBasisInfo));
    }

    #region GetInstance
    /// <summary>
    /// Equipment is not a key in the dictionary and is routed to IsRedDot_forEquipment; any other
    /// value is looked up and invoked.
    /// </summary>
    public bool IsRedDotBy(eRedDotType ieRedDotType)
    {
        bool isRedDot = ieRedDotType == eRedDotType.Equipment ? IsRedDot_forEquipment() : (m_listDic_eRedDot[ieRedDotType] as Func<bool>).Invoke();
        return isRedDot;
    }
    /// <summary>
    /// Stops at the first check that returns true, so later checks, and the lazy arrays they build,
    /// may not run.
    /// </summary>
    public bool IsShowRedDot()
    {
        foreach (Func<bool> func in m_listDic_eRedDot.Values)
        {
            if (func())
                return true;
        }
        return false;
    }
    public TransformItem[] ToTransformerItem()
    {
        return GetAry_TransformerItem();
    }
    TransformItem CreateTransformerItem(RoleQualityMaterialData.MaterialItem iTransfer)
    {
        return (new TransformItem(m_itemModule.GetItem(iTransfer.Material.itemID), iTransfer.ReqAmount));
    }
    /// <summary>
    /// Rebuilds only when the role's qualityUpMaterial differs from the cached one. A null setting
    /// yields an empty array, which IsRedDot_forTransformer treats as having all materials.
    /// </summary>
    TransformItem[] GetAry_TransformerItem()
    {
        RoleQualityMaterialData oTransformPrepare = GetRole().RoleDataSetting.qualityUpMaterial;

        if (m_cache_TransformSetting != oTransformPrepare)
        {   // 有道具素材 不一致就 reset 素材背包量
            m_cache_TransformSetting = oTransformPrepare;
            if (oTransformPrepare != null)
            {
                RoleQualityMaterialData.MaterialItem[] ary_MatItems = oTransformPrepare.GetAry_MaterialItem();
                int iLen = ary_MatItems.Length;
                m_ary_TransformerMaterial = new TransformItem[iLen];
                for (int i = 0; i < iLen; i++)
                    m_ary_TransformerMaterial[i] = CreateTransformerItem(ary_MatItems[i]);
            }
            else
            { m_ary_TransformerMaterial = new TransformItem[0]; }
        }
        return m_ary_TransformerMaterial;
    }
    /// <summary>
    /// Built once from the role's upgradable skills and kept for this object's lifetime. Each
    /// evaluator stores the role and the skill type it was created with.
    /// </summary>
    SkillUpgrade[] GetAry_SkillUpgrade()
    {
        if (m_ary_SkillUpgrade == null)
        {
            Skill[] ary_SkillMember = GetRole().GetUpgardeSkills();
            m_ary_SkillUpgrade = new SkillUpgrade[ary_SkillMember.Length];
            for (int i = 0; i < ary_SkillMember.Length; i++)
                m_ary_SkillUpgrade[i] = new SkillUpgrade(GetRole(), ary_SkillMember[i].SkillType);
        }
        return m_ary_SkillUpgrade;
    }
    /// <summary>
    /// Keeps only equip-type fates, each wrapped in a FateEquipState. The list starts at capacity 6
    /// but grows as needed, and the array is built once and kept.
    /// </summary>
    FateEquipState[] GetAry_FateEquipState()
    {
        if (m_ary_FateEquipState == null)
        {
            List<RoleDestiny> list_Fate = GetRole().GetAllRoleDestiny();
            List<FateEquipState> list_EqState = new List<FateEquipState>(6);
            foreach (RoleDestiny oFate in list_Fate)
                if (oFate.IsFateType_Equip())
                    list_EqState.Add(new FateEquipState(oFate));
            m_ary_FateEquipState = new FateEquipState[list_EqState.Count];
            list_EqState.CopyTo(m_ary_FateEquipState);
        }
        return m_ary_FateEquipState;
    }
    #endregion GetInstance


    #region RedDot
    bool IsRedDot_forBasisInfo()
    {
        return IsCanPromote();
    }
    /// <summary>
    /// Flags Equipment when either the red or the blue check is true; the blue check is skipped
    /// when red is already true.
    /// </summary>
    bool IsRedDot_forEquipment()
    {
        return IsRedDotBy(eRedDotType.Equipment_Red) || IsRedDotBy(eRedDotType.Equipment_Blue);
    }
    bool IsRedDot_forEquipment_Red()
    {
        return m_eqModule.IsExistNotEquipBestEqforRole(GetRole());
    }
    /// <summary>
    /// The blue equipment hint reuses the fate-equip check, so Fate and Equipment_Blue always
    /// agree.
    /// </summary>
    bool IsRedDot_forEquipment_Blue()
    {
        return IsRedDot_forEqFate();
    }
    bool IsRedDot_forSkillUpgrade()
    {
        foreach (SkillUpgrade upgrade in GetAry_SkillUpgrade())
            if (upgrade.IsSkillCanUpgrade())
                return true;
        return false;
    }
    /// <summary>
    /// Requires a next-step model, enough of every material, and both the level and the star
    /// conditions. For example, with two materials of which only one is enough, the flag drops to
    /// false and the level and star checks are skipped.
    /// </summary>
    bool IsRedDot_forTransformer()
    {
        bool isRedDot = GetRole().IsExistNextStepModel();
        if (isRedDot)
        {
            foreach (TransformItem transformItem in GetAry_TransformerItem())
                if (!transformItem.IsEnoughToTransfer())
                    isRedDot = false;
            if (isRedDot)
                isRedDot = GetRole().IsProcureToTransform_Lv() && GetRole().IsProcureToTransform_Star();
        }
        return isRedDot;
    }
    /// <summary>
    /// True when some equip-type fate is inactive, the player owns its equipment, the master role
    /// does not wear it and an assist role does. The order matters because isEquippedbyAssistRole
    /// is only read after IsEquippedbyMasterRole has set it.
    /// </summary>
    bool IsRedDot_forEqFate()
    {
            foreach(FateEquipState oState in GetAry_FateEquipState())
            {
                List<Equip> list_OwnedFateEquip;
                bool isEquippedbyAssistRole;
                if ((!oState.IsFateActively()) &&
                    oState.IsOwnedFateEquip(out list_OwnedFateEquip) && 
                    !oState.IsEquippedbyMasterRole(list_OwnedFateEquip, out isEquippedbyAssistRole) &&
                    isEquippedbyAssistRole)
                {
                    return true;
                }
            }
        return false;
    }
    #endregion RedDot
}
