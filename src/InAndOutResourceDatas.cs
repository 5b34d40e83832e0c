using System.Collections.Generic;
using UnityEngine;

/*
    玩家角色(暫用enum呈現)
    ●	屬性：
            ●	角色編號 int        jobID 
                
            ●	角色enum  int        enumNum
                    
            ●	角色名稱 string       jobName
            ●	角色模型 string       jobicon
            ●	角色特色1	string  jobFeatureProperty1
            ●	角色特色2	string  jobFeatureProperty2
            ●	角色特色3	string  jobFeatureProperty3
            ●	角色特色4	string  jobFeatureProperty4
            ●	角色特色5	string  jobFeatureProperty5
            ●	角色ICON色票 string  jobFeatureColor
*/
public class JobData
{
    /// <summary>
    /// Filled from column 0 with int.Parse; an empty, non-numeric or out-of-range cell is logged
    /// and jobID keeps its default of 0.
    /// </summary>
    public int jobID;//會破壞Key值請勿更動
    /// <summary>
    /// Column 1, parsed the same way as jobID; a bad cell leaves 0.
    /// </summary>
    public int enumNum;
    /// <summary>
    /// Column 2. SetField converts this text only because the FieldInfo carries
    /// LanguageCheckAttribute; without the attribute the raw table text would be kept in every
    /// language.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string jobName;
    /// <summary>
    /// Column 3. It has no LanguageCheckAttribute, so when the header places jobicon at column 3
    /// the attribute loop in SetField finds no match and the raw cell is kept.
    /// </summary>
    public string jobicon;
    /// <summary>
    /// Columns 4 through 8 hold the five feature properties, each tagged so that SetField converts
    /// them outside zhtw.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string jobFeatureProperty1;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string jobFeatureProperty2;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string jobFeatureProperty3;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string jobFeatureProperty4;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string jobFeatureProperty5;
    /// <summary>
    /// Column 9, declared without LanguageCheckAttribute, so the cell text is stored as it appears
    /// in the table.
    /// </summary>
    public string jobFeatureColor;

