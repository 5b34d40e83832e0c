/*
 * Parses a settings table into ActivityIntervalRelationData rows of three columns: an int
 * activityDataID, a text excelFile and an int dataNummber. The header line yields the FieldInfos,
 * and SetField fills each later line by column position, logging and skipping any cell that does
 * not parse.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class ActivityIntervalRelationData
{
	public int activityDataID;
	public string excelFile;
	public int dataNummber;

	public ActivityIntervalRelationData () {}

	/// <summary>
	/// One instance per line after the header, returned in file order.
	/// </summary>
	static public ActivityIntervalRelationData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ActivityIntervalRelationData> tList = new List<ActivityIntervalRelationData>();
		string[] tLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] tFieldNames = tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ActivityIntervalRelationData), tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int j = 1; j < tLines.Length; j++)
		{
			ActivityIntervalRelationData tData = new ActivityIntervalRelationData();
			SetField(ref tData, tFieldNames, tFieldInfos, tLines[j]);
			tList.Add(tData);
		}
		return tList.ToArray();
	}

	static private void SetField(ref ActivityIntervalRelationData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tTokenStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tTokenStr.Length; i++)
		{
			switch (i)
			{
				case 0:
					try
					{
						// An int.Parse failure leaves activityDataID at 0 and is only logged.
						ref_obj.activityDataID = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityIntervalRelationData , field：activityDataID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.excelFile = tTokenStr[i];
						// Outside zhtw, excelFile is replaced with ConvertToTargetLanguage output
						// only when its FieldInfo carries LanguageCheck and the cell is not NULL
						// or -1.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.excelFile = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityIntervalRelationData , field：excelFile , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.dataNummber = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityIntervalRelationData , field：dataNummber , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;

				default:
					// Any token after column 2 lands here.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
