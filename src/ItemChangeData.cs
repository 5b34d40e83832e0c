/*
 * Loads ItemChangeData rows from a settings text table. The header line is used to look up
 * FieldInfos, and every later line becomes one object whose four integer columns are parsed in
 * order: fromItemID, chgToObjID, minAmount, maxAmount. A parse failure is logged for that cell and
 * leaves the field at 0.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;


public class ItemChangeData
{
	public int fromItemID;
	public int chgToObjID;
	public int minAmount;
	public int maxAmount;

	#region InstantiateObjBySwitchCaseEnumAll
	/// <summary>
	/// Throws if the text yields no lines, because the header lines[0] is read first; a header-only
	/// text gives an empty array.
	/// </summary>
	public static ItemChangeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ItemChangeData> tList_ItemChangeData = new List<ItemChangeData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// checkFieldNames and get FieldInfos
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ItemChangeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// create all objects
		for (int i = 1; i < lines.Length; i++)
		{
			ItemChangeData t_ItemChangeData = new ItemChangeData();
			SetField(ref t_ItemChangeData, fieldNames, fieldInfos, lines[i]);
			tList_ItemChangeData.Add(t_ItemChangeData);
		}
		return tList_ItemChangeData.ToArray();
	}

	/// <summary>
	/// Maps tokens by position, so the table's column order must follow the case numbers; a fifth
	/// or later token falls to default and logs one mismatch per extra token.
	/// </summary>
	private static void SetField(ref ItemChangeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		for (int iTokenIndex = 0; iTokenIndex < tokens.Length; iTokenIndex++)
		{
			switch (iTokenIndex)
			{
				case 0: // fromItemID
					try
					{
						ref_obj.fromItemID = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemChangeData , field：fromItemID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 1: // chgToObjID
					try
					{
						ref_obj.chgToObjID = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemChangeData , field：chgToObjID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				// minAmount and maxAmount are parsed independently and nothing here compares them;
				// for example 5 and 2 load exactly as given.
				case 2: // minAmount
					try
					{
						ref_obj.minAmount = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemChangeData , field：minAmount , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 3: // maxAmount
					try
					{
						ref_obj.maxAmount = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemChangeData , field：maxAmount , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
	#endregion
}
