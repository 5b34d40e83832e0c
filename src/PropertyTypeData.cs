/*
 * Loads the property type table text into PropertyTypeData objects, one per line after the header.
 * InstantiateObjBySwitchCaseEnumAll gets the header's FieldInfo array and passes it, together with
 * each row, to SetField, which assigns the three columns by position. The name column can be
 * swapped for a converted string from LanguageModule, guided by the LanguageCheckAttribute found
 * on the matching FieldInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// table:PropertyType, rows:道具類型
/// </summary> [Serializable]
public class PropertyTypeData
{
	//************************* csv motherFileds *************************
	/// <summary>
	/// field:propertyTypeId type:int 
	/// </summary>
	public int		propertyTypeId;
									/// <summary>
									/// SetField looks for this attribute before converting name
									/// through LanguageModule; without it the raw cell text is kept
									/// in every language.
									/// </summary>
									[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	/// <summary>
	/// field:name type:string 
	/// </summary>
	public string		name;
									/// <summary>
	/// field:valueType type:int 
	/// </summary>
	public int		valueType;
						//************************** Methods **************************
	
//# constructor
    public PropertyTypeData() { }

//# === Mapping - table field to class field ===
    //使用連點設置值
    public static PropertyTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
List<PropertyTypeData> tempList = new List<PropertyTypeData>();
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField reads this array by column index, so the entry at index 1 has to describe the
        // name field for the attribute lookup to find the marker.
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(PropertyTypeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++)
        {
            PropertyTypeData newObj = new PropertyTypeData();
            SetField(ref newObj, fieldNames, fieldInfos, lines[i]);
            tempList.Add(newObj);
        }

        return tempList.ToArray();
    }

    static void SetField(ref PropertyTypeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

//# === field table switch-case mapping ===
                for (int i = 0; i < tokens.Length; i++)
        {
            // Cases follow column positions 0 to 2; a row with a cell that fails to parse still
            // proceeds through the remaining columns.
            switch (i)
            {
                case 0 :
                    try {
                        ref_obj.propertyTypeId = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PropertyTypeData , field：propertyTypeId , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 1 :
                    try {
                        // The raw cell is stored first, so it remains the value when the current
                        // language is zhtw, when the cell reads null or -1 in any letter case, or
                        // when ConvertToTargetLanguage throws and the catch logs it.
                        ref_obj.name = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                // This test sits inside the attribute loop, so for a cell such as
                                // "null" every attribute is skipped and the field keeps "null"
                                // exactly as written.
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PropertyTypeData , field：name , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 2 :
                    try {
                        ref_obj.valueType = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PropertyTypeData , field：valueType , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                default:
                    // Logged once per token past index 2, and those extra values are not stored.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }
    
}
