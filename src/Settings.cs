/*
 * Turns delimited table text into arrays of game data records, one class per table, and adds a few
 * lookups on GemTypeData and GoddessData. Each table's static InstantiateObjBySwitchCaseEnumAll
 * splits the text into lines and treats the first line as a header, from which it gets FieldInfos.
 * It then builds one record per remaining line by passing that line to the class's private
 * SetField. SetField splits the line with the project field splitter and assigns cells by column
 * position: it parses ints and int arrays, converts some strings through the LanguageModule
 * singleton, and sets object-reference fields to null without reading their cells. Errors are
 * logged cell by cell and never stop a load, and the partial members that read itemID, the cost
 * items or the buffs need those references set first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Reflection;

//===================================================================
//                                                      Game data table
//===================================================================
public partial class GemAbilityData
{
	/// <summary>
	/// Column 0 of every row; if int.Parse fails the error is logged and the field keeps its
	/// default of 0.
	/// </summary>
	public int gemAbilityID;
	/// <summary>
	/// This attribute is what SetField looks for before replacing the cell text with
	/// ConvertToTargetLanguage output; it finds it through the FieldInfo at the same column index.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string name;
	public int gemTypeGroup;
	/// <summary>
	/// SetField sets this to null whatever column 3 holds; the cell text is never read.
	/// </summary>
	public SkillData skillID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string skillDescrip;
	public int compoundWeight;
	
	/// <summary>
	/// Builds one GemAbilityData per data line, in input order. The first line must exist because
	/// it is indexed directly as the header. Text holding only the header returns an empty array.
	/// Each character of settingsSplitterOfFieldSymbol is a separator on its own, because the
	/// string is passed to Split as a char array.
	/// </summary>
	public static GemAbilityData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GemAbilityData> listData = new List<GemAbilityData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The header is split again and handed to the utility, and the FieldInfos it returns are
		// indexed by column position in SetField. They must line up with the switch cases, because
		// the language lookup reads iFieldInfos[j] for the same j as the cell.
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GemAbilityData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Starts at 1 to skip the header. Each data row gets a fresh object, so no value carries
		// over from the row before.
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GemAbilityData _data = new GemAbilityData();
			// SetField only writes fields of the object it is given and never replaces it, so the
			// instance added next is the one just filled.
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// Assigns cells strictly by position: cell j goes to case j whatever the header says. Each
    /// cell has its own try/catch, so a failure is logged with table, field and raw value and the
    /// loop goes on to the next cell. Trailing fields of a short row stay at their defaults.
    /// Example: a six-cell row whose third cell is "x" leaves gemTypeGroup at 0, logs one error and
    /// fills the other five fields.
    /// </summary>
    private static void SetField(ref GemAbilityData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.gemAbilityID = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemAbilityData , field：gemAbilityID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.name = tmpSplitStr[j];
						// Conversion runs only when the current language is not zhtw; under zhtw
						// the raw cell text assigned above stays.
						if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							Attribute[] attrArr = Attribute.GetCustomAttributes(iFieldInfos[j]);
							// NULL in any letter case, or the literal -1, marks an empty text
							// cell. The continue here jumps to the next column of the for loop,
							// not just out of the switch, so the marker string itself stays in the
							// field.
							if (tmpSplitStr[j].ToUpper().Equals("NULL") || tmpSplitStr[j].ToUpper().Equals("-1"))
							{
								continue;
							}
							// Replaces the text only if the FieldInfo at this column carries
							// LanguageCheckAttribute; a column without it keeps its raw text even
							// outside zhtw.
							foreach (Attribute tmpAttr in attrArr)
							{
								if (tmpAttr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSplitStr[j]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemAbilityData , field：name , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 2 :
					try
					{
						ref_obj.gemTypeGroup = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemAbilityData , field：gemTypeGroup , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 3 :
					try
					{
						// Assigning null cannot throw, so this catch never logs; the cell at
						// column 3 is skipped in effect.
						ref_obj.skillID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemAbilityData , field：skillID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 4 :
					try
					{
						// Same steps as the name column: raw text first, then conversion unless
						// the language is zhtw or the cell is a NULL/-1 marker.
						ref_obj.skillDescrip = tmpSplitStr[j];
						if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							Attribute[] attrArr = Attribute.GetCustomAttributes(iFieldInfos[j]);
							if (tmpSplitStr[j].ToUpper().Equals("NULL") || tmpSplitStr[j].ToUpper().Equals("-1"))
							{
								continue;
							}
							foreach (Attribute tmpAttr in attrArr)
							{
								if (tmpAttr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.skillDescrip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSplitStr[j]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemAbilityData , field：skillDescrip , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 5 :
					try
					{
						ref_obj.compoundWeight = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemAbilityData , field：compoundWeight , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				// Reached once for each cell past index 5, so an eight-cell row logs this error
				// twice.
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
    }
}
//===================================================================
//                                                      Game data table
//===================================================================
public partial class GemCompoundData
{
	public int gemCompoundID;
	public GemTypeData materialGem;
	public int amount;
	public GemTypeData compoundGem;
	
	/// <summary>
	/// Same header-then-rows flow as the other tables. A GemCompoundData gets only its ID and
	/// amount from the text.
	/// </summary>
	public static GemCompoundData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GemCompoundData> listData = new List<GemCompoundData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GemCompoundData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GemCompoundData _data = new GemCompoundData();
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// Four columns by position. Cells 0 and 2 are parsed as ints, while cells 1 and 3 are gem
    /// references set to null without reading the cell.
    /// </summary>
    private static void SetField(ref GemCompoundData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.gemCompoundID = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemCompoundData , field：gemCompoundID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.materialGem = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemCompoundData , field：materialGem , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 2 :
					try
					{
						// A non-numeric amount is logged and leaves amount at 0 while the rest of
						// the row still loads.
						ref_obj.amount = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemCompoundData , field：amount , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 3 :
					try
					{
						ref_obj.compoundGem = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemCompoundData , field：compoundGem , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				// A fifth or later cell lands here and logs one column-count error per extra cell.
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
    }
}
//===================================================================
//                                                      Game data table
//===================================================================
public partial class GemTypeData
{
	public int gemTypeID;
	public ItemData itemID;
	public int quality;
	public int color;
	public int starRank;
	/// <summary>
	/// Stays null when its cell fails to parse or the row stops before column 5.
	/// </summary>
	public int[] gemTypeGroup;
	public int[] ablittyAdjust;
	public ItemData costItem1;
	public int amount1;
	public ItemData costItem2;
	public int amount2;
	
	/// <summary>
	/// Builds GemTypeData rows the same way; any row may leave its reference fields null, since
	/// SetField never fills them.
	/// </summary>
	public static GemTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GemTypeData> listData = new List<GemTypeData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GemTypeData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GemTypeData _data = new GemTypeData();
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// Eleven positional columns, 0 to 10. Ints and int arrays are parsed from the cells, and the
    /// item references at 1, 7 and 9 are set to null.
    /// </summary>
    private static void SetField(ref GemTypeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.gemTypeID = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：gemTypeID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.itemID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：itemID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 2 :
					try
					{
						ref_obj.quality = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：quality , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 3 :
					try
					{
						ref_obj.color = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：color , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 4 :
					try
					{
						ref_obj.starRank = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：starRank , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 5 :
					try
					{
						// Splits the cell on each character of settingsSplitterOfArraySymbol, and
						// every piece must parse. A cell of two pieces, 3 and 7, gives {3, 7}. An
						// empty cell splits into one empty piece, which int.Parse rejects, so the
						// error is logged.
						string[] tmpArray = tmpSplitStr[j].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] _gemTypeGroup = new int[tmpArray.Length];
						for (int i_Array = 0; i_Array < tmpArray.Length; i_Array++)
						{
							_gemTypeGroup[i_Array] = int.Parse(tmpArray[i_Array]);
						}
						// Assigned only after every piece has parsed, so one bad piece leaves the
						// field as it was (null on a fresh object) rather than half filled.
						ref_obj.gemTypeGroup = _gemTypeGroup;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：gemTypeGroup , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 6 :
					try
					{
						string[] tmpArray = tmpSplitStr[j].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] _ablittyAdjust = new int[tmpArray.Length];
						for (int i_Array = 0; i_Array < tmpArray.Length; i_Array++)
						{
							_ablittyAdjust[i_Array] = int.Parse(tmpArray[i_Array]);
						}
						ref_obj.ablittyAdjust = _ablittyAdjust;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：ablittyAdjust , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 7 :
					try
					{
						// Set to null without reading the cell; IsUnloadUseItme and
						// IsUnloadUseOneItme test exactly this field.
						ref_obj.costItem1 = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：costItem1 , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 8 :
					try
					{
						// Parsed independently of costItem1, so a row can carry an amount for a
						// cost item that is null.
						ref_obj.amount1 = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：amount1 , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 9 :
					try
					{
						ref_obj.costItem2 = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：costItem2 , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 10 :
					try
					{
						ref_obj.amount2 = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GemTypeData , field：amount2 , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				// Any twelfth or later cell logs a column-count error here.
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
    }
}
public partial class GemTypeData
{
    public string IconAsset
    {
        get
        {
            // Reads through itemID, so itemID must be non-null or a NullReferenceException is
            // thrown.
            return itemID.iconAssetID;
        }
    }

    public string Name_Format
    {
        get
        {
            // Like IconAsset, needs itemID to be set before the call.
            return itemID.name;
        }
    }

    /// <summary>
    /// 是否可拆解出物品
    /// </summary>
    public bool IsUnloadUseItme()
    {
        // True when at least one cost reference is set; neither amount1 nor amount2 is checked.
        return costItem1 != null || costItem2 != null;
    }
    /// <summary>
    /// 拆解出要用的物品
    /// </summary>
    public bool IsUnloadUseOneItme(out Item iOut_CostItem)
    {
        // Gives true only when exactly one cost reference is set, and the out Item is built from
        // that one. With both set or neither set, the out value stays null and the result is
        // false. Example: costItem1 set and costItem2 null yields an Item with costItem1's itemID
        // and amount1.
        iOut_CostItem = null;
        if (costItem1 != null && costItem2 == null)
        {
            iOut_CostItem = GetCostItme1();
        }
        else if (costItem2 != null && costItem1 == null)
        {
            iOut_CostItem = GetCostItme2();
        }

        return iOut_CostItem != null;
    }
    public Item GetCostItme1()
    {
        // Makes a new Item on every call from costItem1's itemID and amount1; costItem1 must be
        // non-null.
        return new Item(costItem1.itemID, amount1);
    }
    public Item GetCostItme2()
    {
        // Same as GetCostItme1 but from costItem2 and amount2, and costItem2 must be non-null.
        return new Item(costItem2.itemID, amount2);
    }

    public bool IsSameItemID(ItemData iItemSetting)
    {
        // Compares this gem's item ID with the given ItemData's itemID through Equals; itemID and
        // iItemSetting must both be non-null.
        return itemID.itemID.Equals(iItemSetting.itemID);
    }

    public Item ToItem()
    {
        // Always yields a quantity of 1 of this gem's item, and needs itemID set.
        return new Item(itemID.itemID, 1);
    }
}
//===================================================================
//                                                      Game data table
//===================================================================
public partial class GiftPackageTypeData
{
	public int typeID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string name;
	
	/// <summary>
	/// Two columns, typeID then name. A row with a third cell logs the column-count error once for
	/// it.
	/// </summary>
	public static GiftPackageTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GiftPackageTypeData> listData = new List<GiftPackageTypeData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GiftPackageTypeData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GiftPackageTypeData _data = new GiftPackageTypeData();
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// The name column goes through the same language step as the other tables: no conversion under
    /// zhtw or for a NULL/-1 marker.
    /// </summary>
    private static void SetField(ref GiftPackageTypeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.typeID = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GiftPackageTypeData , field：typeID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.name = tmpSplitStr[j];
						if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							Attribute[] attrArr = Attribute.GetCustomAttributes(iFieldInfos[j]);
							if (tmpSplitStr[j].ToUpper().Equals("NULL") || tmpSplitStr[j].ToUpper().Equals("-1"))
							{
								continue;
							}
							foreach (Attribute tmpAttr in attrArr)
							{
								if (tmpAttr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSplitStr[j]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GiftPackageTypeData , field：name , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
    }
}
//===================================================================
//                                                      Game data table
//===================================================================
public partial class GoddessBufferData
{
	public int buffID;
	/// <summary>
	/// Set to null by SetField; column 1's text is not read.
	/// </summary>
	public PropertyTypeData properityID;
	public int baseValue;
	public int growthValue;
	
	public static GoddessBufferData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GoddessBufferData> listData = new List<GoddessBufferData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GoddessBufferData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GoddessBufferData _data = new GoddessBufferData();
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// Four positional columns. Cells 0, 2 and 3 are parsed as ints, and cell 1 is the property
    /// reference set to null.
    /// </summary>
    private static void SetField(ref GoddessBufferData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.buffID = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessBufferData , field：buffID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.properityID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessBufferData , field：properityID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 2 :
					try
					{
						ref_obj.baseValue = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessBufferData , field：baseValue , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 3 :
					try
					{
						ref_obj.growthValue = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessBufferData , field：growthValue , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
    }
}
//===================================================================
//                                                      Game data table
//===================================================================
public partial class GoddessData
{
	public int goddessID;
	/// <summary>
	/// Declared without LanguageCheckAttribute, so when column 1's FieldInfo is this field,
	/// SetField keeps the raw text in every language.
	/// </summary>
	public string goddessName;
	/// <summary>
	/// AssetIDCheck does not pass the LanguageCheckAttribute test in SetField. If the column
	/// FieldInfos match these fields, the icon and picture cells run through the language code but
	/// keep their raw text.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string goddessIcon;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string goddesssPic;
	public int unlockgoddessLv;
	public int unlockPlayerLv;
	public StageSectionData unlockStage;
	public int unlockOwnRoles;
	/// <summary>
	/// The four buff slots are read in order by GetGoddessBuff, and SetField sets each of them to
	/// null.
	/// </summary>
	public GoddessBufferData goddessBuff1ID;
	public GoddessBufferData goddessBuff2ID;
	public GoddessBufferData goddessBuff3ID;
	public GoddessBufferData goddessBuff4ID;
	
	/// <summary>
	/// Same loader flow; every returned GoddessData has unlockStage and its four buff slots null
	/// after this call.
	/// </summary>
	public static GoddessData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GoddessData> listData = new List<GoddessData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GoddessData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GoddessData _data = new GoddessData();
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// Twelve positional columns: ID, three text cells, three unlock ints with the stage reference
    /// between them, then four buff references set to null.
    /// </summary>
    private static void SetField(ref GoddessData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.goddessID = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.goddessName = tmpSplitStr[j];
						if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							Attribute[] attrArr = Attribute.GetCustomAttributes(iFieldInfos[j]);
							if (tmpSplitStr[j].ToUpper().Equals("NULL") || tmpSplitStr[j].ToUpper().Equals("-1"))
							{
								continue;
							}
							foreach (Attribute tmpAttr in attrArr)
							{
								if (tmpAttr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.goddessName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSplitStr[j]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessName , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 2 :
					try
					{
						// An asset ID cell also takes the language branch; a NULL or -1 marker
						// skips it and is stored as written.
						ref_obj.goddessIcon = tmpSplitStr[j];
						if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							Attribute[] attrArr = Attribute.GetCustomAttributes(iFieldInfos[j]);
							if (tmpSplitStr[j].ToUpper().Equals("NULL") || tmpSplitStr[j].ToUpper().Equals("-1"))
							{
								continue;
							}
							foreach (Attribute tmpAttr in attrArr)
							{
								if (tmpAttr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.goddessIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSplitStr[j]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessIcon , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 3 :
					try
					{
						ref_obj.goddesssPic = tmpSplitStr[j];
						if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
						{
							Attribute[] attrArr = Attribute.GetCustomAttributes(iFieldInfos[j]);
							if (tmpSplitStr[j].ToUpper().Equals("NULL") || tmpSplitStr[j].ToUpper().Equals("-1"))
							{
								continue;
							}
							foreach (Attribute tmpAttr in attrArr)
							{
								if (tmpAttr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.goddesssPic = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSplitStr[j]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddesssPic , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 4 :
					try
					{
						ref_obj.unlockgoddessLv = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：unlockgoddessLv , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 5 :
					try
					{
						ref_obj.unlockPlayerLv = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：unlockPlayerLv , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 6 :
					try
					{
						// The stage reference is set to null without reading the cell, while the
						// unlock ints on either side are parsed.
						ref_obj.unlockStage = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：unlockStage , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 7 :
					try
					{
						ref_obj.unlockOwnRoles = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：unlockOwnRoles , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 8 :
					try
					{
						// Like the other three buff columns, this slot is set to null, so
						// GetGoddessBuff on a record built only by this loader returns an empty
						// list.
						ref_obj.goddessBuff1ID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessBuff1ID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 9 :
					try
					{
						ref_obj.goddessBuff2ID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessBuff2ID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 10 :
					try
					{
						ref_obj.goddessBuff3ID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessBuff3ID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 11 :
					try
					{
						ref_obj.goddessBuff4ID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessData , field：goddessBuff4ID , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
public partial class GoddessData
{
    /// <summary>
    /// One list per GoddessData, reused by every GetGoddessBuff call instead of making a new one.
    /// </summary>
    private List<GoddessBufferData> _tmp = new List<GoddessBufferData>();
    
    public List<GoddessBufferData> GetGoddessBuff()
    {
        // Clearing the shared list changes any list returned earlier, so a caller that keeps the
        // buffs across calls must copy them.
        _tmp.Clear();

        // Non-null slots are added in order 1 to 4. With only buff 2 and buff 4 set, the list is
        // [buff2, buff4], and the count is always 0 to 4.
        if (goddessBuff1ID != null)
        {
            _tmp.Add(goddessBuff1ID);
        }
        if (goddessBuff2ID != null)
        {
            _tmp.Add(goddessBuff2ID);
        }
        if (goddessBuff3ID != null)
        {
            _tmp.Add(goddessBuff3ID);
        }
        if (goddessBuff4ID != null)
        {
            _tmp.Add(goddessBuff4ID);
        }

        return _tmp;
    }
}
//===================================================================
//                                                      Game data table
//===================================================================
public partial class GoddessExpData
{
	public int LV;
	public int expSum;
	
	/// <summary>
	/// Builds one GoddessExpData per line after the header, in file order; the code does not sort
	/// rows or check for duplicate levels.
	/// </summary>
	public static GoddessExpData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<GoddessExpData> listData = new List<GoddessExpData>();
		string[] lineSplit = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GoddessExpData), lineSplit[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lineSplit.Length; i++)
		{
			GoddessExpData _data = new GoddessExpData();
			SetField(ref _data, fieldNames, fieldInfos, lineSplit[i]);
			listData.Add(_data);
		}
		return listData.ToArray();
    }
    /// <summary>
    /// Two int columns, LV then expSum; a bad cell is logged and left at 0, and a third cell logs
    /// the column-count error.
    /// </summary>
    private static void SetField(ref GoddessExpData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tmpSplitStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < tmpSplitStr.Length; j++)
		{
			switch (j)
			{
				case 0 :
					try
					{
						ref_obj.LV = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessExpData , field：LV , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				case 1 :
					try
					{
						ref_obj.expSum = int.Parse(tmpSplitStr[j]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：GoddessExpData , field：expSum , value = {0} , Error：{1}", tmpSplitStr[j].ToString(), ex.ToString());
					}
					break;
				default :
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
