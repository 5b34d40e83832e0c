/*
 * Builds before/after display rows for previewing a role upgrade. Each row is an Ability_Enhance
 * that gives a label, the current value text and the enhanced value text. The current role comes
 * from the constructor and the enhanced role from SetEnhanceRole, which must run before any
 * Enhance* property or list method, because they read m_enhanceRole. Every property read builds a
 * new row object, and the list methods put six rows in a fixed order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReviewEnhanceData  {
    /// <summary>
    /// One display row: Name is the label, Current and Enhance are preformatted strings, and
    /// IsEnhance reports whether the row counts as an improvement.
    /// </summary>
    public abstract class Ability_Enhance
    {
        public abstract string Name { get; }
        public abstract string Current { get; }
        public abstract string Enhance { get; }
        public abstract bool IsEnhance();
    }

    /// <summary>
    /// Row for a numeric property. Both strings are formatted once in the constructor, so later
    /// changes to the PropertyType's Value are not reflected in Current.
    /// </summary>
    class Ability_PropertyType : Ability_Enhance
    {
        PropertyType m_currentPropertyType;
        string m_current, m_enhance;
        int m_enhanceValue;

        public Ability_PropertyType(PropertyType iPropertyType,int iEnhanceValue)
        {
            m_currentPropertyType = iPropertyType;
            m_enhanceValue = iEnhanceValue;

            // Both strings use the current property's IsPercentage flag, so the enhanced value is
            // always formatted the same way as the current one.
            m_current = ToStringValue(m_currentPropertyType.Value);
            m_enhance = ToStringValue(iEnhanceValue);
        }

        string ToStringValue(int iValue)
        {
            // A percentage property puts the value into the localized percent format as argument
            // 0; otherwise the plain integer is shown, e.g. 25 becomes "25".
            return m_currentPropertyType.IsPercentage ? string.Format(m_str_formate_percentage,iValue) : iValue.ToString();
        }
        public override string Name
        {
            get
            {
                return m_currentPropertyType.Name;
            }
        }
        public override string Current
        {
            get
            {
                return m_current;
            }
        }
        public override string Enhance
        {
            get
            {
                return m_enhance;
            }
        }

        /// <summary>
        /// Compares the enhanced value against zero, not against the current value: 0 or below
        /// gives false.
        /// </summary>
        public override bool IsEnhance()
        {
            return m_enhanceValue > 0;
        }

        /// <summary>
        /// A static initializer, so the text is fetched once when the class is initialized;
        /// SettingsModule must be ready by then.
        /// </summary>
        static string m_str_formate_percentage = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.percent);
    }

    /// <summary>
    /// Level-cap row comparing the MaxLv of the two roles.
    /// </summary>
    class Ability_Lv : Ability_Enhance
    {
        RoleMain m_nowRole, m_nextRole;

        public Ability_Lv(RoleMain iNowRole,RoleMain iNextRole)
        {
            m_nowRole = iNowRole;
            m_nextRole = iNextRole;
        }

        public override string Current
        {
            get
            {
                return m_nowRole.MaxLv.ToString();
            }
        }
        public override string Enhance
        {
            get
            {
                return m_nextRole.MaxLv.ToString();
            }
        }

        public override bool IsEnhance()
        {
            // For example, MaxLv 40 now and 50 next gives true; equal caps give false.
            return m_nextRole.MaxLv > m_nowRole.MaxLv;
        }
        public override string Name
        {
            get
            {
                return Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_level);
            }
        }
    }

    public ReviewEnhanceData(RoleMain iCurrnetRole)
    {
        m_currentRole = iCurrnetRole;
    }

    RoleMain m_currentRole;
    public RoleMain CurrentRole
    {
        get { return m_currentRole; }
    }

    RoleMain m_enhanceRole;
    public RoleMain EnhanceRole
    {
        get { return m_enhanceRole; }
    }

    /// <summary>
    /// The row reads EnhanceRole only inside its getters, so building it works before
    /// SetEnhanceRole, but reading Enhance does not.
    /// </summary>
    public Ability_Enhance EnhaceLv
    {
        get { return new Ability_Lv(CurrentRole,EnhanceRole) ; }
    }

    public Ability_Enhance EnhanceAbility_Star
    {
        get { return GetAbilityEnhacne_StarPromoteBuff(); }
    }


    public Ability_Enhance EnhanceAbility_Dmg
    {
        get { return GetAbilityEnhacne_Dmg(); }
    }

    public Ability_Enhance EnhanceAbility_Hp
    {
        get { return GetAbilityEnhacne_Hp(); }
    }

    public Ability_Enhance EnhanceAbility_MajorAttribute
    {
        get { return GetAbilityEnhacne_MajorAttribute(); }
    }

    public Ability_Enhance EnhanceAbility_PDef
    {
        get { return GetAbilityEnhacne_PDef(); }
    }

    public Ability_Enhance EnhanceAbility_MDef
    {
        get { return GetAbilityEnhacne_MDef(); }
    }

    public void SetEnhanceRole(RoleMain iEnhanceRole)
    {
        m_enhanceRole = iEnhanceRole;
    }

    /// <summary>
    /// Writes the current role's star level and experience onto the enhance role object, changing
    /// the instance that was passed to SetEnhanceRole.
    /// </summary>
    public void SetRoleBaseInfoInPhase()
    {
        m_enhanceRole.StarLv = m_currentRole.StarLv;
        m_enhanceRole.Exp = m_currentRole.Exp;
    }

    /// <summary>
    /// Same as GetList_AblityEnhance except the first row is the star bonus, not the level cap.
    /// </summary>
    public List<Ability_Enhance> GetList_CongratulateEnhance()
    {
        List<Ability_Enhance> mlt_EnhanceViewData = new List<Ability_Enhance>(10);
        mlt_EnhanceViewData.Add(EnhanceAbility_Star);
        mlt_EnhanceViewData.Add(EnhanceAbility_Dmg);
        mlt_EnhanceViewData.Add(EnhanceAbility_Hp);
        mlt_EnhanceViewData.Add(EnhanceAbility_MajorAttribute);
        mlt_EnhanceViewData.Add(EnhanceAbility_PDef);
        mlt_EnhanceViewData.Add(EnhanceAbility_MDef);
        return mlt_EnhanceViewData;
    }

    public List<Ability_Enhance> GetList_AblityEnhance()
    {
        List<Ability_Enhance> mlt_EnhanceViewData = new List<Ability_Enhance>(10);
        mlt_EnhanceViewData.Add(EnhaceLv);
        mlt_EnhanceViewData.Add(EnhanceAbility_Dmg);
        mlt_EnhanceViewData.Add(EnhanceAbility_Hp);
        mlt_EnhanceViewData.Add(EnhanceAbility_MajorAttribute);
        mlt_EnhanceViewData.Add(EnhanceAbility_PDef);
        mlt_EnhanceViewData.Add(EnhanceAbility_MDef);
        return mlt_EnhanceViewData;
    }

    Ability_Enhance GetAbilityEnhacne_Dmg()
    {
        return CreateAbilityEnhacne(ePropertyTypeData.baseDmg, eGrowAbility.baseDmg);
    }

    Ability_Enhance GetAbilityEnhacne_Hp()
    {
        return CreateAbilityEnhacne(ePropertyTypeData.hpMax, eGrowAbility.HP);
    }

    /// <summary>
    /// The current role's setting decides the stat: physical types show physical attack, all others
    /// show magic attack.
    /// </summary>
    Ability_Enhance GetAbilityEnhacne_MajorAttribute()
    {
        return m_currentRole.InfoSetting.IsPhysicalType() ? GetAbilityEnhacne_Atk() : GetAbilityEnhacne_Mag();
    }

    Ability_Enhance GetAbilityEnhacne_Atk()
    {
        return CreateAbilityEnhacne(ePropertyTypeData.pAtk, eGrowAbility.physicalAtk);
    }

    Ability_Enhance GetAbilityEnhacne_Mag()
    {
        return CreateAbilityEnhacne(ePropertyTypeData.mAtk, eGrowAbility.magicAtkGrow);
    }

    Ability_Enhance GetAbilityEnhacne_PDef()
    {
        return CreateAbilityEnhacne(ePropertyTypeData.pDef, eGrowAbility.physicalDefGrow);
    }


    Ability_Enhance GetAbilityEnhacne_MDef()
    {
        return CreateAbilityEnhacne(ePropertyTypeData.mDef, eGrowAbility.magicDefGrow);
    }

    /// <summary>
    /// Converts both roles' star-promote settings to a buff value. The current value is wrapped in
    /// a roleStarPlus PropertyType to supply its name and percentage formatting; the next value is
    /// passed as a raw integer.
    /// </summary>
    Ability_Enhance GetAbilityEnhacne_StarPromoteBuff()
    {
        int mli_nowValue = RPSUtility.Convert.ToRoleStarPromoteBuff(m_currentRole.StarPromoteSetting);
        int mli_nextValue = RPSUtility.Convert.ToRoleStarPromoteBuff(m_enhanceRole.StarPromoteSetting);
        return new Ability_PropertyType(new PropertyType(ePropertyTypeData.roleStarPlus) { Value = mli_nowValue },mli_nextValue);
    }
    /// <summary>
    /// The current text comes from the current role's property built from both enum keys. The
    /// enhanced text is the enhance role's grow value for the same ability.
    /// </summary>
    Ability_Enhance CreateAbilityEnhacne(ePropertyTypeData iePropertyTypeData, eGrowAbility ieGrowAbility)
    {
        return new Ability_PropertyType(m_currentRole.CreatePropertyType(iePropertyTypeData, ieGrowAbility), EnhanceRoleAbilty(ieGrowAbility));
    }

    int EnhanceRoleAbilty(eGrowAbility ieGrowAbility)
    {
        return m_enhanceRole.GetGrowValue(ieGrowAbility);
    }
}
