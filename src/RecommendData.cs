/*
 * Reads the recommend table text into RecommendData objects. InstantiateObjBySwitchCaseEnumAll
 * splits the text into lines, uses the header line to get FieldInfo objects, and hands each
 * further line to SetField, which fills twelve fields by column position. Integer columns go
 * through int.Parse, and isSubscribe is built from a second split on the array splitter. The three
 * string columns take a language pass, in which only introduce, the one marked with
 * LanguageCheckAttribute, is converted through LanguageModule. Each failing column is logged on
 * its own and leaves that field at its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// table:Recommend, rows:推薦禮包表
/// </summary> [Serializable]
public class RecommendData
{
	//************************* csv motherFileds *************************
	/// <summary>
	/// field:recommendID type:int 
	/// </summary>
	public int		recommendID;
									/// <summary>
	/// field:enumName type:string 
	/// </summary>
	public string		enumName;
									/// <summary>
	/// field:condition type:string 
	/// </summary>
	public string		condition;
									/// <summary>
	/// field:priority type:int 
	/// </summary>
	public int		priority;
									/// <summary>
	/// field:isSubscribe type:int[] 
	/// </summary>
	public int[]		isSubscribe;
									/// <summary>
	/// field:isCheckAgain type:int 
	/// </summary>
	public int		isCheckAgain;
									/// <summary>
	/// field:againTime type:int 
	/// </summary>
	public int		againTime;
									/// <summary>
	/// field:recommendGift_1 type:int 
	/// </summary>
	public int		recommendGift_1;
									/// <summary>
	/// field:recommendGift_2 type:int 
	/// </summary>
	public int		recommendGift_2;
									/// <summary>
	/// field:choiceOne type:int 
	/// </summary>
	public int		choiceOne;
									/// <summary>
	/// field:countdownTime type:int 
	/// </summary>
	public int		countdownTime;
									/// <summary>
									/// Only introduce carries this marker, so enumName and
									/// condition are stored exactly as written even though they
									/// pass through the same language code.
									/// </summary>
									[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	/// <summary>
	/// field:introduce type:string 
	/// </summary>
	public string		introduce;
						//************************** Methods **************************
	
//# constructor
    public RecommendData() { }

//# === Mapping - table field to class field ===
    //使用連點設置值
    public static RecommendData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
List<RecommendData> tempList = new List<RecommendData>();
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        // Each character of the field splitter string acts as a delimiter on its own, and empty
        // entries are kept, so the column count seen by SetField includes blank cells.
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RecommendData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++)
        {
            RecommendData newObj = new RecommendData();
            // newObj is passed by ref, but SetField only assigns its fields, and the same instance
            // is then added to the list.
            SetField(ref newObj, fieldNames, fieldInfos, lines[i]);
            tempList.Add(newObj);
        }

        return tempList.ToArray();
    }

    /// <summary>
    /// Column order is fixed by the case numbers, not by header names: column 0 is recommendID and
    /// column 11 is introduce. Reordering table columns without changing these cases would put
    /// values in the wrong fields or make int.Parse fail on text.
    /// </summary>
    static void SetField(ref RecommendData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

//# === field table switch-case mapping ===
                for (int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0 :
                    try {
                        ref_obj.recommendID = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：recommendID , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 1 :
                    try {
                        // enumName has no LanguageCheckAttribute, so the attribute loop below
                        // never converts it and the raw token assigned here is the final value.
                        ref_obj.enumName = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                // This case-insensitive test is repeated for each attribute; a
                                // cell of "-1" or "Null" skips conversion and the field keeps that
                                // text.
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.enumName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：enumName , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 2 :
                    try {
                        ref_obj.condition = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.condition = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：condition , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 3 :
                    try {
                        ref_obj.priority = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：priority , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 4 :
                    try {                                            
                        // isSubscribe is built only if every piece parses. Pieces "0", "1" give
                        // {0, 1}, while "0" followed by an empty piece throws and leaves
                        // isSubscribe null for this row.
                        string[] tempSplits = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        int[] tempArray = new int[tempSplits.Length];
                        for (int k = 0; k < tempSplits.Length; k++)
                        {
                            tempArray[k] = int.Parse(tempSplits[k]);
                        }
                        ref_obj.isSubscribe = tempArray;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：isSubscribe , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 5 :
                    try {
                        // A failed integer cell leaves its field at 0, so a stored 0 may come from
                        // a bad cell as well as from a real 0.
                        ref_obj.isCheckAgain = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：isCheckAgain , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 6 :
                    try {
                        ref_obj.againTime = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：againTime , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 7 :
                    try {
                        ref_obj.recommendGift_1 = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：recommendGift_1 , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 8 :
                    try {
                        ref_obj.recommendGift_2 = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：recommendGift_2 , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 9 :
                    try {
                        ref_obj.choiceOne = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：choiceOne , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 10 :
                    try {
                        ref_obj.countdownTime = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：countdownTime , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 11 :
                    try {
                        // introduce is the only field here with LanguageCheckAttribute. When the
                        // language is not zhtw and the cell is not null or -1, the loop below
                        // replaces the raw text with the result of ConvertToTargetLanguage.
                        ref_obj.introduce = tokens[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                        }
                        else
                        {
                            object[] attris = System.Attribute.GetCustomAttributes(iFieldInfos[i]);
                            for (int j = 0; j < attris.Length; j++)
                            {
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
                                {
                                    continue;
                                }
                                if (attris[j].GetType() == typeof(LanguageCheckAttribute))
                                {
                                    // If the conversion throws, the catch logs the raw token and
                                    // introduce keeps the unconverted text assigned above.
                                    ref_obj.introduce = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RecommendData , field：introduce , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                default:
                    // Hit once for each token past index 11, so a row with 14 tokens logs this
                    // twice and drops its last two values.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }
    
}
