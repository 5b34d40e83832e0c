/*
 * Parses delimited table text into AstrolabeInlayData rows, one for each line after the header.
 * Each data line is split, and its first three tokens are parsed as integers into inlayHoleID,
 * inlayHoleGroupID and order. Column 3 is handled by the colorID case. Failed cells are logged
 * with the offending value and keep their default while the rest of the row continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class AstrolabeInlayData
{
    
    public int inlayHoleID;
    
    public int inlayHoleGroupID;
    
    public int order;
    
    /// <summary>
    /// Typed as a reference to an AstrolabeColorLimitData row, so it starts as null.
    /// </summary>
    public AstrolabeColorLimitData colorID;

    public static AstrolabeInlayData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        var allRow = new List<AstrolabeInlayData>();

        string[] tempArrLines  = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        var allFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrolabeInlayData), tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < tempArrLines.Length; i++)
        {
            AstrolabeInlayData obj = new AstrolabeInlayData();
            SetField(ref obj, fieldNames, allFieldInfo, tempArrLines[i]);
            allRow.Add(obj);
        }
        return allRow.ToArray();
    }

    /// <summary>
    /// A row of three tokens never reaches case 3, so colorID stays null. Five or more tokens log
    /// the default case once for each index from 4 up.
    /// </summary>
    static void SetField(ref AstrolabeInlayData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // The loop is bounded by tokens.Length, not by the header width, so short and long rows
        // are both processed without an exception.
        for ( int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        ref_obj.inlayHoleID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeInlayData , field：inlayHoleID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.inlayHoleGroupID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeInlayData , field：inlayHoleGroupID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.order = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeInlayData , field：order , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.colorID = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeInlayData , field：colorID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
