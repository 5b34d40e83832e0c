/*
 * Reads delimited table text into an array of EquipBreakPowderData records that have the same
 * seven integer columns, in the same order, as EquipBreakDownData.
 * InstantiateObjBySwitchCaseEnumAll treats the first line as the header, and SetField assigns each
 * following line's cells by index, parsing every one with int.Parse. Failures are caught per cell
 * and logged, so each data line still yields a record, even when some of its fields stay 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One row of the equipment breakdown powder table, laid out column for column like the breakdown
/// table.
/// </summary>
public class EquipBreakPowderData
{
	/// <summary>
	/// Tier and enhancement level come first, in columns 0 and 1, and the five amounts follow from
	/// column 2.
	/// </summary>
	public int equipTier;

	public int enhnLV;

	public int dismantleWhite;

	public int dismantleGreen;

	public int dismantleBlue;

	public int dismantlePurp;

	public int dismantleGold;

	public static EquipBreakPowderData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EquipBreakPowderData> list = new List<EquipBreakPowderData>();
		// The header is taken from lines[0] directly, so ParseToLines must return at least one
		// line.
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The header names go to the field check, but assignment below is purely positional.
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipBreakPowderData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Begins at 1 so the header never becomes a record; header-only text yields an empty
		// array.
		for (int i = 1; i < lines.Length; i++)
		{
			EquipBreakPowderData item = new EquipBreakPowderData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	private static void SetField(ref EquipBreakPowderData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// A trailing separator adds one empty last cell; seven values followed by a separator give
		// eight cells, and the empty eighth reaches the default branch and is logged.
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Short rows leave trailing amounts at 0; each surplus cell produces one logged error.
		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{
					ref_obj.equipTier = int.Parse(tokens[i]);
				}
				catch (Exception ex7)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：equipTier , value = {0} , Error：{1}", tokens[i].ToString(), ex7.ToString());
				}
				break;
			case 1:
				try
				{
					ref_obj.enhnLV = int.Parse(tokens[i]);
				}
				catch (Exception ex6)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：enhnLV , value = {0} , Error：{1}", tokens[i].ToString(), ex6.ToString());
				}
				break;
			case 2:
				try
				{
					// An empty or non-numeric cell makes int.Parse throw; it is logged and the
					// amount stays 0.
					ref_obj.dismantleWhite = int.Parse(tokens[i]);
				}
				catch (Exception ex5)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：dismantleWhite , value = {0} , Error：{1}", tokens[i].ToString(), ex5.ToString());
				}
				break;
			case 3:
				try
				{
					ref_obj.dismantleGreen = int.Parse(tokens[i]);
				}
				catch (Exception ex4)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：dismantleGreen , value = {0} , Error：{1}", tokens[i].ToString(), ex4.ToString());
				}
				break;
			case 4:
				try
				{
					ref_obj.dismantleBlue = int.Parse(tokens[i]);
				}
				catch (Exception ex3)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：dismantleBlue , value = {0} , Error：{1}", tokens[i].ToString(), ex3.ToString());
				}
				break;
			case 5:
				try
				{
					// A decimal such as "2.5" makes int.Parse throw FormatException, so the amount
					// stays 0 instead of being rounded.
					ref_obj.dismantlePurp = int.Parse(tokens[i]);
				}
				catch (Exception ex2)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：dismantlePurp , value = {0} , Error：{1}", tokens[i].ToString(), ex2.ToString());
				}
				break;
			case 6:
				try
				{
					ref_obj.dismantleGold = int.Parse(tokens[i]);
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakPowderData , field：dismantleGold , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			default:
				UnityEngine.Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
