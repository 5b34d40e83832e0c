/*
 * Loads EnemyLineupTypeData rows from settings text. After the header line, each row's first token
 * is parsed as the int ID, and the second becomes the name. The name is passed through
 * LanguageModule's conversion when the current language is not zhtw and the field carries
 * LanguageCheckAttribute.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;
using UnityEngine;

public class EnemyLineupTypeData {
	public int	enemyLineupTypeID;
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public string	enemyLineupTypeName;

	/// <summary>
	/// Header-only input returns an empty array, and input with no lines throws at tmpLines[0].
	/// </summary>
	public static EnemyLineupTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EnemyLineupTypeData> tmpAllData = new List<EnemyLineupTypeData>();

		// 刪除註解
		var tmpLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

		// 屬性名稱
		string[] tmpTokenArray_FieldName = tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// 可正確輸入至相同類別型別的屬性欄位中、已排除的欄位名稱會回傳null值
		var tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EnemyLineupTypeData), tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		for (int i = 1; i < tmpLines.Length; i++) {
			var tmpDataObj = new EnemyLineupTypeData();
			SetField(ref tmpDataObj,tmpTokenArray_FieldName,tmpFieldInfos,tmpLines[i]);
			tmpAllData.Add(tmpDataObj);
		}

		return tmpAllData.ToArray();
	}

	private static void SetField(ref EnemyLineupTypeData ref_obj,string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tmpSingleDataString = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i_fieldNames = 0; i_fieldNames < tmpSingleDataString.Length; i_fieldNames++) {
			switch (i_fieldNames) {
			case 0:
				try {
					ref_obj.enemyLineupTypeID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupTypeData , field：enemyLineupTypeID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 1:
				try {
					// The raw token is stored first, so the name keeps the source text if
					// conversion is skipped or throws.
					ref_obj.enemyLineupTypeName	=	tmpSingleDataString[i_fieldNames];
if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw){
						// nothing
					}
					else{
					// Reads iFieldInfos at this column index, so it relies on the header listing
					// the name field second. A null entry makes GetCustomAttributes throw
					// ArgumentNullException, which the catch logs.
					foreach(Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i_fieldNames]))
					    {
						// Tokens equal to NULL (in any letter case) or -1 are left unconverted.
						if (tmpSingleDataString[i_fieldNames].ToUpper().Equals("NULL") || tmpSingleDataString[i_fieldNames].ToUpper().Equals("-1"))
						    continue;
						if(attr.GetType() == typeof(LanguageCheckAttribute)){
							ref_obj.enemyLineupTypeName	= Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpSingleDataString[i_fieldNames]);
						}
						}
					}
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupTypeData , field：enemyLineupTypeName , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			// A third token onward logs a count mismatch.
			default:
			    Debug.LogError("資料數量與欄位數量不符");
			    break;
		    }
		}
	}


}
