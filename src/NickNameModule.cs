/*
 * Builds a random nickname for the current language from two text entries in the NickName settings
 * table. Awake loads the table once. GetNickName picks a pair of keys by language, looks up each
 * text through GetNickNameText, and hands both strings to a new NicknameGenerator1, whose Next
 * gives the result.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System;

public class NickNameModule : DataModuleBase
{
    private void Awake()
    {
        // If this has not run, the list is still the empty one from the field initializer, and
        // every lookup returns an empty string.
        m_nickNameDataList = Singleton<SettingsModule>.Ins.GetSettingsData<NickNameData>();
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Replaced on every GetNickName call, so it only ever holds the generator from the last call.
    /// </summary>
    private INicknameGenerator gen1;
    private List<NickNameData> m_nickNameDataList = new List<NickNameData>();

    /// <summary>
    /// Get random String
    /// </summary>
    /// <returns>The nick name.</returns>
    public string GetNickName()
    {
        // Keys 0 and 1, the zhtw pair, are also used for any language not listed below, after the
        // error is logged.
        int _defaultNameIndex_1 = 0;
        int _defaultNameIndex_2 = 1;

        // 大中華
        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
        {
            _defaultNameIndex_1 = 0;
            _defaultNameIndex_2 = 1;
        }
        else if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhcn)
        {
            // Each language uses two consecutive keys; zhcn, for example, uses 2 and 3.
            _defaultNameIndex_1 = 2;
            _defaultNameIndex_2 = 3;
        }
        // 泰語
        else if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.thth)
        {
            _defaultNameIndex_1 = 4;
            _defaultNameIndex_2 = 5;
        }
        // 日語
        else if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.jajp)
        {
            _defaultNameIndex_1 = 6;
            _defaultNameIndex_2 = 7;
        }
        // 印尼
        else if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.inid)
        {
            _defaultNameIndex_1 = 8;
            _defaultNameIndex_2 = 9;
        }
        // 英語 
        else if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.enus)
        {
            _defaultNameIndex_1 = 10;
            _defaultNameIndex_2 = 11;
        }
        else
        {
            Debug.LogError("尚未實做");
        }

        gen1 = new NicknameGenerator1(GetNickNameText(_defaultNameIndex_1), GetNickNameText(_defaultNameIndex_2));
        return gen1.Next();
    }


    /// <summary>
    /// 取得對應key的文字訊息
    /// </summary>
    /// <returns>The rule desc.</returns>
    /// <param name="key">Key.</param>
    private string GetNickNameText(int iKey, params object[] iArgs)
    {
        if (m_nickNameDataList == null)
        {
            return string.Empty;
        }
        // Takes the first entry with a matching key, so any later duplicates are ignored.
        NickNameData _ruleData_t = m_nickNameDataList.Where(_Text => _Text.key == iKey).FirstOrDefault();
        string result = string.Empty;
        if (_ruleData_t != null)
        {
            try
            {
                // GetNickName passes no arguments, so text containing "{0}" throws here and the
                // raw text is kept by the catch.
                result = string.Format(_ruleData_t.text, iArgs);
            }
            catch
            {
                result = _ruleData_t.text;
            }
        }
        else
        {
            result = string.Empty;
        }
        // A trimmed value of "-1" counts as no text; " -1 " returns an empty string.
        if (result.Trim() == "-1")
            result = string.Empty;
        return result;
    }
}
