/*
 * Holds one row of the role dialog table and builds the rows from delimited text whose first line
 * is the header. InstantiateObjBySwitchCaseEnumAll creates one object per later line, and SetField
 * fills its four fields by column position. It parses the id as int and, outside zhtw, passes a
 * text cell through LanguageModule when the column's FieldInfo carries LanguageCheckAttribute.
 * Cells that fail are logged and left at their defaults.
 */
using UnityEngine;
//Excel 資料--屬性資訊
using System.Collections.Generic;
using System;
using System.Reflection;
//重構結構描述與 DB/Excel 欄位相同的class物件
public class RoleDialogData
{
	public int roleDialogId;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string roleDialogText;
	/// <summary>
	/// Marked as an asset id, not as language text, so SetField converts it only if the FieldInfo
	/// at its column carries LanguageCheckAttribute.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string roleAction;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string roleVoive;

	public RoleDialogData () {}
	/// <summary>
	/// lines[0] must exist as the header; each remaining line yields one row, in file order.
	/// </summary>
	public static RoleDialogData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List < RoleDialogData > result = new List < RoleDialogData >();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Columns map to fields by position, and SetField indexes this FieldInfo array with the
		// same column number.
		FieldInfo[] targetFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof(RoleDialogData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );
		
		for (int i = 1; i < lines.Length; i++) 
		{
			RoleDialogData ref_TDB_newTable = new RoleDialogData(); 
			RoleDialogData.SetField(ref ref_TDB_newTable, fieldNames, targetFieldInfos, lines[i]);
			result.Add(ref_TDB_newTable);
		}
		return result.ToArray();
	}
	private static void SetField(ref RoleDialogData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] iTokenStrArray = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < iTokenStrArray.Length; i++)
		{
			switch (i) 
			{ 
				//****** 可依 i 的編號決定 欄位 的 資料檢查邏輯 
				case 0:
					try{
						ref_obj.roleDialogId = int.Parse(iTokenStrArray[i]);
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDialogData , field：roleDialogId , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 1:
					try{
						ref_obj.roleDialogText = iTokenStrArray[i];
						// Any language other than zhtw triggers the attribute check; NULL and -1
						// cells are kept as written.
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.roleDialogText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDialogData , field：roleDialogText , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 2:
					try{
						ref_obj.roleAction = iTokenStrArray[i];
						// Goes through the same check as the text column; whether it converts
						// depends on the attributes of the FieldInfo at this index.
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.roleAction = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDialogData , field：roleAction , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				case 3:
					try{
						ref_obj.roleVoive = iTokenStrArray[i];
						if ( LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw ) {
							foreach (Attribute aitem in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if (iTokenStrArray[i].ToUpper().Equals("NULL")||iTokenStrArray[i].ToUpper().Equals("-1")) {
									continue;
								}

								if (aitem.GetType() == typeof(LanguageCheckAttribute)) {
									ref_obj.roleVoive = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrArray[i]);
								}
							}
						}
					}catch(Exception ex){Debug.LogErrorFormat("excel：RoleDialogData , field：roleVoive , value = {0} , Error：{1}", iTokenStrArray[i].ToString(), ex.ToString());}
				break;
				// Fires once for every column past the fourth; a line with fewer columns leaves
				// the missing fields at their defaults without a log.
				default: Debug.LogError("資料數量與欄位數量不符"); break; 
			}
		}
	}
}
