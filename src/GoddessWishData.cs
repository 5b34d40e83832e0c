/*
 * Parses a settings table into wish event rows and, on demand, derives the largest drop amount for
 * a row's reward group. Loading follows the shared header-then-rows flow: SetField assigns ten
 * columns by position and passes string columns through the language module when the language is
 * not zhtw. MaxRewardCount later reads GoddessWishChangeData rows from the settings module by
 * changeID and caches the result in maxRewardCount. The settings module must therefore hold that
 * table before the property is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

//----------------------------------------------------------------------------------------
// 这个脚本文件是根据Excel文件自动产生的脚本文件。请最好不要手动更改脚本文件的内容。     
//----------------------------------------------------------------------------------------    
public class GoddessWishData{

	 public int goddessID;//活动id
	public sbyte type;//活動日期类型
	 public int createStartDay;//活动时长
	public int createShowDay;//出现天数
	 public string startDate;//出现日期
	 public string endDate;//结束日期
	public int goddessStoreID;//合作活动id
	 public ItemData goddessRewardID;//恩赐销售
	 public GoddessWishChangeData goddessRewardGroup;//恩赐內容
	 [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	 public string goddessTxt;//活动状态文本

	/// <summary>
	/// -1 marks "not computed yet". A real maximum of -1 would equal the marker, so it would be
	/// recomputed on every read.
	/// </summary>
	private int maxRewardCount = -1;

    public GoddessWishData() {}

// 获得指定的Excel表中的资料内容列表，并将每一行转换为脚本类的对象。
    public static GoddessWishData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<GoddessWishData> list = new List<GoddessWishData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        //檢查Enum欄位是否一致
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GoddessWishData) , lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Each data row becomes one object, in table order, while the header check above runs once
        // for the whole table.
        for (int i = 1; i < lines.Length; i++) {
			GoddessWishData obj = new GoddessWishData();
			SetField(ref obj, fieldNames, fieldInfos , lines[i]);
			list.Add(obj);
		}

		return list.ToArray();
	}

	private static void SetField(ref GoddessWishData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) {


		string[] syncTitleArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// Ten cells are expected. Each extra cell logs an error, and missing cells leave fields at
		// their defaults; parsing never touches maxRewardCount.
		for (int j = 0; j < syncTitleArr.Length; j++) {
			switch (j) {
				case 0:
					try {
						ref_obj.goddessID = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：goddessID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 1:
					try {
						// sbyte covers -128 to 127, so a cell such as "200" overflows, is caught
						// and logged, and type stays 0.
						ref_obj.type = sbyte.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：type , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 2:
					try {
						ref_obj.createStartDay = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：createStartDay , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 3:
					try {
						ref_obj.createShowDay = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：createShowDay , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 4:
					try {
					// The raw text is stored first so it survives whenever no conversion applies:
					// under zhtw, when the cell is NULL or -1, or when the field lacks
					// LanguageCheckAttribute.
					ref_obj.startDate = syncTitleArr[j];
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
								ref_obj.startDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：startDate , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 5:
					try {
					ref_obj.endDate = syncTitleArr[j];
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
								ref_obj.endDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：endDate , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 6:
					try {
						ref_obj.goddessStoreID = int.Parse(syncTitleArr[j]);
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：goddessStoreID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 7:
					try {
						ref_obj.goddessRewardID = null;
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：goddessRewardID , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 8:
					try {
						ref_obj.goddessRewardGroup = null;
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：goddessRewardGroup , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				case 9:
					try {
					ref_obj.goddessTxt = syncTitleArr[j];
					//檢查 excel中多語系的地方
					//如果是國字繁體就不轉換
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                    {
					} else {
						// goddessTxt is the only string field here declared with
						// LanguageCheckAttribute. Outside zhtw, this is where
						// ConvertToTargetLanguage actually replaces the stored text.
						foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[j])) {
							if (syncTitleArr[j].ToUpper().Equals("NULL") || syncTitleArr[j].ToUpper().Equals("-1"))
								continue;
							if (attr.GetType() == typeof(LanguageCheckAttribute)) {
								//執行多語系轉換
								ref_obj.goddessTxt = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(syncTitleArr[j]);
							}
						}
					}
					}catch(Exception ex) {
						Debug.LogErrorFormat("excel：GoddessWishData , field：goddessTxt , value = {0} , Error：{1}", syncTitleArr[j].ToString(), ex.ToString());
					}
					break;
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}

	}

	public int MaxRewardCount
	{
		get
		{
			// The first successful read fills the cache. Later changes to the settings data or to
			// goddessRewardGroup are not seen by this instance.
			if (maxRewardCount != -1)
				return maxRewardCount;

			// Collects every GoddessWishChangeData row whose changeID equals the reward group's
			// changeID. goddessRewardGroup must hold an object before this runs, since its
			// changeID is read directly.
			GoddessWishChangeData[] alldata = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<GoddessWishChangeData>>(ExcelEnum.GoddessWishChangeData.changeID, goddessRewardGroup.changeID, true).ToArray();
			// Example: matching rows with maxAmount 5, 12 and 8 give 12. Max throws on an empty
			// sequence, so at least one matching row must exist.
			maxRewardCount = alldata.Max(x => x.maxAmount);
			return maxRewardCount;
		}
	}
}	
