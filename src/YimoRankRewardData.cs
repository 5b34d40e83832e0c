/*
 * Holds one row of a reward table with an ID, a type and a pair of ranking bounds, and parses the
 * whole table by column position. InstantiateObjBySwitchCaseEnumAll takes the header from the
 * first line, gets FieldInfos for it from Utility, and has SetField fill one object for each
 * remaining line. Integer columns use int.Parse; a failed cell is logged and left at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 用於解析Excel
/// </summary>
public class YimoRankRewardData
{
	public int yimoRankRewardID;
	
	public int rewardType;
	
	/// <summary>
	/// startRanking and endRanking are read from columns 2 and 3 as given; nothing here checks that
	/// startRanking is not greater than endRanking.
	/// </summary>
	public int startRanking;
	
	public int endRanking;
	
	public OtherRewardData attachReward;
	


	public YimoRankRewardData()
	{
	}
	
	/// <summary>
	/// Invoked by SettingsTextParser.Parse through its name; empty text throws on lineArray[0]
	/// because ParseToLines drops the only blank line.
	/// </summary>
	public static YimoRankRewardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
        //文字轉換為List以方便我們在檢查資料用，最後再轉回陣列
        List<YimoRankRewardData> temp_objList = new List<YimoRankRewardData>();
		
        //用'\n'符號切成陣列
        string[] lineArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
        //只有類別的第一行才需要檢查是否有欄位變更
        string[] field_names = lineArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
        
        FieldInfo[] field_infos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(YimoRankRewardData), lineArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        
        for (int i = 1; i < lineArray.Length ; i++)
		{
            YimoRankRewardData temp_obj = new YimoRankRewardData();
            SetField(ref temp_obj, field_names, field_infos, lineArray[i]);
            temp_objList.Add(temp_obj);
		}
		
		
        return temp_objList.ToArray();
	}
	
	
	
	
	
	private static void SetField(ref YimoRankRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		//切割欄位
        string[] parameters = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// Each cell past index 4 logs a count mismatch; a row with fewer than five cells leaves
		// the missing fields at their defaults without a message.
		for (int i = 0; i < parameters.Length; i++)
		{
			switch (i)
			{
				case 0://ID
			
        
        	 try{
				// A value such as 12a or an empty cell makes int.Parse throw; the catch logs it,
				// yimoRankRewardID stays 0, and the row is still added.
				ref_obj.yimoRankRewardID = int.Parse (parameters[i]);
			 }catch(Exception e){
					Debug.LogErrorFormat("excel：YimoRankRewardData , field：yimoRankRewardID , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 1://類型
			
        
        	 try{
				ref_obj.rewardType = int.Parse (parameters[i]);
			 }catch(Exception e){
					Debug.LogErrorFormat("excel：YimoRankRewardData , field：rewardType , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 2:
			
        
        	 try{
				ref_obj.startRanking = int.Parse (parameters[i]);
			 }catch(Exception e){
					Debug.LogErrorFormat("excel：YimoRankRewardData , field：startRanking , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 3:
			
        
        	 try{
				ref_obj.endRanking = int.Parse (parameters[i]);
			 }catch(Exception e){
					Debug.LogErrorFormat("excel：YimoRankRewardData , field：endRanking , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 4://附著獎勵
			
        
        		try{
					ref_obj.attachReward = null;
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoRankRewardData , field：attachReward , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;
				default:
					// Logs once for each extra cell; the extra text is discarded.
					Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}

}
