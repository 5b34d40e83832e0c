/*
 * Parses settings text into DrawTenData rows. The first line is the header. Each later line is
 * split with the project's field separator, and its tokens are parsed as ints into sortID,
 * objectPersent, objectID and amount by column position.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System;
using UnityEngine;

public class DrawTenData {
	public int	sortID;
	public int	objectPersent;
	public int	objectID;
	public int	amount;

	/// <summary>
	/// With no lines, tmpLines[0] throws; with just a header line, an empty array comes back.
	/// </summary>
	public static DrawTenData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<DrawTenData> tmpAllData = new List<DrawTenData>();

		// 刪除註解
		var tmpLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

		// 屬性名稱
		string[] tmpTokenArray_FieldName = tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// 可正確輸入至相同類別型別的屬性欄位中、已排除的欄位名稱會回傳null值
		var tmpFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DrawTenData), tmpLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		for (int i = 1; i < tmpLines.Length; i++) {
			var tmpDataObj = new DrawTenData();
			SetField(ref tmpDataObj,tmpTokenArray_FieldName,tmpFieldInfos,tmpLines[i]);
			tmpAllData.Add(tmpDataObj);
		}

		return tmpAllData.ToArray();
	}

	private static void SetField(ref DrawTenData ref_obj,string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tmpSingleDataString = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Tokens 0 to 3 go to the four fields in declaration order, and missing tokens leave
		// fields at 0. A failed int.Parse is logged and leaves that field at 0 without stopping
		// the row.
		for (int i_fieldNames = 0; i_fieldNames < tmpSingleDataString.Length; i_fieldNames++) {
			switch (i_fieldNames) {
			case 0:
				try {
					ref_obj.sortID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawTenData , field：sortID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.objectPersent	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawTenData , field：objectPersent , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.objectID	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawTenData , field：objectID , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.amount	=	int.Parse(tmpSingleDataString[i_fieldNames]);
				} catch (Exception e) {
					Debug.LogErrorFormat("excel：DrawTenData , field：amount , value = {0} , Error：{1}", tmpSingleDataString[i_fieldNames].ToString(), e.ToString());
				}
				break;
			// A fifth token lands here and logs a count mismatch, including an empty one after a
			// trailing separator; its value is not stored.
			default:
			    Debug.LogError("資料數量與欄位數量不符");
			    break;
		    }
		}
	}


}
