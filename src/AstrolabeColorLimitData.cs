/*
 * Reads delimited table text into AstrolabeColorLimitData rows, each holding one integer colorID
 * taken from the first column of every line after the header. The loader splits the text into
 * lines, skips the header and lets SetField parse column 0. If that parse fails, the error is
 * logged and colorID stays 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class AstrolabeColorLimitData
{
    
    public int colorID;

    /// <summary>
    /// The header must be present at index 0; data rows begin at index 1.
    /// </summary>
    public static AstrolabeColorLimitData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        var allRow = new List<AstrolabeColorLimitData>();

        string[] tempArrLines  = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        var allFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrolabeColorLimitData), tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < tempArrLines.Length; i++)
        {
            AstrolabeColorLimitData obj = new AstrolabeColorLimitData();
            SetField(ref obj, fieldNames, allFieldInfo, tempArrLines[i]);
            allRow.Add(obj);
        }
        return allRow.ToArray();
    }

    /// <summary>
    /// A line of one token fills colorID. Each further token hits the default case and is logged,
    /// so a line of three tokens logs twice.
    /// </summary>
    static void SetField(ref AstrolabeColorLimitData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for ( int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        ref_obj.colorID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeColorLimitData , field：colorID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
