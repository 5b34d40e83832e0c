/*
 * Holds one row of the destiny table and builds an array of such rows from delimited text.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines and treats the first as a header.
 * It hands every later line to SetField, which assigns columns to fields by position and, outside
 * zhtw, passes text through LanguageModule when the column's FieldInfo carries
 * LanguageCheckAttribute. The role and equipment slots are read back through lazily cached views
 * that skip empty slots. FatePropertys wraps the three property groups in FateProperty objects,
 * which choose between a percentage and a flat value.
 */
using UnityEngine;
using System.Collections;
//Excel 資料--屬性資訊
using System.Collections.Generic;
using System;
using System.Reflection;

public class RoleDestinyData
{
	public int roleDestinyID;
	/// <summary>
	/// Under any language other than zhtw, SetField replaces this column's text with
	/// LanguageModule's conversion, unless the cell reads NULL or -1.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string name;
	/// <summary>
	/// Raw column value; DestinyType casts it to eDestinyType, and IsFateType_Role and
	/// IsFateType_Equip compare against that cast.
	/// </summary>
	public sbyte destinyType;
	/// <summary>
	/// Five role slots filled from columns 3 to 7; every view below skips a null slot, so a row may
	/// name fewer than five roles.
	/// </summary>
	public RoleInfoData roleID1;
	public RoleInfoData roleID2;
	public RoleInfoData roleID3;
	public RoleInfoData roleID4;
	public RoleInfoData roleID5;
	/// <summary>
	/// Five equipment slots; Equips and CanComposeFateEquipGroupID read them in slot order and skip
	/// null ones.
	/// </summary>
	public EquipData equipID1;
	public EquipData equipID2;
	public EquipData equipID3;
	public EquipData equipID4;
	public EquipData equipID5;
	/// <summary>
	/// Each of the three property groups is a type with a percentage and a flat value; FateProperty
	/// uses the percentage whenever it is non-zero, otherwise the flat value.
	/// </summary>
	public PropertyTypeData propertyType1;
	public int propertyPercentValue1;
	public int propertyValue1;
	public PropertyTypeData propertyType2;
	public int propertyPercentValue2;
	public int propertyValue2;
	public PropertyTypeData propertyType3;
	public int propertyPercentValue3;
	public int propertyValue3;
	public int skillPart;
	public SkillData skillID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string skillDesc;
	public int costumesCPBonusPercent;
	public int costumesCPBonus;

	/// <summary>
	/// Parameterless so the loader can create an empty row and fill it field by field.
	/// </summary>
	public RoleDestinyData () {}
	/// <summary>
	/// Needs at least one line in iAllDataText, because lines[0] is read as the header without a
	/// check; a header-only text yields an empty array. Each later line becomes one row in file
	/// order, and the row is added even if some of its cells failed to parse.
	/// </summary>
	public static RoleDestinyData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List < RoleDestinyData > result = new List < RoleDestinyData >();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// Header names are split with the same separator as the data rows, but SetField still
		// matches columns to fields by position, not by these names.
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The helper returns the FieldInfo array that SetField indexes by column number, so its
		// order has to line up with the columns.
		FieldInfo[] targetFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof(RoleDestinyData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );
		
