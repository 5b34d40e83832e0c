/*
 * Loads rows of six per-star growth values from delimited text. GetStarGrow picks one of those
 * values by star level and scales it down by 100. Loading reads the header for field metadata,
 * then SetField fills each data row's integers by column position. A cell that fails to parse is
 * logged and its field stays 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleStarGrowData
{
    public int          ID;
    public int          starGrow1;
    public int          starGrow2;
    public int          starGrow3;
    public int          starGrow4;
    public int          starGrow5;
    public int          starGrow6;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleStarGrowData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleStarGrowData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleStarGrowData> tableDataAry = new List<RoleStarGrowData>();
        // The text needs at least the header line; with no lines, the index 0 reads throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleStarGrowData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Every data line produces one object, including lines whose cells failed to parse.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleStarGrowData indexObj = new RoleStarGrowData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleStarGrowData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Matching is positional: a short row leaves the last growth values at 0 with no log,
        // while each token beyond the seventh logs the mismatch error.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.ID                        = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：ID , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 1:  try { ref_obj.starGrow1                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：starGrow1 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.starGrow2                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：starGrow2 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.starGrow3                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：starGrow3 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 4:  try { ref_obj.starGrow4                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：starGrow4 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 5:  try { ref_obj.starGrow5                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：starGrow5 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 6:  try { ref_obj.starGrow6                 = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleStarGrowData , field：starGrow6 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------

    public int GetStarGrow(int iStarLevel)
    {
        // Index 0 holds starGrow1, so star level n reads index n − 1.
        int[] testAry = new int[] { starGrow1, starGrow2, starGrow3, starGrow4, starGrow5, starGrow6 };

        // Levels above six log an error and return 0. Only the upper bound is checked, so callers
        // must pass a level of at least 1, or the array read below throws.
        if (iStarLevel > testAry.Length) { Debug.LogError("星數 : " + iStarLevel + " 大於 RoleStarGrowData 所設定的成長星級"); return 0; }

        // For example, with starGrow4 = 350 and iStarLevel = 4, the value 3.5 is passed to
        // BattleFormula.FloatToInt, and that method decides the returned integer.
        int r_Result = BattleFormula.FloatToInt(testAry[iStarLevel - 1] / 100f);
        return r_Result;
    }
}
