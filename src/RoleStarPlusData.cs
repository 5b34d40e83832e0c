/*
 * Loads star-bonus rows of four integers from delimited text into RoleStarPlusData objects. The
 * header line supplies field metadata, and SetField assigns each data row's tokens by column
 * position. A cell that fails to parse is logged and does not stop the load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleStarPlusData
{
    public int          roleStarValue;
    public int          roleStarGroup;
    public int          roleNowStar;
    public int          roleStarPlus_per;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleStarPlusData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleStarPlusData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleStarPlusData> tableDataAry = new List<RoleStarPlusData>();
        // At least the header line must be present; zero lines makes the index 0 reads throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleStarPlusData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // One object is added per data line, regardless of parse failures in that line.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleStarPlusData indexObj = new RoleStarPlusData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleStarPlusData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Positional matching: missing tokens leave the remaining fields at 0 without a log, and
        // each token after the fourth logs the mismatch error.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.roleStarValue             = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarPlusData , field：roleStarValue , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 1:  try { ref_obj.roleStarGroup             = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarPlusData , field：roleStarGroup , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.roleNowStar               = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarPlusData , field：roleNowStar , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.roleStarPlus_per          = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarPlusData , field：roleStarPlus_per , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // Logged once per surplus token.
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------

}
