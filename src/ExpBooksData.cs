/*
 * Loads the experience-book table, turning each line after the header into one ExpBooksData with
 * four integer columns matched by position. InstantiateObjBySwitchCaseEnumAll reads the header and
 * hands each later line to SetField on a new object, returning the objects in table order. A cell
 * that fails int.Parse is logged with its field name and raw text, and that field stays 0.
 */
using UnityEngine;

public class ExpBooksData 
{
    public int itemID; 
    /// <summary>
    /// 職業屬性（0劍士，1傭兵，2砲手，3神官，4魔導）
    /// </summary>
    public int bookJobType; 
    /// <summary>
    /// 投入稜晶能獲得的基礎值(相乘 100吃10元)
    /// </summary>
    public int baseValue; 
    /// <summary>
    /// 角色與練功書職業相同時的提升的比例（倍率）（3倍輸入300)
    /// </summary>
    public int jobMatchEffectPercent; 
    public ExpBooksData(){} 
    public static ExpBooksData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){ 
        System.Collections.Generic.List<ExpBooksData> objList = new System.Collections.Generic.List<ExpBooksData>(); 
        string[] lineTexts = SettingsTextParser.ParseToLines(iAllDataText).ToArray(); 
        string[] fieldNames = lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ExpBooksData), lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray())); 
        for (int i = 1; i < lineTexts.Length; i++) { 
            ExpBooksData tmpObj = new ExpBooksData(); 
            SetField(ref tmpObj, fieldNames,fieldInfos,lineTexts[i]); 
            objList.Add(tmpObj); 
        } 
        return objList.ToArray(); 
    } 
    /// <summary>
    /// Columns are matched by index only: 0 itemID, 1 bookJobType, 2 baseValue, 3
    /// jobMatchEffectPercent. A fifth cell reaches the default case and logs an error, while a
    /// missing cell leaves its field at 0.
    /// </summary>
    private static void SetField(ref ExpBooksData ref_obj, string[] iFieldNames,System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine){ 
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        for (int i = 0; i < tokens.Length; i++) { 
            switch (i) { 
                case  0: 
                    try{ 
                        ref_obj.itemID = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExpBooksData , field：itemID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  1: 
                    try{ 
                        ref_obj.bookJobType = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExpBooksData , field：bookJobType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  2: 
                    try{ 
                        // Stored as the raw integer, with no multiplication applied by the loader.
                        ref_obj.baseValue = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExpBooksData , field：baseValue , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  3: 
                    try{ 
                        // Stored as written with no division, so a triple bonus entered as 300
                        // stays 300 on the object.
                        ref_obj.jobMatchEffectPercent = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExpBooksData , field：jobMatchEffectPercent , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                default: 
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符"); 
                    break; 
            } 
        } 
    } 
} 