		// Starting at 1 skips the header line.
		for (int i = 1; i < lines.Length; i++) 
		{
			RoleDestinyData ref_TDB_newTable = new RoleDestinyData(); 
			// SetField only assigns fields of the instance it receives, so the object added next
			// is the one just filled.
			RoleDestinyData.SetField(ref ref_TDB_newTable, fieldNames, targetFieldInfos, lines[i]);
			result.Add(ref_TDB_newTable);
		}
		return result.ToArray();
	}
	/// <summary>
	/// Splits one line and fills fields by column index: tokens '101', 'Name', '1' set
	/// roleDestinyID to 101, name to Name and destinyType to 1. A cell that fails is logged, its
	/// field keeps its default, and the loop goes on. A line with fewer than 27 columns leaves the
	/// later fields at their defaults without any log.
	/// </summary>
	private static void SetField(ref RoleDestinyData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] iTokenStrArray = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < iTokenStrArray.Length; i++)
		{
			switch (i) 
			{ 
				//****** 可依 i 的編號決定 欄位 的 資料檢查邏輯 
				case 0:
					// Each case wraps its parse in try/catch so one bad cell logs the table, field
					// and raw text instead of aborting the whole load.
					try{
						ref_obj.roleDestinyID = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：roleDestinyID , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 1:
					try{
						ref_obj.name = iTokenStrArray[i];
						// Under zhtw the raw cell text is kept; for every other language the
						// field's attributes decide whether it is converted.
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								// Cells reading NULL or -1, in any letter case, are left
								// unconverted, so the placeholder stays as raw text.
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								// Only a LanguageCheckAttribute on the FieldInfo at this column
								// index triggers conversion; any other attribute leaves the raw
								// text.
								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：name , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 2:
					try{
						ref_obj.destinyType = sbyte.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：destinyType , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 3:
					try{
						ref_obj.roleID1 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：roleID1 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 4:
					try{
						ref_obj.roleID2 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：roleID2 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 5:
					try{
						ref_obj.roleID3 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：roleID3 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 6:
					try{
						ref_obj.roleID4 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：roleID4 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 7:
					try{
						ref_obj.roleID5 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：roleID5 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 8:
					try{
						ref_obj.equipID1 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：equipID1 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 9:
					try{
						ref_obj.equipID2 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：equipID2 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 10:
					try{
						ref_obj.equipID3 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：equipID3 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 11:
					try{
						ref_obj.equipID4 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：equipID4 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 12:
					try{
						ref_obj.equipID5 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：equipID5 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 13:
					try{
						ref_obj.propertyType1 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyType1 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 14:
					try{
						// A non-zero value here makes the first FateProperty a percentage
						// property, whatever propertyValue1 holds.
						ref_obj.propertyPercentValue1 = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyPercentValue1 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 15:
					try{
						ref_obj.propertyValue1 = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyValue1 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 16:
					try{
						ref_obj.propertyType2 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyType2 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 17:
					try{
						ref_obj.propertyPercentValue2 = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyPercentValue2 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 18:
					try{
						ref_obj.propertyValue2 = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyValue2 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 19:
					try{
						ref_obj.propertyType3 = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyType3 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 20:
					try{
						ref_obj.propertyPercentValue3 = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyPercentValue3 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 21:
					try{
						ref_obj.propertyValue3 = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：propertyValue3 , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 22:
					try{
						ref_obj.skillPart = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：skillPart , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 23:
					try{
						ref_obj.skillID = null; 
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：skillID , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 24:
					try{
						ref_obj.skillDesc = iTokenStrArray[i];
						// Same conversion rule as for name in case 1.
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.skillDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：skillDesc , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 25:
					try{
						ref_obj.costumesCPBonusPercent = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：costumesCPBonusPercent , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 26:
					try{
						ref_obj.costumesCPBonus = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDestinyData , field：costumesCPBonus , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				// Reached only when a line has more than 27 columns; each extra column logs one
				// mismatch error and is otherwise ignored.
				default: Debug.LogError("資料數量與欄位數量不符"); break; 
			}
		}
	}
	public bool IsFateType_Role()
	{
		// Compares through the DestinyType cast, so a destinyType outside the enum matches neither
		// this nor IsFateType_Equip.
		return DestinyType == eDestinyType.Role;
	}

	public bool IsFateType_Equip()
	{
		return DestinyType == eDestinyType.Equip;
	}

	/// <summary> 羈絆第一個角色的ID </summary>
	public int Destiny1RoleMainID{
		get{
			// -1 stands for an empty first role slot, so callers have to check for it before using
			// the value as an id.
			if( roleID1 == null ) return -1;
			return roleID1.initialRoleMainID;
		}
	}

	/// <summary>
	/// 可以組成羈絆技能的角色
	/// </summary>
	/// <value>The can compose fate role info I.</value>
	private int[] m_ary_CanComposeFateRoleInfoID;
	public int[] CanComposeFateRoleInfoID {
		get {
			// Built on first read and cached, so later changes to roleID1 to roleID5 are not
			// reflected; callers receive the cached array itself.
			if( m_ary_CanComposeFateRoleInfoID == null ){
				// Slots are taken in order 1 to 5 with null ones skipped: with only slots 1 and 4
				// filled, the result holds their two roleID values. Duplicates are kept.
				List<int> result = new List<int>();
				if (roleID1 != null) {
					result.Add(roleID1.roleID);
				}
				if (roleID2 != null) {
					result.Add(roleID2.roleID);
				}
				if (roleID3 != null) {
					result.Add(roleID3.roleID);
				}
				if (roleID4 != null) {
					result.Add(roleID4.roleID);
				}
				if (roleID5 != null) {
					result.Add(roleID5.roleID);
				}
				m_ary_CanComposeFateRoleInfoID = result.ToArray();
			}
			return m_ary_CanComposeFateRoleInfoID;
		}
	}

	/// <summary>
	/// 可以組成命運之輪的裝備群組編號
	/// </summary>
	/// <value>The can compose fate equip group I.</value>
	private List<int> m_list_CanComposeFateEquipGroupID;
	public List<int> CanComposeFateEquipGroupID {
		get {
			if( m_list_CanComposeFateEquipGroupID == null ){
				// The HashSet drops repeated groups, and the list is sorted because IsFateEq
				// binary-searches it: groups 7, 3 and 7 in slots 1 to 3 give [3, 7].
				HashSet<int> result = new HashSet<int>();
				if (equipID1 != null) {
					result.Add(equipID1.equipGroup);
				}
				if (equipID2 != null) {
					result.Add(equipID2.equipGroup);
				}
				if (equipID3 != null) {
					result.Add(equipID3.equipGroup);
				}
				if (equipID4 != null) {
					result.Add(equipID4.equipGroup);
				}
				if (equipID5 != null) {
					result.Add(equipID5.equipGroup);
				}
				m_list_CanComposeFateEquipGroupID = new List<int>( result );
				m_list_CanComposeFateEquipGroupID.Sort();
			}
			return m_list_CanComposeFateEquipGroupID;
		}
	}
	
	public bool IsFateEq( EquipData iEquipData )
	{
		// BinarySearch returns a non-negative index when the group is found and a negative value
		// otherwise, so > -1 means present. Unlike IsOneOfFateEqGroup this ignores DestinyType,
		// and a null iEquipData throws when equipGroup is read.
		return this.CanComposeFateEquipGroupID.BinarySearch(iEquipData.equipGroup) > -1;
	}

	/// <summary>命運輪盤中命運人物列表( IEnumerable ＜＝＞ foreach )</summary>
	private RoleInfoData[] m_ary_destinyRole;
	public RoleInfoData[] Roles {
		get {
			// Cached on first read like CanComposeFateRoleInfoID, but holds the RoleInfoData
			// objects themselves rather than their ids.
			if( m_ary_destinyRole == null ){
				List<RoleInfoData> result = new List<RoleInfoData>();
				if (roleID1 != null) {
					result.Add(roleID1);
				}
				if (roleID2 != null) {
					result.Add(roleID2);
				}
				if (roleID3 != null) {
					result.Add(roleID3);
				}
				if (roleID4 != null) {
					result.Add(roleID4);
				}
				if (roleID5 != null) {
					result.Add(roleID5);
				}
				m_ary_destinyRole = result.ToArray();
			}
			return m_ary_destinyRole;
		}
	}

	/// <summary>命運輪盤中命運物品列表( IEnumerable ＜＝＞ foreach )</summary>
	private EquipData[] m_ary_destinyEquip;
	public EquipData[] Equips {
		get {
			// Same lazy caching for the equipment slots; the array keeps slot order and may be
			// shorter than five.
			if( m_ary_destinyEquip == null ){
				List<EquipData> result = new List<EquipData>();
				if (equipID1 != null) {
					result.Add(equipID1);
				}
				if (equipID2 != null) {
					result.Add(equipID2);
				}
				if (equipID3 != null) {
					result.Add(equipID3);
				}
				if (equipID4 != null) {
					result.Add(equipID4);
				}
				if (equipID5 != null) {
					result.Add(equipID5);
				}
				m_ary_destinyEquip = result.ToArray();
			}
			return m_ary_destinyEquip;
		}
	}

	/// <summary>
	/// 是否也是命運申命物品之ㄧ，只看流水號是否一致
	/// </summary>
	public bool IsOneOfFateEqGroup( EquipData iEquipData )
	{
		// A row of any other destiny type answers false without looking at its equipment;
		// otherwise each equip's IsSameGroup decides, and the first match ends the loop.
		if( this.IsFateType_Equip() )
		{
			foreach (var item in this.Equips) {
				if( item.IsSameGroup(iEquipData) ){
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>命運類別</summary>
	public eDestinyType DestinyType 
	{
		get
		{
			// A plain enum cast with no range check, so any sbyte from the table passes through
			// unchanged.
			return (eDestinyType)destinyType;
		}
	}

	/// <summary>
	/// 命運屬性資訊(攻防魔項是特別屬性，用%去換算的)
	/// </summary>
	public class FateProperty
	{
		private PropertyTypeData m_propertyType;
		private int m_propertyPercentValue;
		private int m_propertyValue;
 
		/// <summary>
		/// Stores the three raw values; which of the two numbers counts is decided on each read by
		/// IsPercentage.
		/// </summary>
		public FateProperty (PropertyTypeData iPropertyTypeint, int iPropertyPercentValue, int iPropertyValue)
		{
			m_propertyType = iPropertyTypeint;
			m_propertyPercentValue = iPropertyPercentValue;
			m_propertyValue = iPropertyValue;
		}

		/// <summary>
		/// 屬性中文名稱
		/// </summary>
		public string Name
		{
			// Reads the type's name, so it throws if the constructor was given a null type;
			// FatePropertys only builds a FateProperty when the type is set.
			get{return m_propertyType.name;}
		}

		/// <summary>
		/// 檢查是哪種屬性
		/// </summary>
		/// <returns><c>true</c> if this instance is special property; otherwise, <c>false</c>.</returns>
		public bool IsPercentage()
		{
			// Only the percentage decides: percent 5 with flat 100 counts as a percentage, percent
			// 0 with flat 100 does not, and a negative percentage also counts.
			return m_propertyPercentValue != 0;
		}

		/// <summary>
		/// 是特別屬性則回傳% ,不是則回傳值
		/// </summary>
		/// <value>The value.</value>
		public int Value
		{
			// With those numbers Value is 5 in the first case and 100 in the second; a property
			// with both values 0 reports 0.
			get{ return IsPercentage() ? m_propertyPercentValue : m_propertyValue;}
		}

		public bool IsSameProperty(ePropertyTypeData iePropertyTypeData)
		{
			// Compares the type's propertyTypeId against the enum member's integer value.
			return m_propertyType.propertyTypeId.Equals((int)iePropertyTypeData);
		}
	}

	/// <summary>
	/// 命運所有屬性清單，會推算出屬性是％數還是數值
	/// </summary>
	/// <value>The fate propertys.</value>
	public List<FateProperty> FatePropertys
	{
		get
		{
			// Built anew on every read rather than cached, so a caller may change the list freely;
			// the capacity of 3 matches the three property groups.
			List<FateProperty> result = new List<FateProperty>(3);
			
			// A group is included only when its type is set: with only groups 1 and 3 set, the
			// list has two entries in that order, so list positions need not match group numbers.
			if( propertyType1 != null )
			{
				result.Add( new FateProperty(propertyType1, propertyPercentValue1, propertyValue1) );
			}
			
			if( propertyType2 != null )
			{
				result.Add( new FateProperty(propertyType2, propertyPercentValue2, propertyValue2) );
			}
			
			if( propertyType3 != null )
			{
				result.Add( new FateProperty(propertyType3, propertyPercentValue3, propertyValue3) );
			}

			return result;
		}
	}
}
