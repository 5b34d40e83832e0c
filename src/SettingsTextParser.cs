/*
 * Converts exported settings text into arrays of typed objects. Parse first looks on the target
 * type for a public static InstantiateObjBySwitchCaseEnumAll and, when it exists, hands it the
 * whole text. Otherwise ParseByReflection reads the first line as field names, creates one
 * instance for each later line, and assigns each cell by column position through
 * ChangeStringToObjTypeByFieldInfo. Both paths split the text with ParseToLines, and fields marked
 * with LanguageCheckAttribute are run through LanguageModule before they are stored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;

public static class SettingsTextParser
{
    /// <summary>
    /// NewLine、CR、CRLF移除，回傳文字切分好的每一行
    /// </summary>
    /// <param name="iAllDataText"></param>
    /// <returns></returns>
    public static List<string> ParseToLines(string iAllDataText)
    {
        // Every character of settingsEndOfLineSymbol acts as a separator on its own, and Split
        // returns at least one token, so lineList is never empty at the check below.
        string[] tokens = iAllDataText.Split(RPS_ProjectSettings.settingsEndOfLineSymbol.ToCharArray());
        for (int i = 0; i < tokens.Length; ++i)
        {
            // Any \n or \r left inside a token is removed, so text saved with LF or CRLF endings
            // gives the same line content.
            tokens[i] = tokens[i].Replace("\n", string.Empty);
            tokens[i] = tokens[i].Replace("\r", string.Empty);
            tokens[i] = tokens[i].Replace("\n\r", string.Empty);
        }
        List<string> lineList = new List<string>(tokens);
        // Only one trailing blank line is dropped, which is what text ending in the line separator
        // produces; blank lines elsewhere stay and are read as rows.
        if (lineList[lineList.Count - 1].Trim() == string.Empty)
        {
            lineList.RemoveAt(lineList.Count - 1);
        }
        return lineList;
    }


    public static T[] Parse<T>(string text) where T : class, new()
    {
        // Each element is cast to T; if the type's InstantiateObjBySwitchCaseEnumAll returns
        // something that is not an object array, Parse gives null and Select throws
        // ArgumentNullException.
        return Parse(typeof(T), text).Select(x => (T)x).ToArray();
    }


    public static object[] Parse(Type iClassType, string iAllDataText)
    {
        object[] objArray = null;
        // FlattenHierarchy means a public static InstantiateObjBySwitchCaseEnumAll declared on a
        // base class is also found; when one is present it is used instead of reflection parsing.
        MethodInfo method = iClassType.GetMethod("InstantiateObjBySwitchCaseEnumAll", BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Static);
        if (method != null)
        {
            object[] invoke_parameters = { iAllDataText };
            // An array of a reference type such as YimoPartData[] passes this object[] cast
            // through array covariance; any other return type becomes null.
            objArray = method.Invoke(null,invoke_parameters) as object[];
        }
        else
        {
            objArray = ParseByReflection(iClassType, iAllDataText);
        }

        return objArray;
    }




    //資料驗證
    private static void CheckAssetIsExist(Type iClassType,string iAllDataText ,object[] iObjectArray)
    {
    }
    

    
    
    /// <summary>
    /// Reflection方式解析
    /// </summary>
    /// <param name="iClassType"></param>
    /// <param name="iAllDataText"></param>
    /// <returns></returns>
    private static object[] ParseByReflection(Type iClassType, string iAllDataText)
    {
        //用'\n'符號切成陣列
        string[] lineArray = ParseToLines(iAllDataText).ToArray();

        //只有類別的第一行才需要檢查是否有欄位變更
        string[] field_names = lineArray[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        //field checking，用反射檢查欄位是否＝參數變數名稱
        FieldInfo[] field_info_array = Utility.GetFieldInfos_AndCheckFieldNames_Settings(iClassType, field_names);

        //創造出物件集合
        ArrayList objectList = new ArrayList();

        //文字轉換為List以方便我們在檢查資料用，最後再轉回陣列
        for (int i = 1; i < lineArray.Length; ++i)
        {
            // The type needs a public parameterless constructor; cells that are skipped leave
            // their fields at the defaults it sets.
            object temp_obj = Activator.CreateInstance(iClassType);

            //將每一行 '|' 切開 代表一列 (前方為欄的右方為列) ex :ID | Gender | Weapon
            string[] parameters = lineArray[i].Split('|');

            //從0開始
            for (int j = 0; j < parameters.Length; j++)
            {
                // Cells map to fields by position in the header, so a row with more cells than
                // header names throws when indexing field_info_array; data cells are cut on '|'
                // while the header uses settingsSplitterOfFieldSymbol.
                string parameter = parameters[j];
                // A cell reading NULL in any letter case is skipped, so its field keeps its
                // default value.
                if (parameter.ToUpper().Equals("NULL"))
                    continue;
                
                // Conversion here depends only on the LanguageModule singleton already existing,
                // with no check of the current language; without it, text cells are stored as
                // written.
                if (Singleton<LanguageModule>.isSingletonExist())
                {
                    foreach (Attribute attr in Attribute.GetCustomAttributes(field_info_array[j]))
                    {   
                        //防呆，若為null或-1，不要執行語言檢查
                        if (parameter.ToUpper().Equals("NULL") || parameter.ToUpper().Equals("-1"))
                        {
                            continue;
                        }

                        // The match uses the exact runtime type, so an attribute class derived
                        // from LanguageCheckAttribute would not trigger conversion.
                        if (attr.GetType() == typeof(LanguageCheckAttribute))
                        {
                            parameter = LanguageModule.Ins.ConvertToTargetLanguage(parameter);
                        }
                    }
                }


                //欄位賦值
                field_info_array[j].SetValue(temp_obj, ChangeStringToObjTypeByFieldInfo(iClassType, parameter, field_info_array[j]));
            }

            objectList.Add(temp_obj);
        }

        return objectList.ToArray();
    }
    

    private static object ChangeStringToObjTypeByFieldInfo(Type iClassType, string iStringValue, FieldInfo iFieldInfo)
    {
        object temp_obj = null;

        // Array fields: the cell is split on settingsSplitterOfArraySymbol and each part is
        // converted to the element type, so a cell of three parts gives a three-element array.
        if (iFieldInfo.FieldType.IsArray == true)
        {
            string[] cells = iStringValue.Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
            Type elementType = iFieldInfo.FieldType.GetElementType();
            System.Array newArray = System.Array.CreateInstance(elementType, cells.Length);
            for (int k = 0; k < cells.Length; ++k)
            {
                try
                {
                    // A failing element is logged and left at the element type's default; for
                    // example, an empty cell for an int[] field gives one empty part,
                    // Convert.ChangeType throws, and the field becomes [0].
                    newArray.SetValue(Convert.ChangeType(cells[k], elementType), k);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e);
                    UnityEngine.Debug.LogError(string.Format("Excel：「{0}」的欄位「{1}」，有一筆資料欄位填寫為「{2}」,而發生錯誤",iClassType.ToString(),iFieldInfo.Name, iStringValue));
                }
            }
            temp_obj = newArray;
        }
        else
        {
            
                try
                {
                    // Convert.ChangeType handles IConvertible targets such as int, float, bool and
                    // string; a field whose type cannot be produced from a string, such as a class
                    // reference, throws here.
                    temp_obj = Convert.ChangeType(iStringValue, iFieldInfo.FieldType);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(string.Format("Excel：「{0}」的欄位「{1}」，有一筆資料欄位填寫為「{2}」,而發生錯誤",iClassType.ToString(),iFieldInfo.Name, iStringValue));
                    UnityEngine.Debug.LogError(e.ToString());
                    // A scalar conversion failure is rethrown after logging, which ends the whole
                    // Parse call; an array element failure is not rethrown.
                    throw;
                }
        }
        return temp_obj;
    }
}
