/*
 * Converts the attribute type table text into RoleAttributeTypeData objects.
 * InstantiateObjBySwitchCaseEnumAll takes the first line as the header to fetch FieldInfo objects
 * and turns each later line into one object through SetField. SetField assigns four columns by
 * position: the ID and the two allow values as ints, and the type name as text. That text may be
 * replaced by the conversion from LanguageModule when the language is not zhtw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// table:AttributeType, rows:屬性類型
/// </summary> [Serializable]
public class RoleAttributeTypeData
{
	//************************* csv motherFileds *************************
	/// <summary>
	/// field:roleAttributeTypeID type:int 
	/// </summary>
	public int		roleAttributeTypeID;
									/// <summary>
									/// This marker is what makes SetField convert
									/// roleAttributeTypeName; removing it leaves the raw cell text
									/// in every language.
									/// </summary>
									[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	/// <summary>
	/// field:roleAttributeTypeName type:string 
	/// </summary>
	public string		roleAttributeTypeName;
									/// <summary>
	/// field:equipAttributeAllow1 type:int 
	/// </summary>
	public int		equipAttributeAllow1;
									/// <summary>
	/// field:equipAttributeAllow2 type:int 
	/// </summary>
	public int		equipAttributeAllow2;
						//************************** Methods **************************
	
//# constructor
    public RoleAttributeTypeData() { }

//# === Mapping - table field to class field ===
    //使用連點設置值
    public static RoleAttributeTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
List<RoleAttributeTypeData> tempList = new List<RoleAttributeTypeData>();
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleAttributeTypeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++)
        {
            RoleAttributeTypeData newObj = new RoleAttributeTypeData();
            SetField(ref newObj, fieldNames, fieldInfos, lines[i]);
            tempList.Add(newObj);
        }

        return tempList.ToArray();
    }

    static void SetField(ref RoleAttributeTypeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Tokens map to fields by index, so a row of only two tokens fills the ID and the name and
        // leaves both allow fields at 0.
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

//# === field table switch-case mapping ===
                for (int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0 :
                    try {
                        ref_obj.roleAttributeTypeID = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAttributeTypeData , field：roleAttributeTypeID , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 1 :
                    try {
                        // The text is stored raw first, so the zhtw branch, a null or -1 cell, or
                        // a conversion that throws all leave this text in place.
                        ref_obj.roleAttributeTypeName = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // The attribute list comes from the FieldInfo at column 1, so the
                            // conversion depends on the header order lining up with the fields.
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.roleAttributeTypeName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAttributeTypeData , field：roleAttributeTypeName , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 2 :
                    try {
                        // A non-numeric or empty cell is logged with its raw value and
                        // equipAttributeAllow1 stays 0; column 3 is still parsed.
                        ref_obj.equipAttributeAllow1 = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAttributeTypeData , field：equipAttributeAllow1 , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 3 :
                    try {
                        ref_obj.equipAttributeAllow2 = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAttributeTypeData , field：equipAttributeAllow2 , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                default:
                    // Logged for each token past index 3, and those values are discarded.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }
    
}
