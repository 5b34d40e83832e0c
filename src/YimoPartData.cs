/*
 * Holds one row of this settings table and parses the whole table by assigning each column through
 * a fixed switch on its position, without general reflection. InstantiateObjBySwitchCaseEnumAll
 * splits the text with SettingsTextParser.ParseToLines, gets FieldInfos for the header names from
 * Utility, then builds one object per later line and has SetField fill it. SetField parses
 * integers with int.Parse and splits array columns on the array separator. Text columns go through
 * LanguageModule when the language is not zhtw and the FieldInfo at that column carries
 * LanguageCheckAttribute. A failed cell is logged and parsing continues with the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 用於解析Excel
/// </summary>
public class YimoPartData
{
	/// <summary>
	/// Filled from column 0; SetField assigns by column position, so the table's column order must
	/// match the case numbers in the switch.
	/// </summary>
	public int partID;
	public int partGroup;
	
	/// <summary>
	/// SetField checks this attribute on the FieldInfo at the same column index in the header, not
	/// on this field by name, so the header order decides whether conversion happens.
	/// </summary>
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string partName;
	
	public RoleMainData boss_ID;
	
	public int boss_Lv;
	
	public int boss_StarRank;
	
	public EnemyTypeData boss_EnemyType;

	public int lvPlus;

	public int basePartHp;
	
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string partDescription;
	
	public int partUIPosition;
	
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string partUIIcon;
	
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string battleOpenDesc_1;
	
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string battleOpenDesc_2;
	
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string battleStage;
	
	public int battlePath;
	
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string fadeInUIName;
	
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string battleRoomInCamera;
	
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string battleCamera;
	
	[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string bgm;
	
	/// <summary>
	/// Array columns 20 to 22 are split on settingsSplitterOfArraySymbol; the string parts for the
	/// two model-name arrays are stored as they are.
	/// </summary>
	public string[] partModelName;
	
	public string[] breakPartModelName;
	
	public int[] needNPCID;
	


	public YimoPartData()
	{
	}
	
	/// <summary>
	/// SettingsTextParser.Parse finds and invokes this method by its exact name and public static
	/// signature. The text needs a header line: empty text leaves ParseToLines with no lines, and
	/// reading lineArray[0] throws.
	/// </summary>
	public static YimoPartData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
        //文字轉換為List以方便我們在檢查資料用，最後再轉回陣列
        List<YimoPartData> temp_objList = new List<YimoPartData>();
		
        //用'\n'符號切成陣列
        string[] lineArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		
        //只有類別的第一行才需要檢查是否有欄位變更
        string[] field_names = lineArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
        
        // field_infos is built from the same header text as field_names, and SetField indexes it
        // by column position to look up attributes.
        FieldInfo[] field_infos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(YimoPartData), lineArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        
        // Row 0 is the header, so objects start at row 1; a table with only a header yields an
        // empty array.
        for (int i = 1; i < lineArray.Length ; i++)
		{
            YimoPartData temp_obj = new YimoPartData();
            // SetField fills temp_obj in place, one column at a time, before it is added to the
            // list.
            SetField(ref temp_obj, field_names, field_infos, lineArray[i]);
            temp_objList.Add(temp_obj);
		}
		
		
        return temp_objList.ToArray();
	}
	
	
	
	
	
	/// <summary>
	/// Parses one data row into ref_obj by column index. Each case catches its own exception, so a
	/// bad cell is logged and leaves that field at its default while the remaining columns still
	/// load, and the row is always added.
	/// </summary>
	private static void SetField(ref YimoPartData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		//切割欄位
        string[] parameters = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		
		// The loop runs only over the cells present: a short row leaves later fields at their
		// defaults without a message, while each cell past column 22 logs through the default
		// case.
		for (int i = 0; i < parameters.Length; i++)
		{
			switch (i)
			{
				case 0://ID
			
        
        	 try{
				// int.Parse throws FormatException for empty, NULL or non-numeric text and
				// OverflowException for values outside the int range; both are caught and logged,
				// and partID stays 0.
				ref_obj.partID = int.Parse (parameters[i]);
			 }catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partID , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 1://partGroup
			
        
        	 try{
				ref_obj.partGroup = int.Parse (parameters[i]);
			 }catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partGroup , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;



				case 2://名稱
			
        
        		try{
					// The raw text is stored first, so when the language is zhtw, or when no
					// conversion applies, the field keeps the cell as written.
					ref_obj.partName = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								// A NULL or -1 cell is never converted, and the raw text assigned
								// above stays, including the literal string NULL rather than a
								// null reference.
								continue;
							}
							
							// Only the exact LanguageCheckAttribute type on this column's
							// FieldInfo triggers conversion; any other attributes on the field are
							// passed over.
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       // If ConvertToTargetLanguage throws, the catch below logs it and
		                       // partName keeps the raw text assigned above.
		                       ref_obj.partName = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partName , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 3://NPC_roleID
			
        
        		try{
					ref_obj.boss_ID = null;
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：boss_ID , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 4://Lv
			
        
        		try{
					// Uses the same parse-and-log pattern as column 0; a failed cell leaves
					// boss_Lv at 0.
					ref_obj.boss_Lv = int.Parse(parameters[i]);
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：boss_Lv , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 5://星級
			
        
        		try{
					ref_obj.boss_StarRank = int.Parse(parameters[i]);
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：boss_StarRank , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 6://敵人類型
			
        
        		try{
					ref_obj.boss_EnemyType = null;
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：boss_EnemyType , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 7://lv+
			
        
        		try{
					ref_obj.lvPlus = int.Parse(parameters[i]);
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：lvPlus , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 8://怪物基礎hp
			
        
        		try{
					ref_obj.basePartHp = int.Parse (parameters[i]);
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：basePartHp , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 9://描述
			
        
        		try{
					// Handled like column 2, with the same zhtw skip and the same NULL or -1
					// guard.
					ref_obj.partDescription = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.partDescription = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partDescription , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 10://UI上的順序
			
        
        		try{
					ref_obj.partUIPosition = int.Parse (parameters[i]);
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partUIPosition , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 11://部位icon名稱
			
        
        		try{
					// This column runs the language branch too, but when the header follows the
					// case order its FieldInfo carries AssetIDCheckAttribute rather than
					// LanguageCheckAttribute, so the icon name keeps its raw text.
					ref_obj.partUIIcon = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.partUIIcon = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partUIIcon , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 12://戰鬥開啟敘述1
			
        
        		try{
					// Converted in the same way as partName whenever this column's FieldInfo
					// carries LanguageCheckAttribute and the language is not zhtw.
					ref_obj.battleOpenDesc_1 = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.battleOpenDesc_1 = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：battleOpenDesc_1 , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 13://戰鬥開啟敘述2
			
        
        		try{
					ref_obj.battleOpenDesc_2 = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.battleOpenDesc_2 = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：battleOpenDesc_2 , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 14://戰鬥場景
			
        
        		try{
					// Like column 11, the columns 14 and 16 to 19 go through the language branch
					// but keep their raw text when their FieldInfo carries only
					// AssetIDCheckAttribute.
					ref_obj.battleStage = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.battleStage = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：battleStage , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 15://戰鬥走法
			
        
        		try{
					// Parsed as an int; a failed cell leaves battlePath at 0.
					ref_obj.battlePath = int.Parse (parameters[i]);
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：battlePath , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 16://淡入UI
			
        
        		try{
					ref_obj.fadeInUIName = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.fadeInUIName = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：fadeInUIName , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 17://戰鬥開啟時專用攝影機1
			
        
        		try{
					ref_obj.battleRoomInCamera = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.battleRoomInCamera = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：battleRoomInCamera , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 18://戰鬥攝影機參數
			
        
        		try{
					ref_obj.battleCamera = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.battleCamera = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：battleCamera , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 19://戰鬥bgm
			
        
        		try{
					ref_obj.bgm = parameters[i];
  
					//確認語言模式，如果是中文則不用進行語言檢查
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
	                {
	                
	                }
	                else{
		                //再透過Attribute判斷這個field是否需要進行語言檢查
		                foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
		                {	
							//防呆，若為null或-1，不要執行語言檢查
							if (parameters[i].ToUpper().Equals("NULL") || parameters[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							
							if (attr.GetType() == typeof(LanguageCheckAttribute))
		                    {
		                       ref_obj.bgm = LanguageModule.Ins.ConvertToTargetLanguage(parameters[i]);
		                    }
		                }
	                }

				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：bgm , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 20:
			
        
        		try{
					// Split always returns at least one part, so an empty cell gives a one-element
					// array holding an empty string, not a null or empty array.
					string[] cells = parameters [i].Split (RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					string[] modelNames = new string[cells.Length];
					for (int index = 0; index < cells.Length; ++index) {
						// Parts are copied without trimming, so spaces around separators stay in
						// the model names.
						modelNames [index] = cells [index];
					}
					ref_obj.partModelName = modelNames;
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：partModelName , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 21:
			
        
        		try{
					string[] cells = parameters [i].Split (RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					string[] modelNames = new string[cells.Length];
					for (int index = 0; index < cells.Length; ++index) {
						modelNames [index] = cells [index];
					}
					ref_obj.breakPartModelName = modelNames;
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：breakPartModelName , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;


				case 22:
			
        
        		try{
					string[] cells = parameters [i].Split (RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
					int[] npcIDs = new int[cells.Length];
					for (int index = 0; index < cells.Length; ++index) {
						// Every part must parse as an int; an empty part, such as one left by a
						// trailing separator, throws here, and the catch leaves needNPCID
						// unassigned and null.
						npcIDs [index] = int.Parse (cells [index]);
					}
					ref_obj.needNPCID = npcIDs;
				}catch(Exception e){
					Debug.LogErrorFormat("excel：YimoPartData , field：needNPCID , value = {0} , Error：{1}",parameters[i].ToString(),e.ToString());
				}
        
        
				break;
				default:
					// Reached once for each cell past index 22; that cell's text is not stored
					// anywhere.
					Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}

}
