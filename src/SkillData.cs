/*
 * Turns a separator-delimited settings text into SkillData objects, one per row after the header.
 * InstantiateObjBySwitchCaseEnumAll reads the header to get field metadata, then calls SetField
 * for each data row. SetField splits the row into cells and assigns each cell to the field tied to
 * its column number through a 23-case switch. Integer cells go through int.Parse, and the list
 * cell is split again by the array separator. Text cells are kept raw, or converted by the
 * language module when the FieldInfo carries LanguageCheckAttribute and the current language is
 * not zhtw. Each cell has its own try block, so one bad cell is logged and the rest of the row
 * still loads.
 */
using System;
using UnityEngine;

public class SkillData
{
    /// <summary>
    /// Column 0. A cell int.Parse rejects leaves the id at 0, so several broken rows can share that
    /// id.
    /// </summary>
    public int skillID; // EXCEL APP API IGNORE
    /// <summary>
    /// This attribute is what SetField checks before converting skillName. Removing it keeps the
    /// raw cell in every language.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string skillName; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 2. It is translated under the same conditions as skillName.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string desc; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 3. It is converted only for languages other than zhtw, and only when the cell is not
    /// NULL or -1.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string descDetail; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 4. The same attribute check applies, keyed on iFieldInfos[4].
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string targetDetail; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 5. The attribute check reads the FieldInfo at index 5.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string remind; // EXCEL APP API IGNORE
    /// <summary>技能cd總回合</summary>
    public int cooldown; // EXCEL APP API IGNORE
    /// <summary>需要的主技能label</summary>
    public int mainCost; // EXCEL APP API IGNORE
    /// <summary>需要的副技能label</summary>
    public int subCost; // EXCEL APP API IGNORE
    /// <summary>啟動類型 
	/// 0:立即啟動 1:指定時間後啟動(ex:三秒後施放) 2:詠唱後啟動(需要時間做施法動作) 3:使用條件後啟動(ex:檢查敵人的hp少於50%才啟動)</summary>
    public int startType; // EXCEL APP API IGNORE
    /// <summary>啟動時間秒數
	/// 詠唱後啟動(需要時間做施法動作), 指定時間後啟動</summary>
    public int singingTime; // EXCEL APP API IGNORE
    /// <summary>持續啟動次數</summary>
    public int keepCount; // EXCEL APP API IGNORE
    /// <summary>持續啟動間隔時間(秒)</summary>
    public int keepTime; // EXCEL APP API IGNORE
    /// <summary>技能目標隊伍
	/// -1無 0:自己、英雄全體 1:自己、英雄全體(除自己) 2:敵方、魔物全體 3:敵方、魔物全體(除自己)</summary>
    public int targetTeam; // EXCEL APP API IGNORE
    /// <summary>主要目標
	/// -1無 0:自己 1:攻擊中
	/// -----
	/// 2:隨機敵人 3:隨機敵人(除自己)
	/// -----
	/// 4:最前排敵人
	/// 5:最前列左邊敵人
	/// 6:最前列中間敵人
	/// 7:最前列右邊敵人
	/// 8:第2列左邊敵人
	/// 9:第2列中間敵人
	/// 10:第2列右邊敵人
	/// 11:後排敵人
	/// 12:敵人陣營設定對象 
	/// -----
	/// 28:隨機活著友人(除自己) 
	/// -----
	/// 32:最前排為英雄則為隨機敵人否則為隨機自己
	/// 33:最前排為英雄則為隨機敵人(除自己)否則為隨機自己(除自己)
	/// -----
	/// 36:自己隊伍血最少的成員(包含自己)
	/// 37:敵方隊伍血最少的成員</summary>
    public int mainTarget; // EXCEL APP API IGNORE
    /// <summary>主要目標人數
	/// n=n人, 0=取全部</summary>
    public int mainCount; // EXCEL APP API IGNORE
    /// <summary>次要目標
	/// targetTeam隊伍成員排除主要目標剩下沒死的
	/// -1無 0:隨機 1:最前排 2:最前列左邊 3:最前列中間 4:最前列右邊 5:第2列左邊 6:第2列中間 7:第2列右邊 8:後排 9:敵人陣營設定對象</summary>
    public int subTarget; // EXCEL APP API IGNORE
    /// <summary>次要目標人數
	/// n=n人, 0=取全部</summary>
    public int subCount; // EXCEL APP API IGNORE
    /// <summary>技能效果列表
	/// EffectData的Key</summary>
    public int[] skillEffects; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 19 carries AssetIDCheck rather than LanguageCheck. SetField's type test therefore
    /// leaves the icon cell untranslated unless its FieldInfo also has a LanguageCheck attribute.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string skillIcon; // EXCEL APP API IGNORE
    /// <summary>施放技能才有補償的CP</summary>
    public int bonusCPPercent; // EXCEL APP API IGNORE
    /// <summary>使用到的屬性 
	/// !!!!!美術已不使用!!!!!改美術accessoryLabel_xxx顯示</summary>
    public PropertyTypeData effectProperty; // EXCEL APP API IGNORE
    /// <summary>
    /// Column 22, the last case in SetField. Any cell after it falls to the default branch.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string skillSpecialSetting; // EXCEL APP API IGNORE
    /// <summary>
    /// Returns the rows in text order; a header with five rows yields five objects. If the text has
    /// no lines, lines[0] throws before any row is read.
    /// </summary>
    static public SkillData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText)
    {
        System.Collections.Generic.List<SkillData> output = new System.Collections.Generic.List<SkillData>();

        // The lines are materialized as an array so the header and rows can be addressed by index.
        var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // These names reach SetField but are never read there. Assignment goes by position, so
        // data rows must follow the case order of the switch.
        var fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // SetField reads attributes from this array at the cell's column number. The array order
        // must therefore match the row layout, or the translation checks look at the wrong field.
        System.Reflection.FieldInfo[] objFieldsInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SkillData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Skips the header at index 0.
        for ( int i = 1; i < lines.Length; i++ )
        {
            SkillData newObj = new SkillData();
            // SetField writes into newObj's fields. The object added next already holds every
            // parsed cell.
            SetField(ref newObj, fieldNames, objFieldsInfo, lines[i]);
            output.Add(newObj);
      }

      return output.ToArray();
    }

    /// <summary>
    /// Walks the cells of one row in order. Fields with no cell keep their defaults: 0 for ints and
    /// null for strings and arrays. For example, a row of only three cells fills skillID, skillName
    /// and desc and leaves cooldown at 0.
    /// </summary>
    static void SetField(ref SkillData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
          // A trailing separator produces a final empty cell, which counts as one more column.
          var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

          for (int i = 0; i < tokens.Length; i++)
          {
                switch (i)
                {
                    // A cell such as " 12 " parses to 12, because int.Parse accepts surrounding
                    // whitespace. "12a" is logged and leaves 0.
                    case 0:
                        try
                        {
                            ref_obj.skillID = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：skillID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 1:
                        try
                        {
                            // The raw text is assigned before any lookup, so an exception in the
                            // translation step leaves the raw cell rather than null.
                            ref_obj.skillName = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            // Under zhtw the raw cell is the final value; the empty branch simply
                            // skips conversion.
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // This check runs inside the loop, so for a NULL or -1 cell
                                    // every attribute is skipped and the raw text stays.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        // The converted string overwrites the raw cell. With more
                                        // than one LanguageCheck attribute it is converted once
                                        // per attribute, each time from the same raw token.
                                        ref_obj.skillName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：skillName , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 2:
                        try
                        {
                            // Set raw first so that the catch below still leaves usable text.
                            ref_obj.desc = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            // Only non-zhtw languages enter the conversion loop.
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // For example, "-1" keeps desc as the literal string "-1"
                                    // rather than a translation.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.desc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：desc , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 3:
                        try
                        {
                            // Kept raw when translation is skipped or fails.
                            ref_obj.descDetail = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // Compared after ToUpper, so "Null" and "NULL" are treated
                                    // alike.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.descDetail = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：descDetail , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 4:
                        try
                        {
                            // As with the other text columns, a lookup failure is logged under the
                            // targetDetail name.
                            ref_obj.targetDetail = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // A NULL or -1 cell bypasses conversion for this column too.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.targetDetail = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：targetDetail , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 5:
                        try
                        {
                            // The raw text is stored before the attribute lookup.
                            ref_obj.remind = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // Same placeholder test as the earlier text columns.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.remind = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：remind , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 6:
                        try
                        {
                            // An empty cell makes int.Parse throw. The error is logged and
                            // cooldown stays 0.
                            ref_obj.cooldown = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：cooldown , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 7:
                        try
                        {
                            // A value such as "3,000" fails int.Parse and leaves mainCost at 0.
                            ref_obj.mainCost = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：mainCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 8:
                        try
                        {
                            // A leading sign is accepted, so "-1" parses to -1.
                            ref_obj.subCost = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：subCost , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 9:
                        try
                        {
                            // Stored as a plain int; values outside the ones listed in the field's
                            // summary are not checked here.
                            ref_obj.startType = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：startType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 10:
                        try
                        {
                            // A value like "2.5" is rejected, so fractional seconds cannot be
                            // expressed in this column.
                            ref_obj.singingTime = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：singingTime , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 11:
                        try
                        {
                            // A value above int.MaxValue, for example "3000000000", throws
                            // OverflowException, which is caught and logged.
                            ref_obj.keepCount = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：keepCount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 12:
                        try
                        {
                            // Parsed like the other integer columns; failure leaves 0.
                            ref_obj.keepTime = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：keepTime , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 13:
                        try
                        {
                            // "-1" parses normally, so the none value in the summary loads as -1.
                            ref_obj.targetTeam = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：targetTeam , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 14:
                        try
                        {
                            // Codes are stored as given, with no range check against the summary
                            // list.
                            ref_obj.mainTarget = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：mainTarget , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 15:
                        try
                        {
                            // 0 parses to 0, which the summary treats as take all.
                            ref_obj.mainCount = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：mainCount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 16:
                        try
                        {
                            // Parsed as a plain int; a bad cell leaves 0, which differs from the
                            // summary's -1 none code.
                            ref_obj.subTarget = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：subTarget , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 17:
                        try
                        {
                            // Same parsing and failure behaviour as mainCount.
                            ref_obj.subCount = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：subCount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 18:
                        try
                        {
                            // The cell is split again by the array separator. A cell holding the
                            // three ids 4, 7 and 9 separated by that symbol yields {4, 7, 9}.
                            string[] strs = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                            
                              // One slot is made per element, including empty ones. An empty cell
                              // still gives one element, "", which int.Parse rejects.
                              int[] item = new int[strs.Length];
                              for(int j = 0; j < strs.Length; j ++)
                              { 
                              
                            item[j] = int.Parse(strs[j]);
                               
                                }
                            // The array is assigned only after every element parses. A single bad
                            // element leaves skillEffects null, and no partial array is kept.
                            ref_obj.skillEffects = item;
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：skillEffects , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 19:
                        try
                        {
                            // Raw asset text is stored first and stays in place if the attribute
                            // check finds no LanguageCheck.
                            ref_obj.skillIcon = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // A NULL or -1 icon cell is never converted, whatever its
                                    // attributes.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        // Reached only if iFieldInfos[19] carries
                                        // LanguageCheckAttribute.
                                        ref_obj.skillIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：skillIcon , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 20:
                        try
                        {
                            // Parsed as a plain int; failure leaves 0.
                            ref_obj.bonusCPPercent = int.Parse(tokens[i]);
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：bonusCPPercent , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 21:
                        try
                        {
                            ref_obj.effectProperty = null;
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：effectProperty , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    case 22:
                        try
                        {
                            // The last text column, translated under the same rules as skillName.
                            ref_obj.skillSpecialSetting = tokens[i];
                            System.Attribute[] attrs = System.Attribute.GetCustomAttributes(iFieldInfos[i]);  // 反射屬性 
                            if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {

                            }
                            else
                            {
                                foreach (System.Attribute attr in attrs)
                                {                                  
                                    // Same NULL or -1 test applied to the last column.
                                    if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))  
                                    {
                                        continue;
                                    }
                                    // 語系翻譯
                                    if (attr.GetType() == typeof(LanguageCheckAttribute)) 
                                    {
                                        ref_obj.skillSpecialSetting = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                                    }
                                }             
                            }                         
                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat("excel：SkillData , field：skillSpecialSetting , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
                        }
                        break;
                    default:
                      // Reached once for each cell past index 22. All 23 mapped fields are already
                      // set when this runs.
                      Debug.LogError("資料數量與欄位數量不符");
                    break;
                }
          }
    }
}
