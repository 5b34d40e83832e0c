/*
 * Loads WorldBossRankPointData rows from a settings text. After the header line, each line is
 * split into four integer cells, which fill bossBuffID, star, rankPoint and condition_1 by
 * position. InstantiateObjBySwitchCaseEnumAll gets FieldInfos for the header and calls SetField
 * once per line, and each line yields exactly one object. There is no language check here. A cell
 * that fails to parse is logged and leaves its field 0.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// All four fields are Int32, so a row of four valid integers fills an object completely.
/// </summary>
public class WorldBossRankPointData
{
    public Int32 bossBuffID;
    public Int32 star;
    public Int32 rankPoint;
    public Int32 condition_1;
    #region PropertiesAttribute
    #endregion
    public WorldBossRankPointData()
    {
    }

    /// <summary>
    /// Row 0 must be the header; if the text yields no lines, reading it throws. Rows whose cells
    /// all fail still add an object with every field at 0.
    /// </summary>
    public static WorldBossRankPointData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossRankPointData> _worldBossRankPointData_List = new List<WorldBossRankPointData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossRankPointData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            WorldBossRankPointData _object = new WorldBossRankPointData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            _worldBossRankPointData_List.Add(_object);
        }

        return _worldBossRankPointData_List.ToArray();
    }

    private static void SetField(ref WorldBossRankPointData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // Example: cells 3, 2, 150 and 1 give bossBuffID 3, star 2, rankPoint 150 and condition_1
        // 1. A row with only three cells leaves condition_1 at 0 and logs nothing.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // An empty or non-numeric cell throws FormatException, and a value past
                        // the Int32 range throws OverflowException. Either is logged, and the
                        // field stays 0.
                        ref_obj.bossBuffID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankPointData , field：bossBuffID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.star = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankPointData , field：star , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.rankPoint = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankPointData , field：rankPoint , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        // Same parse and failure behavior as the columns before it.
                        ref_obj.condition_1 = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankPointData , field：condition_1 , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // Reached once for each cell past the fourth, for example twice for a row of
                    // six cells. The extra values are not stored.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
