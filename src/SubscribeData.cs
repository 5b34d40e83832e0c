/*
 * Builds SubscribeData records from a delimited text table. The first line is the header, and each
 * later line becomes one record filled cell by cell in SetField. The position of a cell alone
 * decides its field, from subscribeID at column 0 to exchangeStoreItem at column 16. Each cell is
 * parsed in its own try block, so one bad value is logged and leaves only its own field at its
 * default. Strings on fields marked LanguageCheck are converted through LanguageModule unless the
 * current language is zhtw. dailyReward is never read from the text.
 */
using UnityEngine;

/// <summary>
/// Marked serializable so Unity can store and show the public fields of each parsed row.
/// </summary>
[System.Serializable]
public class SubscribeData{
    /// <summary>
    /// Column 0. This and every other int field are read with int.Parse and stay 0 when their cell
    /// fails to parse.
    /// </summary>
    public int subscribeID;
    public int subscribeLV;
    /// <summary>
    /// subscribeTitle, depiction, nextSubscribeRight, giftName and depictionTitle carry
    /// LanguageCheck. Outside zhtw, these five are the fields SetField replaces with converted
    /// text.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string subscribeTitle;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string depiction;
    /// <summary>
    /// pic carries AssetIDCheck, not LanguageCheck, so the conversion loop keeps its raw text.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string pic;
    public int depositBonus;
    /// <summary>
    /// Not filled from the table: SetField sets it to null whatever column 6 holds.
    /// </summary>
    public OtherRewardData dailyReward;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string nextSubscribeRight;
    public int extraEnergyLimit;
    public int summonCostDown;
    public int enhanceCostDown;
    public int costumeAmplification;
    public int trainingBonusEXP;
    public int extraADTaping;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string giftName;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string depictionTitle;
    /// <summary>
    /// Read from column 16 as ints split on the array splitter. Any entry that fails to parse
    /// leaves the array null.
    /// </summary>
    public int[] exchangeStoreItem;


    /// <summary>
    /// InstantiateObjBySwitchCaseEnumAll
    /// </summary>
     /// <param name="iAllDataText">整欄位資料</param> 
    public static SubscribeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){
        // Returns one SubscribeData per line after the header, in line order; a header-only text
        // gives an empty array. If ParseToLines yields no lines, datas[0] throws before any row is
        // read.
        System.Collections.Generic.List<SubscribeData> ret_pair = new System.Collections.Generic.List<SubscribeData>();
        string[] datas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        //3. 取出第一欄欄位資訊
        string[] txtFieldNames = datas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField reads attributes from iFieldInfos[i] for column i, so the language check
        // follows this array's order.
        System.Reflection.FieldInfo[] iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SubscribeData), datas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //4. 從第二項開始為資料區
        for (int i = 1; i < datas.Length; ++i)
        {
            // Columns missing from a short row leave their fields at the defaults, 0 or null.
            SubscribeData statistics = new SubscribeData();
            SetField(ref statistics, txtFieldNames, iFieldInfos, datas[i]);
            ret_pair.Add(statistics);
        }
        return ret_pair.ToArray();
    }

    /// <summary>
    /// Assigns cells by index only: cell 0 to subscribeID through cell 16 to exchangeStoreItem. A
    /// 17-cell row fills every field, and a 19-cell row also logs the mismatch message twice.
    /// </summary>
    private static void SetField(ref SubscribeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // An empty line yields a single empty cell; int.Parse fails on it, so subscribeID stays 0
        // and an error is logged.
        string[] getstr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
       //getstr[i]  每一欄資料
        for (int i = 0; i < getstr.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // For example, "12" gives 12. An overflowing value such as "99999999999"
                        // throws, leaving 0 and logging the value.
                        ref_obj.subscribeID = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "subscribeID", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.subscribeLV = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "subscribeLV", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 2:
                    try
                    {
                        // The raw cell is stored first, so a failure during conversion still
                        // leaves the unconverted text in subscribeTitle.
                        ref_obj.subscribeTitle = getstr[i];
                        // In zhtw the empty branch keeps the cell as written; other languages
                        // enter the attribute loop.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            // Looks at every attribute on the field at this column. Only a
                            // LanguageCheckAttribute triggers conversion.
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // NULL or -1, in any letter case, is kept as is and never
                                // converted.
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                // Converts from the raw cell each time, so the result does not
                                // depend on how many attributes the loop sees.
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.subscribeTitle = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        // Logs the table name, column name, raw value and exception, then moves on
                        // to the next cell.
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "subscribeTitle", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.depiction = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.depiction = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "depiction", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 4:
                    try
                    {
                        // If iFieldInfos[4] is pic's field, its only attribute is AssetIDCheck, so
                        // pic keeps the raw asset text.
                        ref_obj.pic = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.pic = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "pic", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.depositBonus = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "depositBonus", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 6:
                    try
                    {
                        // The cell text is ignored here, and dailyReward is left null for every
                        // row.
                        ref_obj.dailyReward = null;
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "dailyReward", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.nextSubscribeRight = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.nextSubscribeRight = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "nextSubscribeRight", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 8:
                    try
                    {
                        // The cost and bonus columns 8 to 13 all follow the same int.Parse rule: a
                        // bad cell leaves 0 and one log line.
                        ref_obj.extraEnergyLimit = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "extraEnergyLimit", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 9:
                    try
                    {
                        ref_obj.summonCostDown = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "summonCostDown", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.enhanceCostDown = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "enhanceCostDown", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 11:
                    try
                    {
                        ref_obj.costumeAmplification = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "costumeAmplification", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 12:
                    try
                    {
                        ref_obj.trainingBonusEXP = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "trainingBonusEXP", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 13:
                    try
                    {
                        ref_obj.extraADTaping = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "extraADTaping", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 14:
                    try
                    {
                        // giftName is a LanguageCheck field. Outside zhtw, a value other than NULL
                        // or -1 becomes ConvertToTargetLanguage's result.
                        ref_obj.giftName = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.giftName = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "giftName", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 15:
                    try
                    {
                        ref_obj.depictionTitle = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.depictionTitle = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "depictionTitle", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                case 16:
                    try
                    {
                        // Tokens "5" and "8" yield {5, 8}. An empty cell gives one empty token,
                        // which fails to parse, so exchangeStoreItem stays null.
                        string[] TTsList16 = getstr[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        
                        int[] TempArray16 = new int [TTsList16.Length];
                        for(int j=0 ; j< TTsList16.Length;++j)
                        {
                            TempArray16[j] = int.Parse(TTsList16[j]);
                        }
                        // The array is assigned only once every entry has parsed, so the field is
                        // never partly filled.
                        ref_obj.exchangeStoreItem = TempArray16; 

                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "exchangeStoreItem", ""+getstr[i], "SubscribeData", ""+e);
                    }
                    break;
                default:
                    // Reached for cell 17 onward, logging once per extra cell. Rows that are too
                    // short log nothing here.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }


}
