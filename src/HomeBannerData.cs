/*
 * Parses a settings table of home banners into objects holding an image name, a jump type and
 * value, a display order, and start and end date text. Loading follows the shared flow: the header
 * is checked once against the fields, then SetField fills each object by column position and logs
 * any cell it cannot parse. No field here carries LanguageCheckAttribute, and the attribute test
 * looks for exactly that type, so the language branch keeps every string as its raw cell text.
 * Dates stay strings and are not parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

//----------------------------------------------------------------------------------------
// 这个脚本文件是根据Excel文件自动产生的脚本文件。请最好不要手动更改脚本文件的内容。     
//----------------------------------------------------------------------------------------    
public class HomeBannerData{

	 public int id;
	 /// <summary>
	 /// AssetIDCheckAttribute is a different type from LanguageCheckAttribute, so the exact-type
	 /// test in SetField never converts this image name.
	 /// </summary>
	 [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	 public string homebannerID;//活动横幅图档名称
	public int bannertype;//banner对应classtype
	public int value;//跳转数值 活动id为目标才需要填
	 public string stringValue;//备用
	public int bannerOrder;//顺序
	 public string bannerStartDate;//开始日期 yyyy/MM/dd
	 public string bannerEndDate;//結束日期 yyyy/MM/dd

    public HomeBannerData() {}

// 获得指定的Excel表中的资料内容列表，并将每一行转换为脚本类的对象。
    public static HomeBannerData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<HomeBannerData> list = new List<HomeBannerData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        //檢查Enum欄位是否一致
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(HomeBannerData) , lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Rows keep table order; bannerOrder is only stored here and not used to sort.
        for (int i = 1; i < lines.Length; i++) {
			HomeBannerData obj = new HomeBannerData();
			SetField(ref obj, fieldNames, fieldInfos , lines[i]);
			list.Add(obj);
		}

		return list.ToArray();
	}

	private static void SetField(ref HomeBannerData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) {


		// Cells keep their positions even when empty. A blank value cell (column 3) therefore
		// fails int.Parse, is logged, and leaves value at 0.
		string[] syncTitleArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int j = 0; j < syncTitleArr.Length; j++) {
			switch (j) {
				case 0:
					try {
						ref_obj.id = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：id , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 1:
					try {
					ref_obj.homebannerID = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.homebannerID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：homebannerID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 2:
					try {
						// bannertype and value are stored as plain ints, so a cell such as "3.0"
						// or "" fails parsing and stays 0.
						ref_obj.bannertype = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：bannertype , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 3:
					try {
						ref_obj.value = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：value , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 4:
					try {
					// stringValue takes the cell text unchanged. A cell reading NULL or -1 is
					// stored as that literal text, not as null or a number.
					ref_obj.stringValue = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.stringValue = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：stringValue , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 5:
					try {
						// Duplicate or missing bannerOrder values are not checked here; each row
						// keeps what it parsed, or 0 on error.
						ref_obj.bannerOrder = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：bannerOrder , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 6:
					try {
					// The date is expected in yyyy/MM/dd form but stored as text, so a wrongly
					// formatted date loads without any error here.
					ref_obj.bannerStartDate = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.bannerStartDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：bannerStartDate , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 7:
					try {
					// Same as the start date, and nothing here checks that the end date falls
					// after the start date.
					ref_obj.bannerEndDate = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.bannerEndDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：HomeBannerData , field：bannerEndDate , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				// A ninth or later cell logs a mismatch error for each extra cell and is otherwise
				// dropped.
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}

	}

}	
