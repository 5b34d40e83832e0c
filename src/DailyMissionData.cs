/*
 * Turns a delimited settings table into DailyMissionData rows. InstantiateObjBySwitchCaseEnumAll
 * splits the text into lines, treats the first line as the header and looks up field metadata for
 * it, then hands each later line to SetField. SetField splits one line into tokens and assigns
 * them by column position, so the table's column order must match the switch cases rather than the
 * header names. Each column is parsed in its own try block, so a bad cell is logged and leaves
 * that field at its default while the rest of the row still loads. Each row also exposes a
 * UnifyMission wrapper that is built when first read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VALMEMEX_ProjectSettings = RPS_ProjectSettings;

public class DailyMissionData {
	public DailyMissionData() { }
	/// <summary>
	/// Fields are filled in the order of the switch cases in SetField: dmID is column 0 and
	/// goToParameter is column 16.
	/// </summary>
	public int dmID; //"ID"
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string misTitle; //"任務名稱"
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string misDescription; //"任務描述"
	public sbyte misSubSorting; //"任務描述(順位)"
	/// <summary>
	/// nextMisSub, reward and goTo are object references that SetField sets to null whatever the
	/// cell holds, so they are empty after loading unless other code fills them.
	/// </summary>
	public DailyMissionData nextMisSub; //"主線後續任務ID"
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string icon; //"任務icon<欄位描述>"
	public string actionID; //"任務動作代碼"
	public string actionTarget; //"目標"
	public int count; //"次數目標"
	public sbyte addPoint; //"測試用成長值增加欄位"
	public List<OtherRewardData> reward; //"獎勵"
	public int rewardTipItem; //"獎勵提示道具"
	public int itemAmount; //"獎勵數量"
	public int missionVIPRequie; //"所達VIP階層數"
	public sbyte activeMissionType; //"活躍任務類別"
	public SystemIDData goTo; //"前往對應面板ID"
	public int[] goToParameter; //"前往對應面板參數"

	/// <summary>
	/// 以switch case寫法生成excel解析EnumAll，速度快，但新增欄位後必須重新生成這個解析。
	/// </summary>
	public static DailyMissionData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<DailyMissionData> dataList = new List<DailyMissionData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// At least one line is required: lines[0] is read as the header, so input with no lines
		// throws an index exception here before any row is made.
		string[] fieldNames = lines[0].Split(VALMEMEX_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// The header is split again and passed to the utility for field lookup; SetField indexes
		// the returned FieldInfo array by column position when it checks attributes.
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DailyMissionData), lines[0].Split(VALMEMEX_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		// Starts at 1 to skip the header. Each remaining line yields exactly one object, even if
		// every cell fails to parse, so the result length is the line count minus one.
		for(int i = 1 ; i < lines.Length ; i++) {
			DailyMissionData tmp_data = new DailyMissionData();
			DailyMissionData.SetField(ref tmp_data, fieldNames, fieldInfos, lines[i]);
			dataList.Add(tmp_data);
		}
		return dataList.ToArray();
	}
	/// <summary>
	/// 以Switch case方法設定欄位值。iAllDataLines[0]為欄位名稱。速度快。
	/// </summary>
	private static void SetField(ref DailyMissionData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine) {
		// Tokens are matched to fields purely by index i; a row with fewer tokens leaves the later
		// fields at their defaults (0 or null).
		string[] tokens = iTokenStrOneLine.Split(VALMEMEX_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for(int i = 0 ; i < tokens.Length ; i++) {
			switch(i) {
				case 0://dmID
					try {
						// A parse failure, such as an empty cell or non-digits, is caught below
						// and logged with the raw cell; dmID then stays 0.
						ref_obj.dmID = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：dmID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1://misTitle
					try {
						// The raw cell is stored first. For any language other than zhtw it is
						// replaced by ConvertToTargetLanguage, but only when the field info at
						// this column carries LanguageCheckAttribute. A cell of NULL or -1, in any
						// letter case, keeps the raw text.
						ref_obj.misTitle = tokens[i]; if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { } else {
							foreach(var attr in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) { continue; }
								if(attr.GetType() == typeof(LanguageCheckAttribute)) { ref_obj.misTitle = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]); }
							}
						}
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：misTitle , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2://misDescription
					try {
						ref_obj.misDescription = tokens[i]; if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { } else {
							foreach(var attr in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) { continue; }
								if(attr.GetType() == typeof(LanguageCheckAttribute)) { ref_obj.misDescription = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]); }
							}
						}
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：misDescription , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 3://misSubSorting
					try {
						// sbyte only holds -128 to 127. A value like 200 throws an overflow error,
						// which is logged, and the field stays 0.
						ref_obj.misSubSorting = sbyte.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：misSubSorting , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 4://nextMisSub
					try {
						ref_obj.nextMisSub = null;
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：nextMisSub , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 5://icon
					try {
						// This uses the same language step as misTitle: without a
						// LanguageCheckAttribute on the field info at this column, the loop
						// changes nothing and the raw cell is kept.
						ref_obj.icon = tokens[i]; if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { } else {
							foreach(var attr in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) { continue; }
								if(attr.GetType() == typeof(LanguageCheckAttribute)) { ref_obj.icon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]); }
							}
						}
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：icon , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 6://actionID
					try {
						ref_obj.actionID = tokens[i]; if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { } else {
							foreach(var attr in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) { continue; }
								if(attr.GetType() == typeof(LanguageCheckAttribute)) { ref_obj.actionID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]); }
							}
						}
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：actionID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 7://actionTarget
					try {
						ref_obj.actionTarget = tokens[i]; if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { } else {
							foreach(var attr in Attribute.GetCustomAttributes(iFieldInfos[i])) {
								if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) { continue; }
								if(attr.GetType() == typeof(LanguageCheckAttribute)) { ref_obj.actionTarget = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]); }
							}
						}
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：actionTarget , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 8://count
					try {
						ref_obj.count = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：count , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 9://addPoint
					try {
						ref_obj.addPoint = sbyte.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：addPoint , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 10://reward
					try {
						ref_obj.reward = null;
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：reward , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 11://rewardTipItem
					try {
						ref_obj.rewardTipItem = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：rewardTipItem , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 12://itemAmount
					try {
						ref_obj.itemAmount = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：itemAmount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 13://missionVIPRequie
					try {
						ref_obj.missionVIPRequie = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：missionVIPRequie , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 14://activeMissionType
					try {
						ref_obj.activeMissionType = sbyte.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：activeMissionType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 15://goTo
					try {
						ref_obj.goTo = null;
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：goTo , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 16://goToParameter
					try {
						// The cell is split again by the array separator and every piece must
						// parse. If any piece fails, including the single empty piece that an
						// empty cell gives, the whole array is dropped and goToParameter stays
						// null.
						string[] mArray = tokens[i].Split(VALMEMEX_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] tmpArray = new int[mArray.Length];
						for(int index = 0 ; index < mArray.Length; index++) { tmpArray[index] = int.Parse(mArray[index]); }
						ref_obj.goToParameter = tmpArray;
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DailyMissionData , field：goToParameter , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				// This runs once for each token beyond the seventeenth, so a row with two extra
				// cells logs this error twice while its known columns still load.
				default: Debug.LogError("資料數量與欄位數量不符"); break;
			}
		}
	}

	private UnifyMission m_unifyMission;
	/// <summary>
	/// The wrapper is built from this row on first access and then cached, so repeat reads return
	/// the same UnifyMission.
	/// </summary>
	public UnifyMission UnifyMission {
		get {
			if(m_unifyMission == null)
				m_unifyMission = new UnifyMission(this);

			return m_unifyMission;
		}
	}
}
