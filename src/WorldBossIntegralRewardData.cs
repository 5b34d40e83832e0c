/*
 * Builds WorldBossIntegralRewardData objects from a settings text whose first line names the
 * fields and whose later lines each yield one object. InstantiateObjBySwitchCaseEnumAll splits the
 * text into lines and gets FieldInfos for the header. SetField then splits each row and fills
 * integralID and integration from columns 0 and 1 by position, while fromItemID is left null. A
 * cell that fails to parse is logged and its field stays 0.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// Only the two Int32 fields receive values from the text.
/// </summary>
public class WorldBossIntegralRewardData
{
    public Int32 integralID;
    public Int32 integration;
    public ItemChangeData fromItemID;
    #region PropertiesAttribute
    #endregion
    public WorldBossIntegralRewardData()
    {
    }

    /// <summary>
    /// The text must contain at least the header line, otherwise reading row 0 throws. Each later
    /// line adds one object, even if all of its cells failed.
    /// </summary>
    public static WorldBossIntegralRewardData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossIntegralRewardData> _worldBossIntegralRewardData_List = new List<WorldBossIntegralRewardData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossIntegralRewardData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            WorldBossIntegralRewardData _object = new WorldBossIntegralRewardData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            _worldBossIntegralRewardData_List.Add(_object);
        }

        return _worldBossIntegralRewardData_List.ToArray();
    }

    private static void SetField(ref WorldBossIntegralRewardData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // Columns map by index, not by header name. A row of "7" and "120" joined by the field
        // splitter gives integralID 7 and integration 120.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // A blank or non-numeric cell, or a value past the Int32 range, is logged
                        // and the field stays 0. Later cells in the row are still read.
                        ref_obj.integralID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossIntegralRewardData , field：integralID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.integration = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossIntegralRewardData , field：integration , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // The text in column 2 is not read, so fromItemID is always null after
                        // loading.
                        ref_obj.fromItemID = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossIntegralRewardData , field：fromItemID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // Logged once for each cell past the third. The extra values are not stored.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
