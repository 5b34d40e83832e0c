/*
 * Builds SystemIDData records from a delimited settings text. The first line is a header of column
 * names and each later line is one record. InstantiateObjBySwitchCaseEnumAll splits the text into
 * lines, gets FieldInfos for the header through Utility, and passes each data line to SetField.
 * SetField splits the line into tokens and sends each token to one field by its position, compared
 * with the ExcelEnum.SystemIDData values. Integer columns go through int.Parse. String columns
 * keep the raw token, unless the language is not zhtw and the field carries
 * LanguageCheckAttribute, in which case LanguageModule converts it. A cell that fails is logged,
 * and loading goes on with the next cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

public class SystemIDData
{

    public int systemID; //系統ID
    /// <summary>
    /// Only fields marked with this attribute are converted by LanguageModule in SetField, and only
    /// when the current language is not zhtw; the AssetIDCheck attribute on systemIcon does not
    /// trigger conversion.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string systemName; //系統名稱
    public string uiName; //UI名稱
    /// <summary>
    /// Never filled from the table: SetField sets it to null whatever its column holds.
    /// </summary>
    public StageSectionData openSystemLimit; //開啟系統限制 - 到達多重狀態時開啟
    public int systemUnlockPlayerLv; //解鎖等級條件
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string systemIcon; //系統icon
    public int launchBarNumber; //進入底欄編號
    public int barSectionNumber; //進入底欄次編號
    public int sequenceNumber; //進入底欄次順序
    public string banner; //入口蓋圖

    /// <summary>
    /// Returns one object per line after the header, in file order; a text holding only the header
    /// line gives an empty array.
    /// </summary>
    public static SystemIDData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<SystemIDData> rProductList = new List<SystemIDData>();
        string[] singleRowDatas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] FieldNames = singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // The header is split a second time for this lookup; SetField indexes the returned
        // FieldInfo array by the same column position it uses for the tokens.
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SystemIDData), singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starts at 1 so the header row is not turned into a record.
        for (int i = 1; i < singleRowDatas.Length; ++i)
        {
            SystemIDData rSystemIDData = new SystemIDData();
            SetField(ref rSystemIDData, FieldNames, fieldInfos, singleRowDatas[i]);
            rProductList.Add(rSystemIDData);
        }

        return rProductList.ToArray();
    }

    /// <summary>
    /// Fills one object from one data line. The loop runs over the line's tokens, not over the
    /// header. A short line therefore leaves its later fields at their defaults with no log, and a
    /// token at a position with no case is reported by the default branch. Each cell has its own
    /// try/catch, so one bad value is logged with the table name, field name and raw text, and the
    /// rest of the line still loads.
    /// </summary>
    private static void SetField(ref SystemIDData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < tokens.Length; ++i)
        {
            // Dispatch uses the enum's numeric values, so the column order in the text must match
            // ExcelEnum.SystemIDData; the order of the cases here does not matter.
            switch (i)
            {
                case (int)ExcelEnum.SystemIDData.systemID:
                    // An empty cell or a token such as "abc" makes int.Parse throw; the error is
                    // logged and systemID stays 0.
                    try { ref_obj.systemID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "systemID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.systemName:
                    try
                    {
            // The raw token is stored first, so it remains the value when conversion is skipped or
            // throws.
            ref_obj.systemName = tokens[i];
            // When the current language is zhtw, the token is used exactly as written.
            if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
            {
            }
            else
            {
              // The loop walks the field's custom attributes; if the field has none, the body
              // never runs and the raw token is kept.
              foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
              {
                // A sentinel token, "NULL" in any letter case or "-1", ends the loop before any
                // conversion, so the field holds the sentinel text itself.
                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                {
                  break;
                }

                if (attr.GetType() == typeof(LanguageCheckAttribute))
                {
                  // Replaces the raw token with the text LanguageModule returns for the current
                  // target language.
                  ref_obj.systemName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                }
              }

            }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "systemName", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.uiName:
                    try
                    {
                        ref_obj.uiName = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // uiName has no custom attributes, so this loop finds nothing and the
                          // raw token stays in every language.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.uiName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "uiName", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.openSystemLimit:
                    try
                    {
                        // The token in this column is ignored, so after loading openSystemLimit is
                        // always null.
                        ref_obj.openSystemLimit = null;
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "openSystemLimit", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.systemUnlockPlayerLv:
                    // As with the other integer columns, a failed parse is logged and leaves the
                    // level at 0.
                    try { ref_obj.systemUnlockPlayerLv = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "systemUnlockPlayerLv", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.systemIcon:
                    try
                    {
                        ref_obj.systemIcon = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // systemIcon carries only AssetIDCheckAttribute, so the type test below
                          // never matches and the icon id is kept as written.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.systemIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "systemIcon", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.launchBarNumber:
                    // launchBarNumber, barSectionNumber and sequenceNumber are parsed separately,
                    // so one bad cell leaves only its own field at 0.
                    try { ref_obj.launchBarNumber = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "launchBarNumber", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.barSectionNumber:
                    try { ref_obj.barSectionNumber = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "barSectionNumber", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.sequenceNumber:
                    try { ref_obj.sequenceNumber = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "sequenceNumber", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)ExcelEnum.SystemIDData.banner:
                    try
                    {
                        ref_obj.banner = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // banner has no attributes, so its raw token is kept whatever the
                          // language.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.banner = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "SystemIDData", "banner", tokens[i].ToString(), e.ToString()); }
                    break;
                default:
                    // Reached for any token position that matches none of the enum values above,
                    // such as an extra trailing cell; the log omits the value, and that token is
                    // dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
