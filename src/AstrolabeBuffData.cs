using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One buff row, grouped by astrolabeBuffGroupID, with a starRankC value and a trigger skill.
/// </summary>
public class AstrolabeBuffData
{
    
    /// <summary>
    /// Column 0, read with int.Parse. Nothing checks that IDs are unique across rows.
    /// </summary>
    public int astrolabeBuffID;
    
    /// <summary>
    /// Column 1. Many rows may carry the same group value, and each one still becomes its own
    /// record.
    /// </summary>
    public int astrolabeBuffGroupID;
    
    public int starRankC;
    
    /// <summary>
    /// Column 3 in the sheet, but SetField stores null here for every row, so a loaded record
    /// always has null in this field.
    /// </summary>
    public SkillData triggerSkill;

    /// <summary>
    /// The header is line 0 and each following line yields one record. At least the header line
    /// must be present, or indexing line 0 throws.
    /// </summary>
    public static AstrolabeBuffData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        var allRow = new List<AstrolabeBuffData>();

        string[] tempArrLines  = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        // Split from the header and passed to SetField, whose switch uses only token positions and
        // never these names.
        string[] fieldNames = tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        var allFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrolabeBuffData), tempArrLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header, so a text with N lines yields N - 1 records.
        for (int i = 1; i < tempArrLines.Length; i++)
        {
            AstrolabeBuffData obj = new AstrolabeBuffData();
            SetField(ref obj, fieldNames, allFieldInfo, tempArrLines[i]);
            allRow.Add(obj);
        }
        return allRow.ToArray();
    }

    static void SetField(ref AstrolabeBuffData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Cells map by position: 0 is the ID, 1 the group, 2 starRankC and 3 triggerSkill. An
        // unparsable number logs an error and leaves 0.
        var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for ( int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // int.Parse rejects an empty cell. A row that begins with the splitter has
                        // an empty first token, so it logs here and keeps astrolabeBuffID 0.
                        ref_obj.astrolabeBuffID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeBuffData , field：astrolabeBuffID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.astrolabeBuffGroupID = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeBuffData , field：astrolabeBuffGroupID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.starRankC = int.Parse(tokens[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeBuffData , field：starRankC , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        // Set to null regardless of the cell's text.
                        ref_obj.triggerSkill = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：AstrolabeBuffData , field：triggerSkill , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                    }
                    break;
                // There are four known columns, so a six-token row lands here twice, once for
                // token 4 and once for token 5.
                default:
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
