/*
 * Loads translation tables into one shared static hashtable and translates strings through it. The
 * chosen language is kept in PlayerPrefs, and both the resource file names and the table column
 * that gets read follow from it. Start loads a bundled Resources text, merges a downloaded file
 * over it, then fires the completion callback. StartLoadLanguageFile_AfterSoftUpdate can later
 * merge either a Resources file or another download. Every source goes through
 * TextToLanguageTranslateHash, which stores keys normalized the same way ConvertToTargetLanguage
 * normalizes its input, so lookups line up.
 */
#region LIBRARIES

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#endregion
// extend System.Attribute
// AOT限制：for Xbox 360 function
// as an Attribute : 各個class attribute
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    /// <summary>
    /// The type argument is accepted and discarded, so the attribute carries no data and serves
    /// only as a marker.
    /// </summary>
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public sealed class LanguageModule : DataModuleBase
{
    /// <summary>
    /// The static new hides the inherited Ins member and returns the instance held by
    /// Singleton&lt;LanguageModule&gt;.
    /// </summary>
    public static new LanguageModule Ins => Singleton<LanguageModule>.Ins;
    /// <summary>
    /// 翻譯Hash
    /// </summary>
    public static System.Collections.Hashtable CurrentLanguageDictionaryHash = new System.Collections.Hashtable();

    /// <summary>
    /// Work starts in the Start coroutine, not here.
    /// </summary>
    public LanguageModule()
    {
    }

    /// <summary>
    /// 是否已經設定過語系了
    /// </summary>
    /// <returns></returns>
    public static bool isAlreadySetLanguage()
    {
        // The -999 default can only come back when the key has never been written, so any stored
        // value, even one outside the enum, counts as already set.
        if (PlayerPrefs.GetInt(systemLanguagePlayerPrefsKey, -999) == -999)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// PlayerPrefs系統語言鍵
    /// </summary>
    public static string systemLanguagePlayerPrefsKey = "PlayerPrefsLanguage";

    /// <summary>
    /// For打包後，解析語系檔案時，使用的資料表名稱
    /// </summary>
    public static string m_LanguageResourcesNative_FileName
    {
        get
        {
            // Names the Resources asset for packaged builds, for example
            // "LanguageSettingsNative_zhtw" when the language is zhtw.
            return "LanguageSettingsNative_" + CurrentLanguageCodeString;
        }
    }

    /// <summary>
    /// 語系檔，資料表名稱
    /// </summary>
    public static string m_LanguageResources_FileName
    {
        get
        {
            // Names the Resources asset read by StartLoadLanguageFile_AfterSoftUpdate when the
            // node id is "0", for example "LanguageSettings_zhtw".
            return "LanguageSettings_" + CurrentLanguageCodeString;
        }
    }

    /// <summary>
    /// 輸出語系字串
    /// </summary>
    public static string CurrentLanguageCodeString
    {
        get
        {
            return CurrentLanguageCodeEnum.ToString();
        }
    }

    /// <summary>
    /// 輸出語系Enum
    /// </summary>
    public static eLanguageCode CurrentLanguageCodeEnum
    {
        get
        {
            // Falls back to the project default when nothing is stored, and also when the stored
            // int matches no eLanguageCode member.
            eLanguageCode iDefaultLanguageCode = RPS_ProjectSettings.defaultLanguageCode;

            if (isAlreadySetLanguage() == true)
            {
                int tmp = PlayerPrefs.GetInt(systemLanguagePlayerPrefsKey, -1);

                //是否在enum中
                if (System.Enum.IsDefined(typeof(eLanguageCode), tmp))
                {
                    return (eLanguageCode)tmp;
                }
                else
                {
                    return RPS_ProjectSettings.defaultLanguageCode;
                }
            }
            else
            {
                return RPS_ProjectSettings.defaultLanguageCode;
            }
        }
        set
        {
            // Only the stored preference changes here. The translation hashtable keeps the old
            // language until one of the load methods runs again.
            int tmp_int = (int)value;
            PlayerPrefs.SetInt(systemLanguagePlayerPrefsKey, tmp_int);
        }
    }

    /// <summary>
    /// VERY IMP!!!!!
    /// WebPlayerInputField: this will cause translate more than one,so we need to convert into
    /// 1.string(not translate yet)
    /// 2.KeyInADO_Btn(not translate yet)
    /// 3.WebPlayerNetLoading(not translate yet)
    /// </summary>
    /// <param name="iOrgChineseString"></param>
    /// <returns></returns>
    public string ConvertToTargetLanguage(string iOrgChineseString)
    {
        // The key is lower-cased, passed through Utility.GetTextConvertToNewLineSymbol and
        // trimmed, the same three steps TextToLanguageTranslateHash applies before storing. That
        // way " Hello " and "hello" find the same entry. A null input throws at ToLower.
        string tmpChineseString = iOrgChineseString;
        tmpChineseString = tmpChineseString.ToLower();
        tmpChineseString = Utility.GetTextConvertToNewLineSymbol(tmpChineseString);
        tmpChineseString = tmpChineseString.Trim();

        // A Hashtable indexer gives null for a missing key. On a miss the caller gets back the
        // original, unnormalized string, so untranslated text shows as it was passed in.
        if (CurrentLanguageDictionaryHash[tmpChineseString] == null)
        {
            return iOrgChineseString;
        }

        string tmpChineseStringValue = CurrentLanguageDictionaryHash[tmpChineseString].ToString();
        // The stored value goes through Utility.GetTextByNewLineSymbol before it is returned.
        tmpChineseStringValue = Utility.GetTextByNewLineSymbol(tmpChineseStringValue);

        return tmpChineseStringValue;
    }

    /// <summary>
    /// [Warning!!!]和ConvertToTargetLanguage一模一樣，但「本class，沒繼承DataModuleBase」
    /// 比較弱勢
    ///
    /// VERY IMP!!!!!
    /// WebPlayerInputField: this will cause translate more than one,so we need to convert into
    /// 1.string(not translate yet)
    /// 2.KeyInADO_Btn(not translate yet)
    /// 3.WebPlayerNetLoading(not translate yet)
    /// </summary>
    /// <param name="iOrgChineseString"></param>
    /// <returns></returns>
    public static string ConvertToTargetLanguage_WhenPermission(string iOrgChineseString)
    {
        // The normalization and lookup are the same as in ConvertToTargetLanguage. Because this
        // method is static, it can run before the module instance exists, and it sees whatever
        // PermissionLoadGameText_beforModuleBuild put into the table.
        string tmpChineseString = iOrgChineseString;
        tmpChineseString = tmpChineseString.ToLower();
        tmpChineseString = Utility.GetTextConvertToNewLineSymbol(tmpChineseString);
        tmpChineseString = tmpChineseString.Trim();

        if (CurrentLanguageDictionaryHash[tmpChineseString] == null)
        {
            return iOrgChineseString;
        }

        string tmpChineseStringValue = CurrentLanguageDictionaryHash[tmpChineseString].ToString();
        tmpChineseStringValue = Utility.GetTextByNewLineSymbol(tmpChineseStringValue);
        return tmpChineseStringValue;
    }

    /// <summary>
    /// [Warning!!!]本function，只能在，LanguageModel.Instance [還沒被build] 前使用
    /// </summary>
    public static void PermissionLoadGameText_beforModuleBuild()
    {
        // The table is replaced first, so a missing native resource leaves it empty. Unlike
        // ReadLanguageResourcesNativeTXT, there is no early return for zhtw here.
        ClearAllLanguageDictionaryHash();
        TextAsset tmpTextAsset = Resources.Load(m_LanguageResourcesNative_FileName) as TextAsset;

        //沒有找到resource
        if (tmpTextAsset == null)
        {
            return;
        }

        string allText_Str = tmpTextAsset.text;
        TextToLanguageTranslateHash(allText_Str, ref CurrentLanguageDictionaryHash);
    }

    /// <summary>
    /// 清除翻譯內容
    /// </summary>
    private static void ClearAllLanguageDictionaryHash()
    {
        // This assigns a new table instead of emptying the old one. Any reference held elsewhere
        // to the previous table keeps its old entries.
        CurrentLanguageDictionaryHash = new System.Collections.Hashtable();
    }

    /// <summary>
    /// 開始做事
    /// </summary>
    private IEnumerator Start()
    {
        // The native file loads first, and the download is merged afterwards. A downloaded row
        // with the same key replaces the bundled value, because TextToLanguageTranslateHash
        // overwrites existing entries.
        LoadNativeLanguage();
        yield return StartCoroutine(LoadNativeLanguageNet());

        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }

    public void LoadNativeLanguage()
    {
        ClearAllLanguageDictionaryHash();
        ReadLanguageResourcesNativeTXT(ref CurrentLanguageDictionaryHash);
    }

    public IEnumerator LoadNativeLanguageNet()
    {
        Debug.Log("LanguageTranslateFile_Url_beforeLoading: " + RPS_ProjectSettings.LanguageTranslateFile_Url_beforeLoading);
        {
            // The table is not cleared before the merge. If the download fails, the natively
            // loaded entries stay as they are and the error is ignored.
            WWW _www = new WWW(RPS_ProjectSettings.LanguageTranslateFile_Url_beforeLoading);
            yield return _www;
            if (string.IsNullOrEmpty(_www.error))
            {
                TextToLanguageTranslateHash(_www.text, ref CurrentLanguageDictionaryHash);
            }
        }

        yield return null;
    }

    /// <summary>
    /// JsonConvert2Language
    /// </summary>
    /// <param name="iOrgExcelText"></param>
    /// <returns>"ChineseString\tLanguageString\r\n"</returns>
    public string JsonConvert2Language(string iOrgExcelText)
    {
        return Utility.JsonConvert2Language(iOrgExcelText);
    }

    public IEnumerator StartLoadLanguageFile_AfterSoftUpdate(System.Action iInitComplete_OutCallBack)
    {
        // Neither branch clears the table, so the new rows merge over what Start loaded. The
        // callback below runs even when the download reports an error.
        if (RPS_ProjectSettings.LanguageTranslatedFile_NodeID.Equals("0"))
        {
            Debug.Log("==NodeID等於0 , LanguageTranslateFile_Resources.Load==");
            System.Diagnostics.Stopwatch tmpSW = new System.Diagnostics.Stopwatch();
            tmpSW.Start();
            ReadLanguageResourcesTXT(ref CurrentLanguageDictionaryHash);
            tmpSW.Stop();
        }
        else
        {
            Debug.Log("LanguageTranslateFile_Url: " + RPS_ProjectSettings.LanguageTranslateFile_Url);
            WWW _www = new WWW(RPS_ProjectSettings.LanguageTranslateFile_Url);
            yield return _www;
            if (string.IsNullOrEmpty(_www.error))
            {
                TextToLanguageTranslateHash(_www.text, ref CurrentLanguageDictionaryHash);
            }
        }

        if (iInitComplete_OutCallBack != null)
        {
            iInitComplete_OutCallBack();
        }

        yield return null;
    }

    /// <summary>
    /// 打包Android/IOS後，使用本函數，來讀「語言翻譯檔」
    /// </summary>
    /// <param name="iRef_CurrentTranslateDictionaryHash">From外部，讓內部去填值</param>
    private void ReadLanguageResourcesNativeTXT(ref System.Collections.Hashtable iRef_CurrentTranslateDictionaryHash)
    {
        // For zhtw nothing is loaded, so the table stays empty and ConvertToTargetLanguage returns
        // every input unchanged.
        if (CurrentLanguageCodeEnum == eLanguageCode.zhtw)
        {
            return;
        }

        Debug.Log("==m_LanguageResourcesNative_FileName_Resources.Load==m_LanguageResourcesNative_FileName: " + m_LanguageResourcesNative_FileName);
        TextAsset tmpTextAsset = Resources.Load(m_LanguageResourcesNative_FileName) as TextAsset;

        //沒有找到resource
        if (tmpTextAsset == null)
        {
            return;
        }

        string allText_Str = tmpTextAsset.text;
        TextToLanguageTranslateHash(allText_Str, ref iRef_CurrentTranslateDictionaryHash);
    }

    /// <summary>
    /// 開發時使用的翻譯檔
    /// </summary>
    /// <param name="iRef_CurrentTranslateDictionaryHash"></param>
    private void ReadLanguageResourcesTXT(ref System.Collections.Hashtable iRef_CurrentTranslateDictionaryHash)
    {
        // The same zhtw shortcut applies here. Only this development path logs an error when the
        // resource is missing.
        if (CurrentLanguageCodeEnum == eLanguageCode.zhtw)
        {
            return;
        }

        TextAsset tmpTextAsset = Resources.Load(m_LanguageResources_FileName) as TextAsset;
        //沒有找到resource
        if (tmpTextAsset == null)
        {
            Debug.LogError("缺乏翻譯檔" + m_LanguageResources_FileName);
            return;
        }

        Debug.Log("==LanguageTranslateFile_Resources.Load==m_LanguageResources_FileName: " + m_LanguageResources_FileName);
        string allText_Str = tmpTextAsset.text;
        TextToLanguageTranslateHash(allText_Str, ref iRef_CurrentTranslateDictionaryHash);
    }

    /// <summary>
    /// 把包含翻譯的Text檔，轉成Hash
    /// </summary>
    /// <param name="iText">翻譯檔，例如：/com.galdevio.pet/Resources/LanguageSettings.txt</param>
    /// <param name="iRef_CurrentTranslateDictionaryHash">從外部傳進來的翻譯檔Hash</param>
    private static void TextToLanguageTranslateHash(string iText, ref System.Collections.Hashtable iRef_CurrentTranslateDictionaryHash)
    {
        // The first line is the header. Its '|'-separated names are compared with the current
        // language code, ignoring case. For a header "key|zhtw|en", choosing en gives column index
        // 2.
        List<string> allText_Lines = SettingsTextParser.ParseToLines(iText);

        //找出目標語系的欄位index
        int targetLanguage_FieldIndex = -1;
        string[] firstLine_Fields = allText_Lines[0].Split('|');

        for (int i = 0; i < firstLine_Fields.Length; i++)
        {
            if (firstLine_Fields[i].ToLower() == CurrentLanguageCodeEnum.ToString().ToLower())
            {
                targetLanguage_FieldIndex = i;
                break;
            }
        }

        // Without a matching column, no rows are read and the table keeps its previous contents.
        if (targetLanguage_FieldIndex == -1)
        {
            string tmpStr = "翻譯檔" + m_LanguageResources_FileName + "缺乏翻譯欄位名稱：" + CurrentLanguageCodeString;
            Debug.LogError(tmpStr);
            return;
        }

        //把每一行變成實體
        for (int i = 1; i < allText_Lines.Count; i++)
        {
            //每行實體文字
            LanguageTranslator instance = new LanguageTranslator();

            // A failing row, for example one whose key is null because its token was "null" or one
            // with fewer fields than the language column, is logged and skipped. The remaining rows
            // still load.
            try
            {
                //[Warning] 不要用TXT讀進來的，不然會有：\t 字元在前。但是我用Library程式解析，可以這樣子
                instance.SetValueTypeField(allText_Lines[i], targetLanguage_FieldIndex);

                //大括號，檢查
                if (SymbolCount("{", instance.chineseStr_Key) != SymbolCount("{", instance.translate_Value)
                    || SymbolCount("}", instance.chineseStr_Key) != SymbolCount("}", instance.translate_Value)
                )
                {
                    Debug.LogError("請檢查轉換後的文字大括號{}是否是一對的：" + instance.chineseStr_Key + " ==> " + instance.translate_Value);
                }

                // Walks the placeholders {0} up to {n-1}, where n is the number of '{' in the key.
                // For the key "{0} of {1}" it checks "{0}" and "{1}", and every placeholder must
                // occur equally often in the value.
                for (int i2 = SymbolCount("{", instance.chineseStr_Key), j = 0; j < i2; j++)
                {
                    if (SymbolCount("{" + j + "}", instance.chineseStr_Key) != SymbolCount("{" + j + "}", instance.translate_Value))
                    {
                        Debug.LogError("請檢查轉換後的文字大括號 {數字} 內容是否相同：" + instance.chineseStr_Key + " ==> " + instance.translate_Value);
                    }
                }

                //<>大於小於號，檢查
                if (SymbolCount("<", instance.chineseStr_Key) != SymbolCount("<", instance.translate_Value)
                    || SymbolCount(">", instance.chineseStr_Key) != SymbolCount(">", instance.translate_Value)
                )
                {
                    Debug.LogError("請檢查轉換後的文字符號< >是否是一對的：" + instance.chineseStr_Key + " ==> " + instance.translate_Value);
                }

                // Each <...> tag in the key is cut out in order and must appear somewhere in the
                // value. For "<b>Hi</b>" it checks "<b>" and then "</b>". A '>' before the next
                // '<' makes Substring throw, and the row is then skipped by the catch. All the
                // checks above only log, and a row that passes through them is still stored.
                int tmpInt = SymbolCount("<", instance.chineseStr_Key);
                string tmpStr2 = instance.chineseStr_Key;
                for (int i2 = 0; i2 < tmpInt; i2++)
                {
                    int IndexNearLeftBrace = tmpStr2.IndexOf("<");
                    int IndexNearRightBrace = tmpStr2.IndexOf(">");
                    string tmpExtractFromOrg = tmpStr2.Substring(IndexNearLeftBrace, IndexNearRightBrace - IndexNearLeftBrace + 1);

                    if (instance.translate_Value.Contains(tmpExtractFromOrg) == false)
                    {
                        Debug.LogError("請檢查轉換後的< X XX > 中夾帶的文字X XX是否相同：" + instance.chineseStr_Key + " ==> " + instance.translate_Value);
                    }

                    tmpStr2 = tmpStr2.Substring(IndexNearRightBrace + 1);
                }

                // The same normalization as ConvertToTargetLanguage, so stored keys and looked-up
                // keys are built the same way.
                string tmpChineseString = instance.chineseStr_Key;
                tmpChineseString = tmpChineseString.ToLower();
                tmpChineseString = Utility.GetTextConvertToNewLineSymbol(tmpChineseString);
                tmpChineseString = tmpChineseString.Trim();

                //伺服器常傳來Error Code，如果沒有，直接加入
                if (iRef_CurrentTranslateDictionaryHash[tmpChineseString] == null)
                {
                    // When two rows normalize to the same key, the later row's value wins.
                    iRef_CurrentTranslateDictionaryHash.Add(tmpChineseString, instance.translate_Value);
                }
                //如果有的話，直接改先存在的值
                else
                {
                    iRef_CurrentTranslateDictionaryHash[tmpChineseString] = instance.translate_Value;
                }
            }
            catch (System.Exception)
            {
                Debug.LogError("中文key Error：" + instance.chineseStr_Key);
            }
        }
    }
    
    /// <summary>
    /// 計算Symbol在某字串的出現次數
    /// </summary>
    /// <returns>The count.</returns>
    /// <param name="iSymbol">I symbol.</param>
    /// <param name="iTargetStr">I target string.</param>
    public static int SymbolCount(string iSymbol, string iTargetStr)
    {
        // Returns the number of characters removed by deleting every occurrence of the symbol. For
        // a one-character symbol that equals the count, so "a{b{" with "{" gives 4 - 2 = 2. For
        // "{0}" in "{0}{0}" it gives 6, three per occurrence. That still works for the
        // key-versus-value comparisons because both sides are scaled the same way. A null target
        // throws.
        return iTargetStr.Length - iTargetStr.Replace(iSymbol, string.Empty).Length;
    }

    //--------------------
    //通訊
    //---------------------
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    /// <summary>
    /// Both communication overrides have empty bodies.
    /// </summary>
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }
}

