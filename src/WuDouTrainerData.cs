/*
 * Turns delimited settings text into WuDouTrainerData rows. The first line is a header, which is
 * handed with the type to Utility for field lookup. Every later line is split into cells, and
 * SetField assigns those cells to fields purely by column position. A bad number is logged and
 * leaves its field at the default, so one broken cell never drops a row.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class WuDouTrainerData
{
	public Int32 trainerID; //- 對戰陣營代號
	public Int32 rank;      //- 對戰陌生人的段位上限
	public Int32 energyCost; //- 戰門體力消耗
	public SpecialSectionData sectionReward;
	
	
	public WuDouTrainerData()
	{
		
	}
	
	/// <summary>
	/// Returns one object per line after the header, in input order. Header-only text gives an
	/// empty array, and text with no lines at all throws when lines[0] is read.
	/// </summary>
	public static WuDouTrainerData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		var tmpList = new List<WuDouTrainerData>();
		
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
		string[] tmpFieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(WuDouTrainerData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < lines.Length; ++i)
		{
			var tmpObj = new WuDouTrainerData();
			WuDouTrainerData.SetField(ref tmpObj, tmpFieldNames, tmpFieldInfos, lines[i]);
			tmpList.Add(tmpObj);
		}
		
		return tmpList.ToArray();
	}
	
	private static void SetField(ref WuDouTrainerData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tmpTokenArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// Cell 0 goes to trainerID, 1 to rank, 2 to energyCost and 3 to sectionReward, whatever
		// the header says. A row with only two cells leaves energyCost at 0, and a fifth cell logs
		// the count mismatch.
		for (int i = 0; i < tmpTokenArr.Length; i++)
		{
			switch (i)
			{
			case 0:
				try
				{ ref_obj.trainerID = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：WuDouTrainerData , field：trainerID , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 1:
				try
				{ ref_obj.rank = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：WuDouTrainerData , field：rank , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 2:
				try
				{ ref_obj.energyCost = Int32.Parse(tmpTokenArr[i]); }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：WuDouTrainerData , field：energyCost , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }
				break;
			case 3:
				// This column's text is not read; sectionReward is set to null whatever the cell
				// holds.
				try
				{ ref_obj.sectionReward = null; }
				catch(Exception e)
				{ Debug.LogErrorFormat("excel：WuDouTrainerData , field：sectionReward , value = {0} , Error：{1}", tmpTokenArr[i].ToString(), e.ToString()); }		
				break;
			default:
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
