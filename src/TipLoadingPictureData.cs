/*
 * Builds TipLoadingPictureData records from a delimited settings text: a header line of column
 * names, then one line per record. InstantiateObjBySwitchCaseEnumAll gets the header's FieldInfos
 * through Utility and sends each data line to SetField. SetField assigns tokens by position
 * against the ExcelEnum.TipLoadingPictureData values, parses the integer columns, and stores the
 * string columns as written. Outside zhtw, only tip, which carries LanguageCheckAttribute, is
 * replaced by LanguageModule's conversion. Each failing cell is logged, and the rest of the line
 * still loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using eTipLoadingPictureData = ExcelEnum.TipLoadingPictureData;

public class TipLoadingPictureData
{

    public int loadingPictureID; //載入畫面圖Id
    /// <summary>
    /// Marked only for asset checking, so SetField never language-converts this name.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string prefabPicName; //loading畫面圖(asset ID)
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string tip; //隨機遊戲說明
    public int type; //分類
    /// <summary>
    /// Stored exactly as parsed; nothing in this file limits its range.
    /// </summary>
    public int chance; //機會
    public int condition; //關主條件

    /// <summary>
    /// Returns one record per line after the header, in file order; a header-only text gives an
    /// empty array.
    /// </summary>
    public static TipLoadingPictureData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<TipLoadingPictureData> rProductList = new List<TipLoadingPictureData>();
        // At least one line is required, because row 0 is read below as the header.
        string[] singleRowDatas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] FieldNames = singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField looks up attributes in this array by the same position as the token being
        // assigned.
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TipLoadingPictureData), singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < singleRowDatas.Length; ++i)
        {
            TipLoadingPictureData rTipLoadingPictureData = new TipLoadingPictureData();
            SetField(ref rTipLoadingPictureData, FieldNames, fieldInfos, singleRowDatas[i]);
            rProductList.Add(rTipLoadingPictureData);
        }

        return rProductList.ToArray();
    }

    /// <summary>
    /// Fills one object from one line. Trailing cells that are missing leave fields at 0 or null
    /// with no log. Each cell is wrapped in its own try/catch, so a bad value is logged with its
    /// field name and value and the next cell is still processed.
    /// </summary>
    private static void SetField(ref TipLoadingPictureData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < tokens.Length; ++i)
        {
            // The enum values, not the order of the cases, decide which column fills which field.
            switch (i)
            {
                case (int)eTipLoadingPictureData.loadingPictureID:
                    // An empty or non-numeric id throws in int.Parse; the error is logged and
                    // loadingPictureID stays 0.
                    try { ref_obj.loadingPictureID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TipLoadingPictureData", "loadingPictureID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTipLoadingPictureData.prefabPicName:
                    try
                    {
                        // Stored first, so it stays as written whenever conversion is skipped.
                        ref_obj.prefabPicName = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // prefabPicName has only AssetIDCheckAttribute, so the loop never
                          // reaches a conversion.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            // "NULL" in any case, or "-1", stops the loop, so the sentinel text is
                            // what the field keeps.
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              ref_obj.prefabPicName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TipLoadingPictureData", "prefabPicName", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTipLoadingPictureData.tip:
                    try
                    {
                        ref_obj.tip = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                          // tip has LanguageCheckAttribute, so outside zhtw the loop reaches the
                          // conversion below for tokens other than the sentinels.
                          foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                          {
                            if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                            {
                              break;
                            }

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                              // Replaces the tip text with LanguageModule's conversion; if that
                              // throws, the catch logs it and the raw text stays.
                              ref_obj.tip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                            }
                          }

                        }
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TipLoadingPictureData", "tip", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTipLoadingPictureData.type:
                    // type, chance and condition are each parsed on their own, so a bad cell sets
                    // only its own field to 0.
                    try { ref_obj.type = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TipLoadingPictureData", "type", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTipLoadingPictureData.chance:
                    try { ref_obj.chance = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TipLoadingPictureData", "chance", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTipLoadingPictureData.condition:
                    // A value such as "1.0" fails int.Parse and leaves condition at 0 after
                    // logging.
                    try { ref_obj.condition = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TipLoadingPictureData", "condition", tokens[i].ToString(), e.ToString()); }
                    break;
                default:
                    // Reached for a token position that matches no enum value, such as an extra
                    // cell; that token is discarded.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
