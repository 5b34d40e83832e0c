/*
 * Parses the role ability table into RoleAbilityData objects and offers lookups by eGrowAbility.
 * The first line of the text is the header used to fetch FieldInfo objects, and every later line
 * becomes one object through SetField, which fills the fields by column position. The ID and the
 * six base stats are read with int.Parse, and a failing cell is logged without stopping the row.
 * After loading, GetBaseVelue and GetGrowVelue let callers pick a stat's base value or its
 * RoleStarGrowData with a single enum value instead of naming the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// table:RoleAbility, rows:角色各成長屬性基礎數值
/// </summary> [Serializable]
public class RoleAbilityData
{
	//************************* csv motherFileds *************************
	/// <summary>
	/// field:ID type:int 
	/// </summary>
	public int		ID;
									/// <summary>
	/// field:baseDmg type:int 
	/// </summary>
	public int		baseDmg;
									/// <summary>
	/// field:baseDmgGrow type:RoleStarGrowData 
	/// </summary>
	public RoleStarGrowData		baseDmgGrow;
									/// <summary>
	/// field:HP type:int 
	/// </summary>
	public int		HP;
									/// <summary>
	/// field:HPGrow type:RoleStarGrowData 
	/// </summary>
	public RoleStarGrowData		HPGrow;
									/// <summary>
	/// field:physicalAtk type:int 
	/// </summary>
	public int		physicalAtk;
									/// <summary>
	/// field:physicalAtkGrow type:RoleStarGrowData 
	/// </summary>
	public RoleStarGrowData		physicalAtkGrow;
									/// <summary>
	/// field:magicAtk type:int 
	/// </summary>
	public int		magicAtk;
									/// <summary>
	/// field:magicAtkGrow type:RoleStarGrowData 
	/// </summary>
	public RoleStarGrowData		magicAtkGrow;
									/// <summary>
	/// field:physicalDef type:int 
	/// </summary>
	public int		physicalDef;
									/// <summary>
	/// field:physicalDefGrow type:RoleStarGrowData 
	/// </summary>
	public RoleStarGrowData		physicalDefGrow;
									/// <summary>
	/// field:magicDef type:int 
	/// </summary>
	public int		magicDef;
									/// <summary>
	/// field:magicDefGrow type:RoleStarGrowData 
	/// </summary>
	public RoleStarGrowData		magicDefGrow;
						//************************** Methods **************************
	
//# constructor
    public RoleAbilityData() { }

//# === Mapping - table field to class field ===
    //使用連點設置值
    public static RoleAbilityData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
List<RoleAbilityData> tempList = new List<RoleAbilityData>();
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        // Splitting on ToCharArray makes every character of the splitter setting a delimiter, and
        // blank cells are kept as empty strings.
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleAbilityData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++)
        {
            RoleAbilityData newObj = new RoleAbilityData();
            // Any cell that fails inside SetField is logged there, so the row is still added with
            // that field left at its default.
            SetField(ref newObj, fieldNames, fieldInfos, lines[i]);
            tempList.Add(newObj);
        }

        return tempList.ToArray();
    }

    /// <summary>
    /// Columns map to fields by index only: 0 ID, 1 baseDmg, 3 HP, 5 physicalAtk, 7 magicAtk, 9
    /// physicalDef and 11 magicDef, with the grow field for each stat in the column right after it.
    /// Tokens beyond index 12 fall to the default case.
    /// </summary>
    static void SetField(ref RoleAbilityData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

//# === field table switch-case mapping ===
                for (int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0 :
                    try {
                        // int.Parse throws on text such as "12.5" or an empty cell. The catch logs
                        // the raw value, ID stays 0, and parsing moves on to column 1.
                        ref_obj.ID = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：ID , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 1 :
                    try {
                        ref_obj.baseDmg = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：baseDmg , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 2 :
                    try {
                        ref_obj.baseDmgGrow = null;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：baseDmgGrow , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 3 :
                    try {
                        ref_obj.HP = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：HP , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 4 :
                    try {
                        ref_obj.HPGrow = null;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：HPGrow , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 5 :
                    try {
                        ref_obj.physicalAtk = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：physicalAtk , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 6 :
                    try {
                        ref_obj.physicalAtkGrow = null;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：physicalAtkGrow , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 7 :
                    try {
                        ref_obj.magicAtk = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：magicAtk , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 8 :
                    try {
                        ref_obj.magicAtkGrow = null;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：magicAtkGrow , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 9 :
                    try {
                        ref_obj.physicalDef = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：physicalDef , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 10 :
                    try {
                        ref_obj.physicalDefGrow = null;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：physicalDefGrow , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 11 :
                    try {
                        ref_obj.magicDef = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：magicDef , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 12 :
                    try {
                        ref_obj.magicDefGrow = null;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：RoleAbilityData , field：magicDefGrow , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                default:
                    // Logged once per extra token, so a row of 15 tokens logs twice and the values
                    // past column 12 are dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }
    
            /// <summary>
            /// Returns the base stat selected by iGrowAbility; for example, eGrowAbility.HP returns
            /// HP. An enum value not listed here is logged and gives 0, which a caller cannot tell
            /// apart from a stat whose base really is 0.
            /// </summary>
            public int GetBaseVelue(eGrowAbility iGrowAbility)
    {
        switch (iGrowAbility)
        {
            case eGrowAbility.baseDmg: return this.baseDmg;
            case eGrowAbility.HP: return this.HP;
            case eGrowAbility.physicalAtk: return this.physicalAtk;
            case eGrowAbility.magicAtkGrow: return this.magicAtk;
            case eGrowAbility.physicalDefGrow: return this.physicalDef;
            case eGrowAbility.magicDefGrow: return this.magicDef;
            default: Debug.LogError("未定義的成長屬性 : " + iGrowAbility); return 0;
        }
    }
            /// <summary>
            /// Uses the same set of enum values as GetBaseVelue and returns the RoleStarGrowData
            /// field for that stat. For an unlisted value it logs the value and returns a freshly
            /// constructed RoleStarGrowData rather than null.
            /// </summary>
            public RoleStarGrowData GetGrowVelue(eGrowAbility iGrowAbility)
    {
        switch (iGrowAbility)
        {
            case eGrowAbility.baseDmg: return baseDmgGrow;
            case eGrowAbility.HP: return HPGrow;
            case eGrowAbility.physicalAtk: return physicalAtkGrow;
            case eGrowAbility.magicAtkGrow: return magicAtkGrow;
            case eGrowAbility.physicalDefGrow: return physicalDefGrow;
            case eGrowAbility.magicDefGrow: return magicDefGrow;
            default: Debug.LogError("未定義的成長屬性 : " + iGrowAbility); return new RoleStarGrowData();
        }
    }
}
