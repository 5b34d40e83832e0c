/*
 * Loads the experiment table into ExperimentData rows, one per line after the header.
 * InstantiateObjBySwitchCaseEnumAll builds field metadata from the header, calls SetField for each
 * later line on a new object, and returns the objects in table order. SetField fills fields by
 * column index. It parses three integer columns with int.Parse, leaves one object-typed column
 * null, and stores three string columns raw, optionally passing them through the language module
 * afterwards. Each cell has its own try/catch, so a failure is logged with its field name and raw
 * value and the rest of the row still loads.
 */
using UnityEngine;

public class ExperimentData 
{
    /// <summary>
    /// 實驗ID
    /// </summary>
    public int experimentID; 
    /// <summary>
    /// 每個人購買上限
    /// </summary>
    public int quantity; 
    /// <summary>
    /// 不存在預設上限
    /// </summary>
    public int fallBackQuantity; 
    /// <summary>
    /// Column 3 is not read, so sectionGroup stays null after loading.
    /// </summary>
    public ExperimentSectionData sectionGroup; 
    /// <summary>
    /// Columns 4 to 6 are kept as text. Nothing here parses startTime or endTime into a date, so
    /// their format is whatever the table holds.
    /// </summary>
    public string startTime; 
    public string endTime; 
    public string url; 
    public ExperimentData(){} 
    public static ExperimentData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){ 
        System.Collections.Generic.List<ExperimentData> objList = new System.Collections.Generic.List<ExperimentData>(); 
        string[] lineTexts = SettingsTextParser.ParseToLines(iAllDataText).ToArray(); 
        string[] fieldNames = lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        // SetField reads iFieldInfos[4], [5] and [6] for the string columns, so this array must
        // line up with the table's column order.
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ExperimentData), lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray())); 
        for (int i = 1; i < lineTexts.Length; i++) { 
            ExperimentData tmpObj = new ExperimentData(); 
            SetField(ref tmpObj, fieldNames,fieldInfos,lineTexts[i]); 
            objList.Add(tmpObj); 
        } 
        return objList.ToArray(); 
    } 
    /// <summary>
    /// Each cell beyond index 6 logs one error. Missing trailing cells leave their fields at 0 or
    /// null.
    /// </summary>
    private static void SetField(ref ExperimentData ref_obj, string[] iFieldNames,System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine){ 
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        for (int i = 0; i < tokens.Length; i++) { 
            switch (i) { 
                case  0: 
                    try{ 
                        // A cell such as ' 12 ' parses, because int.Parse accepts surrounding
                        // white space. A cell such as '12a', or an empty one, throws and is
                        // logged, and experimentID stays 0.
                        ref_obj.experimentID = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：experimentID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  1: 
                    try{ 
                        ref_obj.quantity = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：quantity , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  2: 
                    try{ 
                        ref_obj.fallBackQuantity = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：fallBackQuantity , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  3: 
                    try{ 
                        ref_obj.sectionGroup = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：sectionGroup , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  4: 
                    try{
                        // The raw text is stored first, so a failure in the attribute scan or the
                        // conversion still leaves the untranslated value in place.
                        ref_obj.startTime = tokens[i];
                        // In zhtw the text is never converted.
                        if(!LanguageModule.CurrentLanguageCodeEnum.Equals(eLanguageCode.zhtw))
                        {
                            foreach(var t in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            { 
                                // This check sits inside the attribute loop, so it runs once per
                                // attribute. For 'null', 'NULL' or '-1', no conversion happens and
                                // the raw token stays.
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))continue;
                                // As declared in this class, startTime, endTime and url carry no
                                // attributes. When iFieldInfos[i] describes the field itself, this
                                // loop body therefore never runs and the raw text is kept.
                                if(t.GetType().Equals(typeof(LanguageCheckAttribute)))
                                {
                                    ref_obj.startTime = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：startTime , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  5: 
                    try{
                        // endTime follows the same raw-then-convert steps as startTime, using the
                        // metadata at index 5.
                        ref_obj.endTime = tokens[i];
                        if(!LanguageModule.CurrentLanguageCodeEnum.Equals(eLanguageCode.zhtw))
                        {
                            foreach(var t in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            { 
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))continue;
                                if(t.GetType().Equals(typeof(LanguageCheckAttribute)))
                                {
                                    ref_obj.endTime = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：endTime , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  6: 
                    try{
                        // url follows the same steps using index 6. The text is stored as-is, with
                        // no validation of its form.
                        ref_obj.url = tokens[i];
                        if(!LanguageModule.CurrentLanguageCodeEnum.Equals(eLanguageCode.zhtw))
                        {
                            foreach(var t in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            { 
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))continue;
                                if(t.GetType().Equals(typeof(LanguageCheckAttribute)))
                                {
                                    ref_obj.url = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentData , field：url , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                default: 
                    // Reached once for every cell past the seventh.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符"); 
                    break; 
            } 
        } 
    } 
} 
