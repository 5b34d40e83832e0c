/*
 * Reads the wudou rank reward table from delimited settings text into an array, with one entry per
 * data line. InstantiateObjBySwitchCaseEnumAll splits the text into lines, uses the first line
 * only for the header and field lookup, and builds a new object for each later line through
 * SetField. SetField splits the line on the field splitter and assigns cells by index, each inside
 * its own try and catch, so a bad cell logs its value and exception while the rest of the line
 * still loads. Unlike the season tables, attachReward holds a single OtherRewardData rather than a
 * list, and loading leaves it null.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// One row of the wudou rank reward table. Its columns are mapped by position like the other
/// tables.
/// </summary>
public class WuDouRankRewardData
{
    public Int32 wudouRewardID;
    public Int32 wudouRewardType;
    public Int32 startRanking;
    public Int32 endRanking;
    /// <summary>
    /// A single reward object, not a list, and SetField only ever stores null here.
    /// </summary>
    public OtherRewardData attachReward;
    #region PropertiesAttribute
    #endregion
    public WuDouRankRewardData()
    {
    }

    /// <summary>
    /// Line 0 is the header. Each later line becomes one entry even when its cells fail to parse.
    /// </summary>
    public static WuDouRankRewardData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WuDouRankRewardData> _wuDouRankRewardData_List = new List<WuDouRankRewardData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // The header line is split a second time for this call, and the field infos go to SetField
        // with each data line.
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WuDouRankRewardData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            // A new object per line keeps a bad cell at its default instead of the prior row's
            // value.
            WuDouRankRewardData _object = new WuDouRankRewardData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            _wuDouRankRewardData_List.Add(_object);
        }

        return _wuDouRankRewardData_List.ToArray();
    }

    /// <summary>
    /// Reads columns 0 to 4 by index. Fewer cells leave the remaining fields at defaults.
    /// </summary>
    private static void SetField(ref WuDouRankRewardData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // With a one-character splitter, a line holding six cells yields six tokens, so columns 0
        // to 4 load and the sixth logs a mismatch once.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // Parse failures, such as an empty cell or text beyond the Int32 range,
                        // leave wudouRewardID at 0, so several rows may share that ID.
                        ref_obj.wudouRewardID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WuDouRankRewardData , field：wudouRewardID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        // A non-numeric type cell logs and leaves wudouRewardType at 0.
                        ref_obj.wudouRewardType = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WuDouRankRewardData , field：wudouRewardType , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // startRanking and endRanking are parsed separately, and the range is not
                        // validated.
                        ref_obj.startRanking = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WuDouRankRewardData , field：startRanking , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        // A negative or reversed endRanking is stored as read.
                        ref_obj.endRanking = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WuDouRankRewardData , field：endRanking , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // Null is stored whatever the cell holds, and its text is not parsed into
                        // a reward.
                        ref_obj.attachReward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WuDouRankRewardData , field：attachReward , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // Logged once per extra cell past the fifth.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
