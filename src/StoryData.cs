/*
 * Builds StoryData records from a delimited text table. InstantiateObjBySwitchCaseEnumAll splits
 * the text into lines and treats the first line as the header. It hands each later line to
 * SetField, which fills a new object cell by cell. Cells are matched to fields by their position
 * only, so the cell order in every row must follow the case order 0 to 21 in SetField. Each cell
 * is parsed inside its own try block, so a bad cell is logged and leaves its field at its default
 * while the rest of the row still loads. String cells may be replaced through LanguageModule when
 * the current language is not zhtw.
 */
using UnityEngine;

/// <summary>
/// Marked serializable so Unity can store and show the public fields of each parsed row.
/// </summary>
[System.Serializable]
public class StoryData{
    /// <summary>
    /// Filled from column 0 as plain text. It has no LanguageCheck attribute, so the conversion
    /// loop in SetField leaves it as written.
    /// </summary>
    public string id;
    /// <summary>
    /// bg, music, sceneSound and charSound carry AssetIDCheck rather than LanguageCheck. SetField
    /// converts only on LanguageCheck, so these fields keep the raw cell text in every language.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string bg;
    public string sceneEffect;
    /// <summary>
    /// left, right, speaker and the other int fields are read with int.Parse. An empty, non-numeric
    /// or overflowing cell leaves the field at 0 and logs an error.
    /// </summary>
    public int left;
    public int right;
    public int speaker;
    /// <summary>
    /// specailName and text are the only StoryData fields with LanguageCheck. They are therefore
    /// the only ones SetField can replace with converted text.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string specailName;
    /// <summary>
    /// admissions and exits each come from one cell split on the array splitter. If any entry fails
    /// to parse, the array stays null rather than being partly filled.
    /// </summary>
    public int[] admissions;
    public int admissionDirection;
    public int[] exits;
    public int exitDirection;
    public int textBg;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string text;
    public int expression;
    public int mood;
    public int dynamic;
    public string extraEffect;
    public int extraEffectType;
    public int otherExpression;
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string music;
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string sceneSound;
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string charSound;


