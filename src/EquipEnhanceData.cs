/*
 * Parses a delimited text table of equipment enhancement rows. The first line is a header that
 * goes to the field-info lookup and is skipped as data. Each later line becomes one
 * EquipEnhanceData, and SetField fills its thirteen int fields strictly by column position. A bad
 * value never throws: the failing column is logged with the table name, field and raw token, it
 * keeps its default of 0, and the row is still returned. Columns past the last case are reported
 * and dropped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EquipEnhanceData
{
	/// <summary>
	/// Declaration order matches column order, from column 0 for equipTier to column 12 for
	/// enhnCostGold. A new column needs both a field and a case at the matching index.
	/// </summary>
	public int      equipTier                             ; 
	public int      enhnLV                                ; 
	public int      playerLvRequire                       ; 
	public int      enhnCostCoinWhite                     ; 
	public int      enhnCostCoinGreen                     ; 
	public int      enhnCostCoinBlue                      ; 
	public int      enhnCostCoinPurp                      ; 
	public int      enhnCostCoinGold                      ; 
	public int      enhnCostWhite                         ; 
	public int      enhnCostGreen                         ; 
	public int      enhnCostBlue                          ; 
	public int      enhnCostPurp                          ; 
	public int      enhnCostGold                          ; 




	/// <summary>
	/// fieldNames holds text lines. Element 0 is the header and must exist, or indexing it throws.
	/// The method returns one object per later line, in line order.
	/// </summary>
	public static EquipEnhanceData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
	{
		List<EquipEnhanceData> dataList = new List<EquipEnhanceData>();
		String[] fieldNames = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames1 = fieldNames[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipEnhanceData), fieldNames[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		for (int i = 1; i < fieldNames.Length ; i++)
		{
			EquipEnhanceData obj = new EquipEnhanceData();
			SetField(ref obj , fieldNames1, fieldInfos , fieldNames[i]);
			dataList.Add(obj);
		}
		
		return dataList.ToArray();
	}
	
	/// <summary>
	/// Each token goes through int.Parse. An empty token, or one like 1.5, throws FormatException;
	/// the exception is logged and that field stays 0. A line with fewer than thirteen tokens
	/// leaves the remaining fields at 0.
	/// </summary>
	static void SetField(ref EquipEnhanceData ref_obj , String[] iFieldNames, FieldInfo[] iFieldInfos , String iTokenStrOneLine)
	{
		String[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length ; i++)
		{
			switch (i) //i為欄位編號
			{
				case   0:
					try {
						ref_obj.equipTier             = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "equipTier", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   1:
					try {
						ref_obj.enhnLV                = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnLV", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   2:
					try {
						ref_obj.playerLvRequire       = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "playerLvRequire", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   3:
					try {
						ref_obj.enhnCostCoinWhite     = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostCoinWhite", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   4:
					try {
						ref_obj.enhnCostCoinGreen     = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostCoinGreen", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   5:
					try {
						ref_obj.enhnCostCoinBlue      = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostCoinBlue", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   6:
					try {
						ref_obj.enhnCostCoinPurp      = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostCoinPurp", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   7:
					try {
						ref_obj.enhnCostCoinGold      = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostCoinGold", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   8:
					try {
						ref_obj.enhnCostWhite         = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostWhite", tokens[i].ToString(), e.ToString());
					}	
				break;
				case   9:
					try {
						ref_obj.enhnCostGreen         = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostGreen", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  10:
					try {
						ref_obj.enhnCostBlue          = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostBlue", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  11:
					try {
						ref_obj.enhnCostPurp          = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostPurp", tokens[i].ToString(), e.ToString());
					}	
				break;
				case  12:
					try {
						ref_obj.enhnCostGold          = int.Parse( tokens[i] );
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "EquipEnhanceData", "enhnCostGold", tokens[i].ToString(), e.ToString());
					}	
				break;
				// Runs once for each token beyond column 12; those tokens are not stored anywhere.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}




}
