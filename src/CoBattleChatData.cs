/*
 * Loads chat entries from delimited settings text. The first line is the header, and every later
 * line becomes one CoBattleChatData, filled column by column by SetField. The two numeric columns
 * go through int.Parse. The text columns are stored as written and, when the current language is
 * not zhtw, may be replaced by LanguageModule's conversion. Because conversion reads the language
 * at load time, loading the same text under zhtw and under another language can give different
 * strings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

public class CoBattleChatData
{
    public int chatIconID;
    public int chatGroup;
    public string chatIcon;
    /// <summary>
    /// Marks the field as text that SetField converts when the language is not zhtw. A field
    /// without this attribute keeps its raw cell text.
    /// </summary>
    [LanguageCheck (LanguageCheckAttribute.LanguageType._language)]
    public string chatDesc;
    [LanguageCheck (LanguageCheckAttribute.LanguageType._language)]
    public string chatWords;
                  
	public CoBattleChatData()
	{
    }

    //////////////////////////////////////////////////////////////////////
    //
    //  解析 settings 或 switchCaseEnum 的資料
    //
    //////////////////////////////////////////////////////////////////////
    public static CoBattleChatData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<CoBattleChatData> tmpCoBattleChatDatas = new List<CoBattleChatData>();

        // At least one line is required, since lines[0] is taken as the header row.
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        var FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CoBattleChatData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Row 0 is the header; each row from 1 on produces its own new object.
        for (int i = 1; i < lines.Length; i++)
        {
            CoBattleChatData tmpCoBattleChatData = new CoBattleChatData();
            SetField(ref tmpCoBattleChatData, fieldNames, FieldInfos, lines[i]);
            tmpCoBattleChatDatas.Add(tmpCoBattleChatData);
        }
        return tmpCoBattleChatDatas.ToArray();
    }
    private static void SetField(ref CoBattleChatData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Each character of the separator string acts as its own split point.
        string[] tmpArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // Short rows leave the remaining fields unset and do not log. Each token beyond index 4
        // hits the default case.
        for (int i = 0; i < tmpArr.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // A non-numeric or out-of-range cell makes int.Parse throw. The catch logs it,
                    // leaves the field at 0, and lets the other columns still load.
                    try
                    {
                        ref_obj.chatIconID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleChatData , field：chatIconID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.chatGroup = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleChatData , field：chatGroup , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // The raw cell is stored first, so it stays in place if no conversion
                        // applies or if the conversion below throws.
                        ref_obj.chatIcon = tmpArr[i];
                        // Under zhtw the raw text is kept as is. Otherwise the loop checks every
                        // attribute on the FieldInfo at this column index.
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            // The FieldInfo is chosen by column position i, so the array from the
                            // header check must line up with the case order. An index past its end
                            // throws, and the catch logs the cell.
                            foreach (Attribute attrbute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // A cell reading NULL in any letter case, or -1, is never sent for
                                // conversion and stays raw. For example, "null" upper-cases to
                                // "NULL" and is skipped.
                                if (tmpArr[i].ToUpper().Equals("NULL") || tmpArr[i].ToUpper().Equals("-1"))
                                    continue;
                                // Only an exact LanguageCheckAttribute type match triggers
                                // conversion, and the converted text overwrites the raw value
                                // stored above.
                                if (attrbute.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.chatIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpArr[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleChatData , field：chatIcon , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.chatDesc = tmpArr[i];
                        // Same rule as the chatIcon column: conversion happens only outside zhtw
                        // and only when the attribute is found on the FieldInfo at index 3.
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute attrbute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (tmpArr[i].ToUpper().Equals("NULL") || tmpArr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attrbute.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.chatDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpArr[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleChatData , field：chatDesc , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.chatWords = tmpArr[i];
                        // Column 4 follows the same path, reading the FieldInfo at index 4.
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute attrbute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (tmpArr[i].ToUpper().Equals("NULL") || tmpArr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attrbute.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.chatWords = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpArr[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleChatData , field：chatWords , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;

                default:
                    // Fires once for each token past the last handled column, so a 7-token row
                    // logs twice.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