    /// <summary>
    /// InstantiateObjBySwitchCaseEnumAll
    /// </summary>
     /// <param name="iAllDataText">整欄位資料</param> 
    public static StoryData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){
        // Returns one StoryData per line after the header, in line order. A text with only a
        // header line gives an empty array. If ParseToLines yields no lines at all, datas[0]
        // throws IndexOutOfRangeException before any row is read.
        System.Collections.Generic.List<StoryData> ret_pair = new System.Collections.Generic.List<StoryData>();
        string[] datas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        //3. 取出第一欄欄位資訊
        string[] txtFieldNames = datas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField reads the attributes of iFieldInfos[i] for column i. The language check
        // therefore follows the order of this array, not the field names written in the header.
        System.Reflection.FieldInfo[] iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(StoryData), datas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //4. 從第二項開始為資料區
        for (int i = 1; i < datas.Length; ++i)
        {
            // Each row gets a new object. Fields whose columns are missing from a short row keep
            // their defaults: 0 for ints and null for strings and arrays.
            StoryData statistics = new StoryData();
            SetField(ref statistics, txtFieldNames, iFieldInfos, datas[i]);
            ret_pair.Add(statistics);
        }
        return ret_pair.ToArray();
    }

    /// <summary>
    /// Splits one data line and assigns cells by index, cell 0 to id through cell 21 to charSound;
    /// header names play no part in the assignment. For example, a row with 22 cells fills every
    /// field. A row with 24 cells fills every field and logs the mismatch message twice, once for
    /// cell 22 and once for cell 23.
    /// </summary>
    private static void SetField(ref StoryData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Uses the same separator set as the header. An empty line yields one empty cell, which
        // sets id to an empty string and leaves every other field at its default.
        string[] getstr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
       //getstr[i]  每一欄資料
        for (int i = 0; i < getstr.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // The raw cell is stored before any conversion. If the conversion below
                        // throws, the field still holds the unconverted text.
                        ref_obj.id = getstr[i];
                        // The empty branch means zhtw keeps every cell exactly as written; only
                        // other languages run the attribute loop.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            // Walks every custom attribute on the field at this column position.
                            // Only a LanguageCheckAttribute changes the value; any other attribute
                            // is passed over.
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // A cell reading NULL or -1, in any letter case, is treated as an
                                // empty marker and is never sent for conversion, so the marker
                                // text itself stays in the field.
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                // Conversion always starts from the raw cell, so two LanguageCheck
                                // attributes would give the same result rather than converting
                                // twice.
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.id = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        // Logs the table name, column name, raw value and exception. The loop then
                        // goes on with the next cell, so one bad cell never stops the row.
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "id", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 1:
                    try
                    {
                        // If iFieldInfos[1] is bg's field, its only attribute is AssetIDCheck, so
                        // the loop below leaves the asset text unchanged.
                        ref_obj.bg = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.bg = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "bg", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.sceneEffect = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.sceneEffect = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "sceneEffect", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 3:
                    try
                    {
                        // int.Parse("3") gives 3. Input such as "3.5" or "" throws, and left stays
                        // 0 with one error line logged.
                        ref_obj.left = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "left", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.right = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "right", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.speaker = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "speaker", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 6:
                    try
                    {
                        // This is one of the two LanguageCheck columns. Outside zhtw, any value
                        // other than NULL or -1 is replaced by what ConvertToTargetLanguage
                        // returns for the raw cell.
                        ref_obj.specailName = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.specailName = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "specailName", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 7:
                    try
                    {
                        // Every character of the array splitter separates entries, and each entry
                        // must be a whole int. Tokens "2" and "4" yield {2, 4}. A trailing
                        // separator leaves an empty token, int.Parse fails, and admissions stays
                        // null.
                        string[] TTsList7 = getstr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        
                        int[] TempArray7 = new int [TTsList7.Length];
                        for(int j=0 ; j< TTsList7.Length;++j)
                        {
                            TempArray7[j] = int.Parse(TTsList7[j]);
                        }
                        // The array is assigned only after all entries parse, so the field is
                        // never left partly filled.
                        ref_obj.admissions = TempArray7; 

                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "admissions", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.admissionDirection = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "admissionDirection", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 9:
                    try
                    {
                        // Same rule as admissions: every entry must parse, or exits stays null and
                        // the raw cell is logged.
                        string[] TTsList9 = getstr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        
                        int[] TempArray9 = new int [TTsList9.Length];
                        for(int j=0 ; j< TTsList9.Length;++j)
                        {
                            TempArray9[j] = int.Parse(TTsList9[j]);
                        }
                        ref_obj.exits = TempArray9; 

                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "exits", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.exitDirection = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "exitDirection", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 11:
                    try
                    {
                        ref_obj.textBg = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "textBg", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 12:
                    try
                    {
                        // text is the second LanguageCheck column, so its stored value depends on
                        // LanguageModule's current language at load time.
                        ref_obj.text = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.text = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "text", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 13:
                    try
                    {
                        ref_obj.expression = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "expression", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 14:
                    try
                    {
                        ref_obj.mood = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "mood", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 15:
                    try
                    {
                        ref_obj.dynamic = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "dynamic", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 16:
                    try
                    {
                        ref_obj.extraEffect = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.extraEffect = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "extraEffect", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 17:
                    try
                    {
                        ref_obj.extraEffectType = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "extraEffectType", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 18:
                    try
                    {
                        ref_obj.otherExpression = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "otherExpression", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 19:
                    try
                    {
                        // music, sceneSound and charSound go through the same loop but carry
                        // AssetIDCheck only, so they keep the raw asset text.
                        ref_obj.music = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.music = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "music", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 20:
                    try
                    {
                        ref_obj.sceneSound = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.sceneSound = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "sceneSound", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                case 21:
                    try
                    {
                        ref_obj.charSound = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.charSound = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "charSound", ""+getstr[i], "StoryData", ""+e);
                    }
                    break;
                default:
                    // Reached for cell 22 onward. Each extra cell logs the mismatch message once
                    // and is dropped. A row with fewer cells than fields logs nothing here.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }


}
