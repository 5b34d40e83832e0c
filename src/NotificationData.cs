/*
 * Turns the delimited text of the notification table into an array of NotificationData, one record
 * per line after the header. InstantiateObjBySwitchCaseEnumAll splits the text into lines and
 * reads the header once to build the field list. It then passes each later line, with that list,
 * to SetField. SetField splits the line into cells and picks the target field for each cell by
 * comparing the cell's index with the int values of eExcel_NotificationData. Integer columns go
 * through int.Parse. String columns are stored as raw text and are converted through
 * LanguageModule only when their field carries LanguageCheckAttribute.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using eExcel_NotificationData = ExcelEnum.NotificationData;

/// <summary>
/// One scheduled notification per data row. Columns follow the order of eExcel_NotificationData.
/// </summary>
public class NotificationData	//notificationData
{
    /// <summary>
    /// Every int field here keeps 0 when its cell is missing, empty or fails int.Parse, so after
    /// loading such a default cannot be told apart from a real zero in the table.
    /// </summary>
    public int groupID;
    public int id;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string title;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string message;
    public int systemId;
    public int type;
    public int value;
    /// <summary>
    /// Unlike the other non-text columns, time is held as a string, so its format is not checked at
    /// load time.
    /// </summary>
    public string time;
    public int repeat;

    /// <summary>
    /// At least a header line must be present, because ss[0] is read without a check. Rows with
    /// cells that fail to parse are still returned, with those fields at their defaults.
    /// </summary>
    public static NotificationData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        // Records are collected in file order, and repeated groupID or id values are not detected.
        List<NotificationData> idata = new List<NotificationData>();
        string[] ss = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // This array must line up with the column positions, because the attribute lookups below
        // index it by cell position.
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(NotificationData), ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header line. With only a header line, the loop body never runs
        // and an empty array is returned.
        for (int i = 1; i < ss.Length; i++)
        {
            // Each row gets a fresh object, so fields that SetField never reaches keep 0 or null
            // rather than values left from the previous row.
            NotificationData item = new NotificationData();
            NotificationData.SetField(ref item, fieldNames, fieldInfos, ss[i]);
            idata.Add(item);
        }
        return idata.ToArray();
    }

    /// <summary>
    /// Fills ref_obj in place from one line. Each field is written only by its own case, so the
    /// enum's position values, not the header text, decide which cell lands in which field.
    /// </summary>
    private static void SetField(ref NotificationData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] splitLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // Only the cells actually present are visited. A line that ends before some enum position
        // leaves those fields at their defaults with no log, while each cell past the last enum
        // value reaches default.
        for (int i = 0; i < splitLine.Length; i++)
        {
            switch (i)
            {
                case (int)eExcel_NotificationData.groupID:
                    try
                    {
                        // Each integer cell that fails int.Parse is logged and left at 0.
                        ref_obj.groupID = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        // The log shows the raw cell and the exception text. The field stays at
                        // its default because the assignment never completed.
                        Debug.LogErrorFormat("excel：NotificationData , field：groupID , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.id:
                    try
                    {
                        ref_obj.id = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：id , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.title:
                    try
                    {
                        // title and message are the translated columns. zhtw and the "NULL" or
                        // "-1" placeholders keep the raw text.
                        ref_obj.title = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        // iFieldInfos is read at the cell index. If it holds fewer entries than
                        // there are cells, the IndexOutOfRangeException falls into the catch below
                        // and title keeps its raw text.
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            // An empty cell is neither "NULL" nor "-1", so an empty title or
                            // message is still sent to ConvertToTargetLanguage.
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            // The exact type comparison means an attribute derived from
                            // LanguageCheckAttribute would not trigger conversion.
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.title = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：title , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.message:
                    try
                    {
                        ref_obj.message = splitLine[i];
                        // The zhtw break exits this switch case, so the loop moves on to the next
                        // cell with the raw message already stored.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.message = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：message , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.systemId:
                    try
                    {
                        ref_obj.systemId = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：systemId , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.type:
                    try
                    {
                        ref_obj.type = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：type , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.value:
                    try
                    {
                        ref_obj.value = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：value , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.time:
                    try
                    {
                        // time is stored as a string and never parsed here. It has no
                        // LanguageCheck tag, so the raw text is kept.
                        ref_obj.time = splitLine[i];
                        // Because time has no LanguageCheck tag, the attribute loop below runs
                        // without changing the value, so the zhtw check only shortens the work.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.time = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：time , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NotificationData.repeat:
                    try
                    {
                        // repeat is parsed as a plain integer. Its meaning is not checked during
                        // loading.
                        ref_obj.repeat = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NotificationData , field：repeat , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                default:
                    // Reached once for each cell beyond the columns the enum defines.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
