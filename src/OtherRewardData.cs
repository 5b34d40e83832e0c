/*
 * Reads delimited settings text into OtherRewardData objects that hold four integers, one object
 * per line after the header. InstantiateObjBySwitchCaseEnumAll gets FieldInfos from the header.
 * SetField then splits each row and parses token i with int.Parse into the field whose
 * ExcelEnum.OtherRewardData value equals i. There is no language step, so every failure is a parse
 * error, logged with the token, and that field stays 0.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using eExcel_OtherRewardData = ExcelEnum.OtherRewardData;

public class OtherRewardData	//otherRewardData
{
    public int otherRewardID;
    public int chgToObjID;
    /// <summary>
    /// minAmount and maxAmount are parsed independently, and no ordering between them is enforced
    /// here.
    /// </summary>
    public int minAmount;
    public int maxAmount;

    public static OtherRewardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<OtherRewardData> idata = new List<OtherRewardData>();
        // ss[0] is read as the header with no length check, so the text must contain at least one
        // line.
        string[] ss = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(OtherRewardData), ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < ss.Length; i++)
        {
            OtherRewardData item = new OtherRewardData();
            OtherRewardData.SetField(ref item, fieldNames, fieldInfos, ss[i]);
            idata.Add(item);
        }
        return idata.ToArray();
    }

    private static void SetField(ref OtherRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] splitLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < splitLine.Length; i++)
        {
            switch (i)
            {
                case (int)eExcel_OtherRewardData.otherRewardID:
                    try
                    {
                        ref_obj.otherRewardID = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：OtherRewardData , field：otherRewardID , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_OtherRewardData.chgToObjID:
                    try
                    {
                        // Signs are accepted: "-3" parses to -3, while "2147483648" overflows int
                        // and is logged.
                        ref_obj.chgToObjID = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：OtherRewardData , field：chgToObjID , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_OtherRewardData.minAmount:
                    try
                    {
                        ref_obj.minAmount = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：OtherRewardData , field：minAmount , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_OtherRewardData.maxAmount:
                    try
                    {
                        ref_obj.maxAmount = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：OtherRewardData , field：maxAmount , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                default:
                    // Logged once for each token beyond the last enum value.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
