/*
 * Models one piece of bag equipment by pairing its server identity (equip ID, serial ID, level and
 * the serial of the role wearing it) with rows read through SettingsModule. Construction and
 * OnServerResetEvent both go through SetInitialData, which loads the EquipData row and then
 * derives the quality from it. The enhance, powder, star-up and ore tables, the description and
 * the promote cost are loaded lazily and kept in fields until a reset clears them. Costs and gains
 * are read from the column that matches the quality, and the current level, clamped to the table,
 * serves as a row index. ImproveCost carries a cost result and CompareEqBySID orders items by
 * serial.
 */
using com.teldatia.game.protobuf;
using ExcelEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Equip : BagGoods
{
    private SettingsModule m_settingModule;
    /// <summary>
    /// -1 marks the fighting power as not yet computed. GetFightingPower recomputes it when the
    /// value is negative or when the level differs from m_cacheLv.
    /// </summary>
    private int m_fightingPower = -1;
    public int equipID { get; private set; }
    private int m_numberSerialID;
    /// <summary>
    /// The setter logs and ignores values below -1, so the previous serial is kept. IsOwned needs a
    /// value above 0, so both -1 and 0 read as not owned.
    /// </summary>
    public int numberSerialID
    {
        get
        {
            return m_numberSerialID;
        }
        private set
        {
            if (value < -1)
            {
                Debug.LogError("equipID = " + equipID + ",序號  < -1, SID有誤");
            }
            else
            {
                m_numberSerialID = value;
            }
        }
    }
    /// <summary>
    /// Stored in m_equipLV under the fixed key "equipKey". A negative value is logged and not
    /// stored.
    /// </summary>
    public int equipLV
    {
        get
        {
            return m_equipLV["equipKey"];
        }
        set
        {
            if (value < 0)
            {
                Debug.LogError(("equipID = " + equipID +" || Serial:"+m_numberSerialID +" || m_equipLV:"+ m_equipLV + ",裝備等級設定錯誤"));
            }
            else
            {
                 
                m_equipLV.Add("equipKey" , value);
            }
        }
    }

    private int m_equipRoleSID;
    /// <summary>
    /// Only the equipLV property reads or writes this wrapper.
    /// </summary>
    private SimpleEncryption<string, int> m_equipLV = new SimpleEncryption<string, int>();
    public int EquipRoleSID {
        get
        {
            return m_equipRoleSID;
        }
    }

    private List<EquipEnhanceData> m_list_EnhanceData;
    private List<EquipBreakPowderData> m_list_BreakdownData;
    private eQualityTypeData m_eQualityTypeData;
    private EquipData m_EquipDataSetting;
    private string m_cache_description;
    private List<EquipStarUpData> m_list_starUpSetting;
    private List<EquipBreakOreData> m_list_BreakdownSetting;
    /// <summary>
    /// Star value that m_promoteCost was computed for. It starts at 0; see GetPromoteCost.
    /// </summary>
    private int m_cache_forStar = 0 ;
    private int m_promoteCost = 0;
    /// <summary>
    /// Level that m_fightingPower was computed for.
    /// </summary>
    private int m_cacheLv;

    /// <summary>
    /// A role SID of -1 or 0 means nobody wears the item, because IsEquipped needs a value above 0.
    /// </summary>
    public Equip(int iEquipID, int iEquipSID, int iEquipLv, int iRoleIdWhoEquippedIt)
    {
        m_settingModule = Singleton<SettingsModule>.Ins;
        SetInitialData(iEquipID, iEquipSID, iEquipLv, iRoleIdWhoEquippedIt);
    }
    /// <summary>
    /// Builds an unworn item with serial -1, which IsOwned treats as not owned. GetEq_ImproveOne
    /// uses it to preview the next level.
    /// </summary>
    public Equip(int iEquipID, int Lv = 1):this(iEquipID, -1, Lv, -1)
    {
    }
    /// <summary>
    /// Order matters: SetEquipSetting must load EquipDataSetting before SetQuality reads it. Cached
    /// tables and the description are not cleared here; OnServerResetEvent clears them before a
    /// server reset.
    /// </summary>
    private void SetInitialData(int iEquipID, int iEquipSID, int iEquipLv, int iRoleIdWhoEquippedIt)
    {
        equipID = iEquipID;
        numberSerialID = iEquipSID;
        equipLV = iEquipLv;
        SetEquipRoleSID(iRoleIdWhoEquippedIt);
        SetEquipSetting(iEquipID);
        SetQuality();
    }
    /// <summary>
    /// Clears every lazy cache so the next access reloads rows for the possibly new ID, tier and
    /// quality. Setting m_fightingPower to -1 forces a recompute even when the level has not
    /// changed.
    /// </summary>
    public void OnServerResetEvent(EquipClass iEqClzFormServer)
    {
        m_list_EnhanceData = null;
        m_list_BreakdownData = null;
        m_cache_description = null;
        m_list_starUpSetting = null;
        m_list_BreakdownSetting = null;
        m_cache_forStar = 0;
        m_promoteCost = 0;
        m_fightingPower = -1;
        SetInitialData(iEqClzFormServer.equipID, iEqClzFormServer.equipSid, iEqClzFormServer.equipLV, iEqClzFormServer.roleSid);
    }
    private void SetEquipRoleSID(int iRoleSID)
    {
        this.m_equipRoleSID = iRoleSID;
    }
    /// <summary>
    /// Can leave m_EquipDataSetting null. SetQuality checks for that, but most other members
    /// dereference it without a check.
    /// </summary>
    private void SetEquipSetting
        (int iEquipID)
    {
        m_EquipDataSetting = m_settingModule.GetSettingsObj_ByPrimaryKey<EquipData>
            (ExcelEnum.EquipData.equipID, iEquipID);
    }

    /// <summary>
    /// Loaded on first use from rows of this item's tier and sorted by player level requirement.
    /// The index helpers below rely on that order.
    /// </summary>
    private List<EquipEnhanceData> List_EnhanceData {
        get
        {
            if (m_list_EnhanceData == null)
            {
                SetEquipEnhanceSetting();
            }
            return m_list_EnhanceData;
        }
    }

    private void SetEquipEnhanceSetting()
    {
        m_list_EnhanceData = m_settingModule.GetSettingsList_ByKey<List<EquipEnhanceData>>(
            ExcelEnum.EquipEnhanceData.equipTier, EquipDataSetting.equipTier, true);
        m_list_EnhanceData.Sort((x, y) => { return x.playerLvRequire.CompareTo(y.playerLvRequire); });
    }
    private EquipEnhanceData GetPrevousLvEnhanceData()
    {
        return List_EnhanceData[GetImproveLv() - 1];
    }
    private EquipEnhanceData GetNowLvEnhanceData()
    {
        return List_EnhanceData[GetImproveLv()];
    }

    /// <summary>
    /// Returns the enhnLV of the last row after the sort by player level requirement.
    /// </summary>
    private int GetMaxLv_byEnhanceData()
    {
        return List_EnhanceData[List_EnhanceData.Count - 1].enhnLV;
    }

    /// <summary>
    /// Powder rows of this tier sorted by enhnLV. ToBreakdownAmount indexes them by level - 1.
    /// </summary>
    private List<EquipBreakPowderData> List_BreakdownData
    {
        get
        {
            if (m_list_BreakdownData == null)
            {
                m_list_BreakdownData = m_settingModule.GetSettingsList_ByKey<List<EquipBreakPowderData>>(
                    ExcelEnum.EquipBreakPowderData.equipTier, EquipDataSetting.equipTier, true);
                m_list_BreakdownData.Sort((x, y) => { return x.enhnLV.CompareTo(y.enhnLV); });
            }
            return m_list_BreakdownData;
        }
        
    }

    /// <summary>
    /// Clamps equipLV into 0..Count-1 for use as an index into List_EnhanceData. Example: with 30
    /// rows, level 45 gives 29 and level -2 gives 0.
    /// </summary>
    private int GetImproveLv()
    {
        int _improveLv = equipLV;

        if (equipLV - 1 < 0 || equipLV >= List_EnhanceData.Count)
        {
            _improveLv = Mathf.Max(0, Mathf.Min(equipLV, List_EnhanceData.Count - 1));
        }
        return _improveLv;
    }

    /// <summary>
    /// Maps the numeric quality from EquipData to eQualityTypeData, which picks the cost and gain
    /// columns. When the row is missing, the field keeps its earlier value.
    /// </summary>
    private void SetQuality()
    {
        
        if (EquipDataSetting != null)
        {
            m_eQualityTypeData = RPSUtility.Convert.GeteQualityDataBy((eQualityTypeData)EquipDataSetting.GetQuality());
        }
        else
        {
                Debug.Log("EquipDataSetting is Null~可能為Setting異常，請確認Equip ID : " + equipID + " 的資料是否存在Setting中");
        }
    }


    public EquipData EquipDataSetting
    {
        get
        {
            return m_EquipDataSetting;
        }
    }
    public RoleElementData Element
    {
        get
        {
          return EquipDataSetting.equipElement; 
        }
    }

    /// <summary>
    /// ClearEquipOwner sets the role SID to -1, which makes this false.
    /// </summary>
    public bool IsEquipped
    {
        get
        {
            return EquipRoleSID > 0;
        }
    }
    public bool IsOwned
    {
        get
        {
            return m_numberSerialID > 0;
        }
    }
    /// <summary>
    /// False both when the item has no element row and when the element type is None.
    /// </summary>
    public bool IsHaveElement {
        get {
            return Element != null && ((eAttributes)Element.elementType).Equals(eAttributes.None) == false;
        }
    }
    
    public bool IsExistPassiveSkill()
    {
        return ToSkillData() != null;
    }
    public bool IsExceed()
    {
        return this.EquipDataSetting.IsExceed();
    }
    private SkillData ToSkillData()
    {
        return EquipDataSetting.equipSkill;
    }
    /// <summary>
    /// Reads desc straight from the passive skill, so check IsExistPassiveSkill first to avoid a
    /// null dereference.
    /// </summary>
    public string ToSkillDes()
    {
        return ToSkillData().desc;
    }

    public bool IsExistExtraSkill()
    {
        return ToExtraSkillData() != null;
    }
    private SkillData ToExtraSkillData()
    {
        return EquipDataSetting.equipExtraSkill;
    }

    /// <summary>
    /// Returns the row's extra text, not a description taken from the extra skill's own data.
    /// </summary>
    public string ToExtraSkillDes()
    {
        return EquipDataSetting.equipExtraText;
    }


    public eEquipParts eEquipPart
    {
        get
        {
            return (eEquipParts)EquipPart;
        }
    }
    public int EquipPart
    {
        get
        {
            return m_EquipDataSetting.armorPart;
        }
    }

    public eQualityTypeData eQuality { get {
            return m_eQualityTypeData;
        }
    }
    public int Qualty
    {
        get
        {
            return EquipDataSetting.GetQuality();
        }
    }
    public int Tier
    {
        get
        {
            return EquipDataSetting.equipTier;
        }
    }
    /// <summary>
    /// Assigns the target as wearer only when nobody wears the item yet. It returns false if the
    /// target already wears it, or if another role does; in that case call ClearEquipOwner first.
    /// </summary>
    public bool IsWearSuccess(RoleMain iTargetRole)
    {
        if(iTargetRole != null)
        {
            if(iTargetRole.serialID == EquipRoleSID)
            {
                Debug.LogWarning("該裝備已被 " + iTargetRole.Name + " 著裝中!");
                return false;
            }
            else if(EquipRoleSID>0)
            {
                Debug.LogWarning("裝備是被 roleSid : " + EquipRoleSID + " 裝備中，請先呼叫ClearEquipOwner()脫裝");
                return false;
            }
            SetEquipRoleSID(iTargetRole.serialID);
            return true;
        }
        Debug.LogError("iTargetRole is Null reference!");
        return false;

    }
    public void ClearEquipOwner()
    {
        SetEquipRoleSID(-1);
    }

    /// <summary>
    /// The comparison is strict: a row that requires level 10 fails at player level 10. It uses the
    /// row at the clamped current level.
    /// </summary>
    public bool IsPlayerLvEnoughImprove()
    {
        return GetNowLvEnhanceData().playerLvRequire < Singleton<PlayerModule>.Ins.lv;
    }

    /// <summary>
    /// Checks against a global constant, not against the last enhnLV in the table, as IsMaxLv does.
    /// </summary>
    public bool IsLvImporveToSettingLimit()
    {
        return equipLV < RPS_Const.LimitEquipLvByOtherSetting;
    }
    public bool IsCanImprove()
    {
        return IsLvImporveToSettingLimit() && IsPlayerLvEnoughImprove();
    }

    /// <summary>
    /// Picks the column that matches eQuality. White and any unlisted quality use the White column.
    /// A null row returns the caller's fallback value.
    /// </summary>
    private int GetEnhnCost(EquipEnhanceData iEnhanceData, int iOutOfRangEnhnCost)
    {
        if (iEnhanceData != null)
        {
            switch (eQuality)
            {
                case eQualityTypeData.Green:
                    return iEnhanceData.enhnCostGreen;
                case eQualityTypeData.Blue:
                    return iEnhanceData.enhnCostBlue;
                case eQualityTypeData.Purple:
                    return iEnhanceData.enhnCostPurp;
                case eQualityTypeData.Gold:
                    return iEnhanceData.enhnCostGold;
                case eQualityTypeData.White:
                default:
                    return iEnhanceData.enhnCostWhite;
            }
        }
        else
        {
            return iOutOfRangEnhnCost;
        }
    }

    private int GetBreakGain(EquipBreakPowderData iBreakGain, int iOutOfRangeBreakGain)
    {
        if (iBreakGain != null)
        {
            switch (eQuality)
            {
                case eQualityTypeData.Green:
                    return iBreakGain.dismantleGreen;
                case eQualityTypeData.Blue:
                    return iBreakGain.dismantleBlue;
                case eQualityTypeData.Purple:
                    return iBreakGain.dismantlePurp;
                case eQualityTypeData.Gold:
                    return iBreakGain.dismantleGold;
                case eQualityTypeData.White:
                default:
                    return iBreakGain.dismantleWhite;
            }
        }
        else
        {
            return iOutOfRangeBreakGain;
        }
    }

    /// <summary>
    /// Returns the enhance cost of the row below the clamped level. GetEnhanceConsume treats these
    /// costs as running totals.
    /// </summary>
    public int ToImproveDustAmount()
    {
        return GetEnhnCost(GetPrevousLvEnhanceData(), int.MinValue);
    }

    /// <summary>
    /// Uses level - 1 as the index and caps it at the last row. With 20 rows, level 25 reads row 19
    /// and level 3 reads row 2.
    /// </summary>
    public int ToBreakdownAmount()
    {
        int _index = equipLV - 1;
        if(_index >= List_BreakdownData.Count)
        {
            _index = List_BreakdownData.Count - 1;
        }
        return GetBreakGain(List_BreakdownData[_index], int.MinValue);
    }
    /// <summary>
    /// Uses 0 as the fallback, so a null row counts as needing no dust.
    /// </summary>
    private bool IsNextLvNeedImproveDustAmountBiggerThanZero()
    {
        return GetEnhnCost(GetNowLvEnhanceData(), 0) > 0;
    }

    /// <summary>
    /// The dust cost of one level is the difference between the current and previous rows in the
    /// quality's column. The coin cost is the current row's coin column. Example: Blue costs of 120
    /// and 200 give Cost_Dust 80.
    /// </summary>
    public ImproveCost GetEnhanceConsume()
    {
        EquipEnhanceData _prevousData = GetPrevousLvEnhanceData();
        EquipEnhanceData _nowData = GetNowLvEnhanceData();

        if (_prevousData != null && _nowData != null)
        {
            switch (eQuality)
            {
                case eQualityTypeData.Green:
                    return CreateImproveCostForOneLv(_nowData.enhnCostGreen - _prevousData.enhnCostGreen , _nowData.enhnCostCoinGreen);

                case eQualityTypeData.Blue:
                    return CreateImproveCostForOneLv(_nowData.enhnCostBlue - _prevousData.enhnCostBlue, _nowData.enhnCostCoinBlue);
                
                case eQualityTypeData.Purple:
                    return CreateImproveCostForOneLv(_nowData.enhnCostPurp - _prevousData.enhnCostPurp, _nowData.enhnCostCoinPurp);
                    
                case eQualityTypeData.Gold:
                    return CreateImproveCostForOneLv(_nowData.enhnCostGold - _prevousData.enhnCostGold, _nowData.enhnCostCoinGold);
                    
                case eQualityTypeData.White:
                default:
                    return CreateImproveCostForOneLv(_nowData.enhnCostWhite - _prevousData.enhnCostWhite, _nowData.enhnCostCoinWhite);
                    
            }
        }
        
        // Reached only when one of the rows is null. Both costs are then int.MaxValue.
        return CreateImproveCostForOneLv(int.MaxValue, int.MaxValue);
    }

    public string Name
    {
        get
        {
            return EquipDataSetting.name;
        }
    }
    /// <summary>
    /// Uses the game text chosen by the quality color as a format string, with Name filling its
    /// placeholder.
    /// </summary>
    public string Name_byQuality
    {
        get
        {
           return string.Format( Singleton<SettingsModule>.Ins.GetGameText(
               RPSUtility.Convert.ToQualityColor_UI(this)), Name);
        }
    }
    /// <summary>
    /// Built once from the row's description, with the extra skill text added when an extra skill
    /// exists. It is kept until OnServerResetEvent clears it.
    /// </summary>
    public string Description
    {
        get
        {

            if (m_cache_description == null)
            {
                m_cache_description = EquipDataSetting.descriptionText;
                if (IsExistExtraSkill())
                {
                    m_cache_description += "/n" + ToExtraSkillDes();
                }
            }
            return m_cache_description;
        }
    }

    /// <summary>
    /// The element check comes first. After that, the item's AttributeID must equal one of the
    /// target role's two wear types.
    /// </summary>
    public bool IsCouldBeWearedBy(RoleMain iTargetRole)
    {
        if(IsPassElementCheck(iTargetRole))
        {
            int faterID       = iTargetRole.RoleDataSetting.WearEquipType1;
            int motherID      = iTargetRole.RoleDataSetting.WearEquipType2;
            return AttributeID == faterID || AttributeID == motherID;
        }
        return false;

    }
    //is pass element check
    private bool IsPassElementCheck(RoleMain iTargetRole)
    {
        // An item without an element row passes for a role of any element.
        if (EquipDataSetting.equipElement != null)
        {
            return EquipDataSetting.equipElement.elementType.Equals(iTargetRole.ElementSetting.elementType);
        }
        return true;
    }
    public bool IsEquippedBy(RoleMain iTargetRole)
    {
        return EquipRoleSID == iTargetRole.serialID;
    }

    public bool IsSameGroup(Equip iEquip)
    {
        return  IsSameGroup(iEquip.EquipDataSetting);
    }

    public bool IsSameGroup(EquipData iEquipSetting)
    {
        return EquipDataSetting.IsSameGroup(iEquipSetting);
    }

    public bool IsSameEquipID(int iEquipID)
    {
        return equipID == iEquipID;
    }

    public int Star
    {
        get
        {
            return EquipDataSetting.GetStars();
        }
    }

    public EquipAttributeTypeData EquipAttribute {
        get {
            return EquipDataSetting.attributeType;
        }
    }
    public int AttributeID
    {
        get
        {
            return EquipDataSetting.AttributeID;
        }
    }

    /// <summary>
    /// Star-up rows are selected by quality through the table key and then filtered by tier,
    /// attribute type and part. A row is added once for each matching entry in its armorPart list,
    /// so a part listed twice gives the row twice. The result is cached until reset.
    /// </summary>
    public List<EquipStarUpData> PromoteSetting
    {
        get
        {
            if (m_list_starUpSetting == null)
            {
                m_list_starUpSetting  = new List<EquipStarUpData>(20);
                List<EquipStarUpData> _List_Source = m_settingModule.GetSettingsList_ByKey<List<EquipStarUpData>>(ExcelEnum.EquipStarUpData.equipQuality, (int)eQuality, true);
                int _equipTier = EquipDataSetting.equipTier;
                _List_Source = _List_Source.Where((iStarUpData) => iStarUpData.equipTier == _equipTier && iStarUpData.attributeType.equipAttributeTypeID == AttributeID).ToList();
                foreach(var _setting in _List_Source)
                {
                    foreach (var _part in _setting.armorPart)
                    {
                        if (_part == EquipPart)
                        {
                            m_list_starUpSetting.Add(_setting);
                        }
                    }
                }
            }
            return m_list_starUpSetting;
        }
    }
    /// <summary>
    /// Uses the same selection as PromoteSetting, applied to the ore breakdown table, and is cached
    /// the same way.
    /// </summary>
    public List<EquipBreakOreData> BreakdownSetting { get {

            if (m_list_BreakdownSetting == null)
            {
                m_list_BreakdownSetting = new List<EquipBreakOreData>(20);
                List<EquipBreakOreData> _List_Source = m_settingModule.GetSettingsList_ByKey<List<EquipBreakOreData>>
                    (ExcelEnum.EquipBreakOreData.equipQuality, (int)eQuality, true);
                int _equipTier = EquipDataSetting.equipTier;
                _List_Source = _List_Source.Where((iBreakdownData) => iBreakdownData.equipTier == _equipTier && iBreakdownData.attributeType.equipAttributeTypeID == AttributeID).ToList();
                foreach (var _setting in _List_Source)
                {
                    foreach (var _part in _setting.armorPart)
                    {
                        if (_part == EquipPart)
                        {
                            m_list_BreakdownSetting.Add(_setting);
                        }
                    }
                }
            }
            return m_list_BreakdownSetting ;
        }
    }
    /// <summary>
    /// True when the row matches both this item's tier and its current star value.
    /// </summary>
    private bool IsSameTierAndStar(EquipBreakOreData iBreakSetting)
    {
        return iBreakSetting.equipTier.Equals(EquipDataSetting.equipTier) 
            && iBreakSetting.starNow.Equals(Star);
    }

    public int GetPromoteCost()
    {
        // Cache is keyed by star only. m_cache_forStar starts at 0, so a zero-star item reads
        // m_promoteCost's initial 0 without querying the table. When no row matches the star,
        // _List_Temp[0] throws.
        if (m_cache_forStar != Star)
        {
            // Takes the first PromoteSetting row whose starNow equals the current star.
            var _List_Temp = new List<EquipStarUpData>(PromoteSetting.
                    Where((iSetting) => iSetting.starNow == this.Star));
            m_cache_forStar = this.Star;
            m_promoteCost = _List_Temp[0].starUpMoneyCost;
        }
        return m_promoteCost;
    }

    public int GetPromoteEquipId()
    {
        return EquipDataSetting.nextRankID;
    }

    /// <summary>
    /// A negative nextRankID means there is no higher rank to promote to.
    /// </summary>
    public bool IsMaxStar()
    {
        return GetPromoteEquipId() < 0;
    }

    public bool IsMaxLv()
    {
        return equipLV >= GetMaxLv_byEnhanceData();
    }

    /// <summary>
    /// True once the item's level reaches the player's level.
    /// </summary>
    public bool IsAchievePlayerLv()
    {
       return equipLV >= Singleton<PlayerModule>.Ins.lv;
    }

    /// <summary>
    /// Returns a CompareTo result: negative when this item has lower fighting power, 0 for the same
    /// instance, and 1 when the other item is null. Equal power falls through to
    /// CompareByOtherCase.
    /// </summary>
    public int ThisEquipWorseThan(Equip iEquip)
    {
        if(this != iEquip)
        {
            if(iEquip != null)
            {
                if(GetFightingPower()!=iEquip.GetFightingPower())
                {
                    return GetFightingPower().CompareTo(iEquip.GetFightingPower());
                }
                return CompareByOtherCase(iEquip);
            }
            return 1;
        }
        return 0;
    }

    public static CompareEqBySID SortBySID = new CompareEqBySID();

    /// <summary>
    /// Compares level first, then quality, then equipID, each in ascending order. It returns 0 only
    /// when all three are equal.
    /// </summary>
    public int CompareByOtherCase(Equip iEquip)
    {
        if(equipLV != iEquip.equipLV)
        {
            return equipLV.CompareTo(iEquip.equipLV);
        }
        else if(EquipDataSetting.GetQuality() != iEquip.EquipDataSetting.GetQuality())
        {
            return EquipDataSetting.GetQuality().CompareTo(iEquip.EquipDataSetting.GetQuality());
        }
        else if(equipID != iEquip.equipID)
        {
            return equipID.CompareTo(iEquip.equipID);
        }
        return 0;
    }
    /// <summary>
    /// Returns a new, unowned item one level higher. It loads its own tables, and this instance is
    /// left unchanged.
    /// </summary>
    public Equip GetEq_ImproveOne()
    {
        return new Equip(equipID, equipLV + 1);
    }

    /// <summary>
    /// Goes through the equipLV setter, so a total below 0 is logged and not stored.
    /// </summary>
    public void ImproveEquipLv(int iImproveLv)
    {
        equipLV += iImproveLv;
    }

    /// <summary>
    /// Fills DustLvSetting with the raw column value from the row and sets Cost_Dust to nothing.
    /// </summary>
    private ImproveCost CreateImproveCostForOneKey(int iDustLvSetting , int iCost_Coin)
    {
        return new ImproveCost()
        {
            DustLvSetting = iDustLvSetting
            , Cost_Coin = iCost_Coin
        };
    }

    private ImproveCost CreateImproveCostForOneLv(int iCost_Dust, int iCost_Coin)
    {
        return new ImproveCost()
        {
            Cost_Dust = iCost_Dust,
            Cost_Coin = iCost_Coin
        };
    }

    /// <summary>
    /// Keeps rows at or above the current level whose player level requirement is already met, in
    /// the table's sorted order. An unlisted quality returns an empty list, whereas GetEnhnCost
    /// falls back to White.
    /// </summary>
    public List<ImproveCost> GetImproveDustBiggerThanSelfLv()
    {
        int _playerLv = Singleton<PlayerModule>.Ins.lv;
        var _IEnumerableWhereSetting = List_EnhanceData.Where((iEnhanceData) => iEnhanceData.enhnLV >= equipLV && iEnhanceData.playerLvRequire <= _playerLv); 


        switch(eQuality)
        {
            case eQualityTypeData.Green:
                return CreateList(_IEnumerableWhereSetting.Select((iEnhanceData)
                    => CreateImproveCostForOneKey(iEnhanceData.enhnCostGreen, iEnhanceData.enhnCostCoinGreen)));

            case eQualityTypeData.Blue:
                return CreateList(_IEnumerableWhereSetting.Select((iEnhanceData)
                    => CreateImproveCostForOneKey(iEnhanceData.enhnCostBlue, iEnhanceData.enhnCostCoinBlue)));

            case eQualityTypeData.Purple:
                return CreateList(_IEnumerableWhereSetting.Select((iEnhanceData)
                    => CreateImproveCostForOneKey(iEnhanceData.enhnCostPurp, iEnhanceData.enhnCostCoinPurp)));
                
            case eQualityTypeData.Gold:
                return CreateList(_IEnumerableWhereSetting.Select((iEnhanceData)
                    => CreateImproveCostForOneKey(iEnhanceData.enhnCostGold, iEnhanceData.enhnCostCoinGold)));
        
            case eQualityTypeData.White:
                return CreateList(_IEnumerableWhereSetting.Select((iEnhanceData)
                    => CreateImproveCostForOneKey(iEnhanceData.enhnCostWhite, iEnhanceData.enhnCostCoinWhite)));

            default:
                return new List<ImproveCost>();
                
        }
    }
    /// <summary>
    /// The type parameter is named ImproveCost but can be any element type. Building the list runs
    /// the deferred Where and Select once.
    /// </summary>
    private List<ImproveCost> CreateList<ImproveCost>(IEnumerable<ImproveCost> iIEnumerableData)
    {
        return new List<ImproveCost>(iIEnumerableData);
    }

    /// <summary>
    /// Cached by level only, so a change in star or setting is picked up only after m_fightingPower
    /// is reset to -1.
    /// </summary>
    public int GetFightingPower()
    {
        if (m_fightingPower < 0 || m_cacheLv != this.equipLV)
        {
            float cp = 0f;
			if (this != null)
			{
                // Example: with bonusCPPercent 100, partCPPercent 10000, stars and level 1, and a
                // quality exponent of 0, every power term is 1 and cp is 1 * 35 * 6 * 1 = 210.
                cp 
                    +=
                    this.EquipDataSetting.bonusCPPercent / 100f
                    * 35f
                    * Mathf.Pow(1.566976f, BattleFormula.FloatToInt(this.EquipDataSetting.GetQuality() / 2.96f + 1.99f) - 1) 
                    * Mathf.Pow(1.851702f, (this.EquipDataSetting.GetStars() > 0)? this.EquipDataSetting.GetStars() - 1 : 0) 
                    * Mathf.Pow(1.025206f, (this.equipLV > 0)? this.equipLV - 1 : 0) 
                    * 6f
                    * (this.EquipDataSetting.partCPPercent / 10000f);


			}
            this.m_cacheLv = this.equipLV;
            this.m_fightingPower = BattleFormula.FloatToInt(cp);
        }
        return this.m_fightingPower;
    }
    
}
/// <summary>
/// Holds one cost result. The helpers here set either DustLvSetting or Cost_Dust together with
/// Cost_Coin. Nothing shown here sets Remain_Dust.
/// </summary>
public class ImproveCost
{
	public int DustLvSetting;
	public int Remain_Dust;
    public int Cost_Dust;
    public int Cost_Coin;
}


public class CompareEqBySID : System.Collections.Generic.IComparer<Equip>
{
    public CompareEqBySID()
    {
    }

    /// <summary>
    /// Orders items by ascending serial ID. Both arguments are dereferenced, so a null item throws.
    /// </summary>
    public int Compare(Equip iEq1 , Equip iEq2)
    {
        return iEq1.numberSerialID.CompareTo(iEq2.numberSerialID);
    }
}
