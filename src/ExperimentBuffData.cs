/*
 * Builds ExperimentBuffData entries from a settings table, one per line after the header, matching
 * cells to fields by column position. InstantiateObjBySwitchCaseEnumAll derives field metadata
 * from the header and passes it with each line to SetField, which fills a fresh object. Integer
 * columns go through int.Parse, and the two object-typed columns are left null. The string column
 * is stored raw and is passed through the language module only when the current language is not
 * zhtw and the matching field metadata carries LanguageCheckAttribute.
 */
using UnityEngine;

public class ExperimentBuffData 
{
    /// <summary>
    /// 實驗祝福ID(1~8)
    /// </summary>
    public int experimentBuffID; 
    public SkillData buff; 
    public SkillVFXData buffVfx; 
    /// <summary>
    /// SetField compares attribute types against LanguageCheckAttribute exactly, so this attribute
    /// on its own never triggers conversion of the field.
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string sceneAnimaState; 
    public int buffGroup; 
    public ExperimentBuffData(){} 
    public static ExperimentBuffData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){ 
        System.Collections.Generic.List<ExperimentBuffData> objList = new System.Collections.Generic.List<ExperimentBuffData>(); 
        string[] lineTexts = SettingsTextParser.ParseToLines(iAllDataText).ToArray(); 
        string[] fieldNames = lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        // SetField indexes fieldInfos by column position. Its order must therefore match the
        // table's columns for the attribute scan at index 3 to inspect sceneAnimaState.
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ExperimentBuffData), lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray())); 
        for (int i = 1; i < lineTexts.Length; i++) { 
            ExperimentBuffData tmpObj = new ExperimentBuffData(); 
            SetField(ref tmpObj, fieldNames,fieldInfos,lineTexts[i]); 
            objList.Add(tmpObj); 
        } 
        return objList.ToArray(); 
    } 
    private static void SetField(ref ExperimentBuffData ref_obj, string[] iFieldNames,System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine){ 
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        for (int i = 0; i < tokens.Length; i++) { 
            switch (i) { 
                case  0: 
                    try{ 
                        ref_obj.experimentBuffID = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentBuffData , field：experimentBuffID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  1: 
                    try{ 
                        // Columns 1 and 2 are not read, so buff and buffVfx stay null whatever the
                        // cells contain.
                        ref_obj.buff = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentBuffData , field：buff , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  2: 
                    try{ 
                        ref_obj.buffVfx = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentBuffData , field：buffVfx , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  3: 
                    try{
                        // The raw cell is stored before any conversion. If the attribute scan or
                        // the conversion below throws, the field keeps the untranslated text and
                        // the error is logged.
                        ref_obj.sceneAnimaState = tokens[i];
                        // When the current language is zhtw, the attribute scan is skipped and the
                        // raw text stays.
                        if(!LanguageModule.CurrentLanguageCodeEnum.Equals(eLanguageCode.zhtw))
                        {
                            foreach(var t in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            { 
                                // In any letter case, 'NULL' and '-1' are never converted and keep
                                // their raw value.
                                if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))continue;
                                // This is an exact type comparison, so a subclass of
                                // LanguageCheckAttribute would not trigger conversion.
                                if(t.GetType().Equals(typeof(LanguageCheckAttribute)))
                                {
                                    ref_obj.sceneAnimaState = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                }
                            }
                        }
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentBuffData , field：sceneAnimaState , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  4: 
                    try{ 
                        ref_obj.buffGroup = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentBuffData , field：buffGroup , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                default: 
                    // Logs once for each cell beyond index 4; missing trailing cells leave
                    // buffGroup at 0.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符"); 
                    break; 
            } 
        } 
    } 
} 
