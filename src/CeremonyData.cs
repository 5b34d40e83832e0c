/*
 * Builds CeremonyData records from a settings text whose first line lists the columns. Each data
 * line is split and filled by position into eleven fields. ceremonyTitle is converted to the
 * current language outside zhtw; other text stays raw. Parse errors are logged per cell and leave
 * that field at its default, so a bad cell never drops the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Columns 0 to 10 map to these fields in declaration order.
/// </summary>
public class CeremonyData
{
	public int ceremonyID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string ceremonyTitle;
	public int questGroupID1;
	public int questGroupID2;
	public int questGroupID3;
	public int questGroupID4;
	public int questGroupID5;
	public int rewardItem;
	public int perPhasePercent;
	public int perPhaseIncrease;
	public string ceremonyBanner;
	public static CeremonyData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<CeremonyData> lResult = new List<CeremonyData>();
		// Zero lines from the parser would make the header access below throw.
		string[] lSettingsTextLineStrs = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] lFieldNames = lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// Indexed by column in SetField, so header order must match the field layout for the
		// attribute lookups to land on the right field.
		System.Reflection.FieldInfo[] lFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CeremonyData), lSettingsTextLineStrs[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lSettingsTextLineStrs.Length; ++i)
		{
			CeremonyData lObj = new CeremonyData();
			SetField(ref lObj, lFieldNames, lFieldInfos, lSettingsTextLineStrs[i]);
			lResult.Add(lObj);
		}

		return lResult.ToArray();
	}
	static void SetField(ref CeremonyData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] lFieldDatas = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < lFieldDatas.Length; ++i)
		{
			switch (i)
			{
				case 0:
					try
					{
						// A non-integer ID is logged and leaves ceremonyID at 0.
						ref_obj.ceremonyID = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：ceremonyID , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 1:
					try
					{
						// Raw text is stored first and kept for zhtw, for NULL or -1, or if the
						// conversion throws.
						ref_obj.ceremonyTitle = lFieldDatas[i];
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
									ref_obj.ceremonyTitle = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：ceremonyTitle , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 2:
					try
					{
						// questGroupID1 to questGroupID5 come from columns 2 to 6; an empty cell
						// in any of them logs an error and leaves that group at 0.
						ref_obj.questGroupID1 = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：questGroupID1 , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.questGroupID2 = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：questGroupID2 , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 4:
					try
					{
						ref_obj.questGroupID3 = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：questGroupID3 , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 5:
					try
					{
						ref_obj.questGroupID4 = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：questGroupID4 , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 6:
					try
					{
						ref_obj.questGroupID5 = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：questGroupID5 , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 7:
					try
					{
						// rewardItem is parsed as a plain int like the group IDs.
						ref_obj.rewardItem = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：rewardItem , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 8:
					try
					{
						// "15" gives 15; "1.5" is not an integer and throws FormatException,
						// logged with perPhasePercent left at 0.
						ref_obj.perPhasePercent = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：perPhasePercent , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 9:
					try
					{
						// Same int rules as perPhasePercent; failure leaves perPhaseIncrease at 0.
						ref_obj.perPhaseIncrease = int.Parse(lFieldDatas[i]);
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：perPhaseIncrease , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				case 10:
					try
					{
						// ceremonyBanner has no LanguageCheck attribute, so the loop converts
						// nothing and the raw text stays.
						ref_obj.ceremonyBanner = lFieldDatas[i];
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
									ref_obj.ceremonyBanner = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lFieldDatas[i]);
								}
							}
						}
					}
					catch (Exception lEx)
					{
						Debug.LogErrorFormat("excel：CeremonyData , field：ceremonyBanner , value = {0} , Error：{1}", lFieldDatas[i].ToString(), lEx.ToString());
					}
					break;
				// A twelfth or later cell logs one mismatch error each and is otherwise ignored.
				default:
					Debug.LogError("資料數量與欄位數量不符"); break;
			} // switch (i)
		}// for (int i = 0; i < lFieldDatas.Length; ++i)
	}
}
