/*
 * Builds YimoActiveData rows from delimited settings text, one row per line after the header, with
 * SetField assigning each cell by its column position. Text cells are kept as written when the
 * current language is zhtw. Otherwise a cell goes through LanguageModule's ConvertToTargetLanguage
 * only if its field carries LanguageCheckAttribute and the cell is not NULL or -1. List cells are
 * split again on the array separator and parsed into Int32 arrays. Any parse failure is logged
 * with the field name and value and leaves that field at its default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class YimoActiveData
{
	public Int32 groupID; //- 組合代號
	public string startDate; //- 活动開始日
	public string endDate; //- 活動關閉日
	public string bannerName;
	public string restrainDesc;
	public Int32[] roleInfoIDs; //- roleInfo代號列表
	public Int32 sex; //- 性別
	public Int32 attributeType; //- 屬性
	public Int32[] element;
	public EnemyTypeData special_EnemyType;
	
	
	public YimoActiveData()
	{
		
	}
	
	/// <summary>
	/// Output order matches the input lines, so index k of the result holds lines[k + 1], and the
	/// header yields no object. Empty text throws when lines[0] is read.
	/// </summary>
	public static YimoActiveData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		var tmpList = new List<YimoActiveData>();
		
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
		string[] tmpFieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// SetField indexes this FieldInfo array by column number to read a column's attributes, so
		// it has to line up with the header and with the case order.
		FieldInfo[] tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(YimoActiveData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < lines.Length; ++i)
		{
			var tmpObj = new YimoActiveData();
			YimoActiveData.SetField(ref tmpObj, tmpFieldNames, tmpFieldInfos, lines[i]);
			tmpList.Add(tmpObj);
		}
		
		return tmpList.ToArray();
	}
	
	private static void SetField(ref YimoActiveData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tmpTokenArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// Cases run by cell index, so the sheet's column order must match: 0 groupID, 1 startDate,
		// 2 endDate, 3 bannerName, 4 restrainDesc, 5 roleInfoIDs, 6 sex, 7 attributeType, 8
		// element, 9 special_EnemyType. Each cell past index 9 logs the mismatch error once, and
		// missing trailing cells leave their fields at 0 or null.
		for (int i = 0; i < tmpTokenArr.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{ ref_obj.groupID = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：groupID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 1:
				try
				{ 
					// The raw cell is stored first, so it stays in place for zhtw, for NULL or -1
					// cells, and when no LanguageCheckAttribute is found on the field.
					ref_obj.startDate = tmpTokenArr[i];
					if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{/* do nothing */}
					else{
						var _attributes = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
						foreach (var tmpEachAttr in _attributes)
						{
							// The NULL test uppercases the cell, so null or Null also skip
							// conversion. Each conversion starts from the raw cell, so several
							// matching attributes never chain conversions.
							if(tmpTokenArr[i].ToUpper().Equals("NULL") || tmpTokenArr[i].ToUpper().Equals("-1"))
							{/* do nothing */}
							else
							if(tmpEachAttr.GetType() == typeof(LanguageCheckAttribute))
							{ ref_obj.startDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：startDate , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 2:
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
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：endDate , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 3:
				try
				{ 
					ref_obj.bannerName = tmpTokenArr[i];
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
							{ ref_obj.bannerName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：bannerName , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 4:
				try
				{ 
					ref_obj.restrainDesc = tmpTokenArr[i];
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
							{ ref_obj.restrainDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpTokenArr[i]); }
						}
					} 
					
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：restrainDesc , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 5:
				try
				{ 
					// A cell holding three elements separated by the array separator gives an
					// Int32[3]. The array is assigned only after every element parses, so one bad
					// element leaves roleInfoIDs null. An empty cell splits to one empty string,
					// which fails to parse and also leaves it null.
					var intTmpArr = tmpTokenArr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					var intArr = new Int32[intTmpArr.Length];
					for(int j=0; j<intTmpArr.Length; j++)
					{ intArr[j] = Int32.Parse(intTmpArr[j]); }
					ref_obj.roleInfoIDs = intArr; 
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：roleInfoIDs , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 6:
				try
				{ ref_obj.sex = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：sex , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 7:
				try
				{ ref_obj.attributeType = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：attributeType , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 8:
				try
				{ 
					// Parsed the same way as roleInfoIDs, so element stays null unless every
					// element is a valid Int32.
					var intTmpArr = tmpTokenArr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					var intArr = new Int32[intTmpArr.Length];
					for(int j=0; j<intTmpArr.Length; j++)
					{ intArr[j] = Int32.Parse(intTmpArr[j]); }
					ref_obj.element = intArr; 
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：element , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 9:
				// This column's text is not read; special_EnemyType is set to null whatever the
				// cell holds.
				try
				{ ref_obj.special_EnemyType = null; }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoActiveData , field：special_EnemyType , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }		
				break;
			default:
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
