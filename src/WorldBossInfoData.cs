/*
 * Turns a delimited settings text into WorldBossInfoData objects, one for each line after a header
 * line. InstantiateObjBySwitchCaseEnumAll splits the text into lines and gets FieldInfos for the
 * header's field names. It then hands each later line to SetField, which splits the line into
 * cells and fills fields by column position. A cell that fails is logged and its field keeps its
 * default, so every data line still yields one object. Text cells pass a language check that may
 * replace them through LanguageModule when the current language is not zhtw, and the two
 * object-typed columns are left null.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// Plain data row with public fields only. SetField assigns the values by column index, not by the
/// names in the header line.
/// </summary>
public class WorldBossInfoData
{
    /// <summary>
    /// Column 0, parsed with Int32.Parse. A blank or non-numeric cell, or one past the Int32 range,
    /// is logged and leaves 0.
    /// </summary>
    public Int32 bossInfoID;
    public String bossName;
    public String bossNickname;
    /// <summary>
    /// Column 3, parsed and failing the same way as bossInfoID.
    /// </summary>
    public Int32 quality;
    /// <summary>
    /// Column 4 holds several integers in one cell. It stays null if the cell is missing or if any
    /// element fails to parse.
    /// </summary>
    public Int32[] adviceJob;
    /// <summary>
    /// Column 5 is copied raw. SetField's language check converts it only when the FieldInfo at
    /// column 5 carries LanguageCheckAttribute, and the attribute on this declaration is not that
    /// type.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public String bossModel;
    /// <summary>
    /// Column 6, copied raw and checked the same way as bossModel.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public String bossIcon;
    /// <summary>
    /// Columns 7 and 8 are not parsed: SetField sets this field and skillVfxGroup to null whatever
    /// the cells hold.
    /// </summary>
    public SkillGroupData skillGroup;
    public SkillVfxGroupData skillVfxGroup;
    #region PropertiesAttribute
    #endregion
    public WorldBossInfoData()
    {
    }

    /// <summary>
    /// Row 0 must be the header of field names, split on the field splitter. If the text yields no
    /// lines at all, reading row 0 throws IndexOutOfRangeException before any object is built.
    /// Every later line becomes exactly one object in the returned array, in line order, even when
    /// some of its cells failed.
    /// </summary>
    public static WorldBossInfoData[] InstantiateObjBySwitchCaseEnumAll(String iAllDataText)
    {
        //List存起來的array array
        List<WorldBossInfoData> _worldBossInfoData_List = new List<WorldBossInfoData>();

        //轉換文字檔
        String[] _currentDataArray = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        //取得欄位字串
        String[] _field_Name_StrArray = _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField looks up these FieldInfos by column number, so their order has to match the
        // column order for the language check to read the attributes of the right field.
        System.Reflection.FieldInfo[] _fieldInfoArray = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossInfoData), _currentDataArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //取值 起始值為1而非0
        for (int i_DA = 1; i_DA < _currentDataArray.Length; ++i_DA)
        {
            WorldBossInfoData _object = new WorldBossInfoData();
            // SetField only writes fields of this instance and never replaces it, so the object
            // added next is the one just filled.
            SetField(ref _object, _field_Name_StrArray, _fieldInfoArray, _currentDataArray[i_DA]);
            _worldBossInfoData_List.Add(_object);
        }

        return _worldBossInfoData_List.ToArray();
    }

    private static void SetField(ref WorldBossInfoData ref_obj, String[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, String iTokenStrOneLine)
    {
        // ToCharArray makes each character of the field splitter setting a separator on its own.
        // Cells map to fields purely by index, and the header names do not steer the mapping, so
        // moving a column in the data without moving its case here puts values into the wrong
        // field.
        String[] _tokenStr_Array_OneLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < _tokenStr_Array_OneLine.Length; ++i)
        {
            // A row with fewer cells than cases leaves the later fields at 0 or null, and no error
            // is logged.
            switch (i)
            {
                case 0:
                    try
                    {
                        // "abc" or an empty cell throws FormatException, and "3000000000" throws
                        // OverflowException. The catch logs either one, bossInfoID stays 0, and
                        // the remaining cells of the row are still read.
                        ref_obj.bossInfoID = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：bossInfoID , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.bossName = _tokenStr_Array_OneLine[i];
                        #region language check
                        // The language is checked per cell while loading. Objects loaded under
                        // zhtw keep the raw cell text, and changing the language later does not
                        // touch strings that are already loaded.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // iFieldInfos[i] is the FieldInfo at this column's position. If that
                            // array is shorter than the row, the index throws and the catch logs
                            // it, but bossName already holds the raw text assigned above.
                            foreach (var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // Placeholders are matched case-insensitively, so "null", "Null"
                                // and "-1" are never converted. The field still keeps that raw
                                // text, for example the string "NULL", not a null reference.
                                if (_tokenStr_Array_OneLine[i].ToUpper().Equals("NULL")
                                || _tokenStr_Array_OneLine[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                // GetType() == typeof(...) is an exact type match, so an attribute
                                // of a type derived from LanguageCheckAttribute does not trigger
                                // conversion. Other attributes are passed over.
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.bossName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_tokenStr_Array_OneLine[i]);
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：bossName , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // Column 2 runs the same raw-copy-then-convert flow as bossName.
                        ref_obj.bossNickname = _tokenStr_Array_OneLine[i];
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
                                    ref_obj.bossNickname = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_tokenStr_Array_OneLine[i]);
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：bossNickname , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.quality = Int32.Parse(_tokenStr_Array_OneLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：quality , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // Each character of the array splitter setting splits the cell, so 2 and 5
                        // joined by the splitter give {2, 5}. An empty cell splits into one empty
                        // string, which Int32.Parse rejects.
                        string[] _temp_arr = _tokenStr_Array_OneLine[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        Int32[] _value_arr = new Int32[_temp_arr.Length];
                        for (int j = 0; j < _temp_arr.Length; ++j)
                        {
                            _value_arr[j] = Int32.Parse(_temp_arr[j]);
                        }
                        // The array is assigned only after every element has parsed. One bad
                        // element therefore leaves adviceJob as it was, which is null on a fresh
                        // object, rather than partly filled.
                        ref_obj.adviceJob = _value_arr;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：adviceJob , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.bossModel = _tokenStr_Array_OneLine[i];
                        #region language check
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // Whether bossModel is converted depends only on the attributes of
                            // iFieldInfos[5], not on this field's own declaration.
                            foreach (var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (_tokenStr_Array_OneLine[i].ToUpper().Equals("NULL")
                                || _tokenStr_Array_OneLine[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.bossModel = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_tokenStr_Array_OneLine[i]);
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：bossModel , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.bossIcon = _tokenStr_Array_OneLine[i];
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
                                    ref_obj.bossIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_tokenStr_Array_OneLine[i]);
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：bossIcon , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        // The cell text is not read, so skillGroup is always null after loading.
                        ref_obj.skillGroup = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：skillGroup , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.skillVfxGroup = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：WorldBossInfoData , field：skillVfxGroup , value = {0} , Error：{1}", _tokenStr_Array_OneLine[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    // Runs once for each cell past the ninth, so a row of 11 cells logs this
                    // twice. The extra values are dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