/// <summary>
/// Holds one parsed table row. A field stays null when its token reads "null" in any letter case.
/// </summary>
public class LanguageTranslator
{
    // currently, only needs 2 elements.
    // they be 2 columns for reading the input excel file.
    public string chineseStr_Key;
    public string translate_Value;

    public LanguageTranslator()
    {
    }

    #region Protected Members

    /// <summary>
    /// Fills the key and the translated value from one text line.
    /// </summary>
    /// <param name="iInstanceStr">parent Text line</param>
    /// <param name="iTargetLanguage_FieldIndex">target field index</param>
    public void SetValueTypeField(string iInstanceStr, int iTargetLanguage_FieldIndex)
    {
        //iTargetLanguage_FieldIndex 0 代表 中文
        string[] tmpStrList = iInstanceStr.Split('|');
        // Column 0 is the key and the chosen language column is the value. Fewer fields than the
        // index throws, and the caller's per-row try skips that row.
        SetValueTypeField(0, tmpStrList[0]);
        // An index of 0, as the inline note says for Chinese, makes the value a copy of the key.
        SetValueTypeField(1, tmpStrList[iTargetLanguage_FieldIndex]);
    }

    private void SetValueTypeField(int iFieldIndex, string iToken)
    {
        // The comparison ignores case, so "NULL" and "Null" are skipped as well, leaving the field
        // at its current value.
        if (iToken.ToLower().Equals("null") == true)
        {
            return;
        }

        switch (iFieldIndex)
        {
            case 0:
                chineseStr_Key = iToken;
                break;
            case 1:
                translate_Value = iToken;
                break;

            // Only the indexes 0 and 1 map to fields. Any other index just logs an error and
            // changes nothing.
            default:
                Debug.LogError("傳入的欄位index，與Class資料結構不相符");
                break;
        }
    }

    #endregion Protected Members
}
