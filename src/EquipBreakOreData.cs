/*
 * Loads EquipBreakOreData rows from delimited text that has a header line followed by data lines.
 * The header is resolved against the class fields, and each later line is split and assigned to
 * fields strictly by column index in SetField. Column 3 holds a nested list that a second
 * delimiter splits into an int array. Parse errors are logged per cell and leave the field at its
 * default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class EquipBreakOreData
{
	public int equipTier;

	public int equipQuality;

	public int starNow;

	public int[] armorPart;

	public EquipAttributeTypeData attributeType;

	public ItemData materialItemID1;

	public int materialItemAmount1;

	public ItemData materialItemID2;

	public int materialItemAmount2;

	public static EquipBreakOreData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EquipBreakOreData> list = new List<EquipBreakOreData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipBreakOreData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++)
		{
			EquipBreakOreData item = new EquipBreakOreData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	private static void SetField(ref EquipBreakOreData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// A row shorter than nine columns leaves the remaining fields at their defaults; tokens
		// beyond nine columns reach the default case.
		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{
					ref_obj.equipTier = int.Parse(tokens[i]);
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：equipTier , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			case 1:
				try
				{
					ref_obj.equipQuality = int.Parse(tokens[i]);
				}
				catch (Exception ex7)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：equipQuality , value = {0} , Error：{1}", tokens[i].ToString(), ex7.ToString());
				}
				break;
			case 2:
				try
				{
					ref_obj.starNow = int.Parse(tokens[i]);
				}
				catch (Exception ex6)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：starNow , value = {0} , Error：{1}", tokens[i].ToString(), ex6.ToString());
				}
				break;
			case 3:
				try
				{
					// The cell is split again with the array delimiter, so a cell holding the
					// parts 1 and 4 becomes {1, 4}, and a cell with a single value gives a
					// one-element array.
					string[] partTokens = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					int[] armorParts = new int[partTokens.Length];
					for (int j = 0; j < partTokens.Length; j++)
					{
						armorParts[j] = int.Parse(partTokens[j]);
					}
					// The array is assigned only after every part parses, so one bad part, such as
					// an empty string left by a trailing delimiter, leaves armorPart null rather
					// than partly filled.
					ref_obj.armorPart = armorParts;
				}
				catch (Exception ex5)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：armorPart , value = {0} , Error：{1}", tokens[i].ToString(), ex5.ToString());
				}
				break;
			case 4:
				try
				{
					ref_obj.attributeType = null;
				}
				catch (Exception ex4)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：attributeType , value = {0} , Error：{1}", tokens[i].ToString(), ex4.ToString());
				}
				break;
			case 5:
				try
				{
					ref_obj.materialItemID1 = null;
				}
				catch (Exception ex3)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：materialItemID1 , value = {0} , Error：{1}", tokens[i].ToString(), ex3.ToString());
				}
				break;
			case 6:
				try
				{
					// A non-numeric or empty cell is logged here and the amount stays 0.
					ref_obj.materialItemAmount1 = int.Parse(tokens[i]);
				}
				catch (Exception ex2)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：materialItemAmount1 , value = {0} , Error：{1}", tokens[i].ToString(), ex2.ToString());
				}
				break;
			case 7:
				try
				{
					ref_obj.materialItemID2 = null;
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：materialItemID2 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
				}
				break;
			case 8:
				try
				{
					ref_obj.materialItemAmount2 = int.Parse(tokens[i]);
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakOreData , field：materialItemAmount2 , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			default:
				// Logged once for each token beyond index 8; those extra values are not stored.
				UnityEngine.Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
