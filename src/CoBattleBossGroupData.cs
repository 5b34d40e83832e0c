/*
 * Turns a block of delimited settings text into an array of CoBattleBossGroupData, one object per
 * data row. InstantiateObjBySwitchCaseEnumAll splits the text into lines and treats the first line
 * as the header of field names. It passes every later line to SetField, which splits the line with
 * the same separator and assigns each token to a field purely by its column position. A token that
 * fails to parse is logged and skipped, so one bad cell leaves that field at its default and the
 * rest of the row still loads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

public class CoBattleBossGroupData
{
    /// <summary>
    /// Filled from column 0 of each data row. SetField picks the target by position, not by header
    /// name, so the column order in the text must match the case order in SetField.
    /// </summary>
    public int bossGroupID;
    public int bossGroupType;
    public CoBattleActiveData activityRoleIntervalGroupID;
    public int times;
    public int paidExtraTimes;
    public ItemData coinType;
    public int amount;
    public SkillData paidExtraBuff;
                  
	public CoBattleBossGroupData()
	{
    }

    //////////////////////////////////////////////////////////////////////
    //
    //  解析 settings 或 switchCaseEnum 的資料
    //
    //////////////////////////////////////////////////////////////////////
    public static CoBattleBossGroupData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<CoBattleBossGroupData> tmpCoBattleBossGroupDatas = new List<CoBattleBossGroupData>();

        // The text must yield at least one line, because lines[0] is read as the header. Text
        // holding only a header line returns an empty array.
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // The header tokens are checked against this type's fields. The resulting FieldInfo array
        // is handed to every SetField call.
        var FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CoBattleBossGroupData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starts at 1 so the header is never parsed as data. Each row gets a fresh object, so no
        // state carries from one row to the next.
        for (int i = 1; i < lines.Length; i++)
        {
            CoBattleBossGroupData tmpCoBattleBossGroupData = new CoBattleBossGroupData();
            SetField(ref tmpCoBattleBossGroupData, fieldNames, FieldInfos, lines[i]);
            tmpCoBattleBossGroupDatas.Add(tmpCoBattleBossGroupData);
        }
        return tmpCoBattleBossGroupDatas.ToArray();
    }
    private static void SetField(ref CoBattleBossGroupData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // ToCharArray makes every character of the separator string its own split character, so a
        // multi-character separator splits on any one of its characters.
        string[] tmpArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // Walks only the tokens actually present. A row with fewer than 8 tokens leaves the later
        // fields at 0 or null with no log, while each token past index 7 reaches the default case.
        for (int i = 0; i < tmpArr.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // int.Parse throws on an empty cell, on "1.5", or on a value beyond int range
                    // such as "3000000000". The catch logs the cell and its exception, the field
                    // keeps 0, and the loop moves on to the next column.
                    try
                    {
                        ref_obj.bossGroupID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：bossGroupID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.bossGroupType = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：bossGroupType , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.activityRoleIntervalGroupID = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：activityRoleIntervalGroupID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.times = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：times , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.paidExtraTimes = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：paidExtraTimes , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.coinType = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：coinType , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.amount = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：amount , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.paidExtraBuff = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleBossGroupData , field：paidExtraBuff , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;

                default:
                    // Logged once per surplus token, so a 10-token row logs this twice, for
                    // indices 8 and 9.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
