/*
 * Turns a delimited settings text into SkillEffectTypeData rows. InstantiateObjBySwitchCaseEnumAll
 * splits the text into lines, treats the first line as the header, and passes each later line to
 * SetField, which fills the fields by column position. Integer columns are parsed with int.Parse.
 * Text columns are copied and, outside the zhtw language, run through the language module when the
 * column's FieldInfo carries LanguageCheckAttribute. The last column becomes an int array. A bad
 * cell is logged and skipped without stopping the row or the table; the getters cast stored ints
 * to enums, and Clone copies every field into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;


/// <summary>
/// 技能效果表的類別定義
/// </summary>
public class SkillEffectTypeData {
	
	/// <summary>
	/// 技能效果編號
	/// </summary>
	/// int
	public int effectTypeID;
	
	/// <summary>
	/// 技能效果列舉
	/// (與數值資料對應)
	/// </summary>
	/// int
	public int effect;
	
	/// <summary>
	/// 技能效果列舉
	/// (字串描述)
	/// </summary>
	/// string
	public string effectEnum;
	
	/// <summary>
	/// 技能效果表編號
	/// </summary>
	/// int
	public int effectGroupID;
	
	/// <summary>
	/// 效果描述
	/// </summary>
	/// string
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string content;
	
	/// <summary>
	/// 浮動文字
	/// </summary>
	/// string
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string showWord;
	
	/// <summary>
	/// 效果特效
	/// </summary>
	/// string
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string effectVfx;
	
	/// <summary>
	/// 效果結束特效
	/// </summary>
	/// string
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string effectEndVfx;
	
	/// <summary>
	/// vfx特效掛載方式
	/// </summary>
	/// int
	public int vfxAnchor;
	
	/// <summary>
	/// 特效持續時間
	/// </summary>
	/// int
	public int vfxDelTime;
	
	/// <summary>
	/// 動作是否打斷
	/// </summary>
	/// int
	public int actionBreak;
	
	/// <summary>
	/// 技能Group，同一Group的技能不會疊加，Group內的技能後蓋前
	/// </summary>
	/// int
	public int skillGroup;
	
	/// <summary>
	/// 技能是否疊加
	/// </summary>
	/// int
	public int skillStackType;
	
	/// <summary>
	/// buffIcon
	/// </summary>
	/// string
	public string buffIcon;
	
	/// <summary>
	/// 跳字分類
	/// </summary>
	/// int[]
	public int[] skillHitAssort;
	
	
	/// <summary>
	/// 初始化建構子
	/// </summary>
	public SkillEffectTypeData () {
		
	}
	/// <summary>
	/// 取得所有的資料表
	/// </summary>
	public static SkillEffectTypeData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText) {
		List<SkillEffectTypeData> result = new List<SkillEffectTypeData>();
		// The first parsed line is the header. If the text yields no lines at all, reading
		// m_AllData[0] throws before any row is built.
		string[] m_AllData = global::SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// Split with ToCharArray treats each character of the configured field separator as a
		// separator on its own.
		string[] m_FieldNames = m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The FieldInfos come from the same header line. SetField reads them by column index, so
		// header column i is expected to line up with case i of the switch.
		FieldInfo[] m_FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof(SkillEffectTypeData), m_AllData[0].Split(global::RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		
		// Starting at 1 skips the header. Every later line becomes one object, added after
		// SetField returns even if some of its cells failed, so the result has one entry per data
		// line in file order.
		for(int i = 1; i < m_AllData.Length; i++) {
            SkillEffectTypeData m_info = new SkillEffectTypeData();
			SetField(ref m_info, m_FieldNames, m_FieldInfos, m_AllData[i]);
			result.Add(m_info);
		}
		
		return result.ToArray();
		
	}

    #region helper method

    /// <summary>
    /// Fills one object from one data line by column position: case i handles token i. A short line
    /// leaves the later fields at their defaults (0 or null), and each token past the last case
    /// logs a mismatch. A failed cell is logged with its field name and value and leaves that field
    /// unchanged, while later columns are still processed.
    /// </summary>
    private static void SetField(ref SkillEffectTypeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // The line is split with the same field separator as the header, so the token count
        // matches the header only if no cell contains a separator character.
        string[] token = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i = 0; i < token.Length; i++)
        {
            switch (i)
            {
                // For integer columns, a cell that int.Parse rejects is logged and the field stays
                // 0. This includes an empty cell, text such as NULL, or a number out of int range.
                case 0:
                    try { ref_obj.effectTypeID = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：effectTypeID , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 1:
                    try { ref_obj.effect = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：effect , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                // Cases 2, 4, 5, 6, 7 and 13 share one text path: the raw cell is stored first, so
                // it stays the value in zhtw or when no conversion applies.
                case 2:
                    try { ref_obj.effectEnum = token[i];
						// This break is inside the try but outside the foreach. It therefore
						// leaves the switch, keeping the raw text when the current language is
						// zhtw.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						// Attributes are read from the FieldInfo at column index i, not looked up
						// by the field's name.
						foreach (var item in iFieldInfos[i].GetCustomAttributes(true))
						{
							// A cell reading NULL or -1, in any letter case, is never converted,
							// so that placeholder text stays in the field.
							if (token[i].ToUpper().Equals("NULL") || token[i].ToUpper().Equals("-1")) continue;
							// Only LanguageCheckAttribute triggers conversion. Of the fields
							// declared above, content and showWord carry it, while effectVfx and
							// effectEndVfx carry AssetIDCheckAttribute instead.
							if(item.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.effectEnum = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token[i]);
							}
						}}
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：effectEnum , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 3:
                    try { ref_obj.effectGroupID = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：effectGroupID , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 4:
                    // content is declared with LanguageCheckAttribute. Outside zhtw, its raw text
                    // is replaced by the result of ConvertToTargetLanguage.
                    try { ref_obj.content = token[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (var item in iFieldInfos[i].GetCustomAttributes(true))
						{
							if (token[i].ToUpper().Equals("NULL") || token[i].ToUpper().Equals("-1")) continue;
							if(item.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.content = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token[i]);
							}
						}}
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：content , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 5:
                    // showWord follows the same rule as content, so outside zhtw any cell other
                    // than NULL or -1 is replaced by the converted text.
                    try { ref_obj.showWord = token[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (var item in iFieldInfos[i].GetCustomAttributes(true))
						{
							if (token[i].ToUpper().Equals("NULL") || token[i].ToUpper().Equals("-1")) continue;
							if(item.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.showWord = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token[i]);
							}
						}}
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：showWord , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 6:
                    // effectVfx runs the same attribute loop, but only AssetIDCheckAttribute is
                    // declared on it, so the raw asset text is what stays.
                    try { ref_obj.effectVfx = token[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (var item in iFieldInfos[i].GetCustomAttributes(true))
						{
							if (token[i].ToUpper().Equals("NULL") || token[i].ToUpper().Equals("-1")) continue;
							if(item.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.effectVfx = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token[i]);
							}
						}}
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：effectVfx , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 7:
                    // The rule for effectVfx applies here too: only the asset check attribute is
                    // declared, so the raw cell is kept.
                    try { ref_obj.effectEndVfx = token[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (var item in iFieldInfos[i].GetCustomAttributes(true))
						{
							if (token[i].ToUpper().Equals("NULL") || token[i].ToUpper().Equals("-1")) continue;
							if(item.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.effectEndVfx = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token[i]);
							}
						}}
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：effectEndVfx , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 8:
                    try { ref_obj.vfxAnchor = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：vfxAnchor , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 9:
                    // vfxDelTime is parsed as a plain integer; no range or unit check is made
                    // here.
                    try { ref_obj.vfxDelTime = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：vfxDelTime , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 10:
                    try { ref_obj.actionBreak = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：actionBreak , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 11:
                    try { ref_obj.skillGroup = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：skillGroup , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 12:
                    try { ref_obj.skillStackType = int.Parse(token[i]); }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：skillStackType , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 13:
                    // buffIcon has no attribute declared, so the loop finds nothing to convert and
                    // the raw cell is kept.
                    try { ref_obj.buffIcon = token[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) break;
						foreach (var item in iFieldInfos[i].GetCustomAttributes(true))
						{
							if (token[i].ToUpper().Equals("NULL") || token[i].ToUpper().Equals("-1")) continue;
							if(item.GetType() == typeof(LanguageCheckAttribute))
							{
								ref_obj.buffIcon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token[i]);
							}
						}}
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：buffIcon , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                case 14:
                    try {
						// Each character of the array separator setting splits the cell. For
						// example, with ';' as the separator, "2;5" becomes {2, 5}.
						string[] strArray = token[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						// The values are built in temp and assigned only after every element
						// parses. So one bad element, or an empty cell (which splits to a single
						// empty string), leaves skillHitAssort null.
						int[] temp = new int[strArray.Length];
						for (int j = 0; j < strArray.Length; j++) {
							temp[j] = int.Parse(strArray[j]);
						}
						ref_obj.skillHitAssort = temp; }
                    catch (Exception ex) { global::UnityEngine.Debug.LogErrorFormat("excel：SkillEffectTypeData , field：skillHitAssort , value = {0} , Error：{1}", token[i].ToString(), ex.ToString()); }
                    break;
                default:
                    // This runs once for each token past index 14, so a line with 17 tokens logs
                    // it twice.
                    global::UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
    #endregion


    #region get method, transfer from 0,1,2.. to eum
    public eSkillEffectTypeData GetSkillEffectByEnum()
    {
        // The stored number is cast directly. A value with no matching enum member is returned as
        // that number, without an error.
        return (eSkillEffectTypeData)effect;
    }

    public eVfxAnchor GetVfxAnchor()
    {
        // This is the same unchecked cast, applied to the vfx anchor column.
        return (eVfxAnchor)vfxAnchor;
    }

    public eSkillStackType GetSkillStackType()
    {
        if (this == null) return eSkillStackType.Stack;
        // A stored 0 gives Stack and 1 gives Recover; any other value passes through the cast
        // unchanged.
        return (eSkillStackType)skillStackType;
    }
    #endregion

    #region enum
    /// <summary>
    /// The member values match the numbers stored in the skillStackType column.
    /// </summary>
    public enum eSkillStackType {
		Stack = 0, 
		Recover = 1
	}
    #endregion

    #region clone
    /// <summary>
    /// Builds a new instance with every field copied. skillHitAssort is assigned by reference, so
    /// the clone and the source share one array, and a change to its elements shows in both.
    /// </summary>
    public SkillEffectTypeData Clone()
    {
        return new SkillEffectTypeData
        {
            actionBreak = actionBreak,
            buffIcon = buffIcon,
            content = content,
            effect = effect,
            effectEndVfx = effectEndVfx,
            effectEnum = effectEnum,
            effectTypeID = effectTypeID,
            effectVfx = effectVfx,
            showWord = showWord,
            skillGroup = skillGroup,
            skillHitAssort = skillHitAssort,
            skillStackType = skillStackType,
            vfxAnchor = vfxAnchor,
            vfxDelTime = vfxDelTime
        };
    }
    #endregion
}
