/*
 * Builds an array of AstrolabeListData records from a delimited settings text. The first line
 * holds the column names and each later line holds one record. InstantiateObjBySwitchCaseEnumAll
 * splits the text into lines, resolves FieldInfo objects from the header, and passes each data
 * line to SetField, which fills fields by column position. Text cells on fields marked
 * LanguageCheck go through the language module unless the current language is zhtw. A cell that
 * fails to parse is logged and leaves its field at the default value, so loading carries on past
 * bad cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One table row; SetField fills columns 0 to 9 in the same order the fields are declared here.
/// </summary>
public class AstrolabeListData
{
	public int astrolabeID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string astrolabeName;
	public string resource;
	public string icon;
	public sbyte quality;
	public ItemData itemID;
	public SkillData triggerSkill;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string buffDesc;
	public List<AstrolabeInlayData> inlayHoleGroupID;
	public List<AstrolabeBuffData> buffGroupID;
	public static AstrolabeListData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<AstrolabeListData> lResult = new List<AstrolabeListData>();
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// The splitter string is passed as a char array, so every character in it acts as a
		// separator on its own.
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// SetField indexes this array by column number, so its order must follow the header
		// columns for the attribute check to look at the right field.
		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrolabeListData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Starts at 1 to skip the header; each remaining line yields exactly one object, even when
		// all its cells fail to parse.
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			AstrolabeListData lObj = new AstrolabeListData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	/// <summary>
	/// Cells map to fields by their position i, not by header name; a row with fewer cells leaves
	/// the trailing fields at 0 or null without any log.
	/// </summary>
	static void SetField(ref AstrolabeListData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// "1001" gives 1001; an empty or non-numeric cell throws FormatException
						// and one beyond int range throws OverflowException, both logged with
						// astrolabeID left at 0.
						ref_obj.astrolabeID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：astrolabeID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 1:
					try
					{
						// The raw text is stored first, so it remains when the language is zhtw,
						// when the cell is NULL or -1, or when the conversion throws.
						ref_obj.astrolabeName = lFieldDatas[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
						}
						else
						{
							foreach (var x in iFieldInfos[i].GetCustomAttributes(true))
							{
								// ToUpper makes "null" and "Null" match too; such cells keep their
								// raw text instead of being converted.
								if (lFieldDatas[i].ToUpper().Equals("NULL") || lFieldDatas[i].ToUpper().Equals("-1")) continue;
								if (x.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.astrolabeName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：astrolabeName , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 2:
					try
					{
						// resource has no LanguageCheck attribute, so the loop finds nothing to
						// convert and the raw cell text stays.
						ref_obj.resource = lFieldDatas[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
						}
						else
						{
							foreach (var x in iFieldInfos[i].GetCustomAttributes(true))
							{
								if (lFieldDatas[i].ToUpper().Equals("NULL") || lFieldDatas[i].ToUpper().Equals("-1")) continue;
								if (x.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.resource = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：resource , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 3:
					try
					{
						// Like resource, icon carries no LanguageCheck attribute and keeps the raw
						// cell text.
						ref_obj.icon = lFieldDatas[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
						}
						else
						{
							foreach (var x in iFieldInfos[i].GetCustomAttributes(true))
							{
								if (lFieldDatas[i].ToUpper().Equals("NULL") || lFieldDatas[i].ToUpper().Equals("-1")) continue;
								if (x.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.icon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：icon , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 4:
					try
					{
						// sbyte holds -128 to 127; a cell of "200" throws OverflowException, which
						// is logged and leaves quality at 0.
						ref_obj.quality = sbyte.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：quality , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 5:
					try
					{
						// The cell text is not read; itemID is set to null for every row whatever
						// the column holds, as are triggerSkill, inlayHoleGroupID and buffGroupID
						// below.
						ref_obj.itemID = null;
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：itemID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 6:
					try
					{
						ref_obj.triggerSkill = null;
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：triggerSkill , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 7:
					try
					{
						ref_obj.buffDesc = lFieldDatas[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
						}
						else
						{
							foreach (var x in iFieldInfos[i].GetCustomAttributes(true))
							{
								if (lFieldDatas[i].ToUpper().Equals("NULL") || lFieldDatas[i].ToUpper().Equals("-1")) continue;
								if (x.GetType() == typeof(LanguageCheckAttribute))
								{
									// buffDesc carries LanguageCheck, so outside zhtw it is
									// replaced by the converted text, as with astrolabeName.
									ref_obj.buffDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：buffDesc , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 8:
					try
					{
						ref_obj.inlayHoleGroupID = null;
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：inlayHoleGroupID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 9:
					try
					{
						ref_obj.buffGroupID = null;
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：AstrolabeListData , field：buffGroupID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// Index 10 and up means the row has more cells than the ten handled columns; each
				// extra cell logs one mismatch error and is otherwise ignored.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
