/*
 * Reads the experiment lineup table into ExperimentLineupData rows, one per line after the header.
 * InstantiateObjBySwitchCaseEnumAll reads the header for field metadata, then passes each later
 * line to SetField on a new object and returns the objects in table order. SetField matches cells
 * to fields by index: seven integer columns are parsed, and two object-typed columns are skipped
 * and left null. A cell that fails int.Parse is logged with its field name and raw text, and
 * loading continues with the next cell.
 */
using UnityEngine;

public class ExperimentLineupData 
{
    /// <summary>
    /// 實驗陣容ID
    /// </summary>
    public int experimentLineupID; 
    /// <summary>
    /// Columns 1 and 2 are not read, so enemyLineupID and lineupType stay null whatever the cells
    /// say.
    /// </summary>
    public EnemyLineupData enemyLineupID; 
    /// <summary>
    /// 詳情參考EnemyLineup表(一般、隱藏)
    /// </summary>
    public EnemyLineupTypeData lineupType; 
    /// <summary>
    /// 陣容關卡，隨機到陣容只選擇同一組的怪物
    /// </summary>
    public int lineupGroup; 
    /// <summary>
    /// Columns 4 to 8, one per enemy slot in order. Each holds the cell's integer as written, or 0
    /// when the cell is missing or fails to parse.
    /// </summary>
    public int enemy1PowerCoef; 
    public int enemy2PowerCoef; 
    public int enemy3PowerCoef; 
    public int enemy4PowerCoef; 
    public int enemy5PowerCoef; 
    public ExperimentLineupData(){} 
    public static ExperimentLineupData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){ 
        System.Collections.Generic.List<ExperimentLineupData> objList = new System.Collections.Generic.List<ExperimentLineupData>(); 
        string[] lineTexts = SettingsTextParser.ParseToLines(iAllDataText).ToArray(); 
        string[] fieldNames = lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ExperimentLineupData), lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray())); 
        for (int i = 1; i < lineTexts.Length; i++) { 
            ExperimentLineupData tmpObj = new ExperimentLineupData(); 
            SetField(ref tmpObj, fieldNames,fieldInfos,lineTexts[i]); 
            objList.Add(tmpObj); 
        } 
        return objList.ToArray(); 
    } 
    /// <summary>
    /// Nine columns are expected, indexes 0 to 8. A tenth cell reaches the default case and logs an
    /// error, while a line with only five cells leaves enemy2PowerCoef through enemy5PowerCoef at
    /// 0.
    /// </summary>
    private static void SetField(ref ExperimentLineupData ref_obj, string[] iFieldNames,System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine){ 
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        for (int i = 0; i < tokens.Length; i++) { 
            switch (i) { 
                case  0: 
                    try{ 
                        // For example, '7' stores 7, while 'A7' throws FormatException, is logged,
                        // and leaves experimentLineupID at 0.
                        ref_obj.experimentLineupID = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：experimentLineupID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  1: 
                    try{ 
                        ref_obj.enemyLineupID = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：enemyLineupID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  2: 
                    try{ 
                        ref_obj.lineupType = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：lineupType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  3: 
                    try{ 
                        // Only the integer is stored; no grouping of lineups happens in this
                        // loader.
                        ref_obj.lineupGroup = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：lineupGroup , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  4: 
                    try{ 
                        ref_obj.enemy1PowerCoef = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：enemy1PowerCoef , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  5: 
                    try{ 
                        ref_obj.enemy2PowerCoef = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：enemy2PowerCoef , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  6: 
                    try{ 
                        ref_obj.enemy3PowerCoef = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：enemy3PowerCoef , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  7: 
                    try{ 
                        ref_obj.enemy4PowerCoef = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：enemy4PowerCoef , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  8: 
                    try{ 
                        ref_obj.enemy5PowerCoef = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：ExperimentLineupData , field：enemy5PowerCoef , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                default: 
                    // Logs once per extra cell, after the first nine cells have already been
                    // stored.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符"); 
                    break; 
            } 
        } 
    } 
} 
