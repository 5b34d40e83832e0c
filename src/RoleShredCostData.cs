/*
 * Loads rows of star-level shred and money figures from delimited text into RoleShredCostData
 * objects. The header line supplies field metadata. SetField then fills the five integer fields of
 * each data row by column position, logging any cell that fails to parse and leaving that field at
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleShredCostData
{
    public int          starLV;
    public int          roleQualification;
    public int          shredCost;
    public int          shredReturn;
    public int          moneyCost;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleShredCostData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleShredCostData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleShredCostData> tableDataAry = new List<RoleShredCostData>();
        // The text needs at least the header line; an empty table makes the index 0 reads throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleShredCostData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Each line after the header yields one object, with no filtering of rows that failed to
        // parse.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleShredCostData indexObj = new RoleShredCostData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleShredCostData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Fields are assigned by position: fewer than five tokens leaves the rest at 0 silently,
        // and each extra token logs the mismatch error.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.starLV                    = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleShredCostData , field：starLV , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 1:  try { ref_obj.roleQualification         = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleShredCostData , field：roleQualification , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.shredCost                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleShredCostData , field：shredCost , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.shredReturn               = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleShredCostData , field：shredReturn , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 4:  try { ref_obj.moneyCost                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleShredCostData , field：moneyCost , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // Reached once for each token past the fifth.
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------

}
