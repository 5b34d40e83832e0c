/*
 * Loads DailyMissionActRewardData objects from a delimited text table, using the first line as a
 * header and making one object from each later line. Only dmActRewardID is read from the text; the
 * reward column is set to null, so no object carries rewards after loading.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class DailyMissionActRewardData
{
	public int dmActRewardID;

	public List<OtherRewardData> reward;

	/// <summary>
	/// Reads lines[0] without a check, so input that parses to no lines throws.
	/// </summary>
	public static DailyMissionActRewardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<DailyMissionActRewardData> list = new List<DailyMissionActRewardData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DailyMissionActRewardData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		DailyMissionActRewardData item;
		for (int i = 1; i < lines.Length; ++i)
		{
			item = new DailyMissionActRewardData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	private static void SetField(ref DailyMissionActRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length; ++i)
		{
			switch(i)
			{
			case 0:
			{
				try
				{
					// A non-integer ID is logged and leaves dmActRewardID at 0, so several bad
					// rows can share ID 0.
					ref_obj.dmActRewardID = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：DailyMissionActRewardData , field：dmActRewardID , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 1:
			{
				try
				{
					ref_obj.reward = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：DailyMissionActRewardData , field：reward , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			// Each token beyond the two known columns logs the mismatch error once.
			default:
			{
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
			}
		}
		return;
	}
}
