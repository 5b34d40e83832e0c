/*
 * Builds CeremonyQuestData records from a settings text whose first line names the columns. Each
 * data line is split into cells and filled by position into ten fields. Int columns are parsed;
 * text columns are stored raw, and questText is also converted outside zhtw. The page and
 * reward-pack columns are not read and are set to null. Any failing cell is logged and leaves its
 * field at the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Columns 0 to 9 map to these fields in declaration order.
/// </summary>
public class CeremonyQuestData
{
	public int ceremonyQuestID;
	public int questGroupID;
	public CeremonyPageData ceremonyPage;
	public int questOrder;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string questText;
	public string actionID;
	public string actionTarget;
	public int count;
	public List<OtherRewardData> rewardPack;
	public string swichToSystem;
	public static CeremonyQuestData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<CeremonyQuestData> lResult = new List<CeremonyQuestData>();
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// SetField reads attributes from this array by column index, so its order must follow the
		// header.
		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CeremonyQuestData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Each line after the header adds exactly one object, even one whose cells all failed to
		// parse.
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			CeremonyQuestData lObj = new CeremonyQuestData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	static void SetField(ref CeremonyQuestData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// Non-numeric IDs are logged and leave ceremonyQuestID at 0.
						ref_obj.ceremonyQuestID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：ceremonyQuestID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.questGroupID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：questGroupID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 2:
					try
					{
						// The cell text is ignored; ceremonyPage is null for every row.
						ref_obj.ceremonyPage = null;
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：ceremonyPage , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.questOrder = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：questOrder , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 4:
					try
					{
						// Raw text is kept for zhtw, for NULL or -1 cells, or if the conversion
						// throws; otherwise it is replaced.
						ref_obj.questText = lFieldDatas[i];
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
									ref_obj.questText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：questText , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 5:
					try
					{
						// actionID has no LanguageCheck attribute, so the raw cell text stays, as
						// it does for actionTarget and swichToSystem.
						ref_obj.actionID = lFieldDatas[i];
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
									ref_obj.actionID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：actionID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 6:
					try
					{
						ref_obj.actionTarget = lFieldDatas[i];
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
									ref_obj.actionTarget = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：actionTarget , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 7:
					try
					{
						// "3" gives 3; an empty cell throws FormatException, is logged, and count
						// stays 0.
						ref_obj.count = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：count , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 8:
					try
					{
						// The column is not parsed; rewardPack is null for every row.
						ref_obj.rewardPack = null;
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：rewardPack , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 9:
					try
					{
						ref_obj.swichToSystem = lFieldDatas[i];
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
									ref_obj.swichToSystem = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyQuestData , field：swichToSystem , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// An eleventh or later cell logs one mismatch error each and is dropped.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
