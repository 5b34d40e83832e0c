/*
 * Turns a block of settings text into an array of DrawSingleData rows, one per data line.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines and treats the first line as the
 * header. It then hands each later line to SetField, which splits it with the same separator
 * characters and parses each token into an int field chosen by its column position.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;
using UnityEngine;

public class DrawSingleData {
	public int	drawID;
	public int	groupID;
	public int	groupPersent;
	public int	objectPersent;
	public int	objectID;
	public int	amount;
	public int	rewardMark;

	/// <summary>
	/// Needs at least one line after ParseToLines, because with none tmpLines[0] throws
	/// IndexOutOfRangeException; with only a header line the result is an empty array.
	/// </summary>
	public static DrawSingleData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<DrawSingleData> tmpAllData = new List<DrawSingleData>();

		// 刪除註解
		var tmpLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

		// 屬性名稱
		string[] tmpTokenArray_FieldName = tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// 可正確輸入至相同類別型別的屬性欄位中、已排除的欄位名稱會回傳null值
		var tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DrawSingleData), tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		// Starts at 1 so the header row is never parsed as data; each row gets a fresh object, so
		// a bad token affects only its own row.
		for (int i = 1; i < tmpLines.Length; i++) {
			var tmpDataObj = new DrawSingleData();
			SetField(ref tmpDataObj,tmpTokenArray_FieldName,tmpFieldInfos,tmpLines[i]);
			tmpAllData.Add(tmpDataObj);
		}

		return tmpAllData.ToArray();
	}

	private static void SetField(ref DrawSingleData ref_obj,string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tmpSingleDataString = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Columns map to fields by index, not by header name. Tokens 5, 2, 30 fill drawID, groupID
		// and groupPersent, and a short row leaves the rest at 0 with no log. Every character of
		// the splitter string counts as a separator.
		for (int i_fieldNames = 0; i_fieldNames < tmpSingleDataString.Length; i_fieldNames++) {
			switch (i_fieldNames) {
			case 0:
				// An empty, non-numeric or out-of-range token makes int.Parse throw; the error is
				// logged, the field stays 0 and the loop moves on to the next token.
				try {
					ref_obj.drawID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：drawID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.groupID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：groupID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.groupPersent	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：groupPersent , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.objectPersent	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：objectPersent , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 4:
				try {
					ref_obj.objectID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：objectID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 5:
				try {
					ref_obj.amount	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：amount , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 6:
				try {
					ref_obj.rewardMark	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawSingleData , field：rewardMark , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			// Reached from index 7 on. For example, a row ending in a separator yields an eighth,
			// empty token, which logs a count-mismatch error and is otherwise ignored.
			default:
			    Debug.LogError("資料數量與欄位數量不符");
			    break;
		    }
		}
	}


}
