/*
 * Reads BattleSettingsData rows from a settings text with a header line. Each data line supplies
 * two int cells, battleSettingsID then value, parsed by position. A failed parse is logged and
 * leaves that field at 0 while the row is still added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleSettingsData
{
	public int battleSettingsID;
	public int value;
	public static BattleSettingsData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<BattleSettingsData> lResult = new List<BattleSettingsData>();
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// The header is split a second time here to resolve FieldInfos; SetField only receives
		// them.
		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(BattleSettingsData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			BattleSettingsData lObj = new BattleSettingsData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	static void SetField(ref BattleSettingsData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// "abc" throws FormatException, which is logged, and battleSettingsID
						// stays 0.
						ref_obj.battleSettingsID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：BattleSettingsData , field：battleSettingsID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 1:
					try
					{
						// Values outside int range throw OverflowException and leave value at 0.
						ref_obj.value = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：BattleSettingsData , field：value , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// More than two cells in a row logs one mismatch error for each extra cell.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
