/*
 * Builds TeachingPreBattleData records from a delimited settings text whose first line names the
 * columns. Each later line goes to SetField, which assigns tokens by position against the
 * ExcelEnum.TeachingPreBattleData values, parses the integer columns, and always leaves
 * needRunSection null. Bad cells are logged one by one and do not stop loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using eTeachingPreBattleData = ExcelEnum.TeachingPreBattleData;

public class TeachingPreBattleData
{

    public int teachPreBattle_ID; //劇組編號 0為預設
    public int needTrigger_ID; //身處章節
    /// <summary>
    /// Not read from the text: SetField sets it to null whatever its column holds.
    /// </summary>
    public SpecialSectionData needRunSection; //於指定章節接管前置戰！！（sec to sec)
    public int checkTeachingID; //判斷已經看過哪個編號

    public static TeachingPreBattleData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<TeachingPreBattleData> rProductList = new List<TeachingPreBattleData>();
        string[] singleRowDatas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // An empty text returns an empty array here, before row 0 is read as the header.
        if (singleRowDatas.Length == 0) return rProductList.ToArray();
        string[] FieldNames = singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TeachingPreBattleData), singleRowDatas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < singleRowDatas.Length; ++i)
        {
            TeachingPreBattleData rTeachingPreBattleData = new TeachingPreBattleData();
            SetField(ref rTeachingPreBattleData, FieldNames, fieldInfos, singleRowDatas[i]);
            rProductList.Add(rTeachingPreBattleData);
        }

        return rProductList.ToArray();
    }

    /// <summary>
    /// Fills one object from one line; missing trailing cells leave 0 or null, and surplus cells
    /// reach the default log.
    /// </summary>
    private static void SetField(ref TeachingPreBattleData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < tokens.Length; ++i)
        {
            switch (i)
            {
                case (int)eTeachingPreBattleData.teachPreBattle_ID:
                    // For example, "0" gives 0, while "x" throws, is logged, and leaves
                    // teachPreBattle_ID at 0.
                    try { ref_obj.teachPreBattle_ID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingPreBattleData", "teachPreBattle_ID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingPreBattleData.needTrigger_ID:
                    try { ref_obj.needTrigger_ID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingPreBattleData", "needTrigger_ID", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingPreBattleData.needRunSection:
                    try
                    {
                      // The token is ignored, so needRunSection ends null.
                      ref_obj.needRunSection = null;
                    }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingPreBattleData", "needRunSection", tokens[i].ToString(), e.ToString()); }
                    break;
                case (int)eTeachingPreBattleData.checkTeachingID:
                    try { ref_obj.checkTeachingID = int.Parse(tokens[i]); }
                    catch (Exception e) { Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}", "TeachingPreBattleData", "checkTeachingID", tokens[i].ToString(), e.ToString()); }
                    break;
                default:
                    // Logged for any token position matching none of the four cases; that token is
                    // dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
