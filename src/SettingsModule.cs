/*
 * Loads nothing itself; it serves game text and spreadsheet-style settings rows that already sit
 * in storage inherited from SettingsModuleBase, and it runs consistency checks over those rows.
 * Text calls build a lowercased "enum type name.member" key, read one of three phrase
 * dictionaries, then pass the result through optional language conversion and newline handling.
 * Row lookups find a table list by class name; keyed lookups also build a per-table, per-field
 * index on first use through SetHashRef and reuse it afterwards. The checks only report problems
 * through Unity's log and mostly keep going. TeachingDataContinueIDList is filled by the
 * TeachingData check and read by the TeachingContinueData check, so that order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class SettingsModule : SettingsModuleBase
{
    /// <summary>
    /// Hides the base accessor with `new` so callers get the instance typed as SettingsModule
    /// rather than the base type.
    /// </summary>
    public static new SettingsModule Ins => Singleton<SettingsModule>.Ins;
    // Message
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    /// <summary>
    /// Restart preparation does nothing in this class.
    /// </summary>
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    #region 對不同Enum取文字
    /// <summary>對話文
    /// </summary>
    public string GetGameText(eGameText.DialogSentence eDialogSentence)
    {
        string returnStr;
        // The key is the enum's full type name, a dot and the member name, all lowercased. For
        // example, type "X.Y" with member Start gives "x.y.start". The value is read straight from
        // the dialog dictionary with no existence check, unlike the object overload.
        returnStr = m_GameTextDialogSentence_Dic[eDialogSentence.GetType().ToString().ToLower() + "." + eDialogSentence.ToString().ToLower()];
        return GameTextProgress(returnStr);
    }

    /// <summary> 遊戲中懸浮引導文字
    /// </summary>
    public string GetGameText(eGameText.GuideSentence eGuideSentence)
    {
        string returnStr;
        // This builds the same lowercased "type.member" key as the dialog overload, but reads only
        // the guide dictionary.
        returnStr = m_GameTextGuideSentence_Dic[eGuideSentence.GetType().ToString().ToLower() + "." + eGuideSentence.ToString().ToLower()];
        return GameTextProgress(returnStr);
    }

    /// <summary> 任何地方使用型文字呼叫：
    /// 不確定的文字類型用 : GetGameText(object iInput)
    /// </summary>
    public string GetGameText(object eUIPhrase)
    {
        string returnStr = string.Empty;
        // Accepts any value whose ToString gives the member name, normally an enum. The key shape
        // matches the typed overloads, so one key can be found through either path.
        string lKeyStr = eUIPhrase.GetType().ToString().ToLower() + "." + eUIPhrase.ToString().ToLower();
        // Dictionaries are tried in a fixed order: UI phrases, then dialog, then guide. If the
        // same key exists in more than one, the first match wins.
        if (m_GameTextUIPhrase_Dic.ContainsKey(lKeyStr))
        {
            returnStr = m_GameTextUIPhrase_Dic[lKeyStr];
        }
        else if (m_GameTextDialogSentence_Dic.ContainsKey(lKeyStr))
        {
            returnStr = m_GameTextDialogSentence_Dic[lKeyStr];
        }
        else if (m_GameTextGuideSentence_Dic.ContainsKey(lKeyStr))
        {
            returnStr = m_GameTextGuideSentence_Dic[lKeyStr];
        }
        else
        {
            // On a miss the error is logged, and returnStr stays empty and still goes through
            // GameTextProgress. Callers therefore get a converted empty string rather than null.
            Debug.LogError("找不到此文字請檢查 KEY = " + lKeyStr);
        }

        return GameTextProgress(returnStr);
    }

    /// <summary>
    /// 最後處理後的文字表現
    /// </summary>
    /// <param name="iInPutStr"></param>
    /// <returns></returns>
    private string GameTextProgress(string iInPutStr)
    {
        // 多語系替換
        if (Singleton<LanguageModule>.isSingletonExist())
        {
            iInPutStr = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iInPutStr);
        }

        // Newline handling is applied last, after language conversion, so converted text gets the
        // same newline treatment.
        return Utility.GetTextByNewLineSymbol(iInPutStr);
    }

    #endregion 對不同Enum取文字

    #region 通用 Data 存取

    /// <summary>取得excel<T>資料
    /// </summary>
    public List<T> GetSettingsData<T>() where T : class, new()
    {
        // Tables are stored under the row class's short name, not its namespace-qualified name.
        // The stored object must be a List<T>, or the cast throws.
        string lClassName = typeof(T).Name;
        // A missing table is logged and returns null. The check methods below iterate the result
        // directly.
        if (m_AllSettingsHash[lClassName] != null) return (List<T>)m_AllSettingsHash[lClassName];
        Debug.LogError("SettingsData not found :" + lClassName);
        return null;
    }

    /// <summary>取得單筆資料，依照Excel Column，原本函式GetSettingsObj_ByKey的包覆
    /// </summary>
    public T GetSettingsObj_ByPrimaryKey<T>(System.Enum iExcelFieldEnum, System.Object iKeyValue) where T : class, new()
    {
        Type _type = typeof(T);
        string lRefTableClassName = _type.Name;

        System.Type lEnumRefType = iExcelFieldEnum.GetType();
        string lEnumTypeFullName = lEnumRefType.ToString();
        // The enum's full type name, with "ExcelEnum." removed, must equal T's name. For example,
        // ExcelEnum.EquipData.equipID with T = EquipData gives "EquipData" on both sides. The enum
        // member's name is then used as the field name.
        if (lEnumTypeFullName.Replace("ExcelEnum.", string.Empty) != lRefTableClassName)
        {
            Debug.LogError("Enum iExcelFieldEnum 列舉欄位錯誤");
            return null;
        }

        // This forwards to the private string-field overload, which does the real validation and
        // lookup.
        return GetSettingsObj_ByPrimaryKey<T>(iExcelFieldEnum.ToString(), iKeyValue);
    }

    /// <summary>取得單筆資料，以Excel中的主鍵
    /// </summary>
    private T GetSettingsObj_ByPrimaryKey<T>(string iFieldName, System.Object iKeyValue) where T : class, new()
    {
        Type _type = typeof(T);
        string lRefTableClassName = _type.Name;

        // Generic types such as List<X> are refused here; multi-row results go through
        // GetSettingsList_ByKey instead.
        if (_type.IsGenericType == true)
        {
            Debug.LogError("傳入的 <T>   , Type 不可以是Array型態 ,請改為呼叫其他方法");
            return null;
        }

        //檢查加驗證
        System.Reflection.FieldInfo _field = _type.GetField(iFieldName);
        if (_field == null)
        {
            Debug.LogError("此Class " + lRefTableClassName + " 不具有欄位：" + iFieldName);
            return null;
        }

        //用這種方式判斷更快甚至用基礎型態判斷更快
        System.Type lValueType = iKeyValue.GetType();

        // Among reference types only string is accepted as a key. Among value types only float and
        // double are refused, so int, long and enum keys pass.
        if (lValueType.IsClass == true)
        {
            if (lValueType != typeof(string))
            {
                Debug.LogError("傳入的參數iKeyValue 型態錯誤");
                return null;
            }

        }

        if (lValueType.IsValueType == true)
        {
            if (lValueType == typeof(float) || lValueType == typeof(double))
            {
                Debug.LogError("傳入的參數iKeyValue 型態錯誤");
                return null;
            }
        }

        // The cache key pairs the table class name with the field name, so each column of each
        // table gets its own index.
        SettingsModuleBase.KeyCheckClass lCompareObj = new SettingsModuleBase.KeyCheckClass();
        lCompareObj.RefToTableClassName = lRefTableClassName;
        lCompareObj.RefToTableClassFieldName = iFieldName; //從這個資料欄位


        // A Hashtable indexer returns null for an absent key, so the first lookup on a column
        // triggers SetHashRef to build that column's index.
        if (m_classFieldReferenceCache[lCompareObj] == null) // true : 之前沒存取過這個欄位的表格
        {
            SetHashRef(lCompareObj);
        }

        //取出hashatb
        Hashtable lTargetCol = (Hashtable)m_classFieldReferenceCache[lCompareObj];
        // The index is keyed by the key value's ToString. The int 1001 and the string "1001"
        // therefore reach the same entry.
        object lTarget = lTargetCol[iKeyValue.ToString()];

        // An absent key yields null, and so does an entry that is not a List<object>; both take
        // the "no data" branch.
        List<object> lTemp = lTarget as List<object>; //檢察用

        if (lTemp == null)
        {
            Debug.LogError("excel：" + lRefTableClassName + "的欄位" + iFieldName + "，並沒有填入" + iKeyValue.ToString() + "的資料可以查詢，可能原因：Server Client Settings不一致");
            return null;
        }
        else if (lTemp.Count == 1) // count == 1
        {
            return (T)lTemp[0];
        }
        else
        {
            Debug.LogError("Settings Log ：Key對應的值，不是單一筆資料(excel：" + lRefTableClassName + "的欄位" + iFieldName + ")");
            return null;
        }
    }


    /// <summary>以指定欄位關聯，有可能取得對應到的多筆資料
    /// </summary>
    public T GetSettingsList_ByKey<T>(System.Enum iExcelFieldEnum, System.Object iKeyValue, bool isLogExcelNameWhenIsNull = true) where T : class, new()
    {

        Type _typeTarget = typeof(T);

        // For T = List<SkillData>, FullName looks like
        // "System.Collections.Generic.List`1[[SkillData, Assembly, ...]]". Removing the prefix and
        // cutting at the first comma leaves "SkillData", which must equal the enum type name
        // without "ExcelEnum.".
        string lFullName = _typeTarget.FullName;
        lFullName = lFullName.Replace("System.Collections.Generic.List`1[[", string.Empty);
        lFullName = lFullName.Split(',')[0];

        System.Type lEnumRefType = iExcelFieldEnum.GetType();
        string lEnumTypeFullName = lEnumRefType.ToString();
        if (lEnumTypeFullName.Replace("ExcelEnum.", string.Empty) != lFullName)
        {
            Debug.LogError("Enum iExcelFieldEnum 列舉欄位錯誤");
            return null;
        }

        // This forwards with the logging flag, so callers probing optional links can silence the
        // missing-key error.
        return GetSettingsList_ByKey<T>(iExcelFieldEnum.ToString(), iKeyValue, isLogExcelNameWhenIsNull);
    }

    /// <summary>以指定欄位關聯，有可能取得對應到的多筆資料
    /// </summary>
    private T GetSettingsList_ByKey<T>(string iFieldName, System.Object iKeyValue, bool iIsNullLog) where T : class, new()
    {

        Type _typeTarget = typeof(T);

        string lRefTableClassName = _typeTarget.Name; //此為強制的List<>內部型態Class name


        // Here a generic T is required. The row type and table name come from its first type
        // argument, and any non-generic T is rejected.
        if (_typeTarget.IsGenericType == true)
        {
            _typeTarget = _typeTarget.GetGenericArguments()[0];
            lRefTableClassName = _typeTarget.Name;
        }
        else
        {
            Debug.LogError("傳入的 <T>  , Type 需要是List<xxx>的型態  ,請改為呼叫其他方法");
            return null;
        }

        //檢查加驗證
        System.Reflection.FieldInfo _field = _typeTarget.GetField(iFieldName);
        if (_field == null)
        {
            Debug.LogError("此Class " + lRefTableClassName + " 不具有欄位：" + iFieldName);
            return null;
        }

        //用這種方式判斷更快甚至用基礎型態判斷更快

        System.Type lValueType = iKeyValue.GetType();
        if (lValueType.IsClass == true)
        {
            if (lValueType != typeof(string))
            {
                Debug.LogError("傳入的參數iKeyValue 型態錯誤");
                return null;
            }
        }

        if (lValueType.IsValueType == true)
        {
            if (lValueType == typeof(float) || lValueType == typeof(double))
            {
                Debug.LogError("傳入的參數iKeyValue 型態錯誤");
                return null;
            }
        }

        SettingsModuleBase.KeyCheckClass lCompareObj = new SettingsModuleBase.KeyCheckClass();
        lCompareObj.RefToTableClassName = lRefTableClassName;
        lCompareObj.RefToTableClassFieldName = iFieldName;//從這個資料欄位

        if (m_classFieldReferenceCache[lCompareObj] == null) // true : 之前沒存取過這個欄位的表格
        {
            SetHashRef(lCompareObj);
        }
        //取出hashatb
        Hashtable lTargetCol = (Hashtable)m_classFieldReferenceCache[lCompareObj];
        object lTarget = lTargetCol[iKeyValue.ToString()];

        List<object> lTemp = lTarget as List<object>; //檢察用

        if (lTemp == null)
        {
            // When iIsNullLog is false, a missing key returns null silently. A missing field or a
            // wrong key type is still logged.
            if (iIsNullLog)
                Debug.LogError("excel：" + lRefTableClassName + "的欄位" + iFieldName + "，並沒有填入" + iKeyValue.ToString() + "的資料可以查詢，可能原因：Server Client Settings不一致、或者改表後RD並未同步修改到程式碼");

            return null;
        }
        else  //需要多筆
        {

            //動態產生對象
            Type genericListType = typeof(List<>); //取得List<T>型態

            // The result list is built through reflection because only a Type for the row class is
            // known here. The List<X> it creates matches T when T is List<X>.
            Type concreteListType = genericListType.MakeGenericType(_typeTarget); //透過MakeGenericType來建立List<int>型態 ,型態建立為 List<_typeTarget>

            object newListInstance = Activator.CreateInstance(concreteListType); //建立物件實體 List<_typeTarget>

            foreach (var item in lTemp) //所有的資料都依號碼加入 List<_typeTarget>的實體後返回
            {
                // Each cached row is added through a reflected Add. A row that is not an X makes
                // Invoke throw.
                newListInstance.GetType().GetMethod("Add").Invoke(newListInstance, new object[] { item });
            }

            // Rows keep the order in which they sit in the cached index list.
            return (T)newListInstance;
        }
    }


    /// <summary>檢查Settings表是否正確
    /// </summary>
    public void Settings_DataLogicCheck()
    {
        //道具與物資對應
        SettingsEspecialLink_ItemMateiralData();
    }

    private void SettingsCheck_LineUpDataCheck()
    {
        List<RoleMainData> _AllRoleMain = GetSettingsData<RoleMainData>();
        List<EnemyLineupData> _AllLineUp = GetSettingsData<EnemyLineupData>();
        List<EnemyGroupData> _AllGroup = GetSettingsData<EnemyGroupData>();
        // Maps roleMainID to its row so lineup slots can be resolved quickly. For a duplicate ID
        // the first row is kept and each later one is logged.
        Dictionary<int, RoleMainData> _RoleMainDataHash = new Dictionary<int, RoleMainData>();
        foreach (var item in _AllRoleMain)
        {
            if (item == null) continue;
            if (_RoleMainDataHash.ContainsKey(item.roleMainID))
            {
                Debug.LogError(item.roleMainID + " RoleMainID 重父~!!");
                continue;
            }
            _RoleMainDataHash.Add(item.roleMainID, item);
        }
        foreach (var item in _AllLineUp)
        {
            if (item == null) continue;
            CheckLineUpQuality(_RoleMainDataHash, item);

        }


        foreach (var item in _AllGroup)
        {
            if (item == null) continue;

            // Each enemy group points to a lineup row and may supply its own quality, which fills
            // in for slots that have no quality of their own.
            if (item.lineupID != null)
            {
                CheckLineUpQuality(_RoleMainDataHash, item.lineupID, item.enemyQuality, "來自外部的品質 EnemyGroupData : " + item.groupID + " 品質 " + item.enemyQuality);
            }
            else
            {
                Debug.LogError(item.groupID + " 的 LineUpData 為空請 小華檢察~!!");
                continue;
            }
        }



        List<ExperimentLineupData> _AllExperimentLineup = GetSettingsData<ExperimentLineupData>();
        // Experiment lineups are grouped by their lineupGroup number so each section can check
        // every lineup in its group with the section's quality.
        Dictionary<int, List<ExperimentLineupData>> _lineupGroupHash = new Dictionary<int, List<ExperimentLineupData>>();
        foreach (var item in _AllExperimentLineup)
        {
            if (item == null) continue;
            if (_lineupGroupHash.ContainsKey(item.lineupGroup) == false)
            {
                _lineupGroupHash.Add(item.lineupGroup, new List<ExperimentLineupData>());
            }

            _lineupGroupHash[item.lineupGroup].Add(item);
        }

        List<ExperimentSectionData> _AllExperimentSection = GetSettingsData<ExperimentSectionData>();
        foreach (var item in _AllExperimentSection)
        {
            if (item == null) continue;
            if (item.lineupGroup != null)
            {
                // A section whose group number has no lineups is skipped without a message; only a
                // null group link is logged.
                if (_lineupGroupHash.ContainsKey(item.lineupGroup.lineupGroup))
                {
                    foreach (var lineup in _lineupGroupHash[item.lineupGroup.lineupGroup])
                    {
                        if (lineup == null) continue;
                        CheckLineUpQuality(_RoleMainDataHash, lineup.enemyLineupID, item.enemyQuality, "來自外部的品質 ExperimentSectionData : " + item.experimentSectionID + " 品質 " + item.enemyQuality);
                    }
                }
            }
            else
            {
                Debug.LogError("LineUpSection : " + item.experimentSectionID + " 的 LineUpGroup 為空");
            }
        }
    }




    /// <summary>
    /// Each of the five slots is resolved the same way. If the enemy ID is above 0, the slot's own
    /// quality is added when above 0, otherwise iOutQuality is added when above 0, and the sum must
    /// be a RoleMainData key. For example, enemyID 10000 with slot quality 0 and outside quality 3
    /// must find 10003. A slot ID of 0 or below means the slot is empty and is not checked.
    /// </summary>
    private void CheckLineUpQuality(Dictionary<int, RoleMainData> iRoleMainDataHash, EnemyLineupData iLineUp, int iOutQuality = -1, string iOutLog = "")
    {
        int lCheckID = iLineUp.enemyID_1;
        if (lCheckID > 0)
        {
            if (iLineUp.enemyQuality_1 > 0)
            {
                lCheckID += iLineUp.enemyQuality_1;
            }
            else if (iOutQuality > 0)
            {
                lCheckID += iOutQuality;
            }

            if (iRoleMainDataHash.ContainsKey(lCheckID) == false)
            {
                Debug.LogError(iOutLog + "\n" + iLineUp.enemyLineupID + " : Enemy1 的品質+ID " + lCheckID + " 找不到資料 請小華檢察~!!");
            }
        }
        lCheckID = iLineUp.enemyID_2;
        if (lCheckID > 0)
        {
            if (iLineUp.enemyQuality_2 > 0)
            {
                lCheckID += iLineUp.enemyQuality_2;
            }
            else if (iOutQuality > 0)
            {
                lCheckID += iOutQuality;
            }

            if (iRoleMainDataHash.ContainsKey(lCheckID) == false)
            {
                Debug.LogError(iOutLog + "\n" + iLineUp.enemyLineupID + " : Enemy2 的品質+ID " + lCheckID + " 找不到資料 請小華檢察~!!");
            }
        }
        lCheckID = iLineUp.enemyID_3;
        if (lCheckID > 0)
        {
            if (iLineUp.enemyQuality_3 > 0)
            {
                lCheckID += iLineUp.enemyQuality_3;
            }
            else if (iOutQuality > 0)
            {
                lCheckID += iOutQuality;
            }

            if (iRoleMainDataHash.ContainsKey(lCheckID) == false)
            {
                Debug.LogError(iOutLog + "\n" + iLineUp.enemyLineupID + " : Enemy3 的品質+ID " + lCheckID + " 找不到資料 請小華檢察~!!");
            }
        }
        lCheckID = iLineUp.enemyID_4;
        if (lCheckID > 0)
        {
            if (iLineUp.enemyQuality_4 > 0)
            {
                lCheckID += iLineUp.enemyQuality_4;
            }
            else if (iOutQuality > 0)
            {
                lCheckID += iOutQuality;
            }

            if (iRoleMainDataHash.ContainsKey(lCheckID) == false)
            {
                Debug.LogError(iOutLog + "\n" + iLineUp.enemyLineupID + " : Enemy4 的品質+ID " + lCheckID + " 找不到資料 請小華檢察~!!");
            }
        }

        lCheckID = iLineUp.enemyID_5;
        if (lCheckID > 0)
        {

            if (iLineUp.enemyQuality_5 > 0)
            {
                lCheckID += iLineUp.enemyQuality_5;
            }
            else if (iOutQuality > 0)
            {
                lCheckID += iOutQuality;
            }

            if (iRoleMainDataHash.ContainsKey(lCheckID) == false)
            {
                Debug.LogError(iOutLog + "\n" + iLineUp.enemyLineupID + " : Enemy5 的品質+ID " + lCheckID + " 找不到資料 請小華檢察~!!");
            }
        }
    }

    private void RoleMainCheck()
    {
        List<RoleMainData> _AllRoleMain = GetSettingsData<RoleMainData>();

        foreach (var item in _AllRoleMain)
        {
            // A null info ends the checks for that row, since the phase-2 fields below are read
            // through it.
            if (item.info == null)
            {
                Debug.LogError(item.roleMainID + " : ROLE MAIN的 INFO 為空~!!");
                continue;
            }

            // Any phase2Trigger other than -1 requires both phase-2 skill groups and phase-2 VFX
            // groups to be set.
            if (item.info.phase2Trigger != -1)
            {
                if (item.info.p2skillGroup == null)
                {
                    Debug.LogError(item.info.name + " ID = : " + item.info.initialRoleMainID + " : p2skillGroup == NULL~!!");
                }
                if (item.info.p2skillVfxGroup == null)
                {
                    Debug.LogError(item.info.name + " ID = : " + item.info.initialRoleMainID + " : p2skillVfxGroup == NULL~!!");
                }
            }
        }
    }

    private void SettingsCheck_SkillData()
    {
        List<SkillData> _AllSkillData = GetSettingsData<SkillData>();
        foreach (var item in _AllSkillData)
        {
            if (item.skillEffects == null || item.skillEffects.Length < 1)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 skillEffects 內容為空~!! 請找小明");
                continue;
            }

            // The loop stops at the first non-positive effect ID, so each skill reports this
            // problem once however many entries are bad.
            for (int i = 0; i < item.skillEffects.Length; ++i)
            {
                if (item.skillEffects[i] <= 0)
                {
                    Debug.LogError("SkillData : " + item.skillID + "的 skillEffects 內容為 -1 ~!! 請找小明");
                    break;
                }
            }

            // Allowed ranges checked for each skill: startType 0–4, targetTeam 0–2, mainTarget and
            // subTarget 0–19. singingTime, keepCount and keepTime must not be negative.
            if (item.startType < 0 || item.startType > 4)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 startType 內容為 " + item.startType + " 已經超出範圍~!! 請找小明");
            }

            if (item.singingTime < 0)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 singingTime 內容為 " + item.singingTime + " 已經超出範圍~!! 請找小明");
            }

            if (item.keepCount < 0)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 keepCount 內容為 " + item.keepCount + " 已經超出範圍~!! 請找小明");
            }

            if (item.keepTime < 0)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 keepTime 內容為 " + item.keepTime + " 已經超出範圍~!! 請找小明");
            }

            if (item.targetTeam < 0 || item.targetTeam > 2)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 targetTeam 內容為 " + item.targetTeam + " 已經超出範圍~!! 請找小明");
            }

            if (item.mainTarget < 0 || item.mainTarget > 19)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 mainTarget 內容為 " + item.mainTarget + " 已經超出範圍~!! 請找小明");
            }
            if (item.subTarget < 0 || item.subTarget > 19)
            {
                Debug.LogError("SkillData : " + item.skillID + "的 subTarget 內容為 " + item.subTarget + " 已經超出範圍~!! 請找小明");
            }
        }
    }

    private void SettingsCheck_SkillEffectData()
    {
        List<SkillEffectData> _AllSkillEffectData = GetSettingsData<SkillEffectData>();

        Dictionary<int, List<int>> _SkillExtraCache = new Dictionary<int, List<int>>();
        foreach (var item in _AllSkillEffectData)
        {
            if (item.effectTargetTeam < 0 || item.effectTargetTeam > 2)
            {
                Debug.LogError("SkillEffectData : " + item.effectID + "的 effectTargetTeam 內容為 " + item.effectTargetTeam + " 已經超出範圍~!! 請找小明");
            }

            if (item.effectTargetType < 0)
            {
                Debug.LogError("SkillEffectData : " + item.effectID + "的 effectTargetType 內容為 " + item.effectTargetType + " 已經超出範圍~!! 請找小明");
            }
            else
            {
                // Only the hundreds digit is bounded. For example, 250 gives 2 and passes, while
                // 305 gives 3 and is logged. Anything 300 or above fails.
                int lTemp = Mathf.FloorToInt(item.effectTargetType / 100.0f);
                if (lTemp > 2)
                {
                    Debug.LogError("SkillEffectData : " + item.effectID + "的 effectTargetType 內容為 " + item.effectTargetType + " 已經超出範圍~!! 請找小明");
                }
            }

            // effectReference must be one of the nine listed ePropertyTypeData values; every other
            // number is logged.
            if (item.effectReference != (int)ePropertyTypeData.depandBefore
                && item.effectReference != (int)ePropertyTypeData.baseDmg
                && item.effectReference != (int)ePropertyTypeData.none
                && item.effectReference != (int)ePropertyTypeData.hpMax
                && item.effectReference != (int)ePropertyTypeData.pAtk
                && item.effectReference != (int)ePropertyTypeData.mAtk
                && item.effectReference != (int)ePropertyTypeData.pDef
                && item.effectReference != (int)ePropertyTypeData.mDef
                && item.effectReference != (int)ePropertyTypeData.auto_Atk
            )
            {
                Debug.LogError("SkillEffectData : " + item.effectID + "的 effectReference 內容為 " + item.effectReference + " 已經超出範圍~!! 請找小明");
            }

            // Values outside 0–2 are logged unless they are exactly -1, which is let through.
            if (item.effectAttributes < 0 || item.effectAttributes > 2)
            {
                // 規則不一致，暫時只檢查 -1
                if (item.effectAttributes != -1) Debug.LogError("SkillEffectData : " + item.effectID + "的 effectAttributes 內容為 " + item.effectAttributes + " 已經超出範圍~!! 請找小明");
            }

            if (item.eleAttributes < 0 || item.eleAttributes > 6)
            {
                Debug.LogError("SkillEffectData : " + item.effectID + "的 eleAttributes 內容為 " + item.eleAttributes + " 已經超出範圍~!! 請找小明");
            }

            if (item.effectType == null)
            {
                Debug.LogError("SkillEffectData : " + item.effectID + "的 effectType 內容為 NULL~!! 請找小明");
            }
            else
            {
                // Only effect codes beyond ±100 get the value checks. Codes 120–152 (or −120 to
                // −152) need a positive effectValuePercent. Because ±100 itself fails the outer
                // test, the effectValue branch covers 101–119, 153 and their negatives.
                if (item.effectType.effect > 100 || item.effectType.effect < -100)
                {
                    int lTypeValue = item.effectType.effect;

                    if ((lTypeValue >= 120 && lTypeValue <= 152) || (lTypeValue <= -120 && lTypeValue >= -152))
                    {
                        if (item.effectValuePercent <= 0)
                        {
                            Debug.LogError("SkillEffectData : " + item.effectID + "的 type 內容為 " + item.effectType.GetSkillEffectByEnum() + " 但是 effectValuePercent 沒有值~!! 請找小明");
                        }
                    }

                    if ((lTypeValue >= 100 && lTypeValue <= 119) || lTypeValue == 153 || (lTypeValue <= -100 && lTypeValue >= -119) || lTypeValue == -153)
                    {
                        if (item.effectValue <= 0)
                        {
                            Debug.LogError("SkillEffectData : " + item.effectID + "的 type 內容為 " + item.effectType.GetSkillEffectByEnum() + " 但是 effectValue 沒有值~!! 請找小明");
                        }
                    }
                }
            }

            // An extraEffect array whose first entry is -1 counts as having no extras. The whole
            // array is skipped even if later entries are set.
            if (item.extraEffect != null && item.extraEffect.Length > 0 && item.extraEffect[0] != -1)
            {
                // A fresh visited map for each root effect means every effect's extra-effect chain
                // is walked on its own, without marks left from earlier roots.
                _SkillExtraCache = new Dictionary<int, List<int>>();
                CheckExtraEffect(_AllSkillEffectData, _SkillExtraCache, item);
            }
        }
    }

    /// <summary>
    /// Walks extra effects depth-first. Each visited effect ID is recorded with the list of IDs it
    /// points to, so any effect reached a second time from the same root is reported, whether
    /// through a cycle or through two branches. For example, with A→B and B→A: A records [B], B
    /// records [A], then A is met again and the log lists B. Because an ID is added at most once,
    /// the walk always ends.
    /// </summary>
    private void CheckExtraEffect(List<SkillEffectData> iSkillEffectData, Dictionary<int, List<int>> iSkillExtraCache, SkillEffectData iTargetEffect)
    {
        if (iSkillExtraCache.ContainsKey(iTargetEffect.effectID))
        {
            string lLog = string.Empty;
            for (int i = 0; i < iSkillExtraCache[iTargetEffect.effectID].Count; ++i)
            {
                lLog = lLog + iSkillExtraCache[iTargetEffect.effectID][i] + "\n";
            }
            Debug.LogError(iTargetEffect.effectID + " : 該技能效果即將進入無線迴圈 效果ID為 : " + iTargetEffect.effectID + "\n前一個效果ID為 : " + lLog);
            return;
        }
        iSkillExtraCache.Add(iTargetEffect.effectID, new List<int>());
        for (int i = 0; i < iTargetEffect.extraEffect.Length; ++i)
        {
            if (iTargetEffect.extraEffect[i] != -1)
            {
                iSkillExtraCache[iTargetEffect.effectID].Add(iTargetEffect.extraEffect[i]);
                // The next effect is found by a linear scan of the whole table. An ID with no row
                // is logged, and its branch stops there.
                SkillEffectData lNextChect = iSkillEffectData.Find(x => x.effectID == iTargetEffect.extraEffect[i]);
                if (lNextChect == null)
                {
                    Debug.LogError("填寫了一個不存在的 效果ID ID為 : " + iTargetEffect.extraEffect[i]);
                }
                else
                {
                    CheckExtraEffect(iSkillEffectData, iSkillExtraCache, lNextChect);
                }
            }
        }
    }

    private void SettingsCheck_SkillEffectTypeData()
    {
        List<SkillEffectTypeData> _AllSkillEffectTypeData = GetSettingsData<SkillEffectTypeData>();

        foreach (var item in _AllSkillEffectTypeData)
        {
            // The string "-1" marks an unused VFX. A set VFX needs an anchor from 0 to 3, where -1
            // means none.
            if (item.effectVfx != "-1")
            {
                if (item.vfxAnchor == -1)
                {
                    Debug.LogError("SkillEffectTypeData : " + item.effectTypeID + "的 Vfx 內容為 " + item.effectVfx + " 但是 effectVfx 沒有錨點~!! 請找小美");
                }
                else
                {
                    if (item.vfxAnchor > 3)
                    {
                        Debug.LogError("SkillEffectTypeData : " + item.effectTypeID + "的 Vfx 內容為 " + item.effectVfx + " 但是 effectVfx 錨點 為 " + item.vfxAnchor + " 超過範圍~!! 請找小美");
                    }
                    AssetRowModule.eAssetType lEffectType = AssetRowModule.eAssetType.None;
                    // The asset lookup reports through its out parameter. An asset type still None
                    // afterwards means the asset ID resolved to nothing.
                    Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(item.effectVfx, out lEffectType, false);
                    if (lEffectType == AssetRowModule.eAssetType.None)
                    {
                        Debug.LogError("SkillEffectTypeData : " + item.effectTypeID + "的 Vfx 內容為 " + item.effectVfx + " 找不到資源~!! 請找小美");
                    }
                }
            }
            if (item.effectEndVfx != "-1")
            {
                AssetRowModule.eAssetType lEffectType = AssetRowModule.eAssetType.None;
                Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(item.effectEndVfx, out lEffectType, false);
                if (lEffectType == AssetRowModule.eAssetType.None)
                {
                    Debug.LogError("SkillEffectTypeData : " + item.effectTypeID + "的 effectEndVfx 內容為 " + item.effectEndVfx + " 找不到資源~!! 請找小美");
                }
            }
        }
    }

    private void SettingsCheck_SkillGroupData()
    {
        List<SkillGroupData> _AllSkillGroupData = GetSettingsData<SkillGroupData>();

        foreach (var item in _AllSkillGroupData)
        {
            if (item.normalAtk == null)
            {
                Debug.LogError("SkillGroupData : " + item.skillGroupID + "的 normalAtk 內容為空~!! 請找小明");
            }

            if (item.critAtk == null)
            {
                Debug.LogError("SkillGroupData : " + item.skillGroupID + "的 critAtk 內容為空~!! 請找小明");
            }

            // Beyond the two required attacks, a group with all eight skill slots null is logged
            // as empty.
            if (item.normalAtk == null && item.loopSkill == null && item.activeSkill == null
                && item.awakeningSkill == null && item.awakeningSubSkill == null && item.phase2 == null
                && item.passive1Skill == null && item.passive2Skill == null)
            {
                Debug.LogError("SkillGroupData : " + item.skillGroupID + "的 技能內容[ 全 ]為空~!! 請找小明");
            }
        }
    }

    private void SettingsCheck_TeachingData()
    {
        List<TeachingData> _AllTeachingData = GetSettingsData<TeachingData>();

        //teachingTriggerCheck_ID取得所有的Group
        Dictionary<int, List<TeachingData>> _ListToDic = new Dictionary<int, List<TeachingData>>();
        // Rows are grouped by trigger ID in table order. Each group's list keeps that order, which
        // the later leading-row and reward checks depend on.
        for (int i = 0; i < _AllTeachingData.Count; i++)
        {
            if (_ListToDic.ContainsKey(_AllTeachingData[i].teachingTriggerCheck_ID))
            {
                _ListToDic[_AllTeachingData[i].teachingTriggerCheck_ID].Add(_AllTeachingData[i]);
            }
            else
            {
                _ListToDic.Add(_AllTeachingData[i].teachingTriggerCheck_ID, new List<TeachingData>() { _AllTeachingData[i] });
            }
        }

        //continuePoint的檢查
        CheckTeaching_ContinuePoint(_AllTeachingData, _ListToDic);

        //判斷每組不同teachingTriggerCheck_ID的教學,是否符合規章
        foreach (var item in _ListToDic)
        {
            CheckTeachingGroup(item.Value, item.Key);
        }
    }
    #region 劇情的續接教學觸發
    private void SettingsCheck_TeachingContinueData()
    {
        List<TeachingContinueData> _AllTeachingContinueData = GetSettingsData<TeachingContinueData>();

        Dictionary<int, List<TeachingContinueData>> _ListToDic = new Dictionary<int, List<TeachingContinueData>>();

        for (int i = 0; i < _AllTeachingContinueData.Count; i++)
        {
            if (_ListToDic.ContainsKey(_AllTeachingContinueData[i].teachingTriggerCheck_ID))
            {
                _ListToDic[_AllTeachingContinueData[i].teachingTriggerCheck_ID].Add(_AllTeachingContinueData[i]);
            }
            else
            {
                _ListToDic.Add(_AllTeachingContinueData[i].teachingTriggerCheck_ID, new List<TeachingContinueData>() { _AllTeachingContinueData[i] });
                // Each continuation trigger ID must have been recorded by
                // CheckTeaching_ContinuePoint. That only happens if the TeachingData check ran
                // first.
                if (!TeachingDataContinueIDList.Contains(_AllTeachingContinueData[i].teachingTriggerCheck_ID))
                {
                    Debug.LogErrorFormat("TeachingContinueData settings ，欄位TriggerTeachingCheck_ID={0}，在TeachingData的continuePoint找不到,需要填入唯一一筆的對應", _AllTeachingContinueData[i].teachingTriggerCheck_ID);
                }
            }
        }
        //判斷每組不同teachingTriggerCheck_ID的教學,是否符合規章
        foreach (var item in _ListToDic)
        {
            CheckTeachingContinueGroup(item.Value, item.Key);
        }
    }
    /// <summary>
    /// Continuation trigger IDs found in TeachingData continuePoint links.
    /// CheckTeaching_ContinuePoint adds each new one, and SettingsCheck_TeachingContinueData looks
    /// its IDs up here.
    /// </summary>
    List<int> TeachingDataContinueIDList = new List<int>();
    #endregion

    #region 畫面特效 VFX的檢查---
    private void SettingsCheck_VfxData()
    {
        List<SkillVFXData> _AllVfxData = GetSettingsData<SkillVFXData>();

        foreach (var item in _AllVfxData)
        {
            if (item == null) continue;

            // The string "-1" means no flying object; any other value needs a positive speed. When
            // decideTarget is 1, vfxTarget1 must not be "-1".
            if (item.vfxFlying != "-1" && item.vfxFlyingSpeed <= 0)
            {
                Debug.LogError(item.vfxID + "的飛行道具ID : " + item.vfxFlying + "沒有飛行速度 ~!!");

            }

            if (item.decideTarget == 1 && item.vfxTarget1 == "-1")
            {
                Debug.LogError(item.vfxID + "的decideTarget : " + item.decideTarget + "沒有CallTarget物件 ~!!");

            }
        }
    }
    #endregion

    #region 教學-檢查 TOUCHSTR 跟 TOUCH 2者不可同時存在
    private void CheckTeachingGroup(List<TeachingData> iTarget_teachingDataList, int iTriggerTeachingCheck_ID)
    {
        string _storyBtnInputID = "storybtn";
        List<int> _leadingStoryIndexList = new List<int>();// 可能有複數個開頭劇情結局再次呼叫的狀況
        for (int i = 0; i < iTarget_teachingDataList.Count; i++)
        {
            // A leading story row is a "storybtn" row whose previous row is not "storybtn". For
            // example, inputs [storybtn, storybtn, 1_2, storybtn] mark rows 0 and 3. Comparison is
            // done after lowercasing and trimming.
            string curInputIDStr = iTarget_teachingDataList[i].enableInputID.ToLower().Trim();
            string beforeInputIDStr = string.Empty;
            if (i > 0)
            {
                beforeInputIDStr = iTarget_teachingDataList[i - 1].enableInputID.ToLower().Trim();
            }

            if (curInputIDStr == _storyBtnInputID && beforeInputIDStr != _storyBtnInputID)
            {

                _leadingStoryIndexList.Add(i);
            }
        }
        CheckTeaching_InputID(iTarget_teachingDataList, _leadingStoryIndexList, iTriggerTeachingCheck_ID, _storyBtnInputID);
        CheckTeaching_Reward(iTarget_teachingDataList, iTriggerTeachingCheck_ID);
    }

    private void CheckTeaching_InputID(List<TeachingData> iTarget_teachingDataList, List<int> _leadingStoryIndexList, int iTriggerTeachingCheck_ID, string _storyBtnInputID)
    {
        //檢查第一筆開始
        for (int i = 0; i < _leadingStoryIndexList.Count; i++)
        {
            // Each leading story row must name a take and a talk line; "-1" in either column is
            // logged. Row numbers in messages are one-based.
            if (iTarget_teachingDataList[_leadingStoryIndexList[i]].takeName == "-1")
            {
                Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料是教學對話的開始，必須指定劇情的takeName，不可以寫-1", iTriggerTeachingCheck_ID, _leadingStoryIndexList[i] + 1);
            }
            if (iTarget_teachingDataList[_leadingStoryIndexList[i]].talkStr == "-1")
            {
                Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料是教學對話的開始，talkStr，不可以寫-1", iTriggerTeachingCheck_ID, _leadingStoryIndexList[i] + 1);
            }
        }

        for (int i = 0; i < iTarget_teachingDataList.Count; i++)
        {
            // An input ID of "1" is always rejected for teaching rows.
            if (iTarget_teachingDataList[i].enableInputID.ToLower().Trim() == "1")
            {
                Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id不可能是1，1是自由輸入 會無法進入下一筆輸入的真測狀態", iTriggerTeachingCheck_ID, i + 1);
            }
            //InputID 1以上，必填為劇情結束選項或點指示器
            if (IsEng(iTarget_teachingDataList[i].enableInputID))//五行(符合英文的部分)
            {
                if (iTarget_teachingDataList[i].enableInputID.ToLower().Trim() != _storyBtnInputID && iTarget_teachingDataList[i].enableInputID.ToLower().Trim() != TeachingModule.FighttingBtnID)
                {
                    Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，劇情編輯器的Input id 是{2}，目前填寫錯誤", iTriggerTeachingCheck_ID, i + 1, _storyBtnInputID);
                }
                if (iTarget_teachingDataList[i].enableInputID.ToLower().Trim() == TeachingModule.FighttingBtnID && iTarget_teachingDataList[i].repeatable != 0 && iTarget_teachingDataList[i].repeatable != 2 && iTarget_teachingDataList[i].teachingTriggerCheck_ID != 890000101)
                {
                    Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id 是{2}，repeatable欄位必填0或2", iTriggerTeachingCheck_ID, i + 1, TeachingModule.FighttingBtnID);
                }
                if (iTarget_teachingDataList[i].touchSmallTalkStr.ToLower().Trim() != "-1")
                {
                    Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id 是{2}，touchSmallTalkStr欄位必填-1", iTriggerTeachingCheck_ID, i + 1, iTarget_teachingDataList[i].enableInputID);
                }
            }
            else
            {
                //InputID 1以上，必填為劇情結束選項或點指示器
                int _EnableInputIDNum = -1;
                // Underscores are removed before parsing, so "3_1" parses as 31. TryParse writes 0
                // on failure, so the branch below runs only when the text parses to -1, for
                // example "-1".
                int.TryParse(iTarget_teachingDataList[i].enableInputID.ToLower().Trim().Replace("_", string.Empty), out _EnableInputIDNum);
                if (_EnableInputIDNum == -1)
                {
                    // A "-1" input is allowed on the first row of a group only if that row has a
                    // reward. On any later row it is logged as a bad format.
                    if (i == 0)
                    {
                        if (iTarget_teachingDataList[i].reward == null)
                        {
                            Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id 是{2}，reward欄位應該不是-1", iTriggerTeachingCheck_ID, i + 1, iTarget_teachingDataList[i].enableInputID.ToLower().Trim());
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id 是{2}，目前填寫的格式錯誤，應該是類似 [數字_數字] 的填寫方式", iTriggerTeachingCheck_ID, i + 1, iTarget_teachingDataList[i].enableInputID.ToLower().Trim());
                    }

                }

                // Every non-alphabetic row is treated as a pointer-touch step, so takeName and
                // talkStr must both be "-1".
                if (iTarget_teachingDataList[i].takeName.ToLower().Trim() != "-1" || iTarget_teachingDataList[i].talkStr.ToLower().Trim() != "-1")
                {
                    Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，請玩家點選畫面上的指標時，欄位takeName與talkStr都要填寫為-1", iTriggerTeachingCheck_ID, i + 1);
                }
            }
        }
    }
    #endregion

    #region  劇情的續接教學-檢查 TOUCHSTR 跟 TOUCH 2者不可同時存在
    /// <summary>
    /// Applies the same leading-row detection as CheckTeachingGroup to continuation groups, then
    /// runs the stricter continuation rules.
    /// </summary>
    private void CheckTeachingContinueGroup(List<TeachingContinueData> iTarget_teachingDataList, int iTriggerTeachingCheck_ID)
    {
        string _storyBtnInputID = "storybtn";
        List<int> _leadingStoryIndexList = new List<int>();// 可能有複數個開頭劇情結局再次呼叫的狀況
        for (int i = 0; i < iTarget_teachingDataList.Count; i++)
        {
            string curInputIDStr = iTarget_teachingDataList[i].enableInputID.ToLower().Trim();
            string beforeInputIDStr = string.Empty;
            if (i > 0)
            {
                beforeInputIDStr = iTarget_teachingDataList[i - 1].enableInputID.ToLower().Trim();
            }

            if (curInputIDStr == _storyBtnInputID && beforeInputIDStr != _storyBtnInputID)
            {

                _leadingStoryIndexList.Add(i);
            }
        }
        CheckTeachingContinueDataRule(iTarget_teachingDataList, _leadingStoryIndexList, iTriggerTeachingCheck_ID, _storyBtnInputID);
    }

    private void CheckTeachingContinueDataRule(List<TeachingContinueData> iTarget_teachingDataList, List<int> _leadingStoryIndexList, int iTriggerTeachingCheck_ID, string _storyBtnInputID)
    {
        //檢查第一筆開始
        for (int i = 0; i < _leadingStoryIndexList.Count; i++)
        {
            if (iTarget_teachingDataList[_leadingStoryIndexList[i]].takeName == "-1")
            {
                Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料是教學對話的開始，必須指定劇情的takeName，不可以寫-1", iTriggerTeachingCheck_ID, _leadingStoryIndexList[i] + 1);
            }
            if (iTarget_teachingDataList[_leadingStoryIndexList[i]].talkStr == "-1")
            {
                Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料是教學對話的開始，talkStr，不可以寫-1", iTriggerTeachingCheck_ID, _leadingStoryIndexList[i] + 1);
            }
        }

        for (int i = 0; i < iTarget_teachingDataList.Count; i++)
        {
            if (iTarget_teachingDataList[i].enableInputID.ToLower().Trim() == "1")
            {
                Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id不可能是1，1是自由輸入 會無法進入下一筆輸入的真測狀態", iTriggerTeachingCheck_ID, i + 1);
            }
            //InputID 1以上，必填為劇情結束選項或點指示器
            if (IsEng(iTarget_teachingDataList[i].enableInputID))//五行(符合英文的部分)
            {
                // Continuation rows allow only the story button as an alphabetic ID; the fighting
                // button is not accepted here.
                if (iTarget_teachingDataList[i].enableInputID.ToLower().Trim() != _storyBtnInputID)
                {
                    Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，劇情編輯器的Input id 是{2}，目前填寫錯誤", iTriggerTeachingCheck_ID, i + 1, _storyBtnInputID);
                }
                if (iTarget_teachingDataList[i].touchSmallTalkStr.ToLower().Trim() != "-1")
                {
                    Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id 是{2}，touchSmallTalkStr欄位必填-1", iTriggerTeachingCheck_ID, i + 1, iTarget_teachingDataList[i].enableInputID);
                }
            }
            else
            {
                //InputID 1以上，必填為劇情結束選項或點指示器
                int _EnableInputIDNum = -1;
                int.TryParse(iTarget_teachingDataList[i].enableInputID.ToLower().Trim().Replace("_", string.Empty), out _EnableInputIDNum);
                // Unlike the TeachingData rule, "-1" here is logged on every row, including the
                // first, since continuation rows have no reward exemption.
                if (_EnableInputIDNum == -1)
                {
                    Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，Input id 是{2}，目前填寫的格式錯誤，應該是類似 [數字_數字] 的填寫方式", iTriggerTeachingCheck_ID, i + 1, iTarget_teachingDataList[i].enableInputID.ToLower().Trim());
                }

                if (iTarget_teachingDataList[i].takeName.ToLower().Trim() != "-1" || iTarget_teachingDataList[i].talkStr.ToLower().Trim() != "-1")
                {
                    Debug.LogErrorFormat("TeachingContinueData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，請玩家點選畫面上的指標時，欄位takeName與talkStr都要填寫為-1", iTriggerTeachingCheck_ID, i + 1);
                }

            }
        }
    }
    #endregion

    #region 教學獎勵-不是每筆都要有，不能亂填
    private void CheckTeaching_Reward(List<TeachingData> iTarget_teachingDataList, int iTriggerTeachingCheck_ID)
    {
        string _noEnableTag = "-1";
        for (int i = 0; i < iTarget_teachingDataList.Count; i++)
        {
            if (iTarget_teachingDataList[i].reward != null)
            {
                //不是第一筆的reward是null
                if (i == 0)
                {
                    // Reads as (repeatable not 0 and not 2) or (any of enableInputID, talkStr,
                    // takeName not exactly "-1"). These comparisons are neither trimmed nor
                    // lowercased, so " -1" fails.
                    if (iTarget_teachingDataList[i].repeatable != 0 && iTarget_teachingDataList[i].repeatable != 2 || (iTarget_teachingDataList[i].enableInputID != _noEnableTag || iTarget_teachingDataList[i].talkStr != _noEnableTag || iTarget_teachingDataList[i].takeName != _noEnableTag))//如果不是第一筆的話,除非第一筆可疊加教學，否則一定為Null
                    {
                        Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，如果reward欄位不是null，則repeatable必填0或2，enableInputID必填-1,talkStr必填-1，takeName必填-1", iTriggerTeachingCheck_ID, i + 1);
                    }
                }
                else
                {
                    // Within one group, only the first row may carry a reward.
                    Debug.LogErrorFormat("TeachingData settings ，第一個欄位TriggerTeachingCheck_ID={0}中的第{1}筆資料，一個group內(同teachingTriggerCheck_ID)，只有第一筆的reward欄位可能不是null，其他的都只能是Null", iTriggerTeachingCheck_ID, i + 1);
                }
            }
        }
    }
    #endregion

    #region 教學內容-換頁
    /// <summary>
    /// Receives the whole TeachingData table, so the repeatable scans below run over all rows and
    /// filter by trigger ID where they need to.
    /// </summary>
    private void CheckTeaching_ContinuePoint(List<TeachingData> iTarget_teachingDataList, Dictionary<int, List<TeachingData>> _ListToDic)
    {
        for (int i = 0; i < iTarget_teachingDataList.Count; i++)
        {
            if (iTarget_teachingDataList[i].continuePoint != null)
            {
                // Only the first continuePoint entry is used to find the continuation trigger ID.
                int _continueTriggerID = iTarget_teachingDataList[i].continuePoint[0].teachingTriggerCheck_ID;
                int _teachingAction_ID = iTarget_teachingDataList[i].teachingAction_ID;

                // A continuation trigger ID that already has a group, whether a normal
                // TeachingData group or an earlier continuation, is logged as a duplicate. The row
                // is still added to that group.
                if (_ListToDic.ContainsKey(_continueTriggerID))
                {
                    _ListToDic[_continueTriggerID].Add(iTarget_teachingDataList[i]);
                    Debug.LogErrorFormat("TeachingData settings ，teachingAction_ID={0}中的資料，在TeachingData的continuePoint欄位ID都要有唯一一筆的對應,不可能重覆", _teachingAction_ID);

                }
                else
                {
                    _ListToDic.Add(_continueTriggerID, new List<TeachingData>() { iTarget_teachingDataList[i] });
                    // Only first-time continuation IDs are recorded, so each ID appears once in
                    // the list per run of this method.
                    TeachingDataContinueIDList.Add(iTarget_teachingDataList[i].continuePoint[0].teachingTriggerCheck_ID);
                }

                if (i == 0)
                {
                    Debug.LogErrorFormat("TeachingData settings ，teachingAction_ID={0}中的資料，在TeachingData的第1筆不可能有continuePoint ID", _teachingAction_ID);
                }
                if (!IsCheckRepeatableDown(i, iTarget_teachingDataList))
                {
                    Debug.LogErrorFormat("TeachingData settings ，teachingAction_ID={0}中的資料，TeachingData中，同一個觸發ID系列的教學，有continuePoint的該筆資料往下找(包含自己)，找不到一筆repeatable為0或2的資料", _teachingAction_ID);
                }
            }
            // A repeatable-0 row needs exactly one later repeatable-2 row with the same trigger
            // ID.
            if (iTarget_teachingDataList[i].repeatable == 0 && !IsCheckRepeatableEnd(i, iTarget_teachingDataList))
            {
                Debug.LogErrorFormat("TeachingData settings ，teachingAction_ID={0}中的資料，TeachingData中，同一個觸發ID系列的教學，如果清單中repeatable出現為0的，一定存在某[唯一]一筆repeatable=2,且2一定出現在0之後", iTarget_teachingDataList[i].teachingAction_ID);
            }
        }

        IsCheckRepeatableUp(iTarget_teachingDataList);
    }

    /// <summary>
    /// The scan starts at iRowIndex itself, so a row that is 0 or 2 satisfies its own check. Rows of
    /// other trigger IDs are skipped, not treated as a stop.
    /// </summary>
    private bool IsCheckRepeatableDown(int iRowIndex, List<TeachingData> iTarget_teachingDataList)
    {
        for (int i = iRowIndex; i < iTarget_teachingDataList.Count; i++)
        {
            if (iTarget_teachingDataList[i].teachingTriggerCheck_ID == iTarget_teachingDataList[iRowIndex].teachingTriggerCheck_ID)
            {
                if (iTarget_teachingDataList[i].repeatable == 0 || iTarget_teachingDataList[i].repeatable == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }


    private void IsCheckRepeatableUp(List<TeachingData> iTarget_teachingDataList)
    {
        // This looks at the last row of the whole table, not the last row of each group.
        if (iTarget_teachingDataList[iTarget_teachingDataList.Count - 1].enableInputID == "fighttingResult")
        {
            if (iTarget_teachingDataList[iTarget_teachingDataList.Count - 1].repeatable != 2)
            {
                Debug.LogErrorFormat("TeachingData settings ，teachingAction_ID={0}中的資料，最後一筆資料enableInputID為fighttingResult,repeatable一定要是2", iTarget_teachingDataList[iTarget_teachingDataList.Count - 1].teachingAction_ID);
            }
        }
        else
        {
            // Indices are collected from the bottom up. A row counts if it has an input with
            // repeatable 0, or if its repeatable is 2.
            List<int> nNumList = new List<int>();
            for (int i = iTarget_teachingDataList.Count - 1; i >= 0; i--)
            {
                if ((iTarget_teachingDataList[i].enableInputID != "-1" && iTarget_teachingDataList[i].repeatable == 0) || iTarget_teachingDataList[i].repeatable == 2)
                {
                    nNumList.Add(i);
                }
            }

            for (int i = 0; i < nNumList.Count; i++)
            {
                if ((i + 1) < nNumList.Count)
                {
                    int nCont = 0;
                    // Each adjacent pair of collected indices is walked from the higher index down
                    // to the lower, both included, and at least one row in that span must have a
                    // continuePoint. For example, with indices [9, 5, 2] the spans are 9..5 and
                    // 5..2. Trigger IDs are not compared here.
                    for (int j = nNumList[i]; j >= nNumList[i + 1]; j--)
                    {
                        if (iTarget_teachingDataList[j].continuePoint != null)
                        {
                            nCont++;
                        }
                    }
                    if (nCont == 0)
                    {
                        Debug.LogErrorFormat("TeachingData settings ，teachingAction_ID={0}中的資料，TeachingData中，同一個觸發ID系列的教學，某一筆資料repeatable為0或2，往上找(包含自己)在下一個repeatable為0的資料出現之前，一定會找到唯一的一筆資料的continuePoint有值", iTarget_teachingDataList[nNumList[i]].teachingAction_ID);
                    }
                }
            }


        }

    }

    /// <summary>
    /// This counts rows after iRowIndex, with the same trigger ID, whose repeatable is 2. It is true only
    /// when exactly one such row exists; none or two or more both fail.
    /// </summary>
    private bool IsCheckRepeatableEnd(int iRowIndex, List<TeachingData> iTarget_teachingDataList)
    {
        int nCont = 0;
        for (int i = iRowIndex; i < iTarget_teachingDataList.Count; i++)
        {
            if (iTarget_teachingDataList[i].teachingTriggerCheck_ID == iTarget_teachingDataList[iRowIndex].teachingTriggerCheck_ID)
            {
                if (i > iRowIndex && iTarget_teachingDataList[i].repeatable == 2)
                {
                    nCont++;
                }
            }
        }
        // The condition is the same as nCont == 1.
        if (nCont > 0 && nCont <= 1)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 工具用，檢查字串是否是英文
    private bool IsEng(string str)
    {
        // Matches one or more ASCII letters only. Empty strings, digits, underscores and signs
        // fail, so "-1" and "3_1" go to the numeric branches. A new Regex is built on every call.
        Regex rx = new Regex("^[A-Za-z]+$");
        return rx.IsMatch(str);
    }
    #endregion

    #region 每日登入獎勵檢查
    private void SettingsCheck_LoginReWardData()
    {
        //取出表格
        List<LoginReWardNewPlayerData> lNewPlayerRewardList = GetSettingsData<LoginReWardNewPlayerData>();
        List<LoginReWardLoopData> lLoopData = GetSettingsData<LoginReWardLoopData>();

        //兩個表格分別抓出ID
        List<int> lNewPlayerLoginReWardIdList = new List<int>();
        List<int> lLoopLoginReWardIdList = new List<int>();

        for (int i = 0; i < lNewPlayerRewardList.Count; i++)
        {
            // Only the reward ID of each row is kept; the table name passed below tags the log
            // lines.
            lNewPlayerLoginReWardIdList.Add(lNewPlayerRewardList[i].reward);
        }

        for (int i = 0; i < lLoopData.Count; i++)
        {
            lLoopLoginReWardIdList.Add(lLoopData[i].reward);
        }

        //檢查
        Check_LoginReWardData(lNewPlayerLoginReWardIdList, "LoginReWardNewPlayerData");
        Check_LoginReWardData(lLoopLoginReWardIdList, "LoginReWardLoopData");
    }

    private void Check_LoginReWardData(List<int> iLoginReWardIdList, string iListNameStr)
    {
        //取出四種表格
        List<ItemData> lItemIDList = GetSettingsData<ItemData>();
        List<EquipData> lEquipIDList = GetSettingsData<EquipData>();
        List<RoleMainData> lRoleMainList = GetSettingsData<RoleMainData>();
        List<CostumesData> lCostumesList = GetSettingsData<CostumesData>();

        for (int i = 0; i < iLoginReWardIdList.Count; i++)
        {
            // The ID's kind is decided by the ExtendFunction predicates in a fixed order (item,
            // equip, role main, costume, gem). The first predicate that matches picks the table
            // that must contain the ID. Gem IDs are always logged because no gem table is checked.
            if (ExtendFunction.IsItem(iLoginReWardIdList[i]) == true)
            {
                if (lItemIDList.FirstOrDefault(_iAct => _iAct.itemID == iLoginReWardIdList[i]) == null)
                {
                    Debug.LogError(iListNameStr + ": ItemData 沒有對應此ID的資料 : " + iLoginReWardIdList[i]);
                }
            }
            else if (ExtendFunction.IsEquip(iLoginReWardIdList[i]) == true)
            {
                if (lEquipIDList.FirstOrDefault(_iAct => _iAct.equipID == iLoginReWardIdList[i]) == null)
                {
                    Debug.LogError(iListNameStr + ": EquipData 沒有對應此ID的資料 : " + iLoginReWardIdList[i]);
                }
            }
            else if (ExtendFunction.IsRoleMain(iLoginReWardIdList[i]) == true)
            {
                if (lRoleMainList.FirstOrDefault(_iAct => _iAct.roleMainID == iLoginReWardIdList[i]) == null)
                {
                    Debug.LogError(iListNameStr + ": RoleMainData 沒有對應此ID的資料 : " + iLoginReWardIdList[i]);
                }
            }
            else if (ExtendFunction.IsCostumes(iLoginReWardIdList[i]) == true)
            {
                if (lCostumesList.FirstOrDefault(_iAct => _iAct.costumesID == iLoginReWardIdList[i]) == null)
                {
                    Debug.LogError(iListNameStr + ": CostumesData 沒有對應此ID的資料 : " + iLoginReWardIdList[i]);
                }
            }
            else if (ExtendFunction.IsGem(iLoginReWardIdList[i]) == true)
            {
                //寶珠 gem

                Debug.LogError("目前無寶珠資料");
            }
            else
            {
                Debug.LogError(iListNameStr + ": Settings 沒有對應此ID的資料: " + iLoginReWardIdList[i]);
            }
        }
    }
    #endregion
    #region 聯動檢查
    /// <summary>
    /// 聯動檢查
    /// </summary>
    private void SettingsCheck_RoleDestiny()
    {
        List<RoleDestinyData> _AllSettingsDatas = GetSettingsData<RoleDestinyData>();
        int lressult = _AllSettingsDatas.Count; // 資料總數
        for (int i = 0; i < lressult; i++) // 一一寫出來
        {
            RoleDestinyData data = _AllSettingsDatas[i];
            // A role link whose ID resolves as a role main must use the Role destiny type, and any
            // set equipID1 must use the Equip type.
            if (data.roleID1 != null && ExtendFunction.IsRoleMain(data.Destiny1RoleMainID) && data.DestinyType != eDestinyType.Role)
            {
                Debug.LogError("RoleDestinyData Id : " + data.roleDestinyID + "，destinyType 數值異常! 為角色緣份但設定卻為裝備緣份");
            }

            if (data.equipID1 != null && data.DestinyType != eDestinyType.Equip)
            {
                Debug.LogError("RoleDestinyData Id : " + data.roleDestinyID + "，destinyType 數值異常! 為裝備緣份但設定卻為角色緣份 ");
            }

            // A Role-type row must resolve to a role main ID, and an Equip-type row must have
            // equipID1. The else-if means only one of these two rules can report for a row.
            if (data.DestinyType == eDestinyType.Role && !ExtendFunction.IsRoleMain(data.Destiny1RoleMainID))
            {
                Debug.LogError("DestinyData Id : " + data.roleDestinyID + "，roleID1 : " + data.roleID1.roleID + ", 所關聯到的初始召喚角色ID : " + data.Destiny1RoleMainID + " 異常, 請企劃確認");
            }

            else if (data.DestinyType == eDestinyType.Equip && data.equipID1 == null)
            {
                Debug.LogError("RoleDestinyData Id : " + data.roleDestinyID + "，equipID1 數值異常 ");
            }
        }
    }
    #endregion
    #region 道具類別與裝備碎片
    private void SettingsCheck_ItemDataAndEquipFragmentData()
    {
        //找出所有道具為裝備碎片的資料
        List<ItemData> lData = new List<ItemData>(GetSettingsData<ItemData>().Where(iItem => iItem.useType == (int)eItemUseType.pieces));
        for (int i = 0, lMax = lData.Count; i < lMax; ++i)
        {
            // The result is discarded. The primary-key lookup itself logs when no fragment row
            // exists for a piece item, or when more than one does. The string key works because
            // lookups compare ToString values.
            this.GetSettingsObj_ByPrimaryKey<EquipFragmentData>(ExcelEnum.EquipFragmentData.itemID, lData[i].itemID.ToString());
        }
    }
    #endregion

    #region 道具類別與組裝圖鑑
    private void SettingsCheck_ItemDataAndItemComposeBookData()
    {
        //找出所有道具為組裝圖鑑的資料
        List<ItemData> lData = new List<ItemData>(GetSettingsData<ItemData>().Where(iItem => iItem.useType == (int)eItemUseType.composebooks));
        for (int i = 0, lMax = lData.Count; i < lMax; ++i)
        {
            // This relies on the primary-key lookup's own logging to report piece-style items that
            // have no compose-book row.
            this.GetSettingsObj_ByPrimaryKey<ItemComposeBookData>(ExcelEnum.ItemComposeBookData.itemID, lData[i].itemID.ToString());
        }
    }
    #endregion

    #region 聖典
    private void SettingsCheck_Ceremony()
    {
        // 堂會Data
        List<CeremonyQuestData> _CeremonyQuestDataHash = GetSettingsData<CeremonyQuestData>();

        // 堂會Page 有無對應 防呆
        Dictionary<int, List<int>> _GroupIDAndPageCheck = new Dictionary<int, List<int>>();

        for (int i = _CeremonyQuestDataHash.Count, j = 0; j < i; ++j)
        {
            //準備檢查的資料
            CeremonyQuestData _Cer = _CeremonyQuestDataHash[j];

            // Every reward in the pack must be an item with a fixed amount, meaning maxAmount
            // equals minAmount. A null pack is logged as a missing link.
            if (_Cer.rewardPack != null)
            {
                // 找到 對應的 OtherRewardData
                for (int k = _Cer.rewardPack.Count, l = 0; l < k; ++l)
                {
                    OtherRewardData _OtherReward = _Cer.rewardPack[l];

                    // 確定是物品
                    if (!ExtendFunction.IsItem(_OtherReward.chgToObjID))
                    {
                        Debug.LogError("設定給CeremonyQuestDataID : " + _Cer.ceremonyQuestID + "的rewardPack欄位OtherRewardDataID : " + _OtherReward.otherRewardID + " 異常 獎勵物品不是道具，請確認是否填錯or為企劃需求變更");
                    }

                    // 數量是定量
                    if (_OtherReward.maxAmount != _OtherReward.minAmount)
                    {
                        Debug.LogError("設定給CeremonyQuestDataID : " + _Cer.ceremonyQuestID + "的rewardPack欄位OtherRewardDataID : " + _OtherReward.otherRewardID + " 異常，獎勵物品最大最小數量不一致");
                    }
                }
            }
            else
            {
                Debug.LogError("設定給CeremonyQuestDataID : " + _Cer.ceremonyQuestID + "的 rewardPack欄位異常，可能是OtherRewardData無對應ID");
            }

            // 檢查是否有對應上 CeremonyPageData
            if (_Cer.ceremonyPage != null)
            {
                // Distinct page IDs are collected per quest group. Duplicate pages within a group
                // are stored once.
                int _GroupID = _Cer.questGroupID;
                List<int> _PageIDList;
                // TryGetValue
                if (_GroupIDAndPageCheck.TryGetValue(_GroupID, out _PageIDList))
                {
                    int _PageID = _Cer.ceremonyPage.ceremonyPageID;

                    if (!_PageIDList.Contains(_PageID))
                    {
                        _PageIDList.Add(_PageID);
                    }
                }
                else
                {
                    _PageIDList = new List<int> { _Cer.ceremonyPage.ceremonyPageID };
                    _GroupIDAndPageCheck.Add(_GroupID, _PageIDList);
                }
            }
            else
            {
                Debug.LogError("設定給CeremonyQuestDataID : " + _Cer.ceremonyQuestID + "的 ceremonyPage欄位異常，無關聯建立，可能為CeremonyPageData無對應ID");
            }
        }

        foreach (int _GroupID in _GroupIDAndPageCheck.Keys)
        {
            List<int> _PageIDList;
            if (_GroupIDAndPageCheck.TryGetValue(_GroupID, out _PageIDList))
            {
                // A group may span at most three distinct pages. For example, pages 1, 2, 3, 4 in
                // one group log "1, 2, 3, 4, ".
                if (_PageIDList.Count > 3)
                {
                    string _PageIDs = string.Empty;
                    foreach (int item in _PageIDList)
                    {
                        _PageIDs = _PageIDs + item.ToString() + ", ";
                    }

                    Debug.LogError("聖典任務 GroupID : " + _GroupID + "異常，目前每天只能有三種不同的任務，Setting已超過此設定，Page分別為 : " + _PageIDs);
                }
            }
        }
    }
    #endregion

    #region 抽卡機
    private void SettingsCheck_DrawMachineData()
    {
        //存放單抽
        HashSet<int> _AllSingleRewardID = new HashSet<int>();
        List<DrawMachineData> _MachineData = GetSettingsData<DrawMachineData>();
        for (int i = _MachineData.Count, j = 0; j < i; ++j)
        {
            // 請勿任意更改順序
            DrawMachineData _DrawMachineData = _MachineData[j];
            //檢查塞入 singleReward1 ~ singleReward3 ，檢查完整性
            _AllSingleRewardID.Add(_DrawMachineData.drawSinglePhase1);
            _AllSingleRewardID.Add(_DrawMachineData.drawSinglePhase2);
            _AllSingleRewardID.Add(_DrawMachineData.drawSinglePhase3);
            _AllSingleRewardID.Add(_DrawMachineData.drawTenReward);

            //檢查 DrawMachineData featureList 欄位的有效性
            if( _DrawMachineData.phase3UpperBound < 0)
            {
                Debug.LogError("DrawMachineData drawMachineID : "+ _DrawMachineData.drawMachineID+ "該筆的 phase3UpperBound 欄位異常，數值不得小於0");
            }
            for (int k = _DrawMachineData.featureList.Length, l = 0; l < k; ++l)
            {
                int _TargetIDofFeature = _DrawMachineData.featureList[l];
                // Feature entries of -1 are skipped. Others are classified as role info, equip or
                // item, and looked up in the matching table.
                if (_TargetIDofFeature != -1)
                {
                    try
                    {
                        if (ExtendFunction.IsRoleInfo(_TargetIDofFeature))
                        {
                            // If the role info comes back null, reading initialRoleMainID throws
                            // and the catch below logs the entry. Lookup misses for equip and item
                            // only produce the lookup's own log.
                            RoleInfoData _RoleData = RPSUtility.Logic.GetRoleInfoData(_TargetIDofFeature);

                            if (_RoleData.initialRoleMainID < 0)
                            {
                                Debug.LogError("RoleInfoData roleID : " + _RoleData.roleID + "該筆的 initialRoleMainID 欄位小於0，將造成遊戲中引用DrawMachineData drawMachineID: "+ _DrawMachineData.drawMachineID + "的featureList欄位時，產生異常狀況");
                            }
                            else
                            {
                                //進行關聯找尋 
                                GetSettingsObj_ByPrimaryKey<RoleMainData>(ExcelEnum.RoleMainData.roleMainID, _RoleData.initialRoleMainID);
                            }
                        }
                        else if (ExtendFunction.IsEquip(_TargetIDofFeature))
                        {
                            GetSettingsObj_ByPrimaryKey<EquipData>(ExcelEnum.EquipData.equipID, _TargetIDofFeature);
                        }
                        else if (ExtendFunction.IsItem(_TargetIDofFeature))
                        {
                            GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, _TargetIDofFeature);
                        }
                    }
                    catch
                    {
                        // Only role-info entries produce this message. An exception from any other
                        // kind of entry is caught without a message.
                        if (ExtendFunction.IsRoleInfo(_TargetIDofFeature))
                        {
                            Debug.LogError("DrawMachineData drawMachineID : " + _DrawMachineData.drawMachineID + " 的 featureList 欄位設定異常，可能為RoleInfoData無此ID(" + _TargetIDofFeature + ") 或是 RoleInfoData的initialRoleMainID欄位有問題");
                        }
                    }
                }
            }
        }

        //抽離回池子檢查
        List<DrawSingleData> _SignleData = GetSettingsData<DrawSingleData>();
        // Each collected draw ID must exist as a drawID in DrawSingleData; the search is linear
        // for every ID.
        foreach (int _singleRewardDrawID in _AllSingleRewardID)
        {
            if (_SignleData.Find(iSingleReward => iSingleReward.drawID == _singleRewardDrawID) == null)
            {
                Debug.LogError("DrawSingleData表不存在 drawID : " + _singleRewardDrawID + "請確認是DrawSingleData表遺失該ID設定還是DrawMachineData設定異常DrawSingleData的drawID");
            }
        }
    }
    #endregion

    #region DrawSingleData 
    private void SettingsCheck_DrawSingleData()
    {
        List<DrawSingleData> _MachineData = GetSettingsData<DrawSingleData>();
        for (int i = _MachineData.Count, j = 0; j < i; ++j)
        {
            DrawSingleData _Single = _MachineData[j];

            try
            {
                // 是裝備
                if(ExtendFunction.IsEquip( _Single.objectID))
                {
                    EquipData _EquipData = GetSettingsObj_ByPrimaryKey<EquipData>(ExcelEnum.EquipData.equipID, _Single.objectID);
                    if (_EquipData == null)
                    {
                        // 使動態抛出Exception Debug
                        throw new System.Exception();
                    }
                }

                else if(ExtendFunction.IsItem(_Single.objectID))
                {
                    ItemData _ItemData = GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, _Single.objectID);
                    if (_ItemData == null)
                    {
                        // 使動態抛出Exception Debug
                        throw new System.Exception();
                    }
                }
 
                else if (ExtendFunction.IsRoleMain(_Single.objectID))
                {
                    RoleMainData _RoleMain = GetSettingsObj_ByPrimaryKey<RoleMainData>(ExcelEnum.RoleMainData.roleMainID, _Single.objectID);
                    if (_RoleMain != null)
                    {
                        // A role main found with a null info is logged directly and does not
                        // throw, so it gets its own message.
                        if (_RoleMain.info == null)
                        {
                            Debug.LogError("DrawSingleData drawID : " + _Single.drawID + " 的 objectID 欄位設定異常，RoleMainDate的Info欄關聯是Null");
                        }
                    }
                    else
                    {
                        // 使動態抛出Exception Debug
                        throw new System.Exception();
                    }
                }
                else if (ExtendFunction.IsRoleInfo(_Single.objectID))
                {
                    RoleInfoData _RoleInfo = GetSettingsObj_ByPrimaryKey<RoleInfoData>(ExcelEnum.RoleInfoData.roleID, _Single.objectID);
                    if (_RoleInfo == null)
                    {
                        // 使動態抛出Exception Debug
                        throw new System.Exception();
                    }
                }
                else if ( ExtendFunction.IsGem(_Single.objectID))
                {
                    GemTypeData _Gem = GetSettingsObj_ByPrimaryKey<GemTypeData>(ExcelEnum.GemTypeData.gemTypeID, _Single.objectID);
                    if (_Gem == null)
                    {
                        // 使動態抛出Exception Debug
                        throw new System.Exception();
                    }
                }
            }
            catch
            {
                Debug.LogError("DrawSingleData drawID : " + _Single.drawID + " 的 objectID 欄位設定異常，objectID所對應的表找不到此objectID : "+_Single.objectID+" 的值");
            }

        }
    }
    #endregion

    private void SettingsCheck_RolePieceItem()
    {
        // 找出所有道具為角色碎片的資料
        List<ItemData> _ItemList = new List<ItemData>(GetSettingsData<ItemData>().Where(iItem => iItem.useType == (int)eItemUseType.rolePieces));
        for (int i = 0; i < _ItemList.Count; ++i)
        {
            // This relies on the lookup's logging to report role-piece items that no RoleInfoData
            // row uses as roleShred. Two such rows are also reported, since the lookup expects
            // one.
            GetSettingsObj_ByPrimaryKey<RoleInfoData>(ExcelEnum.RoleInfoData.roleShred, _ItemList[i].itemID);
        }
    }
    private void SettingsCheck_PvPTrainerData()
    {
        List<PVPTrainerData> TrainerDataList = GetSettingsData<PVPTrainerData>();
        foreach (PVPTrainerData _trainer in TrainerDataList)
        {
            // Trainer level and star count must both be at least 1.
            if (_trainer.trainerLV <= 0)
            {
                Debug.LogError("PVPTrainerData 的 pvpTrainerID : " + _trainer.pvpTrainerID + " 的trainerLV 欄位值不能為 : " + _trainer.trainerLV);
            }
            if (_trainer.trainerStar <= 0)
            {
                Debug.LogError("PVPTrainerData 的 pvpTrainerID : " + _trainer.pvpTrainerID + " trainerStar 欄位值不能為 : " + _trainer.trainerStar);
            }
        }
    }

    private void SettingsCheck_DailyMissionData()
    {
        List<DailyMissionData> DailyMissionList = GetSettingsData<DailyMissionData>();
        foreach (DailyMissionData _mission in DailyMissionList)
        {
            if (_mission.count <= 0)
            {
                Debug.LogError("DailyMissionData 的 dmID : " + _mission.dmID + " count 欄位值不能為 : " + _mission.count);
            }


            // actionID must be exactly six characters. Besides logging, this opens a one-button
            // dialog so the problem is visible on screen.
            if (_mission.actionID.Length != 6)
            {
                Debug.LogErrorFormat("DailyMissionData 的 dmID : " + _mission.dmID + " 其中actionID : " + _mission.actionID + ", 其字串組成長度必須等於6, 請確認是否填錯");
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog("UNITY時期測試檢查", string.Format("DailyMissionData 的 dmID : " + _mission.dmID + " 其中actionID : " + _mission.actionID + ", 其字串組成長度必須等於6, 請確認是否填錯"), null);
            }


            if (_mission.reward == null)
            {
                Debug.LogError("DailyMissionData 的 dmID : " + _mission.dmID + " 其中 reward 欄位值為Null，請檢察是否有異常");
            }
        }
    }

    private void SettingsCheck_EquipData()
    {
        List<EquipData> EquipList = GetSettingsData<EquipData>();
        foreach (var eq in EquipList)
        {
            try
            {
                // Only positive nextRankID values are followed. A missing target makes the lookup
                // return null, reading equipID on it throws, and the catch logs the pair.
                if (eq.nextRankID > 0)
                {
                    var tmpEq = GetSettingsObj_ByPrimaryKey<EquipData>(ExcelEnum.EquipData.equipID, eq.nextRankID);
                    if (tmpEq.equipID <= 0)
                    {
                        //裝備id異常，但是不影響程式
                    }
                }

            }
            catch
            {
                Debug.LogError(string.Format("EquipData表中的equipID欄位找不到 equipID : {0} 的 nextRankID 欄位值 : {1}",eq.equipID, eq.nextRankID));
            }


        }
    }

    private void SettingsCheck_RoleMain()
    {
        List<RoleMainData> RoleMainList = GetSettingsData<RoleMainData>();
        foreach (var role in RoleMainList)
        {
            // A role main must not name itself as its quality-up target.
            if (role.roleMainID == role.qualityUpRoleSubID)
            {
                Debug.LogError(string.Format("RoleMainData表中的roleMainID : {0}, 其qualityUpRoleSubID : {1}不得與roleMainID相同", role.roleMainID, role.qualityUpRoleSubID));

                
            }

        }
    }

    private void SettingsCheck_Recommend()
    {
        List<RecommendData> _List = GetSettingsData<RecommendData>();
        // The static flag is set once before the loop, so every program built below checks its
        // conditions with IsLogin false.
        RecommendProgram.IsLogin = false;
        foreach (RecommendData lData in _List)
        {
            // Each recommend row becomes a program object, and its own CheckCondition does the
            // validation.
            RecommendProgram _Recommend = RecommendProgram.CreateBy(lData);
            _Recommend.CheckCondition();
        }
    }

    /// <summary>Item materail data :ItemMateiralData關聯itemdata
    /// </summary>
    private void SettingsEspecialLink_ItemMateiralData()
    {
        List<ItemMateiralData> _ItemMateiralDataList = GetSettingsData<ItemMateiralData>();

        foreach(var item in _ItemMateiralDataList)
        {
            try
            {
                // Beyond checking, this writes each material row into its ItemData row. If the
                // item is missing, the null result makes the call throw and the catch logs the
                // itemID.
                var lItemData = GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, item.itemID);
                lItemData.SetMaterial_ExceedEq(item);
            }
            catch {
                Debug.LogError(string.Format("ItemData表中的itemID欄位找不到ItemMateiral表需要的 itemID : {0}，請確認是否漏填or未移除無用id", item.itemID));
            }
        }
    }

    private void SettingsCheck_GemTypeData()
    {
        List<GemTypeData> gemTypeDataList = GetSettingsData<GemTypeData>();

        foreach (var gemType in gemTypeDataList)
        {
            // This reports, at info level for every gem type, whether its item link is set;
            // nothing is treated as an error.
            if (gemType.itemID != null)
            {
                Debug.Log("GemTypeData ID : " + gemType.gemTypeID + ", item is not null");
            }
            else
            {
                Debug.Log("GemTypeData ID : " + gemType.gemTypeID + ", item is null");
            }
        }
    }

    #endregion 通用 Data 存取
}
