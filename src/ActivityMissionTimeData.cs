/*
 * Loads ActivityMissionTimeData rows from a settings table and turns each row's date and time text
 * into DateTime values on demand. InstantiateObjBySwitchCaseEnumAll and SetField fill timeGroupID
 * and the four strings by column position, logging bad cells. DateTime_Start and DateTime_End call
 * ToDateTime with the stored strings on first read and cache the result in a private field. Once a
 * value is cached, later edits to the strings are not picked up.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class ActivityMissionTimeData
{
	public int timeGroupID;
	public string startDate;
	public string endDate;
	public string startTime;
	public string endTime;

	/// <summary>
	/// A default DateTime (Ticks 0) marks a value the lazy properties have not computed yet.
	/// </summary>
	private DateTime m_dateTime_Start;
	private DateTime m_dateTime_End;

	public ActivityMissionTimeData () {}

	static public ActivityMissionTimeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ActivityMissionTimeData> tList = new List<ActivityMissionTimeData>();
		string[] tLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] tFieldNames = tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ActivityMissionTimeData), tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int j = 1; j < tLines.Length; j++)
		{
			ActivityMissionTimeData tData = new ActivityMissionTimeData();
			SetField(ref tData, tFieldNames, tFieldInfos, tLines[j]);
			tList.Add(tData);
		}
		return tList.ToArray();
	}

	/// <summary>
	/// Column 0 is the int timeGroupID; columns 1 to 4 are kept as text for ToDateTime.
	/// </summary>
	static private void SetField(ref ActivityMissionTimeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tTokenStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tTokenStr.Length; i++)
		{
			switch (i)
			{
				case 0:
					try
					{
						ref_obj.timeGroupID = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActivityMissionTimeData , field：timeGroupID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.startDate = tTokenStr[i];
						// zhtw skips the conversion loop and keeps the cell as read.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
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
						Debug.LogErrorFormat("excel：ActivityMissionTimeData , field：startDate , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 2:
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
						Debug.LogErrorFormat("excel：ActivityMissionTimeData , field：endDate , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 3:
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
						Debug.LogErrorFormat("excel：ActivityMissionTimeData , field：startTime , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 4:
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
						Debug.LogErrorFormat("excel：ActivityMissionTimeData , field：endTime , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;

				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}

	/// <summary>
	/// Builds a DateTime from a year-month-day date and an hour:minute:second time. Only the text
	/// before the first space of iDate is used, so a time part trailing the date is ignored. Parse
	/// errors are not caught here and reach the property's caller.
	/// </summary>
	private DateTime ToDateTime(string iDate, string iTime)
	{
		int[] tTimeValues = new int[3];
		// A time cell equal to RPS_Const.NullDataOnSetting leaves hour, minute and second at 0,
		// giving midnight of the date.
		if (!iTime.Equals(RPS_Const.NullDataOnSetting.ToString()))
		{
			// Needs at least three parts: 12:30:45 gives 12, 30, 45, while 12:30 throws
			// IndexOutOfRangeException; extra parts are ignored.
			string[] tTime = iTime.Split(':');
			for (int i = 0; i < tTimeValues.Length; i++)
			{
				tTimeValues[i] = int.Parse(tTime[i]);
			}
		}
		string[] tDates = iDate.Split(' ')[0].Split('-');
		// Out-of-range parts, such as month 13, make the DateTime constructor throw
		// ArgumentOutOfRangeException.
		return new DateTime(int.Parse(tDates[0]), int.Parse(tDates[1]), int.Parse(tDates[2]), tTimeValues[0], tTimeValues[1], tTimeValues[2]);
	}

	public DateTime DateTime_Start {
		get {
			// Ticks 0 doubles as the unset marker, so a parsed result equal to DateTime.MinValue
			// is recomputed on each read.
			if (m_dateTime_Start.Ticks == default(long))
			{
				m_dateTime_Start = ToDateTime(startDate, startTime);
			}
			return m_dateTime_Start;
		}
	}
	public DateTime DateTime_End {
		get {
			// Same lazy scheme as DateTime_Start, using endDate and endTime.
			if (m_dateTime_End.Ticks == default(long))
			{
				m_dateTime_End = ToDateTime(endDate, endTime);
			}
			return m_dateTime_End;
		}
	}
}
