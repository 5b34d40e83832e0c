/*
 * Holds one row of the element table, with an id, a type, a display name, an asset id and twelve
 * *_per columns, six Atk and six Def, named after elements. It also builds the rows from delimited
 * text whose first line is the header. Every later line becomes a row whose columns SetField
 * assigns by position, parsing numbers with int.Parse or sbyte.Parse. When the current language is
 * not zhtw, text cells whose FieldInfo carries LanguageCheckAttribute are run through
 * LanguageModule's conversion. A cell that fails to parse is logged with the field name and raw
 * text, and its field keeps its default.
 */
using UnityEngine;
//Excel 資料--屬性資訊
using System.Collections.Generic;
using System;
using System.Reflection;
//重構結構描述與 DB/Excel 欄位相同的class物件
public class RoleElementData
{
	public int elementID;
	/// <summary>
	/// Read with sbyte.Parse, so a cell outside -128 to 127 throws, is logged, and leaves 0.
	/// </summary>
	public sbyte elementType;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string elementName;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string elementAssetId;
	/// <summary>
	/// Twelve int columns in fixed order: wind, earth, water, fire, light and dark for Atk, then
	/// the same six for Def, at columns 4 to 15.
	/// </summary>
	public int windAtk_per;
	public int earthAtk_per;
	public int waterAtk_per;
	public int fireAtk_per;
	public int lightAtk_per;
	public int darkAtk_per;
	public int windDef_per;
	public int earthDef_per;
	public int waterDef_per;
	public int fireDef_per;
	public int lightDef_per;
	public int darkDef_per;

	public RoleElementData () {}
	/// <summary>
	/// lines[0] is read without a check as the header, so the text must have at least one line; a
	/// header-only text yields an empty array.
	/// </summary>
	public static RoleElementData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List < RoleElementData > result = new List < RoleElementData >();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// SetField indexes this FieldInfo array by column number, so its order must match the
		// column order.
		FieldInfo[] targetFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof(RoleElementData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );
		
		for (int i = 1; i < lines.Length; i++) 
		{
			RoleElementData ref_TDB_newTable = new RoleElementData(); 
			// Each row is filled on its own; a bad cell affects only its own field in its own row.
			RoleElementData.SetField(ref ref_TDB_newTable, fieldNames, targetFieldInfos, lines[i]);
			result.Add(ref_TDB_newTable);
		}
		return result.ToArray();
	}
	private static void SetField(ref RoleElementData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] iTokenStrArray = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The loop runs over the tokens actually present: a short line leaves trailing *_per
		// fields at 0 without a log, and a long one logs once per extra column.
		for (int i = 0; i < iTokenStrArray.Length; i++)
		{
			switch (i) 
			{ 
				//****** 可依 i 的編號決定 欄位 的 資料檢查邏輯 
				case 0:
					try{
						// int.Parse rejects empty or non-numeric cells; the catch logs and leaves
						// elementID at 0.
						ref_obj.elementID = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：elementID , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 1:
					try{
						ref_obj.elementType = sbyte.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：elementType , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 2:
					try{
						ref_obj.elementName = iTokenStrArray[i];
						// Under zhtw the raw name stays. Otherwise NULL and -1 placeholders are
						// kept, and other text is converted if the column's FieldInfo carries
						// LanguageCheckAttribute.
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.elementName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：elementName , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 3:
					try{
						ref_obj.elementAssetId = iTokenStrArray[i];
						// This field carries AssetIDCheckAttribute, so it is converted here only
						// if the FieldInfo at this column also carries LanguageCheckAttribute.
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.elementAssetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：elementAssetId , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 4:
					try{
						// Plain int parsing with no range check, so negative values are accepted
						// as written.
						ref_obj.windAtk_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：windAtk_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 5:
					try{
						ref_obj.earthAtk_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：earthAtk_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 6:
					try{
						ref_obj.waterAtk_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：waterAtk_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 7:
					try{
						ref_obj.fireAtk_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：fireAtk_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 8:
					try{
						ref_obj.lightAtk_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：lightAtk_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 9:
					try{
						ref_obj.darkAtk_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：darkAtk_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 10:
					try{
						ref_obj.windDef_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：windDef_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 11:
					try{
						ref_obj.earthDef_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：earthDef_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 12:
					try{
						ref_obj.waterDef_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：waterDef_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 13:
					try{
						ref_obj.fireDef_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：fireDef_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 14:
					try{
						ref_obj.lightDef_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：lightDef_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 15:
					try{
						ref_obj.darkDef_per = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleElementData , field：darkDef_per , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				// Reached once for every column after the sixteenth, with the extra value itself
				// ignored.
				default: Debug.LogError("資料數量與欄位數量不符"); break; 
			}
		}
	}
}
