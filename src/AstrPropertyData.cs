using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plain data row whose public fields start at their defaults (0 or null) until SetField writes
/// them.
/// </summary>
public class AstrPropertyData
{
    
    public int astrPropertyID;
    
    public PropertyTypeData propertyType1;
    
    public int propertyValue1;
    
    public PropertyTypeData propertyType2;
    
    public int propertyValue2;
    
    public PropertyTypeData propertyType3;
    
    public int propertyValue3;
    
    public PropertyTypeData propertyType4;
    
    public int propertyValue4;
    
    public PropertyTypeData propertyType5;
    
    public int propertyValue5;
    
    public PropertyTypeData propertyType6;
    
    public int propertyValue6;
    
    public int skillID;
    
    public sbyte triggerCode;
    
    public int triggerProbability;

    /// <summary>
    /// Expects at least one line, the header; with no lines, indexing tempArrLines[0] throws
    /// IndexOutOfRangeException. Rows come back in text order, one object for each line from index
    /// 1 on, and a row is added even when none of its tokens parsed.
    /// </summary>
    public static AstrPropertyData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        var allRow = new List<AstrPropertyData>();

        string[] tempArrLines  = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        // Each character of the separator string acts as a delimiter on its own, and two
        // delimiters side by side yield an empty token.
        string[] fieldNames = tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // The header is split again and passed with the type to the Utility helper; its result
        // goes unchanged to every SetField call.
        var allFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrPropertyData), tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starts at 1 so the header line is never parsed as data.
        for (int i = 1; i < tempArrLines.Length; i++)
        {
            AstrPropertyData obj = new AstrPropertyData();
            SetField(ref obj, fieldNames, allFieldInfo, tempArrLines[i]);
            allRow.Add(obj);
        }
        return allRow.ToArray();
    }

    /// <summary>
    /// Columns are matched by position, not by header name, so the table's column order must match
    /// the case numbers. Index 0 is astrPropertyID, type/value pairs alternate across 1 to 12, and
    /// skillID, triggerCode and triggerProbability sit at 13 to 15. A row of 14 tokens never
    /// reaches cases 14 and 15, so triggerCode and triggerProbability stay 0.
    /// </summary>
    static void SetField(ref AstrPropertyData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for ( int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // Each cell has its own try, so a failed parse only affects that cell. An
                    // empty token throws FormatException from int.Parse, the bad value is logged,
                    // the field keeps 0, and the loop moves on to the next column.
                    try
                    {
                        ref_obj.astrPropertyID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：astrPropertyID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.propertyType1 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyType1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.propertyValue1 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyValue1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.propertyType2 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyType2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.propertyValue2 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyValue2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.propertyType3 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyType3 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.propertyValue3 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyValue3 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.propertyType4 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyType4 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.propertyValue4 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyValue4 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 9:
                    try
                    {
                        ref_obj.propertyType5 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyType5 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.propertyValue5 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyValue5 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 11:
                    try
                    {
                        ref_obj.propertyType6 = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyType6 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 12:
                    try
                    {
                        ref_obj.propertyValue6 = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：propertyValue6 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 13:
                    try
                    {
                        ref_obj.skillID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：skillID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 14:
                    try
                    {
                        // sbyte.Parse accepts only -128 to 127; a token of "200" throws
                        // OverflowException, which is logged and leaves triggerCode at 0.
                        ref_obj.triggerCode = sbyte.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：triggerCode , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 15:
                    try
                    {
                        ref_obj.triggerProbability = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrPropertyData , field：triggerProbability , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                // Reached once for each token beyond index 15. A row of 18 tokens logs this twice,
                // for indices 16 and 17, and those extra tokens are otherwise ignored.
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
