/*
 * Builds GameTextDialogSentence records from a delimited text table whose first line is a header.
 * Each later line fills enumName and text by position. When the current language is not zhtw, a
 * column whose field metadata carries LanguageCheck is replaced with its converted string.
 * Problems are logged, and the rest of the line is still processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class GameTextDialogSentence
{
    /// <summary>
    /// 與Excel裡的定義相同，此項目是用來整理好初始化原始資料表用的
    /// </summary>
    public static GameTextDialogSentence[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<GameTextDialogSentence> _allDataObjs = new List<GameTextDialogSentence>();
        // If no lines come back, the [0] index below throws; a header alone yields an empty array.
        string[] _iLineStrSet = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] _iFieldNames = _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] _iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(GameTextDialogSentence), _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int heap_i = 1; heap_i < _iLineStrSet.Length; heap_i++)
        {
            GameTextDialogSentence objTemp = new GameTextDialogSentence();
            SetField(ref objTemp, _iFieldNames, _iFieldInfos, _iLineStrSet[heap_i]);
            _allDataObjs.Add(objTemp);
        }

        return _allDataObjs.ToArray();
    }

    private static void SetField(ref GameTextDialogSentence ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] _iTokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int heap_i = 0; heap_i < _iTokens.Length; heap_i++)
        {
            string _token = _iTokens[heap_i];
            switch (heap_i)
            {
                case 0:
                    try
                    {
                        // enumName has no LanguageCheck attribute among the declarations here, so
                        // it keeps the raw token whenever iFieldInfos[0] is its FieldInfo.
                        ref_obj.enumName = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.enumName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：GameTextDialogSentence , field：enumName , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 1:
                    try
                    {
                        // The raw sentence is stored first, so if conversion throws, text still
                        // holds the unconverted token.
                        ref_obj.text = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                // Tokens "NULL" or "-1", in any letter case, skip conversion; "-1"
                                // stays "-1".
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.text = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：GameTextDialogSentence , field：text , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                default:
                    // A sentence containing a splitter character is cut apart: text keeps only the
                    // part before it, and each extra piece logs here.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }

    // GameTextDialogSentence可新增或修改程式碼

    #region 自動生成變數

	public string enumName;        //NAME
	/// <summary>
	/// This attribute makes case 1 convert text in non-zhtw languages.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string text;        //內容

    #endregion
}
