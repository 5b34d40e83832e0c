/*
 * Turns a settings text into BBQData records that hold only a timeSlotID. The first line is the
 * header, and each later line becomes one record whose first cell is parsed as an int; a parse
 * failure is logged and leaves the field at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BBQData
{
	public int timeSlotID;
	public static BBQData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<BBQData> lResult = new List<BBQData>();
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(BBQData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Begins at 1 so the header line is never parsed as data.
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			BBQData lObj = new BBQData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	static void SetField(ref BBQData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// A non-numeric or empty cell throws here and is logged, leaving
						// timeSlotID at 0.
						ref_obj.timeSlotID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：BBQData , field：timeSlotID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// Every cell past the first lands here; a row with three cells logs two mismatch
				// errors.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
