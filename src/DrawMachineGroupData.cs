/*
 * Turns a delimited settings text into DrawMachineGroupData objects. The first line is a header
 * and each later line is one group. InstantiateObjBySwitchCaseEnumAll fetches FieldInfo entries
 * for the header and passes each row to SetField, which fills fields by cell position. Ints and
 * int arrays are parsed, and string cells are stored raw. When the language is not zhtw, a string
 * is translated only if its field carries LanguageCheckAttribute and its cell is not NULL or -1,
 * which in this type applies to activityName and activityTip alone. Failed cells are logged and
 * leave the field at its default.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One row of the group table. Cases 0 to 12 in SetField follow the declaration order of these
/// thirteen fields, so the two must change together.
/// </summary>
public class DrawMachineGroupData
{
    public int                                drawMachineGroupID; // int , 抽機台群編號
    /// <summary>
    /// This field carries AssetIDCheckAttribute, not LanguageCheckAttribute, so SetField's
    /// attribute loop finds nothing to convert and the raw cell text is kept.
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string                             groupIcon; // string , 機台群角標(ICON)
    /// <summary>
    /// Together with activityTip, this is one of the only two fields in this type that are passed
    /// through LanguageModule conversion.
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             activityName; // string , 活動標籤
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             activityTip; // string , 活動標籤提示文字
    /// <summary>
    /// The trailing comment's ordering rule is not applied while loading; rows come back in file
    /// order.
    /// </summary>
    public int                                groupPriority; // int , 機台群優先度(優先度需排序，數量小者優先)
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string                             groupBackground; // string , 機台群背景圖片
    /// <summary>
    /// Kept as raw text: the field has no attributes, so it is never translated, and nothing here
    /// parses it as a date.
    /// </summary>
    public string                             activityScheduleStartDate; // string , 開始日期(2017/08/21)
    public string                             activityScheduleEndDate; // string , 結束日期(2017/08/28)
    /// <summary>
    /// A plain string with no attributes, so the cell text is stored as written.
    /// </summary>
    public string                             stringValue; // string , 指定日期背景圖片設定(8.21:a , 8.23:b 8.24:c)
    public int                                reset; // int , 是否重置
    /// <summary>
    /// Split by the array splitter and parsed into ints, the same way as
    /// DrawMachineData.featureList.
    /// </summary>
    public int[]                              needItemID; // int[] , 判定物項(ItemID)
    /// <summary>
    /// Has no attributes, so the link text is stored untouched in every language.
    /// </summary>
    public string                             URL; // string , 機台群付費管道/商店頁面 URL
    public string                             URL_Demo; // string , 機台群付費管道 Demo  URL
    /// <summary>
    /// Returns one group per data line, in file order. Text with only a header yields an empty
    /// array, and text with no lines at all throws when all_lines[0] is read.
    /// </summary>
    public static DrawMachineGroupData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<DrawMachineGroupData> iDataAll = new List<DrawMachineGroupData>();
        string[] all_lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // 2017/09/04 修改為與橫向TAB一致
        string[] iFieldNames = all_lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // The attribute loop in SetField reads this array by column number, so the entries must
        // follow the header order.
        FieldInfo[] iInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DrawMachineGroupData), all_lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        for (int iForLine = 1; iForLine < all_lines.Length; iForLine++)
        {
            DrawMachineGroupData iObj = new DrawMachineGroupData();
            SetField(ref iObj, iFieldNames, iInfos, all_lines[iForLine]);
            iDataAll.Add(iObj);
        }
        return iDataAll.ToArray();
    }
    /// <summary>
    /// Fills one group from a data line by cell position. Each case catches its own exception, so
    /// one bad cell is logged and the rest of the row still loads.
    /// </summary>
    private static void SetField(ref DrawMachineGroupData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // A short row leaves its trailing fields at defaults; for example, a row of 10 cells
        // leaves needItemID, URL and URL_Demo null.
        string[] iTokenStrSplits = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < iTokenStrSplits.Length; i++)
        {
            switch (i)
            {
                // int
                case 0:
                    {
                        try{
                            // On a parse failure the ID stays 0 and the row is still added to the
                            // result.
                            ref_obj.drawMachineGroupID = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：drawMachineGroupID , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;

                // string
                case 1:
                    {
                        try{
                            ref_obj.groupIcon = iTokenStrSplits[i];
								// Under zhtw this break exits the switch from inside the try,
								// keeping the raw text and moving on to the next cell.
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            // For this column, the only attribute found is AssetIDCheckAttribute,
                            // so the conversion branch never runs.
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.groupIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：groupIcon , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 2:
                    {
                        try{
                            ref_obj.activityName = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                // A cell of "null", "Null" or "-1" skips conversion and keeps its
                                // raw text.
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.activityName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：activityName , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 3:
                    {
                        try{
                            ref_obj.activityTip = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.activityTip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：activityTip , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 4:
                    {
                        try{
                            // A non-numeric cell leaves groupPriority at 0.
                            ref_obj.groupPriority = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：groupPriority , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 5:
                    {
                        try{
                            ref_obj.groupBackground = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.groupBackground = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：groupBackground , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 6:
                    {
                        try{
                            ref_obj.activityScheduleStartDate = iTokenStrSplits[i];
								// This field has no attributes, so the loop body never runs and
								// the date text is kept exactly as written.
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.activityScheduleStartDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：activityScheduleStartDate , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 7:
                    {
                        try{
                            ref_obj.activityScheduleEndDate = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.activityScheduleEndDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：activityScheduleEndDate , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 8:
                    {
                        try{
                            // Like the two date columns, this field has no attributes, so the text
                            // stays raw.
                            ref_obj.stringValue = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.stringValue = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：stringValue , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 9:
                    {
                        try{
                            // Parsed like any other int; a bad cell leaves 0.
                            ref_obj.reset = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：reset , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int[]
                case 10:
                    {
                        try{
                            // A cell of two numbers joined by the array splitter becomes a
                            // two-element array. An empty cell splits into one empty string,
                            // int.Parse throws on it, and needItemID stays null.
                            string[] iSplits = iTokenStrSplits[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                            int[] iDataArr = new int[iSplits.Length];
                            for (int j = 0; j < iSplits.Length; j++)
                            {
                                iDataArr[j] = int.Parse(iSplits[j]);
                            }
                            ref_obj.needItemID = iDataArr;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：needItemID , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 11:
                    {
                        try{
                            ref_obj.URL = iTokenStrSplits[i];
								// No attributes on URL, so apart from the zhtw break the loop does
								// nothing and the raw link text stays.
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.URL = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：URL , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 12:
                    {
                        try{
                            // Handled exactly like URL; the last declared column, index 12.
                            ref_obj.URL_Demo = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.URL_Demo = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineGroupData , field：URL_Demo , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;

                // Logs once for each cell beyond column 12. For example, a 15-cell row logs twice
                // and drops cells 13 and 14.
                default: // 欄位數量大於程式宣告的數量
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
