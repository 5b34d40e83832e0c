/*
 * Builds an array of EquipBreakDownData records from delimited table text, one record per line
 * after the header. InstantiateObjBySwitchCaseEnumAll reads the header for the field check, and
 * SetField then fills each new record by column position, running int.Parse on all seven columns,
 * each inside its own try block. A cell that fails to parse is logged with its text and exception,
 * and the field keeps 0, so one bad cell does not stop the rest of the row or the table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One row of the equipment breakdown table keyed by tier and enhancement level, with one amount
/// per quality colour.
/// </summary>
public class EquipBreakDownData
{
	/// <summary>
	/// Columns 0 and 1 identify the row; nothing here rejects a repeated tier and level pair, so
	/// duplicates become separate records.
	/// </summary>
	public int equipTier;

	public int enhnLV;

	/// <summary>
	/// dismantleWhite through dismantleGold come from columns 2 to 6 in declaration order.
	/// </summary>
	public int dismantleWhite;

	public int dismantleGreen;

	public int dismantleBlue;

	public int dismantlePurp;

	public int dismantleGold;

	public static EquipBreakDownData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EquipBreakDownData> list = new List<EquipBreakDownData>();
		// lines[0] is read directly, so the parsed text needs at least one line.
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The header check receives the column names; the fields below are still assigned by
		// position.
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipBreakDownData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// If a data line is empty, splitting it gives one empty cell whose int.Parse failure is
		// logged, and a record with every field 0 is still added.
		for (int i = 1; i < lines.Length; i++)
		{
			EquipBreakDownData item = new EquipBreakDownData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	private static void SetField(ref EquipBreakDownData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// A row with fewer cells leaves the remaining amounts at 0; extra cells are logged by the
		// default branch.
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
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：equipTier , value = {0} , Error：{1}", tokens[i].ToString(), ex7.ToString());
				}
				break;
			case 1:
				try
				{
					// int.Parse accepts a leading sign and surrounding spaces, so " -2 " becomes
					// -2; nothing here limits the level to a range.
					ref_obj.enhnLV = int.Parse(tokens[i]);
				}
				catch (Exception ex6)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：enhnLV , value = {0} , Error：{1}", tokens[i].ToString(), ex6.ToString());
				}
				break;
			case 2:
				try
				{
					// Non-numeric or empty cells throw in int.Parse; the error is logged and the
					// amount stays 0.
					ref_obj.dismantleWhite = int.Parse(tokens[i]);
				}
				catch (Exception ex5)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：dismantleWhite , value = {0} , Error：{1}", tokens[i].ToString(), ex5.ToString());
				}
				break;
			case 3:
				try
				{
					ref_obj.dismantleGreen = int.Parse(tokens[i]);
				}
				catch (Exception ex4)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：dismantleGreen , value = {0} , Error：{1}", tokens[i].ToString(), ex4.ToString());
				}
				break;
			case 4:
				try
				{
					ref_obj.dismantleBlue = int.Parse(tokens[i]);
				}
				catch (Exception ex3)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：dismantleBlue , value = {0} , Error：{1}", tokens[i].ToString(), ex3.ToString());
				}
				break;
			case 5:
				try
				{
					ref_obj.dismantlePurp = int.Parse(tokens[i]);
				}
				catch (Exception ex2)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：dismantlePurp , value = {0} , Error：{1}", tokens[i].ToString(), ex2.ToString());
				}
				break;
			case 6:
				try
				{
					ref_obj.dismantleGold = int.Parse(tokens[i]);
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EquipBreakDownData , field：dismantleGold , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			default:
				// Hit once per surplus cell; for example, a nine-cell row fills all seven fields
				// and then logs two errors.
				UnityEngine.Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
