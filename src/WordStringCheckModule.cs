/*
 * Checks player names against character rules and a ban-word list, both read from SettingsModule
 * in Awake. isNamedLegal accepts a name only if removing the disallowed characters and masking the
 * banned words both leave it unchanged. Chat strings are returned unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class WordStringCheckModule : DataModuleBase
{
    //輸入輸出的簡單做法
    private const string m_ChineseCode = @"一-龥";
    private const string m_ChineseSymbolCode = @"ㄅ-ㄩ";

    private List<SysBanWordData> m_BanWordDataList = new List<SysBanWordData>();
    private List<ChatAllowMarkData> m_AllowMarkDataList = new List<ChatAllowMarkData>();
    /// <summary>
    /// Maps symbol text to its ID. Add throws if two rows share the same allowSymbols.
    /// </summary>
    private Hashtable m_AllowMarkDataHash = new Hashtable();

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// SettingsModule must have finished loading before this component awakes, or the lists come
    /// back without data.
    /// </summary>
    private void Awake()
    {
        m_BanWordDataList = Singleton<SettingsModule>.Ins.GetSettingsData<SysBanWordData>();
        m_AllowMarkDataList = Singleton<SettingsModule>.Ins.GetSettingsData<ChatAllowMarkData>();

        foreach (var item in m_AllowMarkDataList)
        {
            m_AllowMarkDataHash.Add(item.allowSymbols,item.allowSymbolID);
        }
    }

    /// <summary>
    /// 是否為符合命名規則 目前僅只排除髒字、中文、英數。
    /// </summary>
    /// <param name="iName"></param>
    /// <returns></returns>
    public bool isNamedLegal(string iName)
    {
        List<string> _list = new List<string>();

        //把所有不是中文、英數的字元清掉
        if (iName != GetRegularNamed(iName, m_ChineseCode,ref _list))
        {
            return false;
        }

        // 用髒字判斷式看能不能修正成不是髒字，如果不能修正成不是髒字就不傳 iName
        if(iName != CleanToNoDirtyWord(iName))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 輸出輸入語言的Regex,把語言系統中的 \w 換掉,換成指定之中文、英文、數字。
    /// </summary>
    /// <param name="iName"></param>
    /// <param name="iLanguageRegex"></param>
    /// <param name="refSymbolList"></param>
    /// <returns></returns>
    private string GetRegularNamed(string iName, string iLanguageRegex, ref List<string> refSymbolList)
    {
        // The caller's list is replaced, so it ends up holding only the distinct removed
        // characters.
        refSymbolList = new List<string>();

        // Matches any one character that is outside the given range and outside ASCII letters and
        // digits.
        Regex _regex = new Regex(@"[^" + iLanguageRegex + "a-zA-Z0-9]");
        MatchCollection _mathches = _regex.Matches(iName);

        for (int i = 0; i < _mathches.Count; i++)
        {
            if (!refSymbolList.Contains(_mathches[i].Value))
            {
                refSymbolList.Add(_mathches[i].Value);
            }

            // Replace removes every copy of the character at once, so later matches of the same
            // character change nothing.
            iName = iName.Replace(_mathches[i].Value, string.Empty);
        }

        return iName;
    }

    private List<string> GetSymbolList(string iName, string iLanguageRegex)
    {
        List<string> _list = new List<string>();

        GetRegularNamed(iName, iLanguageRegex,ref _list);

        return _list;
    }

    /// <summary>
    /// 髒字處理
    /// </summary>
    /// <param name="iName"></param>
    /// <returns></returns>
    private string CleanToNoDirtyWord(string iName)
    {
        string _resultName = iName;
        // Ban words are found case-insensitively by uppercasing both strings. The original-case
        // text is kept separately for the result.
        string _name = iName.ToUpper();
        for (int i=0;i< m_BanWordDataList.Count;i++)
        {
            string _curBanWords = m_BanWordDataList[i].banWords.ToUpper();

            if (_name.IndexOf(_curBanWords) >= 0)
            {
                int _curBanWordLength = _curBanWords.Length;
                // Takes the original-case text of the first hit. Replace then masks only copies
                // with that exact case. For example, "BadXbad" with the ban word "bad" becomes
                // "*Xbad", while the uppercase copy becomes "*X*".
                string _match = _resultName.Substring(_name.IndexOf(_curBanWords), _curBanWordLength);

                _resultName = _resultName.Replace(_match, "*");
                _name = _name.Replace(_curBanWords, "*");
                Debug.Log("SysBanWordData.xls 髒字id="+ m_BanWordDataList[i].banWordsID);
            }
        }
        return _resultName;
    }

    /// <summary>
    /// 聊天字串目前不做髒字過濾，直接回傳原字串。
    /// </summary>
    /// <param name="iName"></param>
    /// <returns></returns>
    public string GetChatString_CleanSwearWord(string iName)
    {
        return iName;
    }
}
