/*
 * Parses delimited settings text into YimoDailyRewardData rows: the header line comes first, then
 * one object per line, with SetField mapping cells to five fields by position. Integer columns are
 * parsed with Int32.Parse, and errors are logged per cell. The camera name is copied as written.
 * The language check around it converts only fields tagged LanguageCheckAttribute, and this field
 * is not tagged that way.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class YimoDailyRewardData
{
	public Int32 dailyRewardID; //- 獎勵代號
	public Int32 killCount; //- 每日擊殺數量
	/// <summary>
	/// Its column is not read; killReward is null after loading.
	/// </summary>
	public OtherRewardData killReward; //- 每日擊殺獎勵
	/// <summary>
	/// This attribute is not LanguageCheckAttribute, so the language step in SetField leaves
	/// battleRoomInCamera as its raw cell text in every language.
	/// </summary>
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string battleRoomInCamera;
	public Int32 dailyRewardGroup;
	
	
	public YimoDailyRewardData()
	{
		
	}
	
	/// <summary>
	/// Empty text throws when lines[0] is read, and header-only text returns an empty array.
	/// </summary>
	public static YimoDailyRewardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		var tmpList = new List<YimoDailyRewardData>();
		
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
		string[] tmpFieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(YimoDailyRewardData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < lines.Length; ++i)
		{
			var tmpObj = new YimoDailyRewardData();
			YimoDailyRewardData.SetField(ref tmpObj, tmpFieldNames, tmpFieldInfos, lines[i]);
			tmpList.Add(tmpObj);
		}
		
		return tmpList.ToArray();
	}
	
	private static void SetField(ref YimoDailyRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tmpTokenArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// Cells map by index: 0 dailyRewardID, 1 killCount, 2 killReward, 3 battleRoomInCamera, 4
		// dailyRewardGroup. A sixth cell logs the count mismatch, and a three-cell row leaves
		// battleRoomInCamera null and dailyRewardGroup at 0.
		for (int i = 0; i < tmpTokenArr.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{ ref_obj.dailyRewardID = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoDailyRewardData , field：dailyRewardID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 1:
				try
				{ ref_obj.killCount = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoDailyRewardData , field：killCount , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 2:
				try
				{ ref_obj.killReward = null; }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoDailyRewardData , field：killReward , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }		
				break;
			case 3:
				try
				{ 
					ref_obj.battleRoomInCamera = tmpTokenArr[i];
					if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{/* do nothing */}
					else{
						var _attributes = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
						foreach (var tmpEachAttr in _attributes)
						{
							if(tmpTokenArr[i].ToUpper().Equals("NULL") || tmpTokenArr[i].ToUpper().Equals("-1"))
							{/* do nothing */}
							else
							if(tmpEachAttr.GetType() == typeof(LanguageCheckAttribute))
							{ ref_obj.battleRoomInCamera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoDailyRewardData , field：battleRoomInCamera , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 4:
				try
				{ ref_obj.dailyRewardGroup = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoDailyRewardData , field：dailyRewardGroup , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			default:
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
