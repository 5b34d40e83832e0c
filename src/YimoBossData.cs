/*
 * Loads YimoBossData rows from delimited settings text. The header line supplies field metadata,
 * and each later line becomes one object whose cells SetField assigns by position to fourteen
 * fields. Number cells go through Int32.Parse, and the two object-typed fields are set to null
 * rather than read. String cells are stored as written and, outside zhtw, replaced by
 * LanguageModule's conversion only for fields tagged LanguageCheckAttribute. Failures are logged
 * per cell, so a row is still added even when some of its fields stay at default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class YimoBossData
{
	public Int32 bossID;
	/// <summary>
	/// bossName is the only field of this class with LanguageCheckAttribute, so it is the only text
	/// cell SetField can convert to the target language. Without the attribute, the raw cell text
	/// is kept.
	/// </summary>
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string bossName; //- BOSS名稱
	public Int32 type; //- BOSS種類
	public string model; //- 模型名稱
	/// <summary>
	/// Not filled from its column; SetField sets it to null.
	/// </summary>
	public YimoPartData partGroup; //- 部位血量
	public string uiPartRootStr; //- 呼叫的UI
	public string sceneName; //- 場景名稱
	public string uiRTCamera; //- 左上角抓圖攝影機
	public string startDate; //- 活动開始日
	public string endDate; //- 活動關閉日
	public Int32 chance; //- 挑戰次數
	public Int32 hideBOSSID;
	public string url;
	/// <summary>
	/// Like partGroup, its column is skipped and the field is null after loading.
	/// </summary>
	public YimoDailyRewardData dailyRewardGroup; //- 擊殺Boss獎勵
	
	
	public YimoBossData()
	{
		
	}
	
	/// <summary>
	/// Data lines become objects in order, so index k of the returned array holds lines[k + 1], and
	/// the header itself produces no boss.
	/// </summary>
	public static YimoBossData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		var tmpList = new List<YimoBossData>();
		
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
		string[] tmpFieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// SetField reads field attributes from this result by column index, so its order has to
		// follow the columns.
		FieldInfo[] tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(YimoBossData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < lines.Length; ++i)
		{
			var tmpObj = new YimoBossData();
			YimoBossData.SetField(ref tmpObj, tmpFieldNames, tmpFieldInfos, lines[i]);
			tmpList.Add(tmpObj);
		}
		
		return tmpList.ToArray();
	}
	
	private static void SetField(ref YimoBossData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tmpTokenArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// Column order is fixed by the cases: 0 bossID, 1 bossName, 2 type, 3 model, 4 partGroup,
		// 5 uiPartRootStr, 6 sceneName, 7 uiRTCamera, 8 startDate, 9 endDate, 10 chance, 11
		// hideBOSSID, 12 url, 13 dailyRewardGroup. A fifteenth cell logs the count mismatch, and a
		// row of ten cells leaves chance, hideBOSSID, url and dailyRewardGroup unset.
		for (int i = 0; i < tmpTokenArr.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{ ref_obj.bossID = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：bossID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 1:
				try
				{ 
					// The raw text is stored before any language check, so for zhtw, or for a NULL
					// or -1 cell, the field keeps exactly what the sheet holds.
					ref_obj.bossName = tmpTokenArr[i];
					if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{/* do nothing */}
					else{
						// Attributes are read from iFieldInfos[1], so the FieldInfo array must be
						// ordered like the columns. If it is shorter, the index throws, and that
						// is caught and logged with the raw value already stored.
						var _attributes = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
						foreach (var tmpEachAttr in _attributes)
						{
							// The NULL test is case-insensitive, so null or Null also keep the raw
							// text. -1 is unaffected by uppercasing.
							if(tmpTokenArr[i].ToUpper().Equals("NULL") || tmpTokenArr[i].ToUpper().Equals("-1"))
							{/* do nothing */}
							else
							if(tmpEachAttr.GetType() == typeof(LanguageCheckAttribute))
							{ ref_obj.bossName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：bossName , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 2:
				try
				{ ref_obj.type = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：type , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 3:
				try
				{ 
					// model has no LanguageCheckAttribute, so outside zhtw the attribute loop
					// finds nothing to convert and the raw name is kept. The same holds for
					// uiPartRootStr, sceneName, uiRTCamera, startDate, endDate and url below.
					ref_obj.model = tmpTokenArr[i];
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
							{ ref_obj.model = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：model , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 4:
				try
				{ ref_obj.partGroup = null; }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：partGroup , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }		
				break;
			case 5:
				try
				{ 
					ref_obj.uiPartRootStr = tmpTokenArr[i];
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
							{ ref_obj.uiPartRootStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：uiPartRootStr , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 6:
				try
				{ 
					ref_obj.sceneName = tmpTokenArr[i];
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
							{ ref_obj.sceneName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：sceneName , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 7:
				try
				{ 
					ref_obj.uiRTCamera = tmpTokenArr[i];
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
							{ ref_obj.uiRTCamera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：uiRTCamera , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 8:
				try
				{ 
					ref_obj.startDate = tmpTokenArr[i];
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
							{ ref_obj.startDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：startDate , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 9:
				try
				{ 
					ref_obj.endDate = tmpTokenArr[i];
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
							{ ref_obj.endDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：endDate , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 10:
				// An empty or non-numeric cell, such as 3.5, throws in Int32.Parse and is logged,
				// leaving chance at 0.
				try
				{ ref_obj.chance = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：chance , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 11:
				// Same for hideBOSSID: a value above Int32.MaxValue overflows the parse, is
				// logged, and leaves 0.
				try
				{ ref_obj.hideBOSSID = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：hideBOSSID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 12:
				try
				{ 
					ref_obj.url = tmpTokenArr[i];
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
							{ ref_obj.url = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：url , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 13:
				try
				{ ref_obj.dailyRewardGroup = null; }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoBossData , field：dailyRewardGroup , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }		
				break;
			default:
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
