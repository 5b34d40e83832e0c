/*
 * Loads ItemMateiralData rows, each holding only an itemID, from a settings text table with a
 * header line. Each later line is split and its first token parsed as int. A parse failure is
 * logged and leaves itemID at 0.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;


public class ItemMateiralData
{
	public int itemID;

	#region InstantiateObjBySwitchCaseEnumAll
	/// <summary>
	/// The text must yield at least the header line, which is read before any row; a header-only
	/// text returns an empty array.
	/// </summary>
	public static ItemMateiralData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ItemMateiralData> tList_ItemMateiralData = new List<ItemMateiralData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// checkFieldNames and get FieldInfos
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ItemMateiralData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// create all objects
		for (int i = 1; i < lines.Length; i++)
		{
			ItemMateiralData t_ItemMateiralData = new ItemMateiralData();
			SetField(ref t_ItemMateiralData, fieldNames, fieldInfos, lines[i]);
			tList_ItemMateiralData.Add(t_ItemMateiralData);
		}
		return tList_ItemMateiralData.ToArray();
	}

	private static void SetField(ref ItemMateiralData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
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
						Debug.LogErrorFormat("excel：ItemMateiralData , field：itemID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				// Any token after the first lands here, so a line with three tokens logs the
				// mismatch twice.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
	#endregion
}
