/*
 * Turns a delimited settings table into EquipStarUpData rows, one per line after the header.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines and builds field metadata from the
 * header. It then calls SetField once per later line on a fresh object and collects the results in
 * table order. SetField maps cells to fields by column position alone: integer cells go through
 * int.Parse, the one array cell is split a second time, and the three object-typed columns are not
 * read. A bad cell is logged and skipped, so the row is still returned with that field left at its
 * default.
 */
using UnityEngine;

/// <summary>
/// Plain data holder with public fields. The loader fills them by the fixed column indexes 0 to 15
/// in SetField, so the column order of the table decides which cell lands in which field.
/// </summary>
public class EquipStarUpData 
{
    /// <summary>
    /// 裝備打造階層（1～5）
    /// </summary>
    public int equipTier; 
    /// <summary>
    /// 裝備品質（0一般～5橙）
    /// </summary>
    public int equipQuality;
    /// <summary>
    /// 裝備星級（1～10）
    /// </summary>
    public int starNow; 
    /// <summary>
    /// 裝備部位（0頭盔，1鎧甲，2護腕，3武器，4護手，5護膝，6戒指，7項鍊）
    /// </summary>
    public int[] armorPart; 
    /// <summary>
    /// 強化目標屬性（0物防，1魔防）
    /// </summary>
    public EquipAttributeTypeData attributeType; 
    /// <summary>
    /// Column 5, stored as the cell's integer exactly as written. The loader applies no formula to
    /// any cost column, including the quality-based ones below, so the table must hold the final
    /// amounts.
    /// </summary>
    public int starUpMoneyCost; 
    /// <summary>
    /// 強化花費的物防消耗（物防5按品質遞增 = 2^品質*300）
    /// </summary>
    public int starUpPhysicalCost; 
    /// <summary>
    /// 強化花費的魔防消耗（魔防5按品質遞增 = 2^品質*300）
    /// </summary>
    public int starUpMagicalCost; 
    /// <summary>
    /// Columns 8, 9 and 10 in that order. Each keeps 0 when its cell is missing or fails to parse.
    /// </summary>
    public int starUpCommonCost; 
    public int starUpRareCost; 
    public int starUpUltraCost; 
    /// <summary>
    /// Columns 11 and 13 are not read: both item references are assigned null whatever the cell
    /// holds. The amounts in columns 12 and 14 are parsed as integers as usual.
    /// </summary>
    public ItemData materialItemID1; 
    public int materialItemAmount1; 
    public ItemData materialItemID2; 
    public int materialItemAmount2; 
    /// <summary>
    /// 強化的次數
    /// </summary>
    public int maxUPAmount; 
    /// <summary>
    /// Every field starts at 0 or null until SetField writes it, so any column the line does not
    /// reach keeps these values.
    /// </summary>
    public EquipStarUpData(){} 
    public static EquipStarUpData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){ 
        System.Collections.Generic.List<EquipStarUpData> objList = new System.Collections.Generic.List<EquipStarUpData>(); 
        string[] lineTexts = SettingsTextParser.ParseToLines(iAllDataText).ToArray(); 
        // Every character of the splitter string acts as a separator, and empty cells are kept. A
        // blank cell therefore still occupies its position and does not shift later columns.
        string[] fieldNames = lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        // The helper receives the type and the header cells, and its result is passed unchanged to
        // every SetField call.
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EquipStarUpData), lineTexts[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray())); 
        for (int i = 1; i < lineTexts.Length; i++) { 
            EquipStarUpData tmpObj = new EquipStarUpData(); 
            // tmpObj is filled in place. A row with parse errors is still added, with defaults in
            // the fields that failed.
            SetField(ref tmpObj, fieldNames,fieldInfos,lineTexts[i]); 
            objList.Add(tmpObj); 
        } 
        return objList.ToArray(); 
    } 
    private static void SetField(ref EquipStarUpData ref_obj, string[] iFieldNames,System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine){ 
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()); 
        // A line shorter than 16 cells leaves its trailing fields at their defaults, and the loop
        // stops at the last cell present.
        for (int i = 0; i < tokens.Length; i++) { 
            switch (i) { 
                case  0: 
                    // int.Parse throws on blank or non-numeric text and on values outside the
                    // Int32 range, for example '3.5' or '3000000000'. The catch logs the table,
                    // field and raw cell, then continues with the next column.
                    try{ 
                        ref_obj.equipTier = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：equipTier , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  1: 
                    try{ 
                        ref_obj.equipQuality = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：equipQuality , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  2: 
                    try{ 
                        ref_obj.starNow = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starNow , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  3: 
                    try{ 
                        // The cell is split again on the array splitter. If that splitter were
                        // ',', the cell '0,3,6' would become {0, 3, 6}.
                        string[] tmp1 = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray()); 
                        int[] tmp2 = new int[tmp1.Length]; 
                        for (int k = 0; k < tmp1.Length; k++) { 
                            tmp2[k] = int.Parse(tmp1[k]);  
                        } 
                        // This assignment runs only after every element has parsed. One bad
                        // element such as '0,x', or an empty cell, therefore leaves armorPart null
                        // instead of a partial array.
                        ref_obj.armorPart = tmp2; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：armorPart , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  4: 
                    try{ 
                        // The cell text is not read, so attributeType is always null after
                        // loading.
                        ref_obj.attributeType = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：attributeType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  5: 
                    try{ 
                        ref_obj.starUpMoneyCost = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starUpMoneyCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  6: 
                    try{ 
                        ref_obj.starUpPhysicalCost = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starUpPhysicalCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  7: 
                    try{ 
                        ref_obj.starUpMagicalCost = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starUpMagicalCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  8: 
                    try{ 
                        ref_obj.starUpCommonCost = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starUpCommonCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  9: 
                    try{ 
                        ref_obj.starUpRareCost = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starUpRareCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  10: 
                    try{ 
                        ref_obj.starUpUltraCost = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：starUpUltraCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  11: 
                    try{ 
                        ref_obj.materialItemID1 = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：materialItemID1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  12: 
                    try{ 
                        ref_obj.materialItemAmount1 = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：materialItemAmount1 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  13: 
                    try{ 
                        ref_obj.materialItemID2 = null; 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：materialItemID2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  14: 
                    try{ 
                        ref_obj.materialItemAmount2 = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：materialItemAmount2 , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                case  15: 
                    try{ 
                        ref_obj.maxUPAmount = int.Parse(tokens[i]); 
                    }catch(System.Exception e){ 
                        Debug.LogErrorFormat("excel：EquipStarUpData , field：maxUPAmount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString()); 
                    } 
                    break;
                default: 
                    // Runs once for every cell beyond index 15. A line with 18 cells logs two
                    // errors and still keeps its first 16 values.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符"); 
                    break; 
            } 
        } 
    } 
} 
