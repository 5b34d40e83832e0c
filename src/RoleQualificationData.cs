/*
 * Loads role-qualification rows from delimited text and adds derived lookups to each loaded row.
 * The header line supplies field metadata, and SetField fills each row's fields by column
 * position, logging cells that fail to parse. After loading, three rate properties turn stored
 * integer settings into fractional multipliers and cache them. The eRear property maps the
 * ui_AssetId string to a rarity tier, and IsSame_FullStarBonus compares a given item id and amount
 * against the row's return item.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleQualificationData
{
    public int          roleQualificationID;
    public int          qualificationPrint;
    public int          roleStatePowerRate;
    public int          expDemandRate;
    public int          skillCoinDemandRate;
    /// <summary>
    /// ui_AssetId is used twice: SetField's column 5 branch fills it, and eRear switches on it. The
    /// eRear switch is an exact, case-sensitive string match, so the text must equal a Role_Rarity
    /// id to map to anything but UR.
    /// </summary>
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string             ui_AssetId;
    public ItemData           returnItemID;
    public int          returnItemAmount;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleQualificationData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleQualificationData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleQualificationData> tableDataAry = new List<RoleQualificationData>();
        // The text needs at least the header line; an empty table makes the index 0 reads throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField reads iFieldInfos[5] for ui_AssetId, so this array's order has to follow the
        // column order.
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleQualificationData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Each data line produces one object whether or not its cells parsed.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleQualificationData indexObj = new RoleQualificationData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleQualificationData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Matching is by position: missing trailing tokens leave fields at their defaults without
        // a log, and each extra token logs the mismatch error.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.roleQualificationID       = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：roleQualificationID , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 1:  try { ref_obj.qualificationPrint        = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：qualificationPrint , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.roleStatePowerRate        = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：roleStatePowerRate , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.expDemandRate             = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：expDemandRate , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 4:  try { ref_obj.skillCoinDemandRate       = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：skillCoinDemandRate , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // The id is stored raw before conversion, so a throwing conversion still leaves
                // the original text in place.
                case 5:  try { ref_obj.ui_AssetId                = tokenTexts[i2];
                            if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw) {
                                FieldInfo indexFieldInfo = iFieldInfos[i2];

                                foreach (Attribute oneAtt in Attribute.GetCustomAttributes(indexFieldInfo)) {
                                    // A NULL or -1 cell, in any letter case, is never converted.
                                    if (tokenTexts[i2].ToUpper().Equals("NULL") || tokenTexts[i2].ToUpper().Equals("-1")) {
                                        continue;
                                    }
                                    // Conversion runs only for a field carrying
                                    // LanguageCheckAttribute. ui_AssetId is declared with
                                    // AssetIDCheck, so the id normally stays as written, and the
                                    // Role_Rarity match in eRear still sees the raw string.
                                    if (oneAtt.GetType() == typeof(LanguageCheckAttribute)) {
                                        ref_obj.ui_AssetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenTexts[i2]); continue;
                                    }
                                }
                            }
                         } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：ui_AssetId , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 6:  try { ref_obj.returnItemID              = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：returnItemID , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 7:  try { ref_obj.returnItemAmount          = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualificationData , field：returnItemAmount , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // Fires once for each token beyond the eighth.
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------



    private double ReviseFactorRate(int iSettingValue)
    { return Math.Round((double)(iSettingValue / 10000f), 4); }

    /// <summary>
    /// A value of -1 marks the power rate as not computed yet. ReviseFactorRate divides by 10000 in
    /// single precision and rounds to four places; for example, 12500 gives 1.25 and 3333 gives
    /// 0.3333. A negative setting yields a negative result, which never passes the cache check, so
    /// it is recomputed on every read.
    /// </summary>
    private double m_cache_ReviseFactorRate_Power = -1;
    public double ReviseFactorRate_Power
    {
        get {
            // roleStatePowerRate is converted on the first read only. Once a non-negative value is
            // cached, later changes to roleStatePowerRate are not reflected.
            if (m_cache_ReviseFactorRate_Power < 0) m_cache_ReviseFactorRate_Power = ReviseFactorRate(roleStatePowerRate);
            return m_cache_ReviseFactorRate_Power;
        }
    }

    /// <summary>
    /// Uses the same -1 sentinel and lazy conversion, applied to expDemandRate; for example, 5000
    /// gives 0.5.
    /// </summary>
    private double m_cache_ReviseFactorRate_RoleExp = -1;
    public double ReviseFactorRate_RoleExp
    {
        get {
            if (m_cache_ReviseFactorRate_RoleExp < 0) m_cache_ReviseFactorRate_RoleExp = ReviseFactorRate(expDemandRate);
            return m_cache_ReviseFactorRate_RoleExp;
        }
    }

    /// <summary>
    /// Uses the same scheme for skillCoinDemandRate; for example, 20000 gives 2.
    /// </summary>
    private double m_cache_ReviseFactorRate_SkillUpgrade = -1;
    public double ReviseFactorRate_SkillUpgrade
    {
        get {
            if (m_cache_ReviseFactorRate_SkillUpgrade < 0) m_cache_ReviseFactorRate_SkillUpgrade = ReviseFactorRate(skillCoinDemandRate);
            return m_cache_ReviseFactorRate_SkillUpgrade;
        }
    }

    /// <summary>
    /// N is treated as "not resolved", so a row whose id maps to N runs the switch again on every
    /// read instead of caching.
    /// </summary>
    private eRear m_eRear = 0;//預設為 N
    public eRear eRear
    {
        get {
            if (m_eRear == eRear.N) {
                // Role_Rarity_1 through Role_Rarity_5 map to N, R, SR, SSR and LR in that order.
                // Role_Rarity_6, any other string, and a null ui_AssetId all fall through to UR.
                switch (ui_AssetId) {
                    case "Role_Rarity_1": m_eRear = eRear.N;   break;
                    case "Role_Rarity_2": m_eRear = eRear.R;   break;
                    case "Role_Rarity_3": m_eRear = eRear.SR;  break;
                    case "Role_Rarity_4": m_eRear = eRear.SSR; break;
                    case "Role_Rarity_5": m_eRear = eRear.LR;  break;
                    case "Role_Rarity_6": 
                    default:              m_eRear = eRear.UR;  break;
                }
            }
            return m_eRear;
        }
    }


    /// <summary>
    /// Returns true only when both the return item's itemID and returnItemAmount equal the
    /// arguments. It reads through returnItemID, so that reference must hold an ItemData when this
    /// is called.
    /// </summary>
    public bool IsSame_FullStarBonus(int iObjID, int iAmount)
    {
        return returnItemID.itemID.Equals(iObjID) && returnItemAmount.Equals(iAmount);
    }

}
