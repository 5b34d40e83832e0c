/*
 * Turns a delimited settings table into ActiveMissionData rows. InstantiateObjBySwitchCaseEnumAll
 * reads the header line and resolves FieldInfos for it, then hands each later line to SetField,
 * which fills the fields by column position. Each column is parsed inside its own try/catch, so a
 * bad cell is logged and leaves that field at its default while the rest of the row still loads.
 * Text columns may be swapped for translated text unless the current language is zhtw. Four
 * reference-typed columns are consumed but left null, and each row can hand out a UnifyMission
 * built from itself on first use.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class ActiveMissionData
{
	public int dmID;
	/// <summary>
	/// Set to null by SetField whatever column 1 holds; nothing in this class fills it afterwards.
	/// </summary>
	public ActivityMissionTimeData timeGroup;
	/// <summary>
	/// misTitle and misDescription carry LanguageCheck, which is what lets SetField replace their
	/// raw text with ConvertToTargetLanguage output outside zhtw.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string misTitle;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string misDescription;
	public sbyte misSubSorting;
	public ActiveMissionData nextMisSub;
	/// <summary>
	/// Tagged AssetIDCheck rather than LanguageCheck, so SetField's translation step leaves this
	/// text as read when the FieldInfo at column 6 is this field.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string icon;
	public string actionID;
	public string actionTarget;
	public int count;
	public sbyte addPoint;
	public List<OtherRewardData> reward;
	public int rewardTipItem;
	public int itemAmount;
	public int missionVIPRequie;
	public sbyte activeMissionType;
	public SystemIDData goTo;
	/// <summary>
	/// Column 17, an array cell; stays null if any of its elements fails to parse.
	/// </summary>
	public int[] goToParameter;

	public ActiveMissionData () {}

	static public ActiveMissionData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ActiveMissionData> tList = new List<ActiveMissionData>();
		string[] tLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] tFieldNames = tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// SetField reads iFieldInfos[i] for its attribute checks, so this array has to line up
		// with the data columns index for index.
		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ActiveMissionData), tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int j = 1; j < tLines.Length; j++)
		{
			ActiveMissionData tData = new ActiveMissionData();
			SetField(ref tData, tFieldNames, tFieldInfos, tLines[j]);
			tList.Add(tData);
		}
		return tList.ToArray();
	}

	/// <summary>
	/// Fills one instance from one data row. The token's position alone picks the case, so a row
	/// with fewer tokens leaves trailing fields at their defaults without a log. Cell parse errors
	/// are caught per case, logged with the raw token, and the loop moves on to the next column.
	/// </summary>
	static private void SetField(ref ActiveMissionData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tTokenStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tTokenStr.Length; i++)
		{
			switch (i)
			{
				case 0:
					try
					{
						// int.Parse throws on empty or non-numeric text or on values beyond Int32
						// range; the catch then leaves dmID at 0 and the row is still added.
						ref_obj.dmID = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：dmID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.timeGroup = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：timeGroup , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.misTitle = tTokenStr[i];
						// Under zhtw the raw token is kept: break leaves the switch case from
						// inside the try, skipping the attribute loop.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							// Case-insensitive sentinel check: a cell of null, NULL or -1 keeps
							// its raw text instead of being translated.
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							// Only a LanguageCheckAttribute on the column's FieldInfo triggers
							// translation; other attributes on the same field are passed over.
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.misTitle = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：misTitle , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.misDescription = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.misDescription = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：misDescription , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 4:
					try
					{
						// sbyte accepts -128 to 127; a cell like 200 throws OverflowException,
						// which is caught and leaves misSubSorting at 0.
						ref_obj.misSubSorting = sbyte.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：misSubSorting , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 5:
					try
					{
						ref_obj.nextMisSub = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：nextMisSub , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 6:
					try
					{
						ref_obj.icon = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.icon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：icon , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 7:
					try
					{
						ref_obj.actionID = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.actionID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：actionID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 8:
					try
					{
						ref_obj.actionTarget = tTokenStr[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (Attribute mAttribute in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tTokenStr[i].ToUpper().Equals("NULL") || tTokenStr[i].ToUpper().Equals("-1"))
							{
								continue;
							}
							if (mAttribute.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.actionTarget = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[i]);
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：actionTarget , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 9:
					try
					{
						ref_obj.count = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：count , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 10:
					try
					{
						ref_obj.addPoint = sbyte.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：addPoint , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 11:
					try
					{
						// Like timeGroup, nextMisSub and goTo, the reward cell's text is never
						// read; the field is null after every row.
						ref_obj.reward = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：reward , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 12:
					try
					{
						ref_obj.rewardTipItem = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：rewardTipItem , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 13:
					try
					{
						ref_obj.itemAmount = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：itemAmount , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 14:
					try
					{
						ref_obj.missionVIPRequie = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：missionVIPRequie , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 15:
					try
					{
						ref_obj.activeMissionType = sbyte.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：activeMissionType , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 16:
					try
					{
						ref_obj.goTo = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：goTo , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 17:
					try
					{
						// Example: with ; as the array splitter, 3;5;9 gives {3, 5, 9}. An empty
						// cell splits into one empty string, int.Parse throws, and goToParameter
						// stays null.
						string[] tTokenStr_Array = tTokenStr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] tValue = new int[tTokenStr_Array.Length];
						for (int mAryIndex = 0; mAryIndex < tTokenStr_Array.Length; mAryIndex++)
						{
							tValue[mAryIndex] = int.Parse(tTokenStr_Array[mAryIndex]);
						}
						ref_obj.goToParameter = tValue;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ActiveMissionData , field：goToParameter , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;

				default:
					// Logs but does not stop the loop, so a row with two surplus tokens logs
					// twice.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}

	/// <summary>
	/// Cache for the property below; null until UnifyMission is first read.
	/// </summary>
	private UnifyMission m_unifyMission;
	public UnifyMission UnifyMission {
		get {
			// Built from this row on first access and reused afterwards, so every caller gets the
			// same UnifyMission for a given row.
			if (m_unifyMission == null)
				m_unifyMission = new UnifyMission (this);
			return m_unifyMission;
		}
	}
}
