/*
 * Turns a separator-delimited settings text into an array of RoleStoryData, one object per data
 * row. InstantiateObjBySwitchCaseEnumAll splits the text into lines and treats the first line as
 * the header. It gets the field metadata for that header from Utility, then passes each later line
 * to SetField. SetField splits the row by the same field separator and fills fields by column
 * position. It parses the two integer columns and stores the two text columns; a text column is
 * run through the language module when its FieldInfo carries LanguageCheckAttribute and the
 * current language is not zhtw.
 */
using System;
using UnityEngine;

public class RoleStoryData
{
    /// <summary>
    /// Filled from column 0 by int.Parse. A blank or non-numeric cell is logged and leaves the
    /// field at 0.
    /// </summary>
    public int roleStoryId; // EXCEL APP API IGNORE
    public int storyParagraph; // EXCEL APP API IGNORE
    /// <summary>
    /// SetField looks for this attribute type on the column's FieldInfo before it converts
    /// roleStoryText into the current language.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string roleStoryText; // EXCEL APP API IGNORE
    /// <summary>劇情解鎖條件</summary>
    public string storyUnlockRequire; // EXCEL APP API IGNORE
    /// <summary>
    /// Returns the objects in text order, one per line after the header; for example, a header plus
    /// three rows gives an array of three. If the text parses to no lines, reading lines[0] throws.
    /// </summary>
    static public RoleStoryData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText)
    {
        System.Collections.Generic.List<RoleStoryData> output = new System.Collections.Generic.List<RoleStoryData>();

        var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // SetField never reads these names when it assigns values. Cells are matched to fields
        // purely by position.
        var fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // SetField indexes this array by column number in its attribute lookups. Its order must
        // therefore line up with the cells for the translation check to inspect the right field.
        System.Reflection.FieldInfo[] objFieldsInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleStoryData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 keeps the header row out of the result.
        for ( int i = 1; i < lines.Length; i++ )
        {
            RoleStoryData newObj = new RoleStoryData();
            SetField(ref newObj, fieldNames, objFieldsInfo, lines[i]);
            output.Add(newObj);
      }

      return output.ToArray();
    }

    /// <summary>
    /// Cell i goes to the field bound to case i. A short row leaves the later fields at 0 or null,
    /// and each cell beyond index 3 logs one mismatch error.
    /// </summary>
    static void SetField(ref RoleStoryData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
          var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

          for (int i = 0; i < tokens.Length; i++)
          {
                switch (i)
                {
                    case 0:
                        try
                        {
                            ref_obj.roleStoryId = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：RoleStoryData , field：roleStoryId , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 1:
                        try
                        {
                            ref_obj.storyParagraph = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：RoleStoryData , field：storyParagraph , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 2:
                        try
                        {
                            // The raw cell is stored before the lookup. If the attribute read or
                            // the translation throws, the untranslated text remains and only an
                            // error is logged.
                            ref_obj.roleStoryText = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            // When zhtw is current, the raw cell is kept as is; any other language
                            // goes through the attribute loop.
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // A cell reading NULL or -1 in any letter case, such as
                                    // "null", skips translation and keeps its raw text.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        // The converted string replaces the raw cell. This runs
                                        // once for each LanguageCheck attribute found.
                                        ref_obj.roleStoryText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：RoleStoryData , field：roleStoryText , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 3:
                        try
                        {
                            // This field declares no LanguageCheck attribute, so the loop only
                            // converts it if the FieldInfo at index 3 carries one.
                            ref_obj.storyUnlockRequire = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.storyUnlockRequire = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：RoleStoryData , field：storyUnlockRequire , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    default:
                      // Reached once for each cell past the last column. The extra cells are
                      // ignored and the earlier fields keep their values.
                      Debug.LogError("資料數量與欄位數量不符");
                    break;
                }
          }
    }
}
