/*
 * Loads BattleEncourangeData rows from a settings text whose first line names the columns. Each
 * data line is split into cells and matched to fields by position: two int columns, then a text
 * column. The text is converted for the current language unless that language is zhtw. Cells that
 * fail are logged and leave their field at the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleEncourangeData
{
	public int encourageID;
	public int encourageGroup;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string encourageWord;
	public static BattleEncourangeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<BattleEncourangeData> lResult = new List<BattleEncourangeData>();
		// An input that yields no lines makes the [0] index below throw out of this method.
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// SetField reads this array at index 2 for encourageWord's attributes, so the header order
		// must match the field order.
		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(BattleEncourangeData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			BattleEncourangeData lObj = new BattleEncourangeData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	static void SetField(ref BattleEncourangeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// Parse failures here and in encourageGroup are logged and leave the value
						// at 0; loading continues with the next cell.
						ref_obj.encourageID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：BattleEncourangeData , field：encourageID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.encourageGroup = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：BattleEncourangeData , field：encourageGroup , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 2:
					try
					{
						// The raw cell is assigned first, so zhtw, NULL or -1 cells, and a failing
						// conversion all leave the original text.
						ref_obj.encourageWord = lFieldDatas[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
						}
						else
						{
							foreach (var x in iFieldInfos[i].GetCustomAttributes(true))
							{
								// The check is case-insensitive for "null"; "-1" is compared as
								// text, so "-01" would still be converted.
								if (lFieldDatas[i].ToUpper().Equals("NULL") || lFieldDatas[i].ToUpper().Equals("-1")) continue;
								if (x.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.encourageWord = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：BattleEncourangeData , field：encourageWord , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// A fourth or later cell logs one mismatch error per extra cell.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
