/*
 * Reads a delimited settings text into SkillOpenStateData rows: an integer skillOpenID followed by
 * seven signed-byte columns, one per skill slot. Loading follows the same pattern as the other
 * tables: the header line comes first, then SetField fills each object from one data line by
 * column position, logging and skipping any cell that fails to parse. The skillOpenState property
 * repacks the slot values into a nine-slot array with fixed indices.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;


/// <summary>
/// 技能開啟狀態表的類別定義
/// </summary>
public class SkillOpenStateData {
	
	public int skillOpenID;
	/// <summary>
	/// The slot columns are parsed as sbyte, so each cell must be a whole number from -128 to 127.
	/// A cell such as 200 or 1.5 fails to parse and leaves the field at 0.
	/// </summary>
	public SByte normalAtk;
	public SByte activeSkill;
	public SByte loopSkill;
	public SByte passive1Skill;
	public SByte passive2Skill;
	public SByte phase2;
	public SByte awakeningSkill;

	/// <summary>
	/// 初始化建構子
	/// </summary>
	public SkillOpenStateData () {
		
	}
	/// <summary>
	/// 取得所有的資料表
	/// </summary>
	public static SkillOpenStateData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText) {
		List<SkillOpenStateData> result = new List<SkillOpenStateData>();
		string[] m_AllData = global::SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] m_FieldNames = m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] m_FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(SkillOpenStateData), m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		// Each data line yields one object, in file order.
		for(int i = 1; i < m_AllData.Length; i++) {
            SkillOpenStateData m_info = new SkillOpenStateData();
			SetField(ref m_info, m_FieldNames, m_FieldInfos, m_AllData[i]);
			result.Add(m_info);
		}
		
		return result.ToArray();
		
	}

    #region helper method

    /// <summary>
    /// Columns are read in this order: skillOpenID, normalAtk, activeSkill, loopSkill,
    /// passive1Skill, passive2Skill, phase2, awakeningSkill. In this order phase2 comes before
    /// awakeningSkill. Missing trailing columns leave those slots at 0.
    /// </summary>
    private static void SetField(ref SkillOpenStateData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] token = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < token.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try { ref_obj.skillOpenID = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：skillOpenID , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 1:
                    try { ref_obj.normalAtk = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：normalAtk , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 2:
                    try { ref_obj.activeSkill = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：activeSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 3:
                    try { ref_obj.loopSkill = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：loopSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 4:
                    try { ref_obj.passive1Skill = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：passive1Skill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 5:
                    try { ref_obj.passive2Skill = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：passive2Skill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 6:
                    try { ref_obj.phase2 = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：phase2 , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 7:
                    try { ref_obj.awakeningSkill = SByte.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillOpenStateData , field：awakeningSkill , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                default:
                    // This is logged once for each token past index 7, so a line with ten tokens
                    // logs it twice.
                    global::UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
    #endregion


    #region old way
    /// <summary>
    /// A new array is built on every read, so callers can change it without touching the fields.
    /// Index 0 holds normalAtk, 2 activeSkill, 3 loopSkill, 4 passive1Skill, 5 passive2Skill and 7
    /// awakeningSkill. Indices 1, 6 and 8 stay 0, and phase2 is not placed in the array.
    /// </summary>
    public sbyte[] skillOpenState { get {
			sbyte[] state = new sbyte[9];
			state[0] = normalAtk;
			state[2] = activeSkill;
			state[3] = loopSkill;
			state[4] = passive1Skill;
			state[5] = passive2Skill;
			state[7] = awakeningSkill;
			return state;
		} }
	#endregion
}
