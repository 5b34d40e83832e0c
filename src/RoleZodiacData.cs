/*
 * Turns a separator-delimited settings text into RoleZodiacData objects, each holding an integer
 * id and a name. InstantiateObjBySwitchCaseEnumAll takes the first line as the header, looks up
 * field metadata for it, and passes every later line to SetField. SetField maps cells to fields by
 * position. When the current language is not zhtw, it converts the name through the language
 * module.
 */
using System;
using UnityEngine;

public class RoleZodiacData
{
    /// <summary>
    /// Filled from column 0. An unparsable cell is logged and the id stays 0.
    /// </summary>
    public int roleZodiacID; // EXCEL APP API IGNORE
    /// <summary>
    /// SetField finds this attribute on the column-1 FieldInfo and uses it to decide whether the
    /// name gets translated.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string zodiacName; // EXCEL APP API IGNORE
    /// <summary>
    /// Produces one object per row after the header, in order. Text with only a header yields an
    /// empty array, and text with no lines throws at lines[0].
    /// </summary>
    static public RoleZodiacData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText)
    {
        System.Collections.Generic.List<RoleZodiacData> output = new System.Collections.Generic.List<RoleZodiacData>();

        var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        var fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        System.Reflection.FieldInfo[] objFieldsInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleZodiacData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Index 0 is the header, so data begins at 1.
        for ( int i = 1; i < lines.Length; i++ )
        {
            RoleZodiacData newObj = new RoleZodiacData();
            SetField(ref newObj, fieldNames, objFieldsInfo, lines[i]);
            output.Add(newObj);
      }

      return output.ToArray();
    }

    /// <summary>
    /// A row with one cell leaves zodiacName null. Each cell past index 1 logs a count-mismatch
    /// error and is dropped.
    /// </summary>
    static void SetField(ref RoleZodiacData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
          var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

          for (int i = 0; i < tokens.Length; i++)
          {
                switch (i)
                {
                    case 0:
                        try
                        {
                            ref_obj.roleZodiacID = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：RoleZodiacData , field：roleZodiacID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 1:
                        try
                        {
                            // Stored raw first, so a failure inside the translation step still
                            // leaves the untranslated name.
                            ref_obj.zodiacName = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // A "NULL" or "-1" cell, compared after ToUpper, is left
                                    // untranslated.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.zodiacName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：RoleZodiacData , field：zodiacName , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    default:
                      // Extra cells are reported but do not stop the row; both fields are already
                      // set by this point.
                      Debug.LogError("資料數量與欄位數量不符");
                    break;
                }
          }
    }
}
