/*
 * Models one astrolabe as a setting row plus runtime state. Its buff groups become skills and its
 * inlay holes become gem slots. Instances come from implicit conversions from a setting row, a
 * setting id, or an AstrolabeClass whose gem orders and open flag are then applied. Whenever gems
 * change, their summed StarRank is pushed into every skill. Equipped-gem properties are merged by
 * type into a cached array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static RPSUtility;
using com.teldatia.game.protobuf;

public class Astrolabe : IComparable<Astrolabe> {
    /// <summary>
    /// Built by the parameterless constructor, so it has no setting, skills or gem slots.
    /// </summary>
    public static readonly Astrolabe Empty = new Astrolabe();

    public string Name {
        get {
            return Setting.astrolabeName;
        }
    }
    public string Describe {
        get {
            return m_astrolabeSetting.buffDesc;
        }
    }

    public int ID {
        get {
            return Setting.astrolabeID;
        }
    }

    /// <summary>
    /// Highest LaunchingStarRank among the skills; stays 0 when the setting lists no buff groups.
    /// </summary>
    public int MaxStarRank {
        get;
        private set;
    }

    public int CurrentStarRank {
        get;
        private set;
    }

    public bool IsUsing {
        get;
        private set;
    }

    public bool IsUnlock { get; private set; }



    public Gem[] EqGem {
        get {
            return m_arr_eqGemstone;
        }
        private set {
            m_arr_eqGemstone = value;
        }
    }
    public List<AstrolabeSkill> Skills {
        get {
            return m_list_Skill;
        }
    }
    Gem[] m_arr_eqGemstone;
    List<AstrolabeSkill> m_list_Skill;
    AstrolabeListData m_astrolabeSetting;
    public AstrolabeListData Setting {
        get {
            return m_astrolabeSetting;
        }
    }

    public int AstrolabeID {
        get { return Setting.astrolabeID; }
    }

    private Astrolabe() {
        m_aryOfEquipGemProperties = PropertyType.ZeroArry();
    }

    private Astrolabe(AstrolabeListData iSetting) {
        Debug.LogError("create astrolabeID : " + iSetting.astrolabeID);
        m_astrolabeSetting = iSetting;

        var astrSkillCount = iSetting.buffGroupID.Count;
        m_list_Skill = new List<AstrolabeSkill>(astrSkillCount);
        for (int i = 0; i < astrSkillCount; i++) {
            var astrSkill = new AstrolabeSkill(Setting.buffGroupID[i]);
            m_list_Skill.Add(astrSkill);
            if (MaxStarRank < astrSkill.LaunchingStarRank) {
                MaxStarRank = astrSkill.LaunchingStarRank;
            }
        }


        // One slot per inlay hole, each starting as Gem.Empty so the star-rank and property loops
        // can read every slot.
        EqGem = new Gem[Setting.inlayHoleGroupID.Count];
        for (int i = 0; i < EqGem.Length; i++) {
            EqGem[i] = Gem.Empty;
        }
    }
    int IComparable<Astrolabe>.CompareTo(Astrolabe iNextAstrolable) {
        return this.ID.CompareTo(iNextAstrolable.ID);
    }
    /// <summary>
    /// Chains to the setting-row constructor first, so skills and slots exist before server data
    /// fills them.
    /// </summary>
    private Astrolabe(AstrolabeClass iAstrolabeClz) : this(SettingsModule.Ins.GetSettingsObj_ByPrimaryKey<AstrolabeListData>(ExcelEnum.AstrolabeListData.astrolabeID, iAstrolabeClz.id)) {
        SetAstrolabe(iAstrolabeClz);
    }
    /// <summary>
    /// All gems are placed before SetLanchingSkill sums them. Only an isOpen of exactly 1 unlocks.
    /// </summary>
    private void SetAstrolabe(AstrolabeClass iAstrolabeClz) {
        foreach (var gemOrder in iAstrolabeClz.order) {
            SetEqGem(gemOrder);
        }
        SetLanchingSkill();
        IsUnlock = iAstrolabeClz.isOpen == 1;
    }

    /// <summary>
    /// Example: slots with StarRank 2 and 3 give 5, so every skill whose threshold is at most 5
    /// reports IsLaunching.
    /// </summary>
    private void SetLanchingSkill() {
        var currentStarRank = 0;
        foreach (var gem in EqGem) {
            currentStarRank += gem.StarRank;
        }
        foreach (var astrSkill in Skills) {
            astrSkill.SetCurrentStarRank(currentStarRank);
        }
        CurrentStarRank = currentStarRank;
    }


    /// <summary>
    /// Position is 1-based: position 1 fills EqGem[0].
    /// </summary>
    private void SetEqGem(GemOrderClass iGemOrder) {
        EqGem[iGemOrder.position - 1] = GemModule.Ins.GetGemBy(iGemOrder.serialID);
    }

    public bool IsSameAstrolabeID(AstrolabeClass iAstrolabeClz) {
        return this.ID == iAstrolabeClz.id;
    }

    private byte GetLaunchingAstrLevel() {
        return 0;
    }
    public PropertyType[] GetPropertyTypeDataBy(int iAstrolabeLv) {
        List<PropertyType> list_resultProperty = new List<PropertyType>();
        return list_resultProperty.ToArray();
    }

    PropertyType[] m_aryOfEquipGemProperties;

    /// <summary>
    /// Example: 6 / 12 = 0.5. The result exceeds 1 when gems total more than MaxStarRank. With
    /// MaxStarRank 0 the float division gives NaN or infinity.
    /// </summary>
    public float GetRate_StarRank() {
        return ((float)CurrentStarRank) / ((float)MaxStarRank);
    }

    public bool IsExistItemToUnlock() {
        return !Logic.IsFieldNull(Setting.itemID);
    }

    public static implicit operator Astrolabe(AstrolabeListData iSetting) {
        return new Astrolabe(iSetting);
    }
    public static implicit operator Astrolabe(int iSettingId) {
        return new Astrolabe(SettingsModule.Ins.GetSettingsObj_ByPrimaryKey<AstrolabeListData>(ExcelEnum.AstrolabeListData.astrolabeID, iSettingId));
    }
    public static implicit operator Astrolabe(AstrolabeClass iAstrolabeClass) {
        return new Astrolabe(iAstrolabeClass);
    }

    #region 外部事件
    /// <summary>
    /// Takes a 0-based slot index, unlike SetEqGem. Refreshes star rank and property cache
    /// together.
    /// </summary>
    public void OnEvent_EquipGem(int iIdx_Position, Gem iEquipGem) {
        EqGem[iIdx_Position] = iEquipGem;
        SetLanchingSkill();
        UpdateEquipGemProperties();
    }
    #endregion
    public ItemData GetUnlockAstrSetting() {
        return Setting.itemID;
    }
    public string Name_UnlockItem {
        get { return GetUnlockAstrSetting().name; }
    }

    /// <summary>
    /// Returns the single skill whose threshold is met. No match gives null, and several also give
    /// null with a warning.
    /// </summary>
    AstrolabeSkill LaunchingAstrProperty() {
        var arrOfProperty = this.Skills.Where<AstrolabeSkill>(iProperty => iProperty.IsLaunching()).ToArray();

        if (arrOfProperty.Length > 1) {
            Debug.LogWarning("Error Lauchy AstrProperty amount : " + arrOfProperty.Length);
        } else if (arrOfProperty.Length == 1) {
            return arrOfProperty[0];
        }
        return null;
    }

    /// <summary>
    /// Lazily built on first read for setting-based astrolabes; Empty starts with the ZeroArry
    /// result instead.
    /// </summary>
    public PropertyType[] Properties_EquipGem {
        get {
            if (m_aryOfEquipGemProperties == null) {
                UpdateEquipGemProperties();
            }

            return m_aryOfEquipGemProperties;
        }
    }

    void UpdateEquipGemProperties() {
        List<PropertyType> list_dataPool = new List<PropertyType>();
        foreach (var gems in EqGem) {
            if (gems.IsExistGem()) {
                foreach (var property in gems.ToProperty()) {
                    // Keeps the pool sorted by PropertyType's ordering. A hit adds into the
                    // existing entry; a miss inserts at ~index, so each property type appears
                    // once.
                    var index = list_dataPool.BinarySearch(property);
                    if (index >= 0) {
                        list_dataPool[index].Value += property.Value;
                    } else {
                        list_dataPool.Insert(~index, property);
                    }
                }
            }
        }

        m_aryOfEquipGemProperties = list_dataPool.ToArray();
    }
}
