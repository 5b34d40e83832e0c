/*
 * Builds TeachingContinueData records from a delimited settings text whose first line is a header
 * of column names. InstantiateObjBySwitchCaseEnumAll gets the header's FieldInfos from Utility and
 * passes every later line to SetField. SetField splits the line and assigns each token by its
 * position, matched against the ExcelEnum.TeachingContinueData values. Integer cells are parsed
 * with int.Parse. String cells are stored as written; outside zhtw, LanguageModule's conversion
 * replaces them only for fields carrying LanguageCheckAttribute, which here are talkStr and
 * touchSmallTalkStr. A cell that fails is logged and skipped, so loading continues.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using eTeachingContinueData = ExcelEnum.TeachingContinueData;

public class TeachingContinueData
{

    public int teachingAction_ID; //表演編號
    public int teachingTriggerCheck_ID; //連續劇觸發條件編號
    /// <summary>
    /// AssetIDCheckAttribute alone does not make SetField convert a field, so takeName and
    /// talkVoice keep their table text.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string takeName; //做動名稱
    /// <summary>
    /// talkStr and touchSmallTalkStr are the two fields that SetField converts to the current
    /// language.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string talkStr; //對白
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string talkVoice; //配音檔名
    public int range; //觸控後，可播放表演的觸控距離範圍
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string touchSmallTalkStr; //可以觸控劇組角色時，出現的對話泡泡
    /// <summary>
    /// Holds the raw cell text; the field has no attributes, so it is never language-converted.
    /// </summary>
    public string enableInputID; //鎖定輸入ID(第2個以上的 Tag or "0")

    /// <summary>
    /// Reads the header line first, then builds one record per following line and returns them in
    /// file order.
    /// </summary>
    public static TeachingContinueData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<TeachingContinueData> rProductList = new List<TeachingContinueData>();
        string[] singleRowDatas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] FieldNames = singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField uses position i in this array to look up the attributes for token i.
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TeachingContinueData), singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // i begins at 1 because row 0 is the header.
        for (int i = 1; i < singleRowDatas.Length; ++i)
        {
            TeachingContinueData rTeachingContinueData = new TeachingContinueData();
            SetField(ref rTeachingContinueData, FieldNames, fieldInfos, singleRowDatas[i]);
            rProductList.Add(rTeachingContinueData);
        }

        return rProductList.ToArray();
    }

    /// <summary>
    /// Fills one object from one data line. Only as many positions as the line has tokens are
    /// visited, so missing trailing cells leave their fields at default values (0 or null) with no
    /// log. Each cell's own try/catch logs the table name, field name, raw value and exception,
    /// then moves on to the next cell.
    /// </summary>
    private static void SetField(ref TeachingContinueData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < tokens.Length; ++i)
        {
            // The enum values decide which column feeds which field; the order of the cases does
            // not.
            switch (i)
            {
                case (int)eTeachingContinueData.teachingAction_ID:
                    // An empty or non-numeric token makes int.Parse throw; the log records it and
                    // teachingAction_ID stays 0.
                    try { ref_obj.teachingAction_ID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "teachingAction_ID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.teachingTriggerCheck_ID:
                    // This column is parsed separately, so a bad teachingAction_ID cell does not
                    // stop this one from loading.
                    try { ref_obj.teachingTriggerCheck_ID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "teachingTriggerCheck_ID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.takeName:
                    try
                    {
                        // Stored before any conversion, so a skipped or failed conversion still
                        // leaves the raw token.
                        ref_obj.takeName = tokens[i];
                        // When the current language is zhtw, the token is used unchanged.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // takeName has only AssetIDCheckAttribute, so the loop runs once and
                          // converts nothing.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            // A token of "NULL" in any case, or "-1", stops the loop, so the
                            // sentinel stays as the field's text.
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.takeName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "takeName", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.talkStr:
                    try
                    {
                        ref_obj.talkStr = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // For talkStr the LanguageCheckAttribute matches, so outside zhtw the
                          // dialogue is replaced by the result of ConvertToTargetLanguage.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              // If the conversion throws, the catch below logs it and talkStr
                              // keeps the raw token assigned above.
                              ref_obj.talkStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "talkStr", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.talkVoice:
                    try
                    {
                        ref_obj.talkVoice = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // talkVoice carries only AssetIDCheckAttribute, so the voice file name
                          // is never converted.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.talkVoice = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "talkVoice", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.range:
                    // range is read as a whole number; a value such as "1.5" fails int.Parse, is
                    // logged and leaves range at 0.
                    try { ref_obj.range = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "range", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.touchSmallTalkStr:
                    try
                    {
                        ref_obj.touchSmallTalkStr = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // touchSmallTalkStr has LanguageCheckAttribute, so outside zhtw, and for
                          // tokens other than the sentinels, it is converted the same way as
                          // talkStr.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.touchSmallTalkStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "touchSmallTalkStr", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingContinueData.enableInputID:
                    try
                    {
                        // A cell of "0" is stored as the text "0"; it is not a sentinel and is not
                        // parsed.
                        ref_obj.enableInputID = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // The field has no custom attributes, so this loop body never runs.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.enableInputID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingContinueData", "enableInputID", tokens[i].ToString(), e.ToString()); }
                    break;
                default:
                    // Logged for a token position that matches no enum value, such as an extra
                    // trailing cell; that token is discarded.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
