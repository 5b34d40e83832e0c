/*
 * Builds InGameBannerData rows from a settings text table. The first line names the columns and
 * each later line holds one banner. InstantiateObjBySwitchCaseEnumAll splits the text into lines
 * and asks Utility for FieldInfos matching the header. It then hands every data line to SetField,
 * which splits the line with the same separator and assigns tokens by position, from token 0 into
 * activityIntervalID through token 9 into order. Integer columns go through int.Parse, while text
 * columns are stored raw and, outside zhtw, may be translated by LanguageModule; a bad cell is
 * logged and skipped, so it does not stop the load.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;


public class InGameBannerData
{
    public int activityIntervalID;
    /// <summary>
    /// Marked AssetIDCheck rather than LanguageCheck; SetField translates a text column only when
    /// its matching FieldInfo has an attribute whose exact type is LanguageCheckAttribute.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string bannerAssetID;
    public int detailBtnShow;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string detailBtnName;
    /// <summary>
    /// Has no attribute, yet SetField still runs the same attribute scan for it, which converts the
    /// text only if the FieldInfo at its position carries LanguageCheckAttribute.
    /// </summary>
    public string detailBtnUrl;
    public int goToBtnShow;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string goToBtnName;
    public int goToType;
    public int goToInfoID;
    public int order;

#region InstantiateObjBySwitchCaseEnumAll
    /// <summary>
    /// Needs at least the header line: lines[0] is read unconditionally, so text that yields no
    /// lines throws IndexOutOfRangeException. A header-only text returns an empty array. Otherwise
    /// rows come back in line order, one object per data line, including lines whose cells all
    /// failed to parse; those keep default values.
    /// </summary>
    public static InGameBannerData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<InGameBannerData> tList_InGameBannerData = new List<InGameBannerData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // String.Split receives the splitter as a char array, so each character of it is a
        // separate delimiter; SetField splits every data line the same way, which keeps header and
        // rows aligned.
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // checkFieldNames and get FieldInfos
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(InGameBannerData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        // create all objects
        for (int i = 1; i < lines.Length; i++)
        {
            InGameBannerData t_InGameBannerData = new InGameBannerData();
            SetField(ref t_InGameBannerData, fieldNames, fieldInfos, lines[i]);
            tList_InGameBannerData.Add(t_InGameBannerData);
        }
		return tList_InGameBannerData.ToArray();
	}

	/// <summary>
	/// Assigns tokens by position, not by header name, so the case numbers fix the column order;
	/// reordering table columns without changing the cases puts values into the wrong fields. With
	/// fewer tokens than fields the rest stay at default (0 or null).
	/// </summary>
	private static void SetField(ref InGameBannerData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
		string[] tokens = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
        for (int iTokenIndex = 0; iTokenIndex < tokens.Length; iTokenIndex++)
        {
            switch (iTokenIndex)
            {
                case 0: // activityIntervalID
                    // An empty, non-numeric or out-of-range token makes int.Parse throw; the error
                    // is logged with column name and value, the field stays 0 and the loop moves
                    // on to the next token.
                    try
                    {
                        ref_obj.activityIntervalID = int.Parse(tokens[iTokenIndex]);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：activityIntervalID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 1: // bannerAssetID
                    try
                    {
                        ref_obj.bannerAssetID = tokens[iTokenIndex];
						// For zhtw the empty branch leaves the raw token as the final value, with
						// no conversion.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							// Reads the attributes of the FieldInfo at this token's position, so
							// translation depends on Utility returning FieldInfos in column order.
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								// A token of NULL in any case, or -1, is skipped for every
								// attribute and keeps its raw text; for example 'null' stays
								// 'null'.
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								// The match is by exact type, so a subclass of
								// LanguageCheckAttribute would not trigger translation, and
								// neither does AssetIDCheckAttribute.
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									// Overwrites the raw token stored above; if
									// ConvertToTargetLanguage throws, that raw token remains and
									// the catch logs the error.
									ref_obj.bannerAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：bannerAssetID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 2: // detailBtnShow
                    try
                    {
                        ref_obj.detailBtnShow = int.Parse(tokens[iTokenIndex]);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：detailBtnShow , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 3: // detailBtnName
                    try
                    {
                        ref_obj.detailBtnName = tokens[iTokenIndex];
						// detailBtnName carries LanguageCheck, so outside zhtw a token such as
						// 'abc' is replaced by ConvertToTargetLanguage('abc'), unless it is NULL
						// or -1.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.detailBtnName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：detailBtnName , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 4: // detailBtnUrl
                    try
                    {
                        ref_obj.detailBtnUrl = tokens[iTokenIndex];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.detailBtnUrl = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：detailBtnUrl , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 5: // goToBtnShow
                    try
                    {
                        ref_obj.goToBtnShow = int.Parse(tokens[iTokenIndex]);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：goToBtnShow , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 6: // goToBtnName
                    try
                    {
                        ref_obj.goToBtnName = tokens[iTokenIndex];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.goToBtnName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：goToBtnName , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 7: // goToType
                    try
                    {
                        ref_obj.goToType = int.Parse(tokens[iTokenIndex]);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：goToType , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 8: // goToInfoID
                    try
                    {
                        ref_obj.goToInfoID = int.Parse(tokens[iTokenIndex]);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：goToInfoID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                case 9: // order
                    try
                    {
                        ref_obj.order = int.Parse(tokens[iTokenIndex]);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat("excel：InGameBannerData , field：order , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
                    }
                    break;
                // Reached once for each token past index 9: a line with 12 tokens logs the
                // data-count mismatch twice, and the extra tokens are ignored.
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
#endregion
}
