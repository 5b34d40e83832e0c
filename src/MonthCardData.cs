/*
 * Builds an array of MonthCardData objects from a block of delimited settings text. The first line
 * is a header whose tokens name the columns, and each later line becomes one object.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines, gets FieldInfo objects from the
 * header, then hands each row to SetField. SetField splits the row on the same splitter and
 * assigns tokens by column position, matching each index against ExcelEnum.MonthCardData values.
 * Integer columns go through int.Parse; text columns are stored as read and may then pass through
 * LanguageModule. A bad token is logged and skipped, so parsing carries on with the next column
 * and row.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using eExcel_MonthCardData = ExcelEnum.MonthCardData;

/// <summary>
/// One instance holds one data row. A field that its row does not reach, or whose token fails to
/// parse, keeps its default of 0 or null.
/// </summary>
public class MonthCardData	//monthCardData
{
    public int monthCardID;
    public int requireUnluckCardID;
    /// <summary>
    /// name, monthCardPromote and monthCardDescribe carry LanguageCheck, the attribute SetField
    /// looks for before it converts a text value through LanguageModule.
    /// </summary>
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string name;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string monthCardPromote;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string monthCardDescribe;
    /// <summary>
    /// cardRewardID and coinRequired are not read from the text: SetField sets both to null
    /// whatever their column holds.
    /// </summary>
    public List<OtherRewardData> cardRewardID;
    public int daysExpired;
    public int waysExpired;
    public ItemData coinRequired;
    public int coinAmount;
    /// <summary>
    /// requireRank and banner go through the same conversion block as the LanguageCheck fields, but
    /// they are declared here without that attribute, and conversion runs only when iFieldInfos[i]
    /// carries LanguageCheckAttribute.
    /// </summary>
    public string requireRank;
    public int playerLvVisibleLower;
    public int vipVisibleLower;
    public string banner;
    public int listOrder;

    /// <summary>
    /// Needs at least one line, the header, because ss[0] is read unconditionally. Text with only
    /// the header returns an empty array, and rows come back in the order they appear.
    /// </summary>
    public static MonthCardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<MonthCardData> idata = new List<MonthCardData>();
        // ss holds the lines from SettingsTextParser; index 0 is the header and the rest are data
        // rows.
        string[] ss = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        string[] fieldNames = ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // fieldInfos is built from the same header tokens as fieldNames, and SetField indexes it
        // by column position, so it must line up with the columns of every row.
        FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(MonthCardData), ss[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header. Every later line yields an object, even one whose tokens
        // all fail to parse.
        for (int i = 1; i < ss.Length; i++)
        {
            MonthCardData item = new MonthCardData();
            MonthCardData.SetField(ref item, fieldNames, fieldInfos, ss[i]);
            idata.Add(item);
        }
        return idata.ToArray();
    }

    /// <summary>
    /// Fills ref_obj column by column: token i goes to the case whose ExcelEnum.MonthCardData value
    /// equals i. The column order of the text must therefore match the enum's numbering, not the
    /// order in which the fields are declared above.
    /// </summary>
    private static void SetField(ref MonthCardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] splitLine = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // A row with fewer tokens than there are cases leaves the remaining fields at their
        // defaults. Each token beyond the last case value falls to default.
        for (int i = 0; i < splitLine.Length; i++)
        {
            switch (i)
            {
                case (int)eExcel_MonthCardData.monthCardID:
                    // Each case has its own try, so one bad token loses only that field. Example:
                    // "12" gives 12 and " 12 " also parses. "", "abc" or "1.5" throw
                    // FormatException and "3000000000" throws OverflowException; each is logged
                    // with the token and the field stays 0.
                    try
                    {
                        ref_obj.monthCardID = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        // The log line names the table, the field, the raw token and the full
                        // exception text.
                        Debug.LogErrorFormat("excel：MonthCardData , field：monthCardID , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.requireUnluckCardID:
                    try
                    {
                        ref_obj.requireUnluckCardID = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：requireUnluckCardID , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.name:
                    try
                    {
                        // The raw token is stored before any conversion, so if the attribute
                        // lookup or conversion throws, the field still holds the unconverted text.
                        ref_obj.name = splitLine[i];
                        // This break leaves the switch, not the for loop. Under zhtw the raw token
                        // is kept and parsing moves on to the next column.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            // Tokens equal to NULL in any letter case, or to -1, are never
                            // converted and stay as written. The test runs once per attribute and
                            // gives the same answer each time.
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            // The type comparison is exact, so an attribute derived from
                            // LanguageCheckAttribute would not trigger conversion.
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.name = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：name , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.monthCardPromote:
                    try
                    {
                        ref_obj.monthCardPromote = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.monthCardPromote = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：monthCardPromote , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.monthCardDescribe:
                    try
                    {
                        ref_obj.monthCardDescribe = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.monthCardDescribe = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：monthCardDescribe , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.cardRewardID:
                    try
                    {
                        // The token is ignored and the field is set to null; coinRequired below is
                        // handled the same way.
                        ref_obj.cardRewardID = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：cardRewardID , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.daysExpired:
                    try
                    {
                        ref_obj.daysExpired = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：daysExpired , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.waysExpired:
                    try
                    {
                        ref_obj.waysExpired = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：waysExpired , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.coinRequired:
                    try
                    {
                        ref_obj.coinRequired = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：coinRequired , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.coinAmount:
                    try
                    {
                        // coinAmount is parsed on its own and is not tied to coinRequired, which
                        // stays null here.
                        ref_obj.coinAmount = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：coinAmount , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.requireRank:
                    try
                    {
                        // Same store-raw-then-convert pattern as name. The conversion needs
                        // iFieldInfos[i] to carry LanguageCheckAttribute, which requireRank is not
                        // declared with.
                        ref_obj.requireRank = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.requireRank = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：requireRank , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.playerLvVisibleLower:
                    try
                    {
                        ref_obj.playerLvVisibleLower = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：playerLvVisibleLower , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.vipVisibleLower:
                    try
                    {
                        ref_obj.vipVisibleLower = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：vipVisibleLower , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.banner:
                    try
                    {
                        ref_obj.banner = splitLine[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            break;
                        Attribute[] attrs = Attribute.GetCustomAttributes(iFieldInfos[i]);
                        foreach (Attribute attr in attrs)
                        {
                            if (splitLine[i].ToUpper().Equals("NULL") || splitLine[i].ToUpper().Equals("-1"))
                                continue;

                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.banner = LanguageModule.Ins.ConvertToTargetLanguage(splitLine[i]);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：banner , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                case (int)eExcel_MonthCardData.listOrder:
                    try
                    {
                        ref_obj.listOrder = int.Parse(splitLine[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：MonthCardData , field：listOrder , value = {0} , Error：{1}", splitLine[i].ToString(), e.ToString());

                    }
                    break;
                default:
                    // Reached for any column index that no case matches, logging one error per
                    // such token. The rest of the row still continues.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
