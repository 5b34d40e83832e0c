/*
 * Loads the single-fight reward table from delimited settings text into an array, with one object
 * per line after the header. The static loader splits the text into lines, takes the header line
 * for the field lookup, and passes each later line to SetField on a newly built object. SetField
 * splits the line on the field splitter and fills the field whose case number matches each cell's
 * index, with a separate try and catch per cell, so one bad cell costs only that field.
 * attachReward is set to null rather than built from its cell.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// One row of the single-fight reward table. Its columns match the season reward table one for one.
/// </summary>
public class WorldBossSingleRewardData
{
    public Int32 seasonRewardID;
    public Int32 type;
    public Int32 startRanking;
    public Int32 endRanking;
    /// <summary>
    /// SetField assigns only null, matching the default, so every loaded row has no reward list
    /// here.
    /// </summary>
    public List<OtherRewardData> attachReward;
    #region PropertiesAttribute
    #endregion
    public WorldBossSingleRewardData()
    {
    }

    /// <summary>
    /// The header on line 0 only feeds the field lookup. Data rows start at line 1.
    /// </summary>
    public static WorldBossSingleRewardData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossSingleRewardData> _worldBossSingleRewardData_List = new List<WorldBossSingleRewardData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossSingleRewardData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            // Built fresh for each line, so no value carries over from an earlier row.
            WorldBossSingleRewardData _object = new WorldBossSingleRewardData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            // Appended even when cells failed, and a text with just a header returns an empty
            // array.
            _worldBossSingleRewardData_List.Add(_object);
        }

        return _worldBossSingleRewardData_List.ToArray();
    }

    /// <summary>
    /// Five positional columns. Extra cells log, and missing ones leave default values.
    /// </summary>
    private static void SetField(ref WorldBossSingleRewardData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // Each character of the splitter setting acts as a separator and empty entries are kept,
        // so a trailing splitter adds one more token and, after the fifth column, a mismatch log.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // The loop runs over the line's tokens, not over the five fields, which is how both short
        // and long lines are handled.
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // A duplicate seasonRewardID in another row is not detected, and both rows
                        // are returned.
                        ref_obj.seasonRewardID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSingleRewardData , field：seasonRewardID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        // Any Int32 is accepted for type, and no set of allowed values is checked
                        // here.
                        ref_obj.type = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSingleRewardData , field：type , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // A failed parse logs and leaves startRanking at 0. The row is still
                        // added.
                        ref_obj.startRanking = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSingleRewardData , field：startRanking , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        // endRanking is not compared with startRanking here.
                        ref_obj.endRanking = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSingleRewardData , field：endRanking , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // The attachReward cell's text is not read, and null is stored whatever it
                        // contains.
                        ref_obj.attachReward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossSingleRewardData , field：attachReward , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // One error line per cell beyond the fifth column.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
