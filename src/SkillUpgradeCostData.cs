/*
 * Loads a delimited settings text into SkillUpgradeCostData rows, each pairing a skill level with
 * the point cost for five skill slots. It uses the same loading path as the other tables: the
 * header line first, then SetField fills each object from one data line by column position. Any
 * cell that int.Parse rejects is logged, and that field stays at 0. The skillUpgradeCost property
 * lays the five costs out in a nine-slot array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;


/// <summary>
/// 角色技能升級消耗訐劃點數表的類別定義
/// </summary>
public class SkillUpgradeCostData {
	
	/// <summary>
	/// 技能等級
	/// </summary>
	public int skillNowLv;
	/// <summary>
	/// 主動技訐劃點數消耗
	/// </summary>
	public int activeSkillCost;
	/// <summary>
	/// 循環技消耗點數
	/// </summary>
	public int loopSkillCost;
	/// <summary>
	/// 被動技能1消耗
	/// </summary>
	public int passive1SkillCost;
	/// <summary>
	/// 被動技能2消耗
	/// </summary>
	public int passive2SkillCost;
	/// <summary>
	/// 必殺技訐劃點數消耗
	/// </summary>
	public int awakeningSkillCost;

	/// <summary>
	/// 初始化建構子
	/// </summary>
	public SkillUpgradeCostData () {
		
	}
	/// <summary>
	/// 取得所有的資料表
	/// </summary>
	public static SkillUpgradeCostData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText) {
		List<SkillUpgradeCostData> result = new List<SkillUpgradeCostData>();
		// If the text has no lines, reading m_AllData[0] throws. A text with only a header gives
		// an empty array.
		string[] m_AllData = global::SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] m_FieldNames = m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] m_FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(SkillUpgradeCostData), m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		// Rows keep file order. Nothing here sorts them by skillNowLv or checks for duplicate
		// levels.
		for(int i = 1; i < m_AllData.Length; i++) {
            SkillUpgradeCostData m_info = new SkillUpgradeCostData();
			SetField(ref m_info, m_FieldNames, m_FieldInfos, m_AllData[i]);
			result.Add(m_info);
		}
		
		return result.ToArray();
		
	}

    #region helper method

    /// <summary>
    /// Six columns are expected: the level, then the active, loop, passive 1, passive 2 and
    /// awakening costs. Each extra token logs a mismatch, and missing columns leave their costs at
    /// 0.
    /// </summary>
    private static void SetField(ref SkillUpgradeCostData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] token = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < token.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.skillNowLv = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillUpgradeCostData , field：skillNowLv , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 1:
                    try { ref_obj.activeSkillCost = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillUpgradeCostData , field：activeSkillCost , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 2:
                    try { ref_obj.loopSkillCost = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillUpgradeCostData , field：loopSkillCost , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 3:
                    try { ref_obj.passive1SkillCost = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillUpgradeCostData , field：passive1SkillCost , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 4:
                    try { ref_obj.passive2SkillCost = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillUpgradeCostData , field：passive2SkillCost , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 5:
                    try { ref_obj.awakeningSkillCost = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillUpgradeCostData , field：awakeningSkillCost , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                default:
                    global::UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
    #endregion


    #region old way
    /// <summary>
    /// A new array is created on each read. The costs go to indices 2, 3, 4, 5 and 7, the same
    /// slots skillOpenState uses for those skills, while 0, 1, 6 and 8 stay 0. For example, an
    /// activeSkillCost of 30 is read back as skillUpgradeCost[2] == 30.
    /// </summary>
    public int[] skillUpgradeCost { get {
			int[] cost = new int[9];
			cost[2] = activeSkillCost;
			cost[3] = loopSkillCost;
			cost[4] = passive1SkillCost;
			cost[5] = passive2SkillCost;
			cost[7] = awakeningSkillCost;
			return cost;
		} }
	#endregion
}
