/*
 * Loads CeremonyPageData rows, an int ID plus a page name, from a settings text with a header
 * line. Each data line is split and matched by position. The name is converted to the current
 * language outside zhtw and kept raw otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CeremonyPageData
{
	public int ceremonyPageID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string pageName;
	public static CeremonyPageData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<CeremonyPageData> lResult = new List<CeremonyPageData>();
		// If this yields no lines, the [0] access on the next line throws.
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// The FieldInfo at index 1 supplies pageName's LanguageCheck attribute, so the header
		// columns must be in field order.
		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CeremonyPageData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			CeremonyPageData lObj = new CeremonyPageData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	static void SetField(ref CeremonyPageData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// A failed parse is logged and leaves ceremonyPageID at 0; the row is
						// still added.
						ref_obj.ceremonyPageID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyPageData , field：ceremonyPageID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 1:
					try
					{
						// The raw text is stored first, so it stays when the language is zhtw or
						// the conversion throws.
						ref_obj.pageName = lFieldDatas[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
						}
						else
						{
							foreach (var x in iFieldInfos[i].GetCustomAttributes(true))
							{
								// Cells reading NULL in any letter case, or exactly -1, skip
								// conversion and keep the raw text.
								if (lFieldDatas[i].ToUpper().Equals("NULL") || lFieldDatas[i].ToUpper().Equals("-1")) continue;
								if (x.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.pageName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyPageData , field：pageName , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// A third or later cell logs one mismatch error each.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
