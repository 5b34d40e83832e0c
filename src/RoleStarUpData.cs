/*
 * Loads star-up cost rows from delimited text. The header line supplies field metadata, and
 * SetField fills each data row by column position, logging cells that fail to parse. PromoteItemID
 * exposes the item id of the row's cost item.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleStarUpData
{
    public int          starLV;
    public RoleQualificationData   roleQualification;
    public ItemData                costItemID;
    public int          costItemAmount;
    public int          moneyCost;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleStarUpData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleStarUpData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleStarUpData> tableDataAry = new List<RoleStarUpData>();
        // The text must have at least the header line; an empty table makes the index 0 reads
        // throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleStarUpData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Each data line becomes one object, even if its cells failed to parse.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleStarUpData indexObj = new RoleStarUpData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleStarUpData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Tokens go to fields by position: a short row leaves later fields at defaults silently,
        // and each token past the fifth logs the mismatch error.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.starLV                    = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarUpData , field：starLV , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 1:  try { ref_obj.roleQualification         = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarUpData , field：roleQualification , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.costItemID                = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarUpData , field：costItemID , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.costItemAmount            = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarUpData , field：costItemAmount , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 4:  try { ref_obj.moneyCost                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarUpData , field：moneyCost , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------


    public int PromoteItemID
    {
        // This reads through costItemID, so that field must hold an ItemData when the property is
        // read, or a NullReferenceException is thrown.
        get { return costItemID.itemID; }
    }
}