    /// <summary>
    /// Builds one JobData per data row. The result has one entry per line after the header, so a
    /// header-only text yields an empty array, while text with no lines at all makes the
    /// sourceAry[0] read throw IndexOutOfRangeException.
    /// </summary>
    public static JobData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<JobData> result = new List<JobData>();
        // Lines come from SettingsTextParser.ParseToLines; every line it returns after the first
        // becomes an object, since this method filters nothing.
        string[] sourceAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        // Header cells, passed to SetField as iFieldNames; the fields themselves are assigned
        // purely by column index, so data columns must keep the order of the switch cases.
        string[] fieldNames = sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField indexes this array by column position i, so entry i is the FieldInfo whose
        // attributes decide whether column i is language-converted; if it names a different field
        // than the switch case assigns, conversion follows that other field's attributes.
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(JobData),sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        // Starts at 1 to skip the header. Because SetField logs errors instead of throwing, even a
        // row whose cells all fail still adds an object holding default values.
        for (int i = 1; i < sourceAry.Length; i++)
        {
            JobData newObj = new JobData();
            SetField(ref newObj, fieldNames, fieldInfos, sourceAry[i]);
            result.Add(newObj);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Fills ref_obj from one row. Each cell has its own try/catch, so a bad cell logs and leaves
    /// its field unchanged while later cells are still read. The cell count drives the loop: a
    /// short row leaves trailing fields at 0 or null, and a long row reaches default once per extra
    /// cell, e.g. a 12-cell row logs for indexes 10 and 11.
    /// </summary>
    static void SetField(ref JobData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Split(char[]) cuts on any one of the separator's characters; a trailing separator at
        // line end adds an empty final cell that falls into the next case or into default.
        string[] dataValues = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < dataValues.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // int.Parse throws FormatException for "" or "abc" and OverflowException
                    // beyond the int range; the catch logs the cell text with the exception, and
                    // jobID stays 0.
                    try { ref_obj.jobID = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try { ref_obj.enumNum = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：enumNum , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        // The raw cell is stored first so that every early exit below, whether
                        // zhtw, a NULL or -1 cell, or an exception, still leaves the untranslated
                        // text in the field.
                        ref_obj.jobName = dataValues[i];

                        // This break leaves the whole switch case, skipping the attribute loop, so
                        // in zhtw the raw cell is the final value.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        // Conversion happens only if one attribute on iFieldInfos[i] is
                        // LanguageCheckAttribute. If iFieldInfos has fewer entries than the row
                        // has cells, the index throws, the catch logs it, and the raw text
                        // assigned above remains.
                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            // Case-insensitive sentinel test: "null".ToUpper() gives "NULL", which
                            // matches, so the loop exits before any ConvertToTargetLanguage call
                            // and the field keeps the literal "null"; "-1" is kept the same way.
                            // The break leaves only the foreach.
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            // Exact type comparison, so an attribute derived from
                            // LanguageCheckAttribute would not trigger conversion.
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobName , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.jobicon = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        // jobicon has no LanguageCheckAttribute, so this loop converts only if the
                        // FieldInfo at index 3 belongs to some other, tagged field.
                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobicon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobicon , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // Columns 4 to 8 repeat the jobName pattern; each converts only when the
                        // FieldInfo at its own index carries LanguageCheckAttribute.
                        ref_obj.jobFeatureProperty1 = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobFeatureProperty1 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobFeatureProperty1 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.jobFeatureProperty2 = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobFeatureProperty2 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobFeatureProperty2 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.jobFeatureProperty3 = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobFeatureProperty3 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobFeatureProperty3 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.jobFeatureProperty4 = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobFeatureProperty4 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobFeatureProperty4 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.jobFeatureProperty5 = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobFeatureProperty5 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobFeatureProperty5 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 9:
                    try
                    {
                        ref_obj.jobFeatureColor = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        // Same attribute loop; with jobFeatureColor at this header position no
                        // LanguageCheckAttribute is found and the colour text is kept raw.
                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.jobFeatureColor = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：JobData , field：jobFeatureColor , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                // Reached for cell index 10 and above; the extra cell is ignored apart from the
                // log entry.
                default: Debug.LogError("資料數量與欄位數量不符"); break;
            }
        }
    }
}

/*每日登入獎勵資料(固定循環)
●	屬性：
             ●	第X天獎勵物品 int       reward 
             ●	獎勵數量 int       amount
*/
public class LoginReWardLoopData
{
    /// <summary>
    /// Column 0, parsed with int.Parse; a failed parse leaves 0, so two broken rows both end up
    /// with dayID 0.
    /// </summary>
    public int dayID; //會破壞Key值請勿更動
    /// <summary>
    /// Column 1, integer; stays 0 if the cell does not parse.
    /// </summary>
    public int reward;
    /// <summary>
    /// Column 2, integer; stays 0 if the cell does not parse.
    /// </summary>
    public int amount;

    /// <summary>
    /// Same header-then-rows flow as JobData; every data line becomes one LoginReWardLoopData, and
    /// a text with no lines throws on sourceAry[0].
    /// </summary>
    public static LoginReWardLoopData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<LoginReWardLoopData> result = new List<LoginReWardLoopData>();
        string[] sourceAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(LoginReWardLoopData),sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        for (int i = 1; i < sourceAry.Length; i++)
        {
            LoginReWardLoopData newObj = new LoginReWardLoopData();
            SetField(ref newObj, fieldNames, fieldInfos, sourceAry[i]);
            result.Add(newObj);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Three integer columns with no text fields, so no language lookup happens for this class.
    /// Example: cells "3", "1001" and "5" give dayID 3, reward 1001 and amount 5.
    /// </summary>
    static void SetField(ref LoginReWardLoopData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] dataValues = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < dataValues.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.dayID = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardLoopData , field：dayID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    // A non-numeric reward cell logs and leaves reward at 0, while amount in the
                    // next cell is still parsed.
                    try { ref_obj.reward = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardLoopData , field：reward , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try { ref_obj.amount = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardLoopData , field：amount , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                // Any cell past index 2 lands here, including an empty cell created by a trailing
                // separator.
                default: Debug.LogError("資料數量與欄位數量不符"); break;
            }
        }
    }
}

/*每日登入獎勵資料(新手)
●	屬性：
        ●	第X天獎勵物品 int       reward 
        ●	獎勵數量 int       amount
        ●	前端顯示內容 string       description 
        ●	未簽到顯示日期文字
 */
public class LoginReWardNewPlayerData
{
    /// <summary>
    /// Column 0, integer; a failed parse leaves 0.
    /// </summary>
    public int dayID; //會破壞Key值請勿更動
    public int reward;
    public int amount;
    /// <summary>
    /// Column 3, integer, parsed after reward and amount; a short row leaves it at 0.
    /// </summary>
    public int showItemID;
    /// <summary>
    /// Column 4; tagged so that SetField converts it outside zhtw unless the cell is NULL or -1.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string description;
    /// <summary>
    /// Column 5, converted under the same rules as description.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string dayStr;

    /// <summary>
    /// Same header-then-rows flow as JobData, producing one LoginReWardNewPlayerData per line after
    /// the header.
    /// </summary>
    public static LoginReWardNewPlayerData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<LoginReWardNewPlayerData> result = new List<LoginReWardNewPlayerData>();
        string[] sourceAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(LoginReWardNewPlayerData),sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        for (int i = 1; i < sourceAry.Length; i++)
        {
            LoginReWardNewPlayerData newObj = new LoginReWardNewPlayerData();
            SetField(ref newObj, fieldNames, fieldInfos, sourceAry[i]);
            result.Add(newObj);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Columns 0 to 3 are integers handled by int.Parse; columns 4 and 5 are text that may pass
    /// through language conversion. Each cell fails independently and is logged.
    /// </summary>
    static void SetField(ref LoginReWardNewPlayerData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] dataValues = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < dataValues.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.dayID = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardNewPlayerData , field：dayID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try { ref_obj.reward = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardNewPlayerData , field：reward , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try { ref_obj.amount = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardNewPlayerData , field：amount , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    // An empty showItemID cell throws FormatException inside int.Parse, is logged,
                    // and leaves 0.
                    try { ref_obj.showItemID = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardNewPlayerData , field：showItemID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // Raw text stored before the zhtw check, so it survives every early exit.
                        ref_obj.description = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        // Attributes are read from the FieldInfo at index 4, so the header must
                        // name description in that column for its LanguageCheckAttribute to be
                        // consulted.
                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.description = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardNewPlayerData , field：description , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.dayStr = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            // A cell of NULL or -1 in any letter case skips conversion and is kept
                            // as literal text.
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.dayStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：LoginReWardNewPlayerData , field：dayStr , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                // Cell index 6 and above only produce a log entry.
                default: Debug.LogError("資料數量與欄位數量不符"); break;
            }
        }
    }
}


/*【主線任務資料】
●	屬性：
主線任務編號  int        mainMisID 
主線任務標題                string       misTitle
    ●	任務描述 string       misDescription
    以下流程請一併參考模組-任務系統註解
    ●	主線任務順序(用來檢驗往下一個任務前進的用的) int        mainMisSorting
    ●	下一個主線 MainMissionData nextMainMis
    ●	行為ID string       actionID 
    ●	對應行為目標 string       actionTarget 
    ●	數量 int       count 
    ●	主線任務獎勵 List<OtherRewardData>       reward 
    ●	跳轉系統enum SystemIDData        goTo 
    ●	跳轉參數 int[]       goToParameter
*/
public class MainMissionData
{
    /// <summary>
    /// Column 0, integer; stays 0 if the cell does not parse.
    /// </summary>
    public int mainMisID;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string misTitle;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string misDescription;
    /// <summary>
    /// Column 3, integer; a failed parse leaves 0.
    /// </summary>
    public int mainMisSorting;
    /// <summary>
    /// SetField sets this to null whatever column 4 contains, so after loading it stays null unless
    /// other code assigns it.
    /// </summary>
    public MainMissionData nextMainMis;
    /// <summary>
    /// Column 5, untagged, so the raw text is kept for actionID and likewise for actionTarget in
    /// column 6.
    /// </summary>
    public string actionID;
    public string actionTarget;
    /// <summary>
    /// Column 7, integer; a bad cell leaves 0.
    /// </summary>
    public int count;
    /// <summary>
    /// Column 8 is not read; SetField assigns null, so reward is null after loading.
    /// </summary>
    public List<OtherRewardData> reward;
    /// <summary>
    /// Column 9 is not read; SetField assigns null.
    /// </summary>
    public SystemIDData goTo;
    /// <summary>
    /// Column 10, an integer array parsed from one cell with the array separator.
    /// </summary>
    public int[] goToParameter;

    /// <summary>
    /// Same header-then-rows flow as JobData, producing one MainMissionData per line after the
    /// header.
    /// </summary>
    public static MainMissionData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<MainMissionData> result = new List<MainMissionData>();
        string[] sourceAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(MainMissionData),sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        for (int i = 1; i < sourceAry.Length; i++)
        {
            MainMissionData newObj = new MainMissionData();
            SetField(ref newObj, fieldNames, fieldInfos, sourceAry[i]);
            result.Add(newObj);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Maps 11 columns by position. Text columns 1, 2, 5 and 6 use the raw-then-convert pattern,
    /// columns 4, 8 and 9 get null regardless of their cells, and column 10 is split into integers.
    /// </summary>
    static void SetField(ref MainMissionData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] dataValues = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < dataValues.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.mainMisID = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：mainMisID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.misTitle = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.misTitle = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：misTitle , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.misDescription = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.misDescription = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：misDescription , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try { ref_obj.mainMisSorting = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：mainMisSorting , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    // Assigning null cannot throw, so this catch is never reached, and the cell
                    // text is not looked at.
                    try { ref_obj.nextMainMis = null; }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：nextMainMis , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.actionID = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.actionID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：actionID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.actionTarget = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.actionTarget = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：actionTarget , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try { ref_obj.count = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：count , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try { ref_obj.reward = null; }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：reward , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 9:
                    try { ref_obj.goTo = null; }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：goTo , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 10:
                    try
                    {
                        // Uses settingsSplitterOfArraySymbol; any character it shares with the
                        // field separator would already have split the row, so such tokens never
                        // reach this cell.
                        string[] ary = dataValues[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        // One slot per token; e.g. tokens "2", "0" and "15" give {2, 0, 15}.
                        int[] result = new int[ary.Length];
                        for (int j = 0; j < ary.Length; j++)
                        { result[j] = int.Parse(ary[j]); }
                        // Assigned only after every token parses, so one bad token, or an empty
                        // cell that splits into a single empty string, leaves goToParameter null
                        // rather than partly filled.
                        ref_obj.goToParameter = result;
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MainMissionData , field：goToParameter , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                // Cell index 11 and above only produce a log entry.
                default: Debug.LogError("資料數量與欄位數量不符"); break;
            }
        }
    }

    /// <summary>
    /// Cache for the UnifyMission property; null until that property is first read.
    /// </summary>
    private UnifyMission m_unifyMission;
    /// <summary>
    /// Created on first read from this mission and stored in m_unifyMission; later reads return the
    /// same instance, and nothing here resets it.
    /// </summary>
    public UnifyMission UnifyMission
    {
        get
        {
            if (m_unifyMission == null)
            { m_unifyMission = new UnifyMission(this); }

            return m_unifyMission;
        }
    }
}


/*【排行榜獎牌資料】
【整理獎牌資料】
	屬性：
•	獎牌編號 int medalID;
•	獎牌名稱 string name;
•	所屬成就 AchievementGroupData requireAchievement; (直接seek加成表AchievementGroupData內達成類型2之達成方式，可對應到所需成就量)
•	獎牌資訊 string iconName;
•	獎牌屬性1 PropertyTypeData abilityID1;
•	獎牌屬性數值 int variable1;
 */
public class MedalData
{
    /// <summary>
    /// Column 0, integer; stays 0 if the cell does not parse.
    /// </summary>
    public int medalID;
    /// <summary>
    /// Column 1; tagged so that SetField converts it outside zhtw.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string name;
    /// <summary>
    /// SetField assigns null regardless of column 2, so after loading this is null unless other
    /// code sets it.
    /// </summary>
    public AchievementGroupData requireAchievement;
    /// <summary>
    /// Column 3. AssetIDCheckAttribute is not LanguageCheckAttribute, so SetField's exact type test
    /// never matches it and the asset name is kept as written.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string iconName;
    /// <summary>
    /// Column 4 is not read; SetField assigns null.
    /// </summary>
    public PropertyTypeData abilityID1;
    /// <summary>
    /// Column 5, integer; a bad cell leaves 0.
    /// </summary>
    public int variable1;

    /// <summary>
    /// Same header-then-rows flow as JobData, producing one MedalData per line after the header.
    /// </summary>
    public static MedalData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<MedalData> result = new List<MedalData>();
        string[] sourceAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(MedalData),sourceAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        for (int i = 1; i < sourceAry.Length; i++)
        {
            MedalData newObj = new MedalData();
            SetField(ref newObj, fieldNames, fieldInfos, sourceAry[i]);
            result.Add(newObj);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Maps six columns by position: integers at 0 and 5, text at 1 and 3, and null for columns 2
    /// and 4 whatever they contain.
    /// </summary>
    static void SetField(ref MedalData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] dataValues = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < dataValues.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.medalID = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MedalData , field：medalID , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.name = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MedalData , field：name , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    // The cell is not read; null is assigned and the catch cannot be reached.
                    try { ref_obj.requireAchievement = null; }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MedalData , field：requireAchievement , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.iconName = dataValues[i];

                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        { break; }//繁中語系不轉換

                        // For iconName the FieldInfo carries AssetIDCheckAttribute only, so the
                        // loop finishes without converting and the raw cell stays.
                        foreach (System.Attribute item in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (dataValues[i].ToUpper().Equals("NULL") || dataValues[i].ToUpper().Equals("-1")) { break; }
                            if (item.GetType() == typeof(LanguageCheckAttribute))
                            { ref_obj.iconName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(dataValues[i]); }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MedalData , field：iconName , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try { ref_obj.abilityID1 = null; }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MedalData , field：abilityID1 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try { ref_obj.variable1 = int.Parse(dataValues[i]); }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：MedalData , field：variable1 , value = {0} , Error：{1}", dataValues[i].ToString(), e.ToString());
                    }
                    break;
                // Cell index 6 and above only produce a log entry.
                default: Debug.LogError("資料數量與欄位數量不符"); break;
            }
        }
    }
}
