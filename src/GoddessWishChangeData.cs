/*
 * Parses a settings table into drop-range rows with an ID, a minimum and a maximum amount. It uses
 * the shared header-then-rows flow: the header line is checked against the fields, then SetField
 * fills each object by column position. All three columns are integers, so no language conversion
 * runs here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

//----------------------------------------------------------------------------------------
// 这个脚本文件是根据Excel文件自动产生的脚本文件。请最好不要手动更改脚本文件的内容。     
//----------------------------------------------------------------------------------------    
public class GoddessWishChangeData{

	 public int changeID;//ID
	public int minAmount;//掉落最小值
	public int maxAmount;//掉落最大值

    public GoddessWishChangeData() {}

// 获得指定的Excel表中的资料内容列表，并将每一行转换为脚本类的对象。
    public static GoddessWishChangeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<GoddessWishChangeData> list = new List<GoddessWishChangeData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        //檢查Enum欄位是否一致
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GoddessWishChangeData) , lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header, so a text holding only a header returns an empty array.
        for (int i = 1; i < lines.Length; i++) {
			GoddessWishChangeData obj = new GoddessWishChangeData();
			SetField(ref obj, fieldNames, fieldInfos , lines[i]);
			list.Add(obj);
		}

		return list.ToArray();
	}

	private static void SetField(ref GoddessWishChangeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) {


		string[] syncTitleArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < syncTitleArr.Length; j++) {
			switch (j) {
				case 0:
					try {
						ref_obj.changeID = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishChangeData , field：changeID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 1:
					try {
						// minAmount and maxAmount are parsed independently, so nothing here
						// requires min to be at most max. GoddessWishData.MaxRewardCount reads
						// maxAmount from these rows.
						ref_obj.minAmount = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishChangeData , field：minAmount , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 2:
					try {
						ref_obj.maxAmount = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishChangeData , field：maxAmount , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				// A fourth or later cell logs a column-count error for each extra cell and is
				// otherwise ignored.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}

	}

}	
