/*
 * Parses a delimited text table into EquipFragmentData rows, one per line after the header.
 * SetField fills itemID and materialAmount by column position and logs a bad int instead of
 * throwing. The third column is read, but outputTargetEquip is always set to null here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EquipFragmentData
{
	public int      itemID                                ; 
	public int      materialAmount                        ; 
	public EquipData outputTargetEquip;
	/// <summary>
	/// Starts at -1, and neither parsing method writes it.
	/// </summary>
	public int      ErrorId                               = -1;
	
	
	
	
	public static EquipFragmentData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
	{
		List<EquipFragmentData> dataList = new List<EquipFragmentData>();
		String[] fieldNames = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames1 = fieldNames[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipFragmentData), fieldNames[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < fieldNames.Length ; i++)
		{
			EquipFragmentData obj = new EquipFragmentData();
			SetField(ref obj , fieldNames1, fieldInfos , fieldNames[i]);
			dataList.Add(obj);
		}
		
		return dataList.ToArray();
	}
	
	static void SetField(ref EquipFragmentData ref_obj , String[] iFieldNames, FieldInfo[] iFieldInfos , String iTokenStrOneLine)
	{
		String[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length ; i++)
		{
			switch (i) //i為欄位編號
			{
				case   0:
					try {
						ref_obj.itemID                = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipFragmentData", "itemID", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   1:
					try {
						ref_obj.materialAmount        = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipFragmentData", "materialAmount", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   2:
					try {
						// The token is ignored. A fourth or later column falls through to the
						// default log instead.
						ref_obj.outputTargetEquip     = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipFragmentData", "outputTargetEquip", tokens[i].ToString(), e.ToString());
					}	
				break;
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}







}
