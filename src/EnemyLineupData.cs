/*
 * Parses settings text into EnemyLineupData records, one per line after the header. Each line is
 * split with the project's field separator, and SetField fills the 21 fields by column position.
 * ID and flag columns are parsed as int or sbyte. Every column typed EnemyLineupTypeData or
 * EnemyTypeData is set to null without reading its text. After the lineup-wide columns, five enemy
 * slots follow as repeating triples of ID, quality and type.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;
using UnityEngine;

public class EnemyLineupData {
	public int	enemyLineupID;
	public EnemyLineupTypeData	elementType;
	public EnemyLineupTypeData	jobType;
	public EnemyLineupTypeData	otherType;
	public sbyte	mainEnemy;
	public sbyte	bossOrNot;
	public int	enemyID_1;
	public sbyte	enemyQuality_1;
	public EnemyTypeData	enemyType_1;
	public int	enemyID_2;
	public sbyte	enemyQuality_2;
	public EnemyTypeData	enemyType_2;
	public int	enemyID_3;
	public sbyte	enemyQuality_3;
	public EnemyTypeData	enemyType_3;
	public int	enemyID_4;
	public sbyte	enemyQuality_4;
	public EnemyTypeData	enemyType_4;
	public int	enemyID_5;
	public sbyte	enemyQuality_5;
	public EnemyTypeData	enemyType_5;

	/// <summary>
	/// Requires ParseToLines to return at least one line, or tmpLines[0] throws; header-only input
	/// returns an empty array.
	/// </summary>
	public static EnemyLineupData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EnemyLineupData> tmpAllData = new List<EnemyLineupData>();

		// 刪除註解
		var tmpLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

		// 屬性名稱
		string[] tmpTokenArray_FieldName = tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// 可正確輸入至相同類別型別的屬性欄位中、已排除的欄位名稱會回傳null值
		var tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EnemyLineupData), tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		// Data rows start at index 1, and each becomes a new object, so parse failures stay within
		// their row.
		for (int i = 1; i < tmpLines.Length; i++) {
			var tmpDataObj = new EnemyLineupData();
			SetField(ref tmpDataObj,tmpTokenArray_FieldName,tmpFieldInfos,tmpLines[i]);
			tmpAllData.Add(tmpDataObj);
		}

		return tmpAllData.ToArray();
	}

	private static void SetField(ref EnemyLineupData ref_obj,string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tmpSingleDataString = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Position alone decides the field. 21 tokens fill indexes 0 to 20, fewer leave later
		// fields at 0 or null, and any more fall to the default branch.
		for (int i_fieldNames = 0; i_fieldNames < tmpSingleDataString.Length; i_fieldNames++) {
			switch (i_fieldNames) {
			case 0:
				try {
					// A non-numeric or empty ID makes int.Parse throw; the catch logs it and
					// enemyLineupID stays 0.
					ref_obj.enemyLineupID				=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyLineupID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 1:
				try {
					// In columns 1 to 3, elementType, jobType and otherType are all set to null,
					// and their tokens are not parsed.
					ref_obj.elementType				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：elementType , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.jobType				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：jobType , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.otherType				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：otherType , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 4:
				try {
					// mainEnemy and bossOrNot are sbytes, so any value outside -128 to 127 is
					// logged as an overflow and left at 0.
					ref_obj.mainEnemy	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：mainEnemy , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 5:
				try {
					ref_obj.bossOrNot	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：bossOrNot , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 6:
				try {
					// Slot n begins at column 6 + 3 × (n − 1). Slot 1 uses columns 6, 7 and 8, and
					// slot 3 uses 12, 13 and 14, in each case as ID, quality and type.
					ref_obj.enemyID_1	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyID_1 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 7:
				try {
					// Quality values are parsed as sbyte. A token like 128 overflows, is logged,
					// and leaves the quality at 0.
					ref_obj.enemyQuality_1	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyQuality_1 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 8:
				try {
					// Each slot's type column is assigned null like the lineup type columns, and
					// its text is ignored.
					ref_obj.enemyType_1				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyType_1 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 9:
				try {
					// Slot 2 puts enemyID_2 at column 9, with its quality and type at columns 10
					// and 11.
					ref_obj.enemyID_2	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyID_2 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 10:
				try {
					ref_obj.enemyQuality_2	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyQuality_2 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 11:
				try {
					ref_obj.enemyType_2				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyType_2 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 12:
				try {
					// Slot 3 uses columns 12 to 14, in the same int, sbyte, null pattern.
					ref_obj.enemyID_3	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyID_3 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 13:
				try {
					ref_obj.enemyQuality_3	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyQuality_3 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 14:
				try {
					ref_obj.enemyType_3				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyType_3 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 15:
				try {
					// Slot 4 uses columns 15 to 17.
					ref_obj.enemyID_4	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyID_4 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 16:
				try {
					ref_obj.enemyQuality_4	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyQuality_4 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 17:
				try {
					ref_obj.enemyType_4				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyType_4 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 18:
				try {
					// Slot 5 uses columns 18 to 20; column 20 is the last one that maps to a
					// field.
					ref_obj.enemyID_5	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyID_5 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 19:
				try {
					ref_obj.enemyQuality_5	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyQuality_5 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 20:
				try {
					ref_obj.enemyType_5				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyLineupData , field：enemyType_5 , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			// A 22nd token, such as the empty one after a trailing separator, logs a
			// count-mismatch error and is otherwise dropped.
			default:
			    Debug.LogError("資料數量與欄位數量不符");
			    break;
		    }
		}
	}


}
