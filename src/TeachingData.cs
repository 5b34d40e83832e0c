/*
 * Builds TeachingData records from a delimited settings text: a header line of column names
 * followed by one line per record. InstantiateObjBySwitchCaseEnumAll gets FieldInfos for the
 * header through Utility and passes each data line to SetField. SetField assigns each token to a
 * field by matching its position against the ExcelEnum.TeachingData values. Integer cells are
 * parsed and string cells are stored as written. Outside zhtw, only fields with
 * LanguageCheckAttribute (talkStr, touchSmallTalkStr) are converted by LanguageModule.
 * continuePoint and reward are not read from the text and always end as null. Failed cells are
 * logged one by one, and loading continues.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using eTeachingData = ExcelEnum.TeachingData;

public class TeachingData
{

    public int teachingAction_ID; //表演編號
    public int teachingTriggerCheck_ID; //連續劇觸發條件編號
    /// <summary>
    /// Only LanguageCheckAttribute triggers conversion in SetField; this AssetIDCheck mark leaves
    /// takeName as written.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string takeName; //做動名稱
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string talkStr; //對白
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string talkVoice; //配音檔名
    /// <summary>
    /// One of the two fields that SetField replaces with LanguageModule's conversion outside zhtw.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string touchSmallTalkStr; //可以觸控劇組角色時，出現的對話泡泡
    /// <summary>
    /// Declaration order does not map columns; SetField matches token positions to
    /// ExcelEnum.TeachingData values.
    /// </summary>
    public int range; //觸控後，可播放表演的觸控距離範圍
    public string enableInputID; //鎖定輸入ID(第2個以上的 Tag or "0")
    /// <summary>
    /// Parsed with int.Parse like the other integer columns; any integer is stored, and nothing
    /// here limits it to 0 or 1.
    /// </summary>
    public int repeatable; //能否重複播放 0不能，1能
    /// <summary>
    /// Not loaded from the text: SetField sets it to null whatever the column contains.
    /// </summary>
    public List<TeachingContinueData> continuePoint; //表演[連續劇]子ID連結
    /// <summary>
    /// Like continuePoint, always null after loading.
    /// </summary>
    public List<OtherRewardData> reward; //底層獎勵

    /// <summary>
    /// Returns one TeachingData per line after the header, in file order.
    /// </summary>
    public static TeachingData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<TeachingData> rProductList = new List<TeachingData>();
        // The text must yield at least one line, because row 0 is read below as the header.
        string[] singleRowDatas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] FieldNames = singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // Indexed in SetField by token position to find each field's attributes, so it lines up
        // with the header columns.
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TeachingData), singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Row 0 is the header, so records start at row 1.
        for (int i = 1; i < singleRowDatas.Length; ++i)
        {
            TeachingData rTeachingData = new TeachingData();
            SetField(ref rTeachingData, FieldNames, fieldInfos, singleRowDatas[i]);
            rProductList.Add(rTeachingData);
        }

        return rProductList.ToArray();
    }

    /// <summary>
    /// Fills one object from one line. The loop covers only the tokens present, so a short line
    /// leaves its remaining fields at 0 or null, while a surplus token at an unmatched position
    /// hits the default branch. A failure in one cell is caught, logged with its field name and
    /// value, and does not affect the others.
    /// </summary>
    private static void SetField(ref TeachingData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < tokens.Length; ++i)
        {
            // The case for each column is picked by the enum's integer value, so the enum order
            // must match the column order in the text.
            switch (i)
            {
                case (int)eTeachingData.teachingAction_ID:
                    // A cell such as "abc" or an empty string throws in int.Parse; the error is
                    // logged and teachingAction_ID stays 0.
                    try { ref_obj.teachingAction_ID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "teachingAction_ID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.teachingTriggerCheck_ID:
                    // Parsed the same way; a failure here leaves teachingTriggerCheck_ID at 0 and
                    // is logged separately.
                    try { ref_obj.teachingTriggerCheck_ID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "teachingTriggerCheck_ID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.takeName:
                    try
                    {
                        // Assigned before the language check, so the raw text stays whenever
                        // conversion does not run.
                        ref_obj.takeName = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // takeName carries only AssetIDCheckAttribute, so no attribute matches
                          // the conversion test.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            // A token of "NULL" (any case) or "-1" ends the loop at once, leaving
                            // that sentinel text in the field.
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
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "takeName", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.talkStr:
                    try
                    {
                        ref_obj.talkStr = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // talkStr has LanguageCheckAttribute, so outside zhtw this loop reaches
                          // the conversion below.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              // If ConvertToTargetLanguage throws, the catch logs the error and
                              // the raw dialogue assigned above is kept.
                              ref_obj.talkStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "talkStr", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.talkVoice:
                    try
                    {
                        ref_obj.talkVoice = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // talkVoice is marked only for asset checking, so the voice file name is
                          // never converted.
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
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "talkVoice", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.touchSmallTalkStr:
                    try
                    {
                        ref_obj.touchSmallTalkStr = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // Walks touchSmallTalkStr's attributes; its LanguageCheckAttribute leads
                          // to conversion for tokens other than the sentinels.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              // Replaces the bubble text with the converted string for the current
                              // language.
                              ref_obj.touchSmallTalkStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "touchSmallTalkStr", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.range:
                    // A non-integer such as "2.5" fails here, is logged, and range stays 0.
                    try { ref_obj.range = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "range", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.enableInputID:
                    try
                    {
                        ref_obj.enableInputID = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // enableInputID has no custom attributes, so this loop does nothing and
                          // the raw text is kept.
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
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "enableInputID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.repeatable:
                    // For example, "1" gives 1 and "yes" throws and is logged, leaving repeatable
                    // at 0.
                    try { ref_obj.repeatable = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "repeatable", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.continuePoint:
                    try
                    {
                        // The token is ignored, so continuePoint is always null.
                        ref_obj.continuePoint = null;
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "continuePoint", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingData.reward:
                    try
                    {
                        // The token is ignored, so reward is always null.
                        ref_obj.reward = null;
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingData", "reward", tokens[i].ToString(), e.ToString()); }
                    break;
                default:
                    // Reported once for each token whose position matches no case, such as an
                    // extra trailing cell; the token's value is not logged.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
