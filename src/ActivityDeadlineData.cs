/*
 * Loads ActivityDeadlineData rows from a delimited settings table. The header line is resolved to
 * FieldInfos, then SetField fills each later line's six columns by position. The two int columns
 * go through int.Parse, and the four date and time columns are stored as text, passing through
 * language conversion only outside zhtw and only if the column's FieldInfo carries LanguageCheck.
 * Any cell that fails is logged with its raw value and the field keeps its default.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class ActivityDeadlineData
{
	public int groupID;
	public int eventDeadlineID;
	/// <summary>
	/// Dates and times stay raw strings; nothing in this class parses them, so malformed values
	/// load without error.
	/// </summary>
	public string startDate;
	public string endDate;
	public string startTime;
	public string endTime;

	public ActivityDeadlineData () {}

	/// <summary>
	/// Row 0 is the header and never becomes data; a text whose only line is the header yields an
	/// empty array.
	/// </summary>
	static public ActivityDeadlineData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ActivityDeadlineData> tList = new List<ActivityDeadlineData>();
		string[] tLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] tFieldNames = tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// If this array is shorter than a row, iFieldInfos[i] throws inside the try of that text
		// case and is logged as a cell error after the raw token was already stored.
		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ActivityDeadlineData), tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int j = 1; j < tLines.Length; j++)
		{
			ActivityDeadlineData tData = new ActivityDeadlineData();
			SetField(ref tData, tFieldNames, tFieldInfos, tLines[j]);
			tList.Add(tData);
		}
		return tList.ToArray();
	}

	/// <summary>
	/// Columns map by position: 0 is groupID, 1 is eventDeadlineID, and 2 to 5 are the date and
	/// time text. A short row leaves the remaining fields at 0 or null without any log.
	/// </summary>
	static private void SetField(ref ActivityDeadlineData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tTokenStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tTokenStr.Length; i++)
		{
			switch (i)
			{
				case 0:
					try
					{
						// Blank or non-numeric text throws FormatException here; groupID then
						// stays 0 and the row is still added.
						ref_obj.groupID = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityDeadlineData , field：groupID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.eventDeadlineID = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityDeadlineData , field：eventDeadlineID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.startDate = tTokenStr[i];
						// zhtw keeps the raw cell; break exits the case from within the try.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							// Cells reading NULL or -1 in any letter case are left untranslated.
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.startDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityDeadlineData , field：startDate , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.endDate = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.endDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityDeadlineData , field：endDate , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 4:
					try
					{
						ref_obj.startTime = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.startTime = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityDeadlineData , field：startTime , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 5:
					try
					{
						ref_obj.endTime = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.endTime = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityDeadlineData , field：endTime , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;

				default:
					// Logged once per surplus token; the extra text is otherwise discarded.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
