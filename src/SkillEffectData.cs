/*
 * Turns a separator-delimited settings text into SkillEffectData objects, one per row after the
 * header. InstantiateObjBySwitchCaseEnumAll reads the header's field metadata and passes each data
 * row to SetField. SetField assigns cells by column number through a 20-case switch. It parses
 * ints with int.Parse and splits three list columns by the array separator into int arrays. The
 * two text columns are converted by the language module when their FieldInfo carries
 * LanguageCheckAttribute and the current language is not zhtw. Each cell is parsed in its own try
 * block, so a bad cell is logged and the row continues.
 */
using System;
using UnityEngine;

public class SkillEffectData
{
    /// <summary>
    /// Column 0. An unparsable cell leaves 0 and logs the raw value.
    /// </summary>
    public int effectID; // EXCEL APP API IGNORE
    public SkillEffectTypeData effectType; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 2, parsed as an int; failure leaves 0.
    /// </summary>
    public int effectLv; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 3, stored as given; no range check is done here.
    /// </summary>
    public int chance; // EXCEL APP API IGNORE
    /// <summary>目標隊伍
	/// 0:自己隊伍(自己方、英雄) 1:敵方隊伍(敵方、魔物)</summary>
    public int effectTargetTeam; // EXCEL APP API IGNORE
    /// <summary>目標定義
	/// 0:技能的主目標 1:由技能設定隊伍,再依據次目標設定做去撈出目標(次目標為0時隨機) 2:自己, 3:隊伍首位(遇到魔王時視作自己方全體)，4:自己方全部 5:敵人方全部</summary>
    public int effectTargetType; // EXCEL APP API IGNORE
    /// <summary>數值參考
	/// 0:基本數值 1:自己HP 2:自己TotalPow 3:自己dmgAtk 4:自己dmgRes 5:原本技能的mainCount 6:自己hpNow 7:對手hpLost 8:血滿經過回合數 9:自己技能補償寄存器</summary>
    public int effectReference; // EXCEL APP API IGNORE
    /// <summary>基本數值乘以某百分比數值
	/// ex:效果一發動時，=基本數值*MOB基本攻擊傷害*效果二當下之數值倍數
	/// ex:效果一發動時，=基本數值*(自身TotalPow+MOB基本攻擊傷害)*效果二當下之數值倍數</summary>
    public int effectValuePercent; // EXCEL APP API IGNORE
    /// <summary>初始數值</summary>
    public int effectValue; // EXCEL APP API IGNORE
    /// <summary>效果加成
	/// 每等加成*(效果Lv-1)</summary>
    public int lvValue; // EXCEL APP API IGNORE
    /// <summary>累積數值生效的次數
	/// 0=永久生效到死亡或移除, n=n回合生效</summary>
    public int effectTime; // EXCEL APP API IGNORE
    /// <summary>屬性
	/// 0:無屬性 1:物理 2:魔法 3:法力 4:=1~3</summary>
    public int effectAttributes; // EXCEL APP API IGNORE
    /// <summary>元素屬性
	/// 0:無屬性 1:火 2:水 3:風 4:土</summary>
    public int eleAttributes; // EXCEL APP API IGNORE
    /// <summary>
    /// SetField checks for this attribute on iFieldInfos[13] before it converts showWord.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string showWord; // EXCEL APP API IGNORE
    /// <summary>額外觸發效果
	/// 少主次目標外定義沒法觸發, 可優化但會拖慢效能,因輸入效果<=3個已覺得足夠</summary>
    public int[] extraEffect; // EXCEL APP API IGNORE
    /// <summary>目標身上拿到的額外效果給予的效果數值加成</summary>
    public int[] targetHasEffect; // EXCEL APP API IGNORE
    /// <summary>效果數值可衰退
	/// 目標身上是否有ExtraCDTime</summary>
    public int extraEffectCDTime; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 17. It is filled the same way as extraEffect, so one bad element leaves it null.
    /// </summary>
    public int[] needRemoveEffect; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 18. SetField only converts vfxObjStr when this attribute is found on its FieldInfo
    /// and the language is not zhtw.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string vfxObjStr; // EXCEL APP API IGNORE
    /// <summary>首位英雄為魔王的時候，全體視作放在自己隊伍全體上則=1,只視作自己隊伍目標則=0</summary>
    public int vfxObjAnchor; // EXCEL APP API IGNORE
    /// <summary>
    /// Returns rows in text order, one object per line after the header. Text with no lines throws
    /// at lines[0].
    /// </summary>
    static public SkillEffectData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText)
    {
        System.Collections.Generic.List<SkillEffectData> output = new System.Collections.Generic.List<SkillEffectData>();

        var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // The header names are never read inside SetField. Rows are mapped to fields by position
        // alone.
        var fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // Indexed by column number in SetField's attribute lookups, so its order must match the
        // row layout.
        System.Reflection.FieldInfo[] objFieldsInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SkillEffectData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Index 0 is the header row.
        for ( int i = 1; i < lines.Length; i++ )
        {
            SkillEffectData newObj = new SkillEffectData();
            SetField(ref newObj, fieldNames, objFieldsInfo, lines[i]);
            output.Add(newObj);
      }

      return output.ToArray();
    }

    /// <summary>
    /// Cell i fills the field of case i. A short row leaves later fields at 0 or null, and each
    /// cell past index 19 logs a mismatch.
    /// </summary>
    static void SetField(ref SkillEffectData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
          var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

          for (int i = 0; i < tokens.Length; i++)
          {
                switch (i)
                {
                    case 0:
                        try
                        {
                            ref_obj.effectID = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 1:
                        try
                        {
                            ref_obj.effectType = null;
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 2:
                        try
                        {
                            // A non-numeric level is logged and stays 0.
                            ref_obj.effectLv = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectLv , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 3:
                        try
                        {
                            // For example, "50" parses to 50. Whitespace around the digits is
                            // accepted.
                            ref_obj.chance = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：chance , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 4:
                        try
                        {
                            // Stored as the raw code from the summary list; not validated here.
                            ref_obj.effectTargetTeam = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectTargetTeam , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 5:
                        try
                        {
                            // Codes outside the listed ones still load unchanged.
                            ref_obj.effectTargetType = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectTargetType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 6:
                        try
                        {
                            // Parsed as a plain int; a failed cell leaves 0, which is the
                            // basic-value code in the summary.
                            ref_obj.effectReference = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectReference , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 7:
                        try
                        {
                            // "150" loads as 150. A percent sign such as "150%" makes int.Parse
                            // throw and leaves 0.
                            ref_obj.effectValuePercent = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectValuePercent , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 8:
                        try
                        {
                            // A negative cell like "-20" parses normally.
                            ref_obj.effectValue = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectValue , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 9:
                        try
                        {
                            // Stored as the raw per-level amount; no level arithmetic happens
                            // during loading.
                            ref_obj.lvValue = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：lvValue , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 10:
                        try
                        {
                            // A blank cell is logged and leaves 0, which the summary reads as
                            // permanent.
                            ref_obj.effectTime = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectTime , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 11:
                        try
                        {
                            // Loads as given, with no check against the 0 to 4 codes.
                            ref_obj.effectAttributes = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：effectAttributes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 12:
                        try
                        {
                            // Same int parsing; failure leaves 0, which the summary reads as no
                            // element.
                            ref_obj.eleAttributes = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：eleAttributes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 13:
                        try
                        {
                            // The raw text is assigned before the attribute lookup, so a
                            // translation failure keeps it.
                            ref_obj.showWord = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            // Under zhtw the raw cell is kept; other languages enter the loop.
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // A NULL or -1 cell, in any letter case, is left untranslated.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        // The translated text replaces the raw cell for each
                                        // LanguageCheck attribute present.
                                        ref_obj.showWord = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：showWord , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 14:
                        try
                        {
                            // A cell with the ids 5 and 8 joined by the array separator becomes
                            // {5, 8}.
                            string[] strs = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                            
                              // An empty cell still splits into one empty element, and int.Parse
                              // throws on that element.
                              int[] item = new int[strs.Length];
                              for(int j = 0; j < strs.Length; j ++)
                              { 
                              
                            item[j] = int.Parse(strs[j]);
                               
                                }
                            // Assigned only after every element parses, so any failure leaves
                            // extraEffect null.
                            ref_obj.extraEffect = item;
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：extraEffect , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 15:
                        try
                        {
                            // Parsed the same way as extraEffect.
                            string[] strs = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                            
                              int[] item = new int[strs.Length];
                              for(int j = 0; j < strs.Length; j ++)
                              { 
                              
                            item[j] = int.Parse(strs[j]);
                               
                                }
                            // One bad element leaves targetHasEffect null rather than a partial
                            // array.
                            ref_obj.targetHasEffect = item;
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：targetHasEffect , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 16:
                        try
                        {
                            // Parsed as a plain int; failure leaves 0.
                            ref_obj.extraEffectCDTime = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：extraEffectCDTime , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 17:
                        try
                        {
                            // Splits the cell by the array separator.
                            string[] strs = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                            
                              int[] item = new int[strs.Length];
                              for(int j = 0; j < strs.Length; j ++)
                              { 
                              
                            item[j] = int.Parse(strs[j]);
                               
                                }
                            // Assigned only after every element parses; on failure it stays null.
                            ref_obj.needRemoveEffect = item;
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：needRemoveEffect , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 18:
                        try
                        {
                            // Kept raw if the conversion is skipped or throws.
                            ref_obj.vfxObjStr = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // A NULL or -1 cell skips conversion, so the raw text stays.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        // Reached only when iFieldInfos[18] carries
                                        // LanguageCheckAttribute and the language is not zhtw.
                                        ref_obj.vfxObjStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：vfxObjStr , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 19:
                        try
                        {
                            // 0 or 1 per the summary, but any int loads.
                            ref_obj.vfxObjAnchor = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillEffectData , field：vfxObjAnchor , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    default:
                      // Reached once for each cell past index 19, after all 20 mapped fields are
                      // set.
                      Debug.LogError("資料數量與欄位數量不符");
                    break;
                }
          }
    }
}
