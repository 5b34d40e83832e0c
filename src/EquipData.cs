/*
 * Turns a delimited text table into EquipData rows and then answers questions about one piece of
 * equipment. InstantiateObjBySwitchCaseEnumAll treats the first line as a header and hands every
 * later line to SetField. SetField fills fields by column position and logs a failing column
 * instead of throwing. Reference-typed columns come out null from SetField. GetAttributeIcon and
 * AttributeID dereference attributeType, and GetPropertyBuff skips null property slots. Stars,
 * quality tier and the property buff array are computed on first request and cached per instance,
 * so later field changes are not reflected.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EquipData
{
	/// <summary>
	/// SetField maps columns to these fields by position, in declaration order, from column 0 for
	/// equipID through column 33 for equipExtraText; the header line does not reorder them.
	/// </summary>
	public int      equipID                               ; 
	public int      equipGroup                            ; 
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public String   name                                  ; 
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public String   descriptionText                       ; 
	public SByte    armorPart                             ; 
	public int      partCPPercent                         ; 
	public int      equipTier                             ; 
	public SByte    quality                               ; 
	/// <summary>
	/// Never parsed from text: SetField sets this column to null, as it does for every
	/// reference-typed field here except the strings and equipExtraLineup.
	/// </summary>
	public EquipAttributeTypeData attributeType;
	public RoleElementData equipElement;
	public int      nextRankID                            ; 
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public String   iconAssetID                           ; 
	public int      unloadPriceMoney                      ; 
	public int      unloadPriceECoin                      ; 
	/// <summary>
	/// Each propertyN, with its baseValueN and strenValueN, forms one slot. CreateBuffData turns a
	/// slot into an EquipPropertyBuff only when propertyN is non-null and has a nonzero
	/// propertyTypeId.
	/// </summary>
	public PropertyTypeData property1;
	public int      baseValue1                            ;
	public int      strenValue1                           ; 
	public PropertyTypeData property2;
	public int      baseValue2                            ;
	public int      strenValue2                           ; 
	public PropertyTypeData property3;
	public int      baseValue3                            ;
	public int      strenValue3                           ; 
	public PropertyTypeData property4;
	public int      baseValue4                            ;
	public int      strenValue4                           ; 
	public PropertyTypeData property5;
	public int      baseValue5                            ;
	public int      strenValue5                           ; 
	public int      bonusCPPercent                        ; 
	public SkillData equipSkill;
	/// <summary>
	/// Filled from column 31 by splitting on the array splitter; stays null if any element fails to
	/// parse.
	/// </summary>
	public int[]    equipExtraLineup                      ;
	public SkillData equipExtraSkill;
	public String   equipExtraText                        ;




	/// <summary>
	/// Needs at least a header line, because fieldNames[0] is read unconditionally; with only a
	/// header the result is an empty array. The FieldInfos are fetched once and shared by every
	/// row.
	/// </summary>
	public static EquipData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
	{
		List<EquipData> dataList = new List<EquipData>();
		String[] fieldNames = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames1 = fieldNames[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipData), fieldNames[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		// Starts at 1 to skip the header. A row with failed columns is still added, and those
		// fields keep their defaults (0 or null) because each row starts from a fresh object.
		for (int i = 1; i < fieldNames.Length ; i++)
		{
			EquipData obj = new EquipData();
			SetField(ref obj , fieldNames1, fieldInfos , fieldNames[i]);
			dataList.Add(obj);
		}
		
		return dataList.ToArray();
	}
	
	/// <summary>
	/// Splits one data line and assigns each token to the field for its column index. iFieldInfos
	/// is read at that same index when looking for LanguageCheckAttribute, so its order must line
	/// up with the column order. A line with fewer than 34 tokens leaves the trailing fields at
	/// their defaults.
	/// </summary>
	static void SetField(ref EquipData ref_obj , String[] iFieldNames, FieldInfo[] iFieldInfos , String iTokenStrOneLine)
	{
		String[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length ; i++)
		{
			switch (i) //i為欄位編號
			{
				case   0:
					// Each case wraps its own parse, so an empty or non-numeric equipID is logged
					// with table, field and value, and the remaining columns still load.
					try {
						ref_obj.equipID               = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipID", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   1:
					try {
						ref_obj.equipGroup            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipGroup", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   2:
					try {
						// The raw token is stored before any conversion, so if conversion throws,
						// the catch logs it and the untranslated text stays in the field.
						ref_obj.name                  = tokens[i];
					
						// Under zhtw the token is kept as-is. Otherwise a token of NULL or -1, in
						// any letter case, is kept. Any other token is replaced by
						// ConvertToTargetLanguage, but only when the FieldInfo at this column
						// carries LanguageCheckAttribute.
						if(LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							// 因為很多英澳語系的 captionText是存在 data裡面 , 只好用這種方式去做語系更換了
							foreach(System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")){ continue;}
								
								if(customAttribute.GetType() == typeof(LanguageCheckAttribute))
								{  
									ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}

					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "name", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   3:
					try {
						// Same store-then-convert sequence as the name column, with the same NULL
						// and -1 exemption.
						ref_obj.descriptionText       = tokens[i];
						
						if(LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							// 因為很多英澳語系的 captionText是存在 data裡面 , 只好用這種方式去做語系更換了
							foreach(System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")){ continue;}
								
								if(customAttribute.GetType() == typeof(LanguageCheckAttribute))
								{  
									ref_obj.descriptionText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}

					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "descriptionText", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   4:
					try {
						// SByte.Parse rejects values outside -128..127. Such a value lands in the
						// catch and leaves armorPart at 0.
						ref_obj.armorPart             = SByte.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "armorPart", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   5:
					try {
						ref_obj.partCPPercent         = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "partCPPercent", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   6:
					try {
						ref_obj.equipTier             = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipTier", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   7:
					try {
						// Stored as a single number that GetStars and GetQuality split: the tens
						// part gives the quality tier and the units digit gives the star count
						// minus one.
						ref_obj.quality               = SByte.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "quality", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   8:
					try {
						// The token in this column is ignored; the field is set to null whatever
						// the column holds.
						ref_obj.attributeType         = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "attributeType", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   9:
					try {
						ref_obj.equipElement          = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipElement", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  10:
					try {
						ref_obj.nextRankID            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "nextRankID", tokens[i].ToString(), e.ToString());
					}	
				break;
                    
				case  11:
					try {
						// Same store-then-convert sequence as name, so the stored value depends on
						// the attributes of the FieldInfo at column 11.
						ref_obj.iconAssetID           = tokens[i];

						if(LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							// 因為很多英澳語系的 captionText是存在 data裡面 , 只好用這種方式去做語系更換了
							foreach(System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")){ continue;}
								
								if(customAttribute.GetType() == typeof(LanguageCheckAttribute))
								{  
									ref_obj.iconAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}
                    
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "iconAssetID", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  12:
					try {
						ref_obj.unloadPriceMoney      = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "unloadPriceMoney", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  13:
					try {
						ref_obj.unloadPriceECoin      = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "unloadPriceECoin", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  14:
					try {
						ref_obj.property1             = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "property1", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  15:
					try {
						ref_obj.baseValue1            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "baseValue1", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  16:
					try {
						ref_obj.strenValue1           = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "strenValue1", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  17:
					try {
						ref_obj.property2             = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "property2", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  18:
					try {
						ref_obj.baseValue2            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "baseValue2", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  19:
					try {
						ref_obj.strenValue2           = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "strenValue2", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  20:
					try {
						ref_obj.property3             = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "property3", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  21:
					try {
						ref_obj.baseValue3            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "baseValue3", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  22:
					try {
						ref_obj.strenValue3           = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "strenValue3", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  23:
					try {
						ref_obj.property4             = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "property4", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  24:
					try {
						ref_obj.baseValue4            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "baseValue4", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  25:
					try {
						ref_obj.strenValue4           = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "strenValue4", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  26:
					try {
						ref_obj.property5             = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "property5", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  27:
					try {
						ref_obj.baseValue5            = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "baseValue5", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  28:
					try {
						ref_obj.strenValue5           = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "strenValue5", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  29:
					try {
						ref_obj.bonusCPPercent        = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "bonusCPPercent", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  30:
					try {
						ref_obj.equipSkill            = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipSkill", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  31:
					try {
						// Example: a token holding 3, 5 and 7 separated by the array splitter
						// yields {3, 5, 7}. An empty token splits into one empty string, and
						// int.Parse throws on it, so the field stays null and an error is logged.
						string[] tokens2                                 = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] tempArray                                  = new int[tokens2.Length];
						for (int tokenIndex = 0; tokenIndex < tokens2.Length; tokenIndex++) {tempArray[tokenIndex] = int.Parse( tokens2[tokenIndex] );}
						ref_obj.equipExtraLineup                         = tempArray;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipExtraLineup", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  32:
					try {
						ref_obj.equipExtraSkill       = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipExtraSkill", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  33:
					try {
						// Same store-then-convert sequence as name; a token of NULL or -1 is kept
						// untouched.
						ref_obj.equipExtraText        = tokens[i];
						
						if(LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							// 因為很多英澳語系的 captionText是存在 data裡面 , 只好用這種方式去做語系更換了
							foreach(System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")){ continue;}
								
								if(customAttribute.GetType() == typeof(LanguageCheckAttribute))
								{  
									ref_obj.equipExtraText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}

					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipData", "equipExtraText", tokens[i].ToString(), e.ToString());
					}	
				break;
				// Reached once for each token beyond column 33, so a line with two extra columns
				// logs two errors. The extra values are dropped.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}








        //獲取持有裝備的屬性文字圖示
        public string GetAttributeIcon()
        {
		
			// attributeType must be non-null here, and SetField leaves it null, so it has to be
			// assigned before this is called. Only two attribute IDs map to a specific icon name;
			// any other ID returns the fallback name.
			if(this.attributeType.equipAttributeTypeID == 140000001)
				return "Attributes_pAtk";
			else if(this.attributeType.equipAttributeTypeID == 140000002)
				return "Attributes_mAtk";
							
			return "Attributes_No";
        }

        //取得限制穿著的角色等級
        //公式  (品階數 - 1) * 10  ex 品階 1 為  (1 - 1) * 10 = 0
        public int RequireLv()
        {

            // Example: tier 3 gives (3 - 1) * 10 = 20. Tier 0 gives -10, which is logged and
            // clamped to 0.
            int lv = (this.equipTier - 1) * 10;

            if (lv < 0)
            {
                Debug.LogError("裝備品階換算出來的角色穿著等級限制 < 0 ！！");
                lv = 0;
            }

            return lv;
        }


		//無設定值
		private bool IsNullSetting(int iSettingValue){ return iSettingValue.Equals (-1); }

		/// <summary>
		/// -1 marks a value that has not been computed yet. Each value is cached on its first call,
		/// so a later change to quality is not picked up. A computed result that itself equals -1
		/// is recomputed on every call instead of being cached.
		/// </summary>
		private int m_setting_Star    = -1;
		private int m_setting_Quality = -1;

		public int GetStars()
		{
			if (IsNullSetting (m_setting_Star)) 
			{
				// Example: quality 23 gives 23 % 10 + 1 = 4 stars. The C# remainder keeps the
				// sign, so quality -5 gives -4.
				this.m_setting_Star = quality % 10 + 1;
			}
			return this.m_setting_Star;
		}

		public int GetQuality()
		{
			if (IsNullSetting (m_setting_Quality)) 
			{
				// Integer division drops the units digit: quality 23 gives 2, and quality -15
				// truncates toward zero to -1.
				this.m_setting_Quality = quality / 10;
			}
			return this.m_setting_Quality;
		}



		/// <summary>
		/// Both comparisons throw on a null argument. IsSameQuality looks only at the tens part of
		/// quality, so quality 21 and quality 29 count as equal.
		/// </summary>
		public bool IsSameGroup(EquipData iEquipSetting){ return equipGroup == iEquipSetting.equipGroup; }
		public bool IsSameQuality(EquipData iEquipSetting){ return GetQuality () == iEquipSetting.GetQuality (); }

		/// <summary>
		/// Returns a negative number, zero or a positive number as this item's quality tier is
		/// lower than, equal to or higher than the other's; star digits are ignored.
		/// </summary>
		public int CompareQuality(EquipData iEquipSetting){ return GetQuality ().CompareTo (iEquipSetting.GetQuality ()); }


        /// <summary>
        /// Throws while attributeType is still null, as SetField leaves it.
        /// </summary>
        public int AttributeID { get { return attributeType.equipAttributeTypeID; } }


        /// <summary>
        /// 是否為超越
        /// </summary>
        /// <returns></returns>
        public bool IsExceed()
        {
            // Tier 2 and above count as exceed; tier 1, and any lower tier, does not.
            return equipTier >= 2;
        }



		public EquipPropertyBuff[] GetPropertyBuff()
		{
			return GetAry_BuffData ();
		}


		/// <summary>
		/// Stays null until the first GetPropertyBuff call. CreateBuffData always stores an array,
		/// even an empty one, so it runs once per instance. Every caller receives this same array,
		/// so writing into it changes what later calls return.
		/// </summary>
		EquipPropertyBuff[] m_ary_propertyBuff;
		EquipPropertyBuff[] GetAry_BuffData()
		{
			if (m_ary_propertyBuff == null) 
			{
				CreateBuffData ();
			}
			return m_ary_propertyBuff;
		}
		
		void CreateBuffData()
		{
			List<EquipPropertyBuff> createList = new List<EquipPropertyBuff> (5);

			// Slots are checked in order from 1 to 5, so the output keeps slot order and skips
			// gaps. Example: if only property1 and property4 are present, the result has two
			// entries, with property1 first.
			if (IsExistProperty (property1 ))
				createList.Add (new EquipPropertyBuff (){ PropertyData = property1, BaseValue = baseValue1, StrenValue = strenValue1 });

			if (IsExistProperty (property2 ))
				createList.Add (new EquipPropertyBuff (){ PropertyData = property2, BaseValue = baseValue2, StrenValue = strenValue2 });

			if (IsExistProperty (property3 ))
				createList.Add (new EquipPropertyBuff (){ PropertyData = property3, BaseValue = baseValue3, StrenValue = strenValue3 });

			if (IsExistProperty (property4 ))
				createList.Add (new EquipPropertyBuff (){ PropertyData = property4, BaseValue = baseValue4, StrenValue = strenValue4 });

			if (IsExistProperty (property5 ))
				createList.Add (new EquipPropertyBuff (){ PropertyData = property5, BaseValue = baseValue5, StrenValue = strenValue5 });

			m_ary_propertyBuff = createList.ToArray();
		}
		/// <summary>
		/// A slot counts as absent when its property is null or its propertyTypeId is 0.
		/// </summary>
		bool IsExistProperty( PropertyTypeData iPropertData ){ return iPropertData != null && !iPropertData.propertyTypeId.Equals(0); }

}
