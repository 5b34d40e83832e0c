/*
 * Parses a settings table into growth ceremony rows with an ID, a required count, title and
 * description text, and a reward list. Rows go through the shared flow: a header check, then
 * SetField assigns five columns by position and logs bad cells instead of failing. Both text
 * columns carry LanguageCheckAttribute, so when the language is not zhtw they are replaced with
 * ConvertToTargetLanguage's output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

//----------------------------------------------------------------------------------------
// 这个脚本文件是根据Excel文件自动产生的脚本文件。请最好不要手动更改脚本文件的内容。     
//----------------------------------------------------------------------------------------    
public class GrowthCeremonyData{

	 public int growthID;//儀式編號
	public int count;//達成次數
	 [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	 public string titleText;//標題文本
	 [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	 public string growthText;//描述文本
	 public List<OtherRewardData> growthreward;//達成獎勵
    /// <summary>
    /// The table does not fill this property: every parsed row starts with IsReceived false, and
    /// nothing in parsing changes it.
    /// </summary>
    public bool IsReceived { get; set; }

    public GrowthCeremonyData() {}

// 获得指定的Excel表中的资料内容列表，并将每一行转换为脚本类的对象。
    public static GrowthCeremonyData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<GrowthCeremonyData> list = new List<GrowthCeremonyData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        //檢查Enum欄位是否一致
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GrowthCeremonyData) , lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++) {
			GrowthCeremonyData obj = new GrowthCeremonyData();
			SetField(ref obj, fieldNames, fieldInfos , lines[i]);
			list.Add(obj);
		}

		return list.ToArray();
	}

	private static void SetField(ref GrowthCeremonyData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) {
        

		// Splitting treats each character of the splitter string as a separator, the same way the
		// header was split, so index j matches header column j.
		string[] syncTitleArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < syncTitleArr.Length; j++) {
			switch (j) {
				case 0:
					try {
						ref_obj.growthID = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GrowthCeremonyData , field：growthID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 1:
					try {
						// A non-numeric or out-of-range count is logged and left at 0.
						ref_obj.count = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GrowthCeremonyData , field：count , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 2:
					try {
					// The text is assigned before the language check, so the raw text stays in
					// place under zhtw or when the cell is NULL or -1 in any case.
					ref_obj.titleText = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						// The loop makes one pass per attribute on the field. Each conversion
						// reads the original cell, not an earlier result.
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.titleText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GrowthCeremonyData , field：titleText , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 3:
					try {
					ref_obj.growthText = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						// Same rule as the title: growthText is converted outside zhtw unless the
						// cell reads NULL or -1, so for example "Null" is kept as is.
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.growthText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GrowthCeremonyData , field：growthText , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 4:
					try {
						ref_obj.growthreward = null;
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GrowthCeremonyData , field：growthreward , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				// A sixth or later cell logs a mismatch error for each extra cell.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}

	}

}	
