/*
 * Parses delimited settings text into MonthlyPassData objects, one per line after the header line.
 * InstantiateObjBySwitchCaseEnumAll reads the header to get FieldInfos and passes each row to
 * SetField. SetField splits the row and assigns tokens by position against
 * ExcelEnum.MonthlyPassData values. Failures are logged per token and parsing continues.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using eExcel_MonthlyPassData = ExcelEnum.MonthlyPassData;

public class MonthlyPassData	//monthlyPassData
{
    public int dailyDiamond;
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string picture;

    /// <summary>
    /// Needs the header line at ss[0]; text with only the header returns an empty array.
    /// </summary>
    public static MonthlyPassData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<MonthlyPassData> idata = new List<MonthlyPassData>();
        string[] ss = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(MonthlyPassData), ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < ss.Length; i++)
        {
            MonthlyPassData item = new MonthlyPassData();
            MonthlyPassData.SetField(ref item, fieldNames, fieldInfos, ss[i]);
            idata.Add(item);
        }
        return idata.ToArray();
    }

    private static void SetField(ref MonthlyPassData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] splitLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < splitLine.Length; i++)
        {
            switch (i)
            {
                case (int)eExcel_MonthlyPassData.dailyDiamond:
                    try
                    {
                        // A non-numeric or out-of-range token, such as "abc" or "3000000000", is
                        // logged and leaves dailyDiamond at 0.
                        ref_obj.dailyDiamond = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthlyPassData , field：dailyDiamond , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthlyPassData.picture:
                    try
                    {
                        // picture keeps its raw token unless the FieldInfo at this column carries
                        // LanguageCheckAttribute, and picture is declared with AssetIDCheck only.
                        // Under zhtw the break skips the lookup entirely, and NULL or -1 are kept
                        // as written.
                        ref_obj.picture = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.picture = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthlyPassData , field：picture , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                default:
                    // Any extra token past the last enum value logs one error and is otherwise
                    // dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
