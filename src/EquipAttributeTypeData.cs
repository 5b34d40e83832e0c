/*
 * Turns delimited table text into an array of EquipAttributeTypeData records, one per line after
 * the header. InstantiateObjBySwitchCaseEnumAll splits the first line into column names and gets a
 * FieldInfo array for them from Utility.GetFieldInfos_AndCheckFieldNames_Settings. It then hands
 * each remaining line to SetField, which splits it by the same separator and assigns cells to
 * fields by column index through a switch. Only the name column can be rewritten through
 * LanguageModule; every other column goes through int.Parse.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One row of the equipment attribute type table, with up to four salvage item and rate pairs
/// filled by column position.
/// </summary>
public class EquipAttributeTypeData
{
	/// <summary>
	/// Parsed from column 0; nothing here checks it for uniqueness, so repeated IDs produce
	/// separate records.
	/// </summary>
	public int equipAttributeTypeID;

	/// <summary>
	/// Holds the raw cell text, or LanguageModule's conversion of it outside zhtw; without this
	/// attribute that conversion would not run.
	/// </summary>
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string equipAttributeTypeName;

	/// <summary>
	/// Columns 2 through 9 hold four item and rate pairs in item-then-rate order, so item N sits at
	/// column 2N and its rate at 2N+1; for example, salvageGainItem4 is column 8 and itemGainRate4
	/// is column 9.
	/// </summary>
	public int salvageGainItem;

	public int itemGainRate;

	public int salvageGainItem2;

	public int itemGainRate2;

	public int salvageGainItem3;

	public int itemGainRate3;

	public int salvageGainItem4;

	public int itemGainRate4;

	public static EquipAttributeTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EquipAttributeTypeData> list = new List<EquipAttributeTypeData>();
		// lines[0] is read directly below, so the parsed text needs at least the header line.
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The FieldInfo array must match header column order, because SetField picks attributes
		// from it by index.
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipAttributeTypeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Starts at 1 to skip the header, so header-only text returns an empty array.
		for (int i = 1; i < lines.Length; i++)
		{
			EquipAttributeTypeData item = new EquipAttributeTypeData();
			// Failed cells are logged and left at default; the record is kept regardless.
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	private static void SetField(ref EquipAttributeTypeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// Each character of the separator string splits on its own, and adjacent separators give
		// an empty cell; with ',' the line "5,,7" yields "5", "", "7", so the name column gets an
		// empty string.
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{
					ref_obj.equipAttributeTypeID = int.Parse(tokens[i]);
				}
				catch (Exception ex9)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：equipAttributeTypeID , value = {0} , Error：{1}", tokens[i].ToString(), ex9.ToString());
				}
				break;
			case 1:
				try
				{
					ref_obj.equipAttributeTypeName = tokens[i];
					// zhtw keeps the raw cell text and skips translation.
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
						// This break leaves the switch, not the for loop, so columns 2 onward are
						// still parsed.
						break;
					}
					// Translation only happens when the field at this column index has
					// LanguageCheckAttribute, as equipAttributeTypeName does.
					object[] customAttributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
					// The check below compares exact types, so an attribute derived from
					// LanguageCheckAttribute would not trigger conversion.
					foreach (object obj in customAttributes)
					{
						// NULL and -1, compared case-insensitively, are kept as literal markers.
						if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && obj.GetType() == typeof(LanguageCheckAttribute))
						{
							// The converter is always given the raw cell, never a previously
							// converted result.
							ref_obj.equipAttributeTypeName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：equipAttributeTypeName , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			case 2:
				try
				{
					ref_obj.salvageGainItem = int.Parse(tokens[i]);
				}
				catch (Exception ex7)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：salvageGainItem , value = {0} , Error：{1}", tokens[i].ToString(), ex7.ToString());
				}
				break;
			case 3:
				try
				{
					// int.Parse throws OverflowException for values beyond int's range, such as
					// 3000000000; the catch logs it and the rate stays 0.
					ref_obj.itemGainRate = int.Parse(tokens[i]);
				}
				catch (Exception ex6)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：itemGainRate , value = {0} , Error：{1}", tokens[i].ToString(), ex6.ToString());
				}
				break;
			case 4:
				try
				{
					ref_obj.salvageGainItem2 = int.Parse(tokens[i]);
				}
				catch (Exception ex5)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：salvageGainItem2 , value = {0} , Error：{1}", tokens[i].ToString(), ex5.ToString());
				}
				break;
			case 5:
				try
				{
					ref_obj.itemGainRate2 = int.Parse(tokens[i]);
				}
				catch (Exception ex4)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：itemGainRate2 , value = {0} , Error：{1}", tokens[i].ToString(), ex4.ToString());
				}
				break;
			case 6:
				try
				{
					ref_obj.salvageGainItem3 = int.Parse(tokens[i]);
				}
				catch (Exception ex3)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：salvageGainItem3 , value = {0} , Error：{1}", tokens[i].ToString(), ex3.ToString());
				}
				break;
			case 7:
				try
				{
					ref_obj.itemGainRate3 = int.Parse(tokens[i]);
				}
				catch (Exception ex2)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：itemGainRate3 , value = {0} , Error：{1}", tokens[i].ToString(), ex2.ToString());
				}
				break;
			case 8:
				try
				{
					ref_obj.salvageGainItem4 = int.Parse(tokens[i]);
				}
				catch (Exception ex4)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：salvageGainItem4 , value = {0} , Error：{1}", tokens[i].ToString(), ex4.ToString());
				}
				break;
			case 9:
				try
				{
					ref_obj.itemGainRate4 = int.Parse(tokens[i]);
				}
				catch (Exception ex3)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipAttributeTypeData , field：itemGainRate4 , value = {0} , Error：{1}", tokens[i].ToString(), ex3.ToString());
				}
				break;
			default:
				// Logged once per surplus cell beyond the ten expected columns.
				UnityEngine.Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
