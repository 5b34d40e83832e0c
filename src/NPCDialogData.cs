/*
 * Turns delimited settings text into NPCDialogData objects: the first line is a header, and every
 * later line becomes one object. InstantiateObjBySwitchCaseEnumAll builds FieldInfos from the
 * header and calls SetField for each row. SetField splits the row on the project's field splitter
 * and sends token i to the case whose ExcelEnum.NPCDialogData value is i. Integer columns use
 * int.Parse; string columns are stored raw and may pass through LanguageModule. Each token has its
 * own try, so a bad one is logged and only that field keeps its default.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using eExcel_NPCDialogData = ExcelEnum.NPCDialogData;

public class NPCDialogData	//npcDialogData
{
    public int systemNPCDialogId;
    /// <summary>
    /// systemNPCModel and npcAction carry AssetIDCheck, not LanguageCheck. SetField's conversion
    /// step applies to them only if iFieldInfos at their column has LanguageCheckAttribute.
    /// dialogText is declared with LanguageCheck.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string systemNPCModel;
    public int dialogType;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string dialogText;
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string npcAction;

    /// <summary>
    /// ss[0] must exist as the header. Rows keep their text order and none are skipped.
    /// </summary>
    public static NPCDialogData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<NPCDialogData> idata = new List<NPCDialogData>();
        string[] ss = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(NPCDialogData), ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < ss.Length; i++)
        {
            NPCDialogData item = new NPCDialogData();
            NPCDialogData.SetField(ref item, fieldNames, fieldInfos, ss[i]);
            idata.Add(item);
        }
        return idata.ToArray();
    }

    private static void SetField(ref NPCDialogData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] splitLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < splitLine.Length; i++)
        {
            switch (i)
            {
                case (int)eExcel_NPCDialogData.systemNPCDialogId:
                    try
                    {
                        // "7" parses to 7. "", "x" or "7.0" throw FormatException, which is
                        // logged, and systemNPCDialogId stays 0.
                        ref_obj.systemNPCDialogId = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NPCDialogData , field：systemNPCDialogId , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NPCDialogData.systemNPCModel:
                    try
                    {
                        // The raw token is written before the zhtw check, so it survives both that
                        // early break and any exception raised later in the block.
                        ref_obj.systemNPCModel = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.systemNPCModel = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NPCDialogData , field：systemNPCModel , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NPCDialogData.dialogType:
                    try
                    {
                        ref_obj.dialogType = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NPCDialogData , field：dialogType , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NPCDialogData.dialogText:
                    try
                    {
                        // For dialogText the attribute loop finds LanguageCheckAttribute when
                        // iFieldInfos[i] is dialogText's FieldInfo. It then replaces the raw text
                        // with the result of LanguageModule.Ins.ConvertToTargetLanguage.
                        ref_obj.dialogText = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            // "null", "NULL" and "-1" skip conversion and stay verbatim.
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.dialogText = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NPCDialogData , field：dialogText , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_NPCDialogData.npcAction:
                    try
                    {
                        ref_obj.npcAction = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.npcAction = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：NPCDialogData , field：npcAction , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                default:
                    // Logs once for each token whose index has no case, such as a token past the
                    // last enum value.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
