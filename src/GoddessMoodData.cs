/*
 * Turns the text of a settings table into an array of mood rows. InstantiateObjBySwitchCaseEnumAll
 * treats the first line as the header and checks it against this class's fields. It then hands
 * each later line to SetField, which splits the line and assigns each cell by its column position.
 * A bad cell is logged and leaves its field at the default instead of stopping the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

//----------------------------------------------------------------------------------------
// 这个脚本文件是根据Excel文件自动产生的脚本文件。请最好不要手动更改脚本文件的内容。     
//----------------------------------------------------------------------------------------    
public class GoddessMoodData {

    public int moodID;	//狀態ID

	public int buffPercent;	//buff百分比

	public string baseValue;	//情境文本

	public int barValue;	//狀態提示比例

    public GoddessMoodData() {}

// 获得指定的Excel表中的资料内容列表，并将每一行转换为脚本类的对象。
    public static GoddessMoodData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<GoddessMoodData> list = new List<GoddessMoodData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// ToCharArray makes each character of the splitter string a separator of its own, so
		// header and rows split the same way and column j lines up.
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        //檢查Enum欄位是否一致
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GoddessMoodData) , lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++) {
			GoddessMoodData obj = new GoddessMoodData();
			SetField(ref obj, fieldNames, fieldInfos , lines[i]);
			list.Add(obj);
		}

		return list.ToArray();
	}

	private static void SetField(ref GoddessMoodData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) {


		string[] syncTitleArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < syncTitleArr.Length; j++) {
			switch (j) {
				case 0:
					try {
						// A cell that is not an integer, such as "abc", or one outside the int
						// range is caught below and logged, leaving moodID at 0.
						ref_obj.moodID = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessMoodData , field：moodID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 1:
					try {
						ref_obj.buffPercent = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessMoodData , field：buffPercent , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 2:
					try {
					ref_obj.baseValue = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						// Conversion runs only when the field's attributes include exactly
						// LanguageCheckAttribute, since the test uses == on the type. A cell
						// reading NULL or -1 in any letter case, e.g. "null", skips conversion and
						// keeps its raw text.
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.baseValue = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessMoodData , field：baseValue , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 3:
					try {
						ref_obj.barValue = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessMoodData , field：barValue , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				// Each cell beyond the four known columns logs one error and is dropped without
				// throwing. With fewer cells, the later fields keep their defaults.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}

	}

}	
