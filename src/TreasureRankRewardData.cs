// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Reads ranking reward rows from delimited settings text, with a reward id, a start and end rank,
/// and a group, each parsed as an integer. The first line is treated as the header and checked
/// against the class fields before any data line is read. Each later line becomes one object,
/// filled by SetField according to where each token sits in the line. The OtherRewardData field is
/// left null whatever the text says.
/// </summary>
public class TreasureRankRewardData
{


	public System.Int32 rewardID;
	public System.Int32 startRanking;
	public System.Int32 endRanking;
	public System.Int32 group;
	public OtherRewardData rewardItem;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static TreasureRankRewardData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<TreasureRankRewardData> objs = new List<TreasureRankRewardData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TreasureRankRewardData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			TreasureRankRewardData obj = new TreasureRankRewardData();
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		// The array keeps the order of the data lines in the text.
		return objs.ToArray();
	}

	private static void SetField(ref TreasureRankRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// The loop count comes from the line's own token count, not the header's, so short and
		// long rows are both processed without an index error on tokens.
		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						ref_obj.rewardID = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TreasureRankRewardData , field：rewardID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.startRanking = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TreasureRankRewardData , field：startRanking , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2:
					try
					{
						// startRanking and endRanking are parsed separately, and no relation
						// between them is checked here.
						ref_obj.endRanking = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TreasureRankRewardData , field：endRanking , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.group = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TreasureRankRewardData , field：group , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 4:
					try
					{
						// rewardItem is always null after loading; the cell text is ignored.
						ref_obj.rewardItem = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TreasureRankRewardData , field：rewardItem , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// With five columns defined, every token from index 5 onward logs this message
					// once.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
