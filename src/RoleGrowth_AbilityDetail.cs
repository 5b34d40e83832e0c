/*
 * Shows a scrollable detail list of one role's abilities: job and element as text rows, then one
 * row per stat comparing the battle total with the role's base value. SetReviewRoleAbilityDetail
 * resets the shared row list and calls CreateAbililty, which adds the rows and then refills the
 * scroll view. PropertyDisplay turns each stat into preformatted strings plus flags for whether a
 * difference exists and which way it points. The recycling scroll rect calls
 * OnScrollElementUpdate_Property with a row index, and Element_Property formats the matching
 * PropertyDisplay into the name and value cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class RoleGrowth_AbilityDetail : SubUIBase {

    #region 數值物件
	/// <summary>
	/// Immutable row data; constructors chain so the private one sets the name and the difference
	/// flags, then the public ones fill in the strings and the type.
	/// </summary>
	private class PropertyDisplay {

		private enum eType {
			Integer,
			Percentage,
			Describe
		}

		private bool m_isExistDiff;
		private bool m_isGain;
		private eType m_eType;

		private string m_propertySum;
		private string m_propertyGain;
		private string m_name;

		/// <summary>
		/// A difference of exactly zero means no gain text is shown; a positive one counts as a
		/// gain, a negative one as a loss.
		/// </summary>
		private PropertyDisplay(string iName, float iPropertyDiff, float iPropertySum, eType ieType) {
			m_name = iName;
			m_isExistDiff = iPropertyDiff != 0;
			m_isGain = iPropertyDiff > 0;
			m_eType = ieType;
		}
		/// <summary>
		/// Stores the difference as an absolute value, e.g. -2.5 becomes "2.5" with IsGain false;
		/// the sign is carried only by m_isGain.
		/// </summary>
		public PropertyDisplay(PropertyType iProperty, float iPropertyDiff, float iPropertySum)
			: this(iProperty.Name, iPropertyDiff, iPropertySum, eType.Percentage) {
			m_propertyGain = Mathf.Abs(iPropertyDiff).ToString();
			m_propertySum = iPropertySum.ToString();
		}
		/// <summary>
		/// Chains through the float constructor for the strings, then overrides the type, so 150
		/// and 30 show as "150" and "30".
		/// </summary>
		public PropertyDisplay(PropertyType iProperty, int iPropertyDiff, int iPropertySum)
			: this(iProperty, (float)iPropertyDiff, (float)iPropertySum) {
			m_eType = eType.Integer;
		}
		/// <summary>
		/// Text rows such as job and element pass a zero difference, so they never show a gain
		/// part.
		/// </summary>
		public PropertyDisplay(string iName, string iDescribe)
			: this(iName, 0f, 0f, eType.Describe) {
			m_propertySum = iDescribe;
		}

		public string Name { get{ return m_name; } }
		public string Value { get { return m_propertySum; } }
		public string GainValue { get { return m_propertyGain; } }

		public bool IsExistDiff() { return m_isExistDiff; }
		public bool IsGain() { return m_isGain; }
		public bool IsPercentageType() { return m_eType == eType.Percentage; }
	}
    #endregion
	#region UI物件
    private class Element_Property : SubUIBase {

		#region UI元件宣告
        private GameObject m_ability_Name;
        private GameObject m_ablility_Value;
		#endregion
        private void Awake() {         
			m_ability_Name = GetGO("NameColume1");
			m_ablility_Value = GetGO("ValueColume1");
        }
		/// <summary>
		/// Percentage rows append a percent sign; Integer and Describe rows share the plain format.
		/// </summary>
		public void OnSettintLayout(PropertyDisplay iPropertyDisplay) {
			m_ability_Name.SetText(iPropertyDisplay.Name);
			if (iPropertyDisplay.IsPercentageType()) ToPercentageType(iPropertyDisplay);
		    else ToInteger_DescribeType(iPropertyDisplay);
		}

		/// <summary>
		/// With a difference the result is coloured and followed by the bracketed gain, e.g. Value
		/// "15" and gain "5" give the coloured "15" then the gain text, each followed by " %".
		/// </summary>
		private void ToPercentageType (PropertyDisplay iProperty) {
			if (iProperty.IsExistDiff()) 
                m_ablility_Value.SetText(string.Format("{0} %({1} %)", GetTxtColor_Result(iProperty), GetTxtColor_Gain(iProperty)));
			else 
                m_ablility_Value.SetText(string.Format("{0} %", iProperty.Value));
		}
		private void ToInteger_DescribeType(PropertyDisplay iProperty) {
			if (iProperty.IsExistDiff())
                m_ablility_Value.SetText(string.Format("{0} ({1})", GetTxtColor_Result(iProperty), GetTxtColor_Gain(iProperty)));
			else 
                m_ablility_Value.SetText(string.Format("{0}", iProperty.Value));
		}
      
		private string GetTxtColor_Result(PropertyDisplay iProperty) {
			return GetGameText(eGameText.UIPhrase.TextColor.Wind, iProperty.Value);
		}
		/// <summary>
		/// Picks the plus or minus bonus phrase by IsGain, puts the unsigned GainValue into it,
		/// then colours the whole phrase yellow.
		/// </summary>
		private string GetTxtColor_Gain(PropertyDisplay iProperty) {
			eGameText.UIPhrase.Global _txtGlobal = iProperty.IsGain() ?
				eGameText.UIPhrase.Global.WEAPON_JOB_BONUS_PLUS : eGameText.UIPhrase.Global.WEAPON_JOB_BONUS_MINUS;
			string _txtValue = GetGameText(_txtGlobal, iProperty.GainValue);

			return GetGameText(eGameText.UIPhrase.TextColor.Yellow, _txtValue);
		}
	
	}
    #endregion

    private LoopVerticalScrollRect m_loop_Property;
    private List<PropertyDisplay> m_list_Property;

    /// <summary>
    /// The hidden template gets Element_Property before it is given to the scroll rect, because
    /// OnScrollElementUpdate_Property fetches that component from each cell.
    /// </summary>
    private void Awake() {
		GameObject _propertyCopy = GetGO("Property_copy");
		_propertyCopy.SetActive(false);
		_propertyCopy.AddComponent<Element_Property>();

		m_loop_Property = GetGO("Atlas_mask").AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(
		   _propertyCopy, OnScrollElementUpdate_Property
		);

		// Closing only deactivates the panel; the row list stays until the next
		// SetReviewRoleAbilityDetail call clears it.
		GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = () =>{
			gameObject.SetActive(false);
		};
    }


	#region 實現方法
	/// <summary>
	/// iIdx indexes m_list_Property directly, so totalCount must never exceed the list's count.
	/// </summary>
	private void OnScrollElementUpdate_Property(Transform iElementTrans, int iIdx) {
		iElementTrans.GetComponent<Element_Property>().OnSettintLayout(
			m_list_Property[iIdx]);
	}

	private RoleMain m_currentReviewRole;
    #endregion
	#region 外界呼叫方法
	public void SetReviewRoleAbilityDetail(RoleMain iReviewRole) {
		m_currentReviewRole = iReviewRole;

		// The list is created with room for 40 rows on first use and cleared on later calls, so
		// rows from an earlier role never remain.
		if (m_list_Property == null) 
			m_list_Property = new List<PropertyDisplay>(40);
		else 
			m_list_Property.Clear();
		
        CreateAbililty();
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// Job and element rows come first, then the stat rows; totalCount is set only after all rows
    /// exist, and RefillCells_Current then redraws the visible cells.
    /// </summary>
    private void CreateAbililty() {
        m_list_Property.Add(new PropertyDisplay(GetGameText(eGameText.UIPhrase.CharacterGrowth.role_job), m_currentReviewRole.InfoSetting.jobType.jobName));
        m_list_Property.Add(new PropertyDisplay(GetGameText(eGameText.UIPhrase.CharacterGrowth.role_element), m_currentReviewRole.ElementSetting.elementName));
        SetList_Property();
        m_loop_Property.totalCount = m_list_Property.Count;
		m_loop_Property.RefillCells_Current();
    }

    #region 進階資料小數點處理
	/// <summary>
	/// A fraction becomes a percent rounded to one decimal place, e.g. 0.1234 gives 12.3.
	/// </summary>
	private float MultiplePERCENT(double iValue) {
		return (float)RoundDoubleToOneDecimal(iValue * 100);
    }
	/// <summary>
	/// Math.Round with a digit count uses round-half-to-even, so an exact 0.25 becomes 0.2.
	/// </summary>
	private float RoundDoubleToOneDecimal(double iDouble) {
		return (float)System.Math.Round(iDouble, 1);
	}
    #endregion
    #region 顯示資料創建方法
	/// <summary>
	/// Base value taken from the role's growth for the given ability.
	/// </summary>
	private PropertyType CreatePropertyType(ePropertyTypeData iePropertyTypeData, eGrowAbility ieGrowAbility) {
        return m_currentReviewRole.CreatePropertyType(iePropertyTypeData, ieGrowAbility);
    }
	/// <summary>
	/// Base value taken directly from role data; only Value is set on the new PropertyType.
	/// </summary>
	private PropertyType CreatePropertyType(ePropertyTypeData iePropertyTypeData, int iSettingValue) {
		return new PropertyType(iePropertyTypeData) { Value = iSettingValue };
    }

    /// <summary>
    /// Integer row: the gain is the total minus the base, e.g. a total of 150 and a base of 120
    /// give "150" with a gain of 30.
    /// </summary>
    private PropertyDisplay CreatePropertyDisplay(PropertyType iProperty, int iBattleNumber) {
        return new PropertyDisplay(iProperty, iBattleNumber - iProperty.Value, iBattleNumber);
    }
    /// <summary>
    /// Percentage row: both the gain and the total are scaled by MultiplePERCENT, e.g. a total of
    /// 0.15 and a base of 0.10 give 15 with a gain of 5.
    /// </summary>
    private PropertyDisplay CreatePropertyDisplay(PropertyType iProperty, float iBattleNumber) {
        double _diff = iBattleNumber - RPSUtility.Convert.ToDouble(iProperty.Value);
		return new PropertyDisplay(iProperty, MultiplePERCENT(_diff), MultiplePERCENT(iBattleNumber));
    }
    #endregion
    #region 列出數值方法
	/// <summary>
    /// 詳細能力說明
	/// </summary>
    private void SetList_Property() {
		// Each row's overload, integer or percentage, follows the type of the battle total passed
		// in. Base stats take their base from role growth, rates from InfoSetting, and elemental
		// attack and resistance from ElementSetting. The order of the Add calls is the order shown
		// on screen.
		RoleDataBase		_roleBattleData		= m_currentReviewRole.GetBattleNumber();
		RoleInfoData		_roleInfoData		= m_currentReviewRole.InfoSetting;
		RoleElementData		_roleElemetnData	= m_currentReviewRole.ElementSetting;

		// The base value and the total both come from GetStarPromoteBuff.
		m_list_Property.Add(CreatePropertyDisplay(new PropertyType(ePropertyTypeData.roleStarPlus) { Value = m_currentReviewRole.GetStarPromoteBuff() }, (float)RPSUtility.Convert.ToDouble(m_currentReviewRole.GetStarPromoteBuff())));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.baseDmg		, eGrowAbility.baseDmg)		, _roleBattleData.TotalBaseDmg));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.hpMax		, eGrowAbility.HP)			, _roleBattleData.TotalHP));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.pAtk			, eGrowAbility.physicalAtk)	, _roleBattleData.TotalPhysicalAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.mAtk			, eGrowAbility.magicAtkGrow), _roleBattleData.TotalMagicAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.pDef			, eGrowAbility.physicalDefGrow), _roleBattleData.TotalPhyDef));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.mDef			, eGrowAbility.magicDefGrow), _roleBattleData.TotalMagDef));
				
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.hit_per		, _roleInfoData.hit_per), _roleBattleData.TotalHit));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.ddg_per		, _roleInfoData.ddg_per), _roleBattleData.TotalDDg));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.crit_per		, _roleInfoData.crit_per), _roleBattleData.TotalCrit));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.critDmg_per	, _roleInfoData.critDmg_per), _roleBattleData.TotalCritAmp));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.blk_per		, _roleInfoData.blk_per), _roleBattleData.TotalBlk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.blkRdc_per	, _roleInfoData.blkRdc_per), _roleBattleData.TotalBlkRdc));

		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.hprcv_per	, _roleInfoData.hpRcv_per), _roleBattleData.TotalHPRcv));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.mprcv_per	, _roleInfoData.mpRcv_per), _roleBattleData.TotalMPRcv));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.healAmp_per	, _roleInfoData.healAmp_per), _roleBattleData.TotalHealAmp));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.manaAmp_per	, _roleInfoData.manaAmp_per), _roleBattleData.TotalManaAmp));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.ccRes_per	, _roleInfoData.ccRes_per), _roleBattleData.TotalCCRdc));

		// The six element attack rows, then the six resistance rows, pair each element's data with
		// the matching battle total.
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.waterAtk_per	, _roleElemetnData.waterAtk_per), _roleBattleData.TotalWaterElemAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.earthAtk_per	, _roleElemetnData.earthAtk_per), _roleBattleData.TotalEarthElemAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.windAtk_per	, _roleElemetnData.windAtk_per), _roleBattleData.TotalWindElemAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.fireAtk_per	, _roleElemetnData.fireAtk_per), _roleBattleData.TotalFireElemAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.lightAtk_per	, _roleElemetnData.lightAtk_per), _roleBattleData.TotalLightElemAtk));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.darkAtk_per	, _roleElemetnData.darkAtk_per), _roleBattleData.TotalDarkElemAtk));

		// Resistance rows read the element data's Def fields as their base.
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.waterRes_per, _roleElemetnData.waterDef_per), _roleBattleData.TotalWaterElemRes));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.earthRes_per	, _roleElemetnData.earthDef_per), _roleBattleData.TotalEarthElemRes));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.windRes_per	, _roleElemetnData.windDef_per), _roleBattleData.TotalWindElemRes));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.fireRes_per	, _roleElemetnData.fireDef_per), _roleBattleData.TotalFireElemRes));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.lightRes_per	, _roleElemetnData.lightDef_per), _roleBattleData.TotalLightElemRes));
		m_list_Property.Add(CreatePropertyDisplay(CreatePropertyType(ePropertyTypeData.darkRes_per	, _roleElemetnData.darkDef_per), _roleBattleData.TotalDarkElemRes));
	}
    #endregion
	#endregion
}
