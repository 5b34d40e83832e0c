/*
 * Loads mood-buff rows from delimited text. InstantiateObjBySwitchCaseEnumAll splits the text into
 * lines and takes field metadata from the header line. It then hands each later line to SetField,
 * which assigns tokens to fields by column position. A cell that fails to parse is logged and does
 * not stop the load, so that field keeps its default. The name column can be replaced with a
 * converted string when the current language is not zhtw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleMoodBuffData
{
    public int          moodBuffID;
    /// <summary>
    /// SetField looks for this LanguageCheck attribute before it passes the column through
    /// LanguageModule conversion.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string             name;
    public PropertyTypeData   propertyTypeId;
    public int          propertyBuffPercent;
    public PropertyTypeData   propertyTypeId2;
    public int          propertyBuffPercent2;
    /// <summary>
    /// This field is tagged for asset-id checking, not language checking, so SetField's conversion
    /// branch does not match it.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string             buffIcon;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleMoodBuffData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleMoodBuffData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleMoodBuffData> tableDataAry = new List<RoleMoodBuffData>();
        // The text must contain at least the header line; with zero lines, the index 0 reads below
        // throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField indexes this array by token position, so its order must line up with the
        // columns of every data row.
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleMoodBuffData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Each data line yields exactly one object, even if every cell in it fails to parse, so
        // the result has one entry per line after the header.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleMoodBuffData indexObj = new RoleMoodBuffData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleMoodBuffData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Tokens are matched to fields by position only. With fewer than seven tokens, the
        // trailing fields keep their defaults and nothing is logged. Each token past the seventh
        // logs the count-mismatch error once.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.moodBuffID                = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：moodBuffID , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // The raw token is stored before any conversion, so if conversion throws, the
                // unconverted text stays in name and the catch only logs.
                case 1:  try { ref_obj.name                      = tokenTexts[i2];
                            // Under zhtw no attribute check runs and the token is kept exactly as
                            // written.
                            if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw) {
                                FieldInfo indexFieldInfo = iFieldInfos[i2];

                                foreach (Attribute oneAtt in Attribute.GetCustomAttributes(indexFieldInfo)) {
                                    // A cell reading NULL or -1, in any letter case because of
                                    // ToUpper, skips every attribute, so placeholder values are
                                    // never sent for conversion.
                                    if (tokenTexts[i2].ToUpper().Equals("NULL") || tokenTexts[i2].ToUpper().Equals("-1")) {
                                        continue;
                                    }
                                    // Only a LanguageCheckAttribute triggers
                                    // ConvertToTargetLanguage; any other attribute on the field is
                                    // passed over.
                                    if (oneAtt.GetType() == typeof(LanguageCheckAttribute)) {
                                        ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenTexts[i2]); continue;
                                    }
                                }
                            }
                         } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：name , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.propertyTypeId            = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：propertyTypeId , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.propertyBuffPercent       = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：propertyBuffPercent , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 4:  try { ref_obj.propertyTypeId2           = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：propertyTypeId2 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 5:  try { ref_obj.propertyBuffPercent2      = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：propertyBuffPercent2 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // This follows the same path as name but is keyed on iFieldInfos[6]. Because
                // buffIcon is declared with AssetIDCheck only, the token normally stays as
                // written.
                case 6:  try { ref_obj.buffIcon                  = tokenTexts[i2];
                            if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw) {
                                FieldInfo indexFieldInfo = iFieldInfos[i2];

                                foreach (Attribute oneAtt in Attribute.GetCustomAttributes(indexFieldInfo)) {
                                    if (tokenTexts[i2].ToUpper().Equals("NULL") || tokenTexts[i2].ToUpper().Equals("-1")) {
                                        continue;
                                    }
                                    if (oneAtt.GetType() == typeof(LanguageCheckAttribute)) {
                                        ref_obj.buffIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenTexts[i2]); continue;
                                    }
                                }
                            }
                         } catch (Exception e) { Debug.LogErrorFormat("excel：RoleMoodBuffData , field：buffIcon , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // Reached once per surplus token, so a row with nine tokens logs this error twice.
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------

}
