/*
 * Builds QualityTypeData objects from table text. The first line is the header used to look up
 * FieldInfo objects, and each later line becomes one object through SetField, which assigns the
 * ID, name and frame asset ID by column position. Both string columns go through the same language
 * pass, but only a field carrying LanguageCheckAttribute is converted through LanguageModule.
 * Cells that fail to parse are logged and their fields are left at default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// table:QualityType, rows:品質類型
/// </summary> [Serializable]
public class QualityTypeData
{
	//************************* csv motherFileds *************************
	/// <summary>
	/// field:qualityTypeID type:int 
	/// </summary>
	public int		qualityTypeID;
									/// <summary>
									/// Marks qualityName for conversion through LanguageModule
									/// whenever the current language is not zhtw.
									/// </summary>
									[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	/// <summary>
	/// field:qualityName type:string 
	/// </summary>
	public string		qualityName;
									/// <summary>
									/// SetField checks only for LanguageCheckAttribute by exact
									/// type, so this marker never triggers conversion there and
									/// qualityFrameAssetID keeps the raw cell text.
									/// </summary>
									[AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
	/// <summary>
	/// field:qualityFrameAssetID type:string 
	/// </summary>
	public string		qualityFrameAssetID;
						//************************** Methods **************************
	
//# constructor
    public QualityTypeData() { }

//# === Mapping - table field to class field ===
    //使用連點設置值
    public static QualityTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
// With only a header line the loop body never runs and an empty array is returned; each later line
// yields exactly one object, even one whose cells all failed.
List<QualityTypeData> tempList = new List<QualityTypeData>();
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(QualityTypeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++)
        {
            QualityTypeData newObj = new QualityTypeData();
            SetField(ref newObj, fieldNames, fieldInfos, lines[i]);
            tempList.Add(newObj);
        }

        return tempList.ToArray();
    }

    static void SetField(ref QualityTypeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

//# === field table switch-case mapping ===
                for (int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0 :
                    try {
                        // A bad ID such as "A1" is logged with its raw text and qualityTypeID
                        // stays 0; the loop then continues with the next column.
                        ref_obj.qualityTypeID = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：QualityTypeData , field：qualityTypeID , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 1 :
                    try {
                        ref_obj.qualityName = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // The lookup uses iFieldInfos[1], matched to the token by column
                            // index, so the conversion depends on the header order lining up with
                            // the fields.
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.qualityName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：QualityTypeData , field：qualityName , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 2 :
                    try {
                        ref_obj.qualityFrameAssetID = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            // This field carries AssetIDCheckAttribute rather than
                            // LanguageCheckAttribute, so the loop finds nothing to convert and the
                            // raw assignment above stands.
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.qualityFrameAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：QualityTypeData , field：qualityFrameAssetID , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                default:
                    // Logged once for each token past index 2; those values are dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }
    
}
