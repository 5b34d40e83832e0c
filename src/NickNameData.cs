/*
 * Loads NickNameData entries, each an int key and a text, from delimited settings text, skipping
 * the first line, which names the columns. SetField splits each row and assigns token i to the
 * field whose ExcelEnum.NickNameData value is i. key is parsed as an int. text is stored raw, then
 * replaced by LanguageModule's conversion unless the language is zhtw or the token is NULL or -1.
 * Parse errors are logged per token.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using eExcel_NickNameData = ExcelEnum.NickNameData;

public class NickNameData	//nickNameData
{
    public int key;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string text;

    public static NickNameData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<NickNameData> idata = new List<NickNameData>();
        string[] ss = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(NickNameData), ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < ss.Length; i++)
        {
            NickNameData item = new NickNameData();
            NickNameData.SetField(ref item, fieldNames, fieldInfos, ss[i]);
            idata.Add(item);
        }
        return idata.ToArray();
    }

    private static void SetField(ref NickNameData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] splitLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < splitLine.Length; i++)
        {
            switch (i)
            {
                case (int)eExcel_NickNameData.key:
                    try
                    {
                        // A failed parse is logged and leaves key at 0, so several bad rows can
                        // end up sharing key 0.
                        ref_obj.key = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NickNameData , field：key , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NickNameData.text:
                    try
                    {
                        // The raw token stays in place if conversion is skipped or throws.
                        ref_obj.text = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.text = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NickNameData , field：text , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                default:
                    // Each token past the last case value logs one error.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
