/*
 * Builds an array of AstrUnlockData rows from delimited table text, one row per line after the
 * header line. The static entry point splits the text into lines and passes each data line to
 * SetField. SetField splits that line again and fills fields in a fixed column order: the id, two
 * item/count pairs, then goldCost. Parse errors are logged per cell and leave that field at its
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class AstrUnlockData
{
    
    public int astrUnlockId;
    
    public ItemData unlockItem1;
    
    public int requireCount1;
    
    public ItemData unlockItem2;
    
    public int requireCount2;
    
    public int goldCost;

    /// <summary>
    /// Needs the header line at index 0; an empty line list makes the [0] access throw. Every data
    /// line yields one object, even if all of its cells failed to parse.
    /// </summary>
    public static AstrUnlockData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        var allRow = new List<AstrUnlockData>();

        string[] tempArrLines  = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        var allFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrUnlockData), tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Index 0 is the header, so data rows start at 1.
        for (int i = 1; i < tempArrLines.Length; i++)
        {
            AstrUnlockData obj = new AstrUnlockData();
            SetField(ref obj, fieldNames, allFieldInfo, tempArrLines[i]);
            allRow.Add(obj);
        }
        return allRow.ToArray();
    }

    /// <summary>
    /// Mapping is by position, so a header that lists goldCost first would still have its first
    /// column parsed as astrUnlockId. A row shorter than six tokens leaves the trailing fields at 0
    /// or null, because the loop runs only to tokens.Length.
    /// </summary>
    static void SetField(ref AstrUnlockData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for ( int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        ref_obj.astrUnlockId = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrUnlockData , field：astrUnlockId , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.unlockItem1 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrUnlockData , field：unlockItem1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.requireCount1 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrUnlockData , field：requireCount1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.unlockItem2 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrUnlockData , field：unlockItem2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.requireCount2 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrUnlockData , field：requireCount2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.goldCost = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrUnlockData , field：goldCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                // Fires once for each token past index 5, so a row of seven tokens gives one log
                // entry.
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
