/*
 * Reads a settings text into WorldBossRankData objects: the first line is a header of field names,
 * and each later line becomes one object. InstantiateObjBySwitchCaseEnumAll gets FieldInfos for
 * the header and passes each row to SetField, which maps cells to fields by column index. The two
 * text columns may be replaced by LanguageModule's conversion when the current language is not
 * zhtw. The buff and reward columns are left null. A failing cell is logged and the rest of its
 * row still loads.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
public class WorldBossRankData
{
    public Int32 rankID;
    public Int32 worldBossRankLV;
    /// <summary>
    /// SetField's language check looks for this attribute on the FieldInfo at column 2 and converts
    /// the name only when that FieldInfo carries it.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public String worldBossRankName;
    public Int32 worldBossRankExp;
    /// <summary>
    /// Columns 4 and 5 are not parsed: SetField sets this field and attachReward to null whatever
    /// the cells hold.
    /// </summary>
    public EnemyTypeData worldBossFriBuff;
    public List<OtherRewardData> attachReward;
    /// <summary>
    /// Column 6, handled with the same raw-copy-then-convert flow as worldBossRankName.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public String rankBuffDesc;
    #region PropertiesAttribute
    #endregion
    public WorldBossRankData()
    {
    }

    /// <summary>
    /// Needs at least the header line, because an empty result makes reading row 0 throw. Every
    /// line after the header yields one object in line order, even if some of its cells failed.
    /// </summary>
    public static WorldBossRankData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossRankData> _worldBossRankData_List = new List<WorldBossRankData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField indexes these FieldInfos by column position, so their order must match the
        // columns for the attribute lookup on columns 2 and 6 to read the intended fields.
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossRankData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            WorldBossRankData _object = new WorldBossRankData();
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            _worldBossRankData_List.Add(_object);
        }

        return _worldBossRankData_List.ToArray();
    }

    private static void SetField(ref WorldBossRankData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // Cells go to fields by position only. A row with fewer than seven cells leaves the later
        // fields at 0 or null and logs nothing.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // FormatException for an empty or non-numeric cell, or OverflowException
                        // past the Int32 range, is logged, and rankID stays 0.
                        ref_obj.rankID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：rankID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.worldBossRankLV = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：worldBossRankLV , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // The raw text is stored before the language check, so if the check
                        // throws, the catch logs it and the raw text remains.
                        ref_obj.worldBossRankName = _tokenStr_Array_OneLine[i];
                        #region language check
                        // Evaluated for each cell during loading. Rows loaded while the language
                        // is zhtw keep the raw text, and a later language change does not rewrite
                        // them.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // Reads attributes from iFieldInfos[2]. If the FieldInfo array is
                            // shorter than the row, the index throws and the error is logged.
                            foreach (var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // Case-insensitive placeholder test: "null" or "-1" is never
                                // converted, so the field keeps that literal text, not a null
                                // reference.
                                if (_tokenStr_Array_OneLine[i].ToUpper().Equals("NULL")
                                || _tokenStr_Array_OneLine[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                // Exact type comparison, so only LanguageCheckAttribute itself
                                // triggers the conversion, not a type derived from it.
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.worldBossRankName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_tokenStr_Array_OneLine[i]);
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：worldBossRankName , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.worldBossRankExp = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：worldBossRankExp , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // Not parsed; worldBossFriBuff is always null after loading.
                        ref_obj.worldBossFriBuff = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：worldBossFriBuff , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.attachReward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：attachReward , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.rankBuffDesc = _tokenStr_Array_OneLine[i];
                        #region language check
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            foreach (var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (_tokenStr_Array_OneLine[i].ToUpper().Equals("NULL")
                                || _tokenStr_Array_OneLine[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    // Conversion starts from the raw cell text each time, the same
                                    // as for worldBossRankName.
                                    ref_obj.rankBuffDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_tokenStr_Array_OneLine[i]);
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossRankData , field：rankBuffDesc , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // Runs once for each cell past the seventh. Those values are dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
