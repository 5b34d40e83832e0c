/*
 * Builds CoBattleJointAttackData records from delimited settings text, one per line after the
 * header line. InstantiateObjBySwitchCaseEnumAll splits the lines, checks the header against this
 * type, and hands each data line with the FieldInfo array to SetField. SetField maps tokens to
 * fields strictly by column index 0 to 10: integer columns go through int.Parse, and the two
 * description columns keep their text or take a LanguageModule conversion. Every column is wrapped
 * in its own try/catch, so a failure is logged with the field name and the row still loads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

public class CoBattleJointAttackData
{
    /// <summary>
    /// Column 0. Every field's column is fixed by its case number in SetField, not by the header's
    /// name order.
    /// </summary>
    public int jointAttackID;
    public int jointAttackGroupID;
    /// <summary>
    /// Columns 2 and 3 both parse as plain ints. A blank cell in either logs an error and leaves
    /// the field at 0.
    /// </summary>
    public int typeLimit;
    public int type;
    public SkillEffectTypeData effectGroup;
    public int value;
    public SkillData triggerSkill;
    /// <summary>
    /// Columns 7 and 8. Note that the shown column order runs effectGroup, value, triggerSkill, and
    /// then these two.
    /// </summary>
    public int jointAttackType;
    public int jointAttackPoint;
    /// <summary>
    /// Columns 9 and 10. These two fields carry no LanguageCheck attribute here, so SetField
    /// converts them only if the FieldInfo at their column index has one.
    /// </summary>
    public string restrainDesc;
    public string finishDesc;
                  
	public CoBattleJointAttackData()
	{
    }

    //////////////////////////////////////////////////////////////////////
    //
    //  解析 settings 或 switchCaseEnum 的資料
    //
    //////////////////////////////////////////////////////////////////////
    public static CoBattleJointAttackData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<CoBattleJointAttackData> tmpCoBattleJointAttackDatas = new List<CoBattleJointAttackData>();

        // The text must contain at least the header line, because lines[0] is read
        // unconditionally.
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        var FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CoBattleJointAttackData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Begins at 1 to skip the header. Data rows come out in the same order they appear in the
        // text.
        for (int i = 1; i < lines.Length; i++)
        {
            CoBattleJointAttackData tmpCoBattleJointAttackData = new CoBattleJointAttackData();
            SetField(ref tmpCoBattleJointAttackData, fieldNames, FieldInfos, lines[i]);
            tmpCoBattleJointAttackDatas.Add(tmpCoBattleJointAttackData);
        }
        return tmpCoBattleJointAttackDatas.ToArray();
    }
    private static void SetField(ref CoBattleJointAttackData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Each character in the separator string is a separate split point.
        string[] tmpArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // Only tokens present are visited. A 9-token row leaves restrainDesc and finishDesc null
        // with no log.
        for (int i = 0; i < tmpArr.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // int.Parse failures, for example on "" or "abc", are caught here. The field
                    // stays 0 and the next column is still processed.
                    try
                    {
                        ref_obj.jointAttackID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：jointAttackID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.jointAttackGroupID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：jointAttackGroupID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.typeLimit = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：typeLimit , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.type = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：type , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.effectGroup = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：effectGroup , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.value = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：value , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.triggerSkill = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：triggerSkill , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.jointAttackType = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：jointAttackType , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.jointAttackPoint = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：jointAttackPoint , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 9:
                    try
                    {
                        // The raw text is assigned first, so it remains if conversion is skipped
                        // or throws.
                        ref_obj.restrainDesc = tmpArr[i];
                        // Conversion runs only when the current language is not zhtw.
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            // The FieldInfo at index 9 is used, so the FieldInfo array must line
                            // up with the column order. Too short an array throws, and the catch
                            // logs the cell.
                            foreach (Attribute attrbute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // NULL in any case, or -1, is left as raw text and never
                                // converted.
                                if (tmpArr[i].ToUpper().Equals("NULL") || tmpArr[i].ToUpper().Equals("-1"))
                                    continue;
                                // An exact LanguageCheckAttribute type match replaces the stored
                                // text with LanguageModule's conversion of the cell.
                                if (attrbute.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.restrainDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpArr[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：restrainDesc , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.finishDesc = tmpArr[i];
                        // Column 10 repeats the same rules as column 9, reading the FieldInfo at
                        // index 10.
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute attrbute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                if (tmpArr[i].ToUpper().Equals("NULL") || tmpArr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attrbute.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    ref_obj.finishDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tmpArr[i]);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：CoBattleJointAttackData , field：finishDesc , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;

                default:
                    // Logged once per token past index 10, so a 12-token row logs once.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
