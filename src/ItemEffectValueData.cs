/*
 * Loads ItemEffectValueData rows from a settings text table, one object per line after the header.
 * itemID and value are parsed as int. toItemID is an ItemData reference that the loader sets to
 * null without reading its token. Errors are logged for each cell and leave the field at its
 * default.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;


public class ItemEffectValueData
{
	public int itemID;
	public int value;
	public ItemData toItemID;

	#region InstantiateObjBySwitchCaseEnumAll
	/// <summary>
	/// The header line lines[0] is read first, so text yielding no lines throws; a header-only text
	/// returns an empty array.
	/// </summary>
	public static ItemEffectValueData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ItemEffectValueData> tList_ItemEffectValueData = new List<ItemEffectValueData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// checkFieldNames and get FieldInfos
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ItemEffectValueData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// create all objects
		for (int i = 1; i < lines.Length; i++)
		{
			ItemEffectValueData t_ItemEffectValueData = new ItemEffectValueData();
			SetField(ref t_ItemEffectValueData, fieldNames, fieldInfos, lines[i]);
			tList_ItemEffectValueData.Add(t_ItemEffectValueData);
		}
		return tList_ItemEffectValueData.ToArray();
	}

	/// <summary>
	/// Three columns by position; a fourth or later token logs a count mismatch and is ignored.
	/// </summary>
	private static void SetField(ref ItemEffectValueData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		for (int iTokenIndex = 0; iTokenIndex < tokens.Length; iTokenIndex++)
		{
			switch (iTokenIndex)
			{
				case 0: // itemID
					try
					{
						ref_obj.itemID = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemEffectValueData , field：itemID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 1: // value
					try
					{
						ref_obj.value = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemEffectValueData , field：value , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 2: // toItemID
					try
					{
						// The token is not read; the field is null after loading.
						ref_obj.toItemID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemEffectValueData , field：toItemID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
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
