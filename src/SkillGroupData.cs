/*
 * Parses a delimited settings text into SkillGroupData rows. The first line is the header, and
 * each later line goes through SetField, which handles one column per switch case. Only the first
 * column is read, as the integer skillGroupID; for columns 1 to 9 the cell text is not used, and
 * the matching SkillData field is set to null. A non-numeric ID is logged and leaves skillGroupID
 * at 0, and tokens past column 9 log a mismatch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;


/// <summary>
/// 技能表的類別定義
/// </summary>
public class SkillGroupData {
	
	/// <summary>
	/// This is the row key, parsed from column 0.
	/// </summary>
	public int skillGroupID;
	/// <summary>
	/// The SkillData fields from normalAtk through phase2 are not built from the text here. After
	/// parsing, all nine are null.
	/// </summary>
	public SkillData normalAtk;
	public SkillData critAtk;
	public SkillData activeSkill;
	public SkillData loopSkill;
	public SkillData passive1Skill;
	public SkillData passive2Skill;
	public SkillData awakeningSkill;
	public SkillData awakeningSubSkill;
	public SkillData phase2;

	/// <summary>
	/// 初始化建構子
	/// </summary>
	public SkillGroupData () {
		
	}
	/// <summary>
	/// 取得所有的資料表
	/// </summary>
	public static SkillGroupData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText) {
		List<SkillGroupData> result = new List<SkillGroupData>();
		// If the text has no lines, indexing m_AllData[0] throws. A text with only a header
		// returns an empty array.
		string[] m_AllData = global::SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] m_FieldNames = m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The FieldInfos are looked up from the header but play no part in filling this type,
		// since no column is converted by attribute.
		FieldInfo[] m_FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(SkillGroupData), m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		// Each line after the header becomes one object, in file order, even when its ID fails to
		// parse.
		for(int i = 1; i < m_AllData.Length; i++) {
            SkillGroupData m_info = new SkillGroupData();
			SetField(ref m_info, m_FieldNames, m_FieldInfos, m_AllData[i]);
			result.Add(m_info);
		}
		
		return result.ToArray();
		
	}

    #region helper method

    /// <summary>
    /// Fills one object by column position. A line with fewer than ten tokens skips the later
    /// cases, which leaves the same result for the reference columns, since they end up null either
    /// way.
    /// </summary>
    private static void SetField(ref SkillGroupData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] token = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < token.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.skillGroupID = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：skillGroupID , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 1:
                    // Only the column's presence reaches this case. Its content is ignored and the
                    // field is set to null.
                    try { ref_obj.normalAtk = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：normalAtk , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 2:
                    try { ref_obj.critAtk = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：critAtk , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 3:
                    try { ref_obj.activeSkill = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：activeSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 4:
                    try { ref_obj.loopSkill = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：loopSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 5:
                    try { ref_obj.passive1Skill = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：passive1Skill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 6:
                    try { ref_obj.passive2Skill = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：passive2Skill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 7:
                    try { ref_obj.awakeningSkill = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：awakeningSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 8:
                    try { ref_obj.awakeningSubSkill = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：awakeningSubSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 9:
                    try { ref_obj.phase2 = null; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillGroupData , field：phase2 , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                default:
                    // This is logged once per token past index 9; for example, a 12-token line
                    // logs it twice.
                    global::UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
    #endregion
}
