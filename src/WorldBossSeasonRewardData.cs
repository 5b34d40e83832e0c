/*
 * Turns a delimited settings text into an array of season reward rows.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines, reads the header on the first
 * line, then hands each later line to SetField on a new object. SetField splits that line on the
 * field splitter and assigns each cell to the field whose case number equals the cell's position,
 * catching and logging each cell's failure on its own. The reward column's text is not converted,
 * so attachReward comes out null for every row.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// One row of the season reward table. The startRanking and endRanking columns bound a ranking
/// range.
/// </summary>
public class WorldBossSeasonRewardData
{
    public Int32 seasonRewardID;
    public Int32 type;
    public Int32 startRanking;
    public Int32 endRanking;
    /// <summary>
    /// SetField only ever assigns null here, which is also the field's default.
    /// </summary>
    public List<OtherRewardData> attachReward;
    #region PropertiesAttribute
    #endregion
    public WorldBossSeasonRewardData()
    {
    }

    /// <summary>
    /// The header is on line 0. Empty text throws before any entry is built.
    /// </summary>
    public static WorldBossSeasonRewardData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossSeasonRewardData> _worldBossSeasonRewardData_List = new List<WorldBossSeasonRewardData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // The header text is split again for this lookup, and both the name array and the field
        // infos are handed to SetField for every data line.
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossSeasonRewardData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            // A fresh object per line means a failed cell falls back to the default, not to the
            // value from the previous row.
            WorldBossSeasonRewardData _object = new WorldBossSeasonRewardData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            // Added whether or not its cells parsed, so the array keeps one entry per data line in
            // file order, and text holding only a header yields an empty array.
            _worldBossSeasonRewardData_List.Add(_object);
        }

        return _worldBossSeasonRewardData_List.ToArray();
    }

    /// <summary>
    /// Cells are mapped by position. A short line leaves endRanking or later fields at 0.
    /// </summary>
    private static void SetField(ref WorldBossSeasonRewardData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // Split treats each character of the splitter setting as a separator and keeps empty
        // entries. For example, two splitters in a row after the second cell give an empty third
        // token, so startRanking logs an error and stays 0 while endRanking still comes from the
        // fourth token.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            // The case number is the cell's position in the line, so reordering columns in the
            // table requires reordering these cases.
            switch (i)
            {
                case 0:
                    try
                    {
                        // Int32.Parse accepts surrounding whitespace and a leading sign, but a
                        // decimal such as 1.5 or an empty cell throws and is logged.
                        ref_obj.seasonRewardID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSeasonRewardData , field：seasonRewardID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.type = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSeasonRewardData , field：type , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // A parse failure here leaves startRanking at 0 while the other columns
                        // still load.
                        ref_obj.startRanking = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSeasonRewardData , field：startRanking , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        // endRanking is parsed independently of startRanking. The order of the two
                        // values is not checked.
                        ref_obj.endRanking = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSeasonRewardData , field：endRanking , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // The cell's text is not converted, and the field is set to null whatever
                        // the cell holds.
                        ref_obj.attachReward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSeasonRewardData , field：attachReward , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // Logged once for each cell after the fifth.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
