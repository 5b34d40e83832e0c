/*
 * Builds AstrolabeData star charts from delimited settings text, one record per line after the
 * header. The loader splits the text into lines, has Utility check the header against this class
 * and return FieldInfos, then passes each line and those FieldInfos to SetField. SetField fills
 * fields by column position. Numbers go through int.Parse. The text fields name, layout and
 * description are stored raw, and outside zhtw LanguageModule's conversion replaces that text when
 * the field's attributes include LanguageCheckAttribute. The language current at load time stays
 * in the stored strings, and all unlock and property references are left null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One star chart: its name, layout, colour set, description, four unlock steps for levels 2 to 5,
/// and the level 1 to 5 property rows.
/// </summary>
public class AstrolabeData
{
    
    /// <summary>
    /// Column 0. A blank or non-numeric cell logs and leaves 0, so several bad rows can end up
    /// sharing ID 0.
    /// </summary>
    public int astrolabeID;
    
    /// <summary>
    /// Column 1. After loading it holds either the sheet text or its converted form, depending on
    /// the language at load time.
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]    
    public string name;
    
    /// <summary>
    /// Column 2, kept exactly as written in the sheet, including values such as NULL or -1.
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]    
    public string layout;
    
    /// <summary>
    /// Column 3, read with int.Parse.
    /// </summary>
    public int colorSetOfAstrolabe;
    
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]    
    public string description;
    
    /// <summary>
    /// Columns 5 to 8 feed unlockToLV2 through unlockToLV5, and SetField sets all four to null.
    /// </summary>
    public AstrUnlockData unlockToLV2;
    
    public AstrUnlockData unlockToLV3;
    
    public AstrUnlockData unlockToLV4;
    
    public AstrUnlockData unlockToLV5;
    
    /// <summary>
    /// Columns 9 to 13 feed astrPropertyIDLV1 through astrPropertyIDLV5. SetField sets all five to
    /// null, so a loaded chart carries no property rows.
    /// </summary>
    public AstrPropertyData astrPropertyIDLV1;
    
    public AstrPropertyData astrPropertyIDLV2;
    
    public AstrPropertyData astrPropertyIDLV3;
    
    public AstrPropertyData astrPropertyIDLV4;
    
    public AstrPropertyData astrPropertyIDLV5;

    /// <summary>
    /// Reads the header from line 0 and one chart per later line. Text with no lines throws on the
    /// index.
    /// </summary>
    public static AstrolabeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        var allRow = new List<AstrolabeData>();

        string[] tempArrLines  = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // The header is split a second time for this call. The returned array is what SetField
        // indexes by column to read each text field's attributes.
        var allFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrolabeData), tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header, so a text of N lines yields N - 1 charts, and a header
        // alone yields an empty array.
        for (int i = 1; i < tempArrLines.Length; i++)
        {
            AstrolabeData obj = new AstrolabeData();
            SetField(ref obj, fieldNames, allFieldInfo, tempArrLines[i]);
            allRow.Add(obj);
        }
        // Charts keep line order, so index 0 holds the first line after the header.
        return allRow.ToArray();
    }

    /// <summary>
    /// iFieldInfos[i] is looked up by token position, so the header must list the fields in the
    /// same order as the switch. Otherwise the attribute check reads the wrong field's attributes.
    /// </summary>
    static void SetField(ref AstrolabeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Splitting ignores any quoting. A splitter character inside a description cuts the cell
        // in two: description keeps the first part, every later column shifts right by one, and
        // the surplus last token reaches the default case and logs once.
        var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for ( int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        ref_obj.astrolabeID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        // The message quotes the raw cell, so a bad ID can be traced back to its
                        // sheet row. Loading then continues with the next column.
                        Debug.LogErrorFormat("excel：AstrolabeData , field：astrolabeID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        // The raw cell is stored first, so zhtw, a failed conversion, or a skipped
                        // token all leave the untranslated text.
                        ref_obj.name = tokens[i];
                        // Under zhtw the sheet text is used as is, and no conversion is attempted.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // Reads iFieldInfos[1]. If the returned array is shorter than the
                            // token list, this index throws, the catch below logs it, and name
                            // keeps the raw text.
                            foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // "NULL" in any letter case, or "-1", is kept as written and never
                                // sent for translation.
                                if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) continue;
                                // Conversion happens only for fields carrying
                                // LanguageCheckAttribute, which name and description have.
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    // Runs once for each matching attribute. Each run overwrites
                                    // the stored text with the conversion of the original cell,
                                    // not of an earlier result.
                                    ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：name , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // layout carries AssetIDCheckAttribute, not LanguageCheckAttribute, so the
                        // loop below never replaces the raw cell text.
                        ref_obj.layout = tokens[i];
                        // The language is checked for each cell, so two loads under different
                        // languages give differently converted names and descriptions but the same
                        // layout.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // For layout these checks still run for each attribute but change
                                // nothing, since the type test below never matches this field.
                                if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.layout = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：layout , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        // int.Parse accepts a sign and surrounding spaces, so " 3 " gives 3. "3.0"
                        // throws, logs and leaves 0.
                        ref_obj.colorSetOfAstrolabe = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：colorSetOfAstrolabe , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // Same rule as name: raw text unless the language isn't zhtw, the token
                        // isn't NULL or -1, and the attribute is present.
                        ref_obj.description = tokens[i];
                        // This is read at load time for each description cell, so LanguageModule
                        // needs its language set before loading for conversion to apply.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // Reads the FieldInfo at index 4, so the description column must be
                            // the fifth header name for its LanguageCheckAttribute to be seen.
                            foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if(tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1")) continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    // If the conversion throws, the catch logs it and description
                                    // keeps the raw text stored above.
                                    ref_obj.description = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：description , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        // Every unlock and property reference from here on is set to null whatever
                        // the cell holds.
                        ref_obj.unlockToLV2 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：unlockToLV2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.unlockToLV3 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：unlockToLV3 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.unlockToLV4 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：unlockToLV4 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.unlockToLV5 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：unlockToLV5 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 9:
                    try
                    {
                        // Reached for column 9. As with the unlock columns above, the cell text is
                        // never examined, so any value raises no error.
                        ref_obj.astrPropertyIDLV1 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：astrPropertyIDLV1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.astrPropertyIDLV2 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：astrPropertyIDLV2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 11:
                    try
                    {
                        ref_obj.astrPropertyIDLV3 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：astrPropertyIDLV3 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 12:
                    try
                    {
                        ref_obj.astrPropertyIDLV4 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：astrPropertyIDLV4 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 13:
                    try
                    {
                        ref_obj.astrPropertyIDLV5 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeData , field：astrPropertyIDLV5 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                // There are fourteen known columns, so a 16-token row reaches this case twice, for
                // tokens 14 and 15.
                default:
                    // Reached for each token past the fourteen known columns.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
