/*
 * Loads WorldBossRankRewardData rows from a settings text and gives each one a claim state. After
 * a header line, every line is split into cells. rankRewardID and rankInterval are parsed from
 * columns 0 and 1, and reward is left null. m_state starts at Lock on every object, and
 * rankUpperLimit and rankLowerLimit get no value from SetField, so loaded objects hold 0 there.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
public class WorldBossRankRewardData
{
    /// <summary>
    /// Implicit numbering continues from None = -1, so CanReceive is 0, Lock is 1, EndReceive is 2,
    /// and MAX is 3, the count of the three real states.
    /// </summary>
    public enum eWorldBossRankRewardState
    {
        None = -1,
        CanReceive,//可領取
        Lock,//未達里程碑
        EndReceive,//已領取
        MAX
    }
    public Int32 rankRewardID;
    public Int32 rankInterval;
    public List<OtherRewardData> reward;
    public Int32 rankUpperLimit;
    public Int32 rankLowerLimit;
    #region PropertiesAttribute
    #endregion
    /// <summary>
    /// Set by the field initializer, so every loaded object starts as Lock. SetField never changes
    /// it.
    /// </summary>
    public WorldBossRankRewardData.eWorldBossRankRewardState m_state = WorldBossRankRewardData.eWorldBossRankRewardState.Lock;
    public WorldBossRankRewardData()
    {
    }

    /// <summary>
    /// Row 0 must be the header, and an empty result makes reading it throw. Each later line yields
    /// one object even if its cells failed.
    /// </summary>
    public static WorldBossRankRewardData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossRankRewardData> _worldBossRankRewardData_List = new List<WorldBossRankRewardData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossRankRewardData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            WorldBossRankRewardData _object = new WorldBossRankRewardData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            _worldBossRankRewardData_List.Add(_object);
        }

        return _worldBossRankRewardData_List.ToArray();
    }

    private static void SetField(ref WorldBossRankRewardData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // Only three columns are read. A fourth cell goes to the default branch and is logged
        // rather than filling rankUpperLimit.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // A blank, non-numeric or out-of-range cell is logged, and rankRewardID
                        // stays 0.
                        ref_obj.rankRewardID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankRewardData , field：rankRewardID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.rankInterval = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankRewardData , field：rankInterval , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // The cell text is not read, so reward is always null after loading.
                        ref_obj.reward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankRewardData , field：reward , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
