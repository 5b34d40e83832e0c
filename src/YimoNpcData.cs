/*
 * Reads delimited settings text into YimoNpcData rows: the first line is the header, and each
 * later line is split into five cells that SetField assigns by position. Three cells hold single
 * integers. The other two hold lists split again on the array separator, one kept as strings and
 * one parsed to Int32. Failed cells are logged and leave their field at 0 or null, and no column
 * here goes through language conversion.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class YimoNpcData
{
	public Int32 displayNpcNum; //- 3D显示小人数量
	public Int32 needNpcCount; //- 當前关卡阵亡者需要复活的小人数量
	public Int32 needNpcPos;
	public string[] needShowNpcID; //- 需要出现小人组
	public Int32[] needRealNpcID; //- boss战中出现小人组
	
	
	public YimoNpcData()
	{
		
	}
	
	public static YimoNpcData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		var tmpList = new List<YimoNpcData>();
		
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
		string[] tmpFieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(YimoNpcData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < lines.Length; ++i)
		{
			var tmpObj = new YimoNpcData();
			YimoNpcData.SetField(ref tmpObj, tmpFieldNames, tmpFieldInfos, lines[i]);
			tmpList.Add(tmpObj);
		}
		
		return tmpList.ToArray();
	}
	
	private static void SetField(ref YimoNpcData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tmpTokenArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// Column order is displayNpcNum, needNpcCount, needNpcPos, needShowNpcID, needRealNpcID.
		// Each extra cell logs the count mismatch.
		for (int i = 0; i < tmpTokenArr.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{ ref_obj.displayNpcNum = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoNpcData , field：displayNpcNum , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 1:
				try
				{ ref_obj.needNpcCount = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoNpcData , field：needNpcCount , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 2:
				try
				{ ref_obj.needNpcPos = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoNpcData , field：needNpcPos , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 3:
				try
				{ 
					// Elements are copied as strings without parsing, so this case never fails on
					// content. An empty cell gives an array holding one empty string, not null.
					var intTmpArr = tmpTokenArr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					var intArr = new string[intTmpArr.Length];
					for(int j=0; j<intTmpArr.Length; j++)
					{ intArr[j] = intTmpArr[j]; }
					ref_obj.needShowNpcID = intArr; 
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoNpcData , field：needShowNpcID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 4:
				try
				{ 
					// Every element must parse before needRealNpcID is set, so a cell of three
					// elements with one non-number logs once and leaves the field null.
					var intTmpArr = tmpTokenArr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					var intArr = new Int32[intTmpArr.Length];
					for(int j=0; j<intTmpArr.Length; j++)
					{ intArr[j] = Int32.Parse(intTmpArr[j]); }
					ref_obj.needRealNpcID = intArr; 
				}
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：YimoNpcData , field：needRealNpcID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			default:
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
