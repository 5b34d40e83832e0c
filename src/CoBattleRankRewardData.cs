/*
 * Parses delimited settings text into CoBattleRankRewardData rows. The first line is the header,
 * and each later line becomes one object filled by SetField, which assigns tokens to fields
 * strictly by column position. Each integer cell is parsed on its own and logged on failure, so
 * one bad cell does not stop the row or the load.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

public class CoBattleRankRewardData
{
    public int coBattleRankRewardID;
    public int rankRewardGroupID;
    /// <summary>
    /// Columns 2 and 3 are parsed separately. Nothing here compares them, so a row such as 10 and 5
    /// loads as written.
    /// </summary>
    public int startRanking;
    public int endRanking;
    public OtherRewardData attachReward;
                  
	public CoBattleRankRewardData()
	{
    }

    //////////////////////////////////////////////////////////////////////
    //
    //  解析 settings 或 switchCaseEnum 的資料
    //
    //////////////////////////////////////////////////////////////////////
    public static CoBattleRankRewardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<CoBattleRankRewardData> tmpCoBattleRankRewardDatas = new List<CoBattleRankRewardData>();

        // At least one line is needed, since lines[0] is always read as the header.
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        var FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CoBattleRankRewardData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starts at 1 so the header is skipped. Each data line yields a separate object.
        for (int i = 1; i < lines.Length; i++)
        {
            CoBattleRankRewardData tmpCoBattleRankRewardData = new CoBattleRankRewardData();
            SetField(ref tmpCoBattleRankRewardData, fieldNames, FieldInfos, lines[i]);
            tmpCoBattleRankRewardDatas.Add(tmpCoBattleRankRewardData);
        }
        return tmpCoBattleRankRewardDatas.ToArray();
    }
    private static void SetField(ref CoBattleRankRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Every character of the separator string splits the line on its own.
        string[] tmpArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // A row with fewer than 5 tokens leaves later fields at 0 or null without logging.
        for (int i = 0; i < tmpArr.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // A non-numeric or out-of-range cell makes int.Parse throw. The catch logs
                        // it, leaves the field at 0, and the loop continues.
                        ref_obj.coBattleRankRewardID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleRankRewardData , field：coBattleRankRewardID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.rankRewardGroupID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleRankRewardData , field：rankRewardGroupID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.startRanking = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleRankRewardData , field：startRanking , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.endRanking = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleRankRewardData , field：endRanking , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.attachReward = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleRankRewardData , field：attachReward , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;

                default:
                    // Fires once for each token past index 4, so a 6-token row logs once.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
