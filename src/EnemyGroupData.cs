/*
 * Builds EnemyGroupData records from settings text, one per line after the header. Each data line
 * is split with the project's field separator, and SetField assigns the tokens by column position.
 * The group ID and the five power coefficients are parsed as int, and level, star and quality as
 * sbyte. The lineup reference is set to null without reading its column text.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;
using UnityEngine;

public class EnemyGroupData {
	public int	groupID;
	public EnemyLineupData	lineupID;
	public sbyte	enemyLV;
	public sbyte	enemyStar;
	public sbyte	enemyQuality;
	public int	enemy1PowerCoef;
	public int	enemy2PowerCoef;
	public int	enemy3PowerCoef;
	public int	enemy4PowerCoef;
	public int	enemy5PowerCoef;

	/// <summary>
	/// Throws IndexOutOfRangeException if ParseToLines yields no lines; a header-only text gives an
	/// empty array.
	/// </summary>
	public static EnemyGroupData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EnemyGroupData> tmpAllData = new List<EnemyGroupData>();

		// 刪除註解
		var tmpLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

		// 屬性名稱
		string[] tmpTokenArray_FieldName = tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// 可正確輸入至相同類別型別的屬性欄位中、已排除的欄位名稱會回傳null值
		var tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EnemyGroupData), tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		// Row 0 is skipped as the header, and each data row is parsed into its own new object.
		for (int i = 1; i < tmpLines.Length; i++) {
			var tmpDataObj = new EnemyGroupData();
			SetField(ref tmpDataObj,tmpTokenArray_FieldName,tmpFieldInfos,tmpLines[i]);
			tmpAllData.Add(tmpDataObj);
		}

		return tmpAllData.ToArray();
	}

	private static void SetField(ref EnemyGroupData ref_obj,string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tmpSingleDataString = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Expects ten tokens in order 0 to 9. Fewer tokens leave the trailing fields at their
		// defaults, 0 or null, without any log.
		for (int i_fieldNames = 0; i_fieldNames < tmpSingleDataString.Length; i_fieldNames++) {
			switch (i_fieldNames) {
			case 0:
				try {
					ref_obj.groupID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：groupID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 1:
				try {
					// lineupID gets null whatever the column holds; the token in this column is
					// not parsed.
					ref_obj.lineupID				=	null;
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：lineupID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 2:
				try {
					// sbyte holds -128 to 127, so a level such as 200 throws OverflowException, is
					// logged, and leaves enemyLV at 0; enemyStar and enemyQuality below behave the
					// same way.
					ref_obj.enemyLV	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemyLV , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.enemyStar	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemyStar , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 4:
				try {
					ref_obj.enemyQuality	=	sbyte.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemyQuality , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 5:
				try {
					// Columns 5 to 9 carry the power coefficients for enemies 1 to 5 in order.
					// Each is parsed as int with the same log-and-continue handling, so a bad
					// value leaves that coefficient at 0.
					ref_obj.enemy1PowerCoef	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemy1PowerCoef , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 6:
				try {
					ref_obj.enemy2PowerCoef	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemy2PowerCoef , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 7:
				try {
					ref_obj.enemy3PowerCoef	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemy3PowerCoef , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 8:
				try {
					ref_obj.enemy4PowerCoef	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemy4PowerCoef , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 9:
				try {
					ref_obj.enemy5PowerCoef	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：EnemyGroupData , field：enemy5PowerCoef , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			// An eleventh token onward logs a count mismatch; a trailing separator after the tenth
			// column is enough to reach this branch.
			default:
			    Debug.LogError("資料數量與欄位數量不符");
			    break;
		    }
		}
	}


}
