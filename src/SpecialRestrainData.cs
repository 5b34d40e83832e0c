/*
 * Loads SpecialRestrainData rows from a delimited text table. InstantiateObjBySwitchCaseEnumAll
 * reads the first line as the header and passes each later line to SetField. SetField fills the
 * five fields by column position and logs errors per cell.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using UnityEngine;
/// <summary>
/// Each instance is one table row. SpecialAreaData.restrainID holds a list of this type, although
/// that class's table loader leaves the list null.
/// </summary>
public class SpecialRestrainData
{
  public int restrainID;
  public int people;
  public int sex;
  public int attributeType;
  /// <summary>
  /// Column 4 is split by the array splitter into ints. This field stays null if the cell is empty
  /// or any piece fails to parse.
  /// </summary>
  public int[] roleInfoIDs;

  public SpecialRestrainData()
  {
  }

  /// <summary>
  /// Row 0 is the required header, and each following row yields one object, in file order.
  /// </summary>
  public static SpecialRestrainData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
  {
    List<SpecialRestrainData> outputDatas = new List<SpecialRestrainData>();
    string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
    string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
    // SetField receives these FieldInfos but fills all five fields by position without consulting
    // them.
    FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SpecialRestrainData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
    for (int i = 1; i < lines.Length; i++)
    {
      SpecialRestrainData specialRestrainData = new SpecialRestrainData();
      SpecialRestrainData.SetField(ref specialRestrainData, fieldNames, fieldInfos, lines[i]);
      outputDatas.Add(specialRestrainData);
    }
    return outputDatas.ToArray();
  }

  /// <summary>
  /// Columns 0 to 3 parse as int. A failed parse logs the raw cell and leaves that field 0, and the
  /// later columns still load.
  /// </summary>
  private static void SetField(ref SpecialRestrainData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
  {
    string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
    for (int i = 0; i < tokens.Length; i++)
    {
      switch (i)
      {
        case 0:
          try
            {
              ref_obj.restrainID = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialRestrainData , field：restrainID , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 1:
          try
            {
              ref_obj.people = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialRestrainData , field：people , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 2:
          try
            {
              ref_obj.sex = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialRestrainData , field：sex , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 3:
          try
            {
              ref_obj.attributeType = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialRestrainData , field：attributeType , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 4:
          try
            {
              // For example, two numbers joined by the array splitter give an int[2]. One bad
              // piece discards the whole array.
              string[] strArray = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
              int[] numArray = new int[strArray.Length];
              for (int index = 0; index < strArray.Length; ++index)
                  numArray[index] = int.Parse(strArray[index]);
              ref_obj.roleInfoIDs = numArray;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialRestrainData , field：roleInfoIDs , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        // Runs once for each token past index 4, and the extra value is discarded.
        default:
          Debug.LogError("資料數量與欄位數量不符");
          break;
      }
    }
  }
}
