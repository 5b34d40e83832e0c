/*
 * Turns a delimited text table into an array of ExperimentSectionData records: the first line is a
 * header and each later line is one record. InstantiateObjBySwitchCaseEnumAll splits the text into
 * lines and gets field metadata from the header. It then passes every data line, in order, to
 * SetField on a new object. SetField maps each token to a field by its column position and parses
 * numbers. When the current language is not zhtw it may replace text with a converted string. It
 * logs a bad value instead of throwing, so that field keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The order of the field declarations below matches the column indexes that SetField switches on,
/// so moving a column in the table needs the same change in the switch.
/// </summary>
public class ExperimentSectionData
{
    /// <summary>
    /// 與Excel裡的定義相同，此項目是用來整理好初始化原始資料表用的
    /// </summary>
    public static ExperimentSectionData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<ExperimentSectionData> _allDataObjs = new List<ExperimentSectionData>();
        string[] _iLineStrSet = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // Splitting by a char array makes each character of the splitter string a separator on its
        // own, and empty tokens between adjacent separators are kept.
        string[] _iFieldNames = _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // SetField indexes this array by column position, so entry i has to describe column i for
        // the attribute check to look at the right field.
        FieldInfo[] _iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ExperimentSectionData), _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header, so a table with only a header returns an empty array;
        // each line gets a new object, so a bad token in one line never affects another.
        for (int heap_i = 1; heap_i < _iLineStrSet.Length; heap_i++)
        {
            ExperimentSectionData objTemp = new ExperimentSectionData();
            SetField(ref objTemp, _iFieldNames, _iFieldInfos, _iLineStrSet[heap_i]);
            _allDataObjs.Add(objTemp);
        }

        return _allDataObjs.ToArray();
    }

    /// <summary>
    /// Fills ref_obj from one line, choosing the field by token position alone. Each case has its
    /// own try/catch, so one bad token is logged and the loop goes on to the next column. With
    /// fewer than 16 tokens, the trailing fields keep their defaults and nothing is logged.
    /// </summary>
    private static void SetField(ref ExperimentSectionData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Example with a ',' splitter: "7,,5001" gives "7", "" and "5001", so only the first three
        // fields are set, and sectionName becomes the empty string.
        string[] _iTokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int heap_i = 0; heap_i < _iTokens.Length; heap_i++)
        {
            string _token = _iTokens[heap_i];
            switch (heap_i)
            {
                case 0:
                    try
                    {
                        // int.Parse throws on "" or letters and overflows beyond the int range;
                        // the catch logs the raw token, and experimentSectionID stays 0.
                        ref_obj.experimentSectionID = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：experimentSectionID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 1:
                    try
                    {
                        // The raw token is stored before any conversion, so if conversion is
                        // skipped or throws, sectionName still holds the unconverted text.
                        ref_obj.sectionName = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            // Reads the attributes of iFieldInfos[1]; if that array is too short,
                            // the index throws and the catch below logs it.
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                // Upper-casing makes "null", "Null" and "-1" all skip conversion,
                                // so such tokens are kept exactly as written.
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                // An exact type comparison, so a subclass of
                                // LanguageCheckAttribute would not trigger conversion.
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.sectionName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：sectionName , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.sectionGroup = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：sectionGroup , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 3:
                    try
                    {
                        // The token is never read here; next is null after every load.
                        ref_obj.next = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：next , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 4:
                    try
                    {
                        // Uses the same raw-then-convert path as sectionName, but mapAssetID has
                        // no LanguageCheck attribute among the declarations here, so it is kept as
                        // written.
                        ref_obj.mapAssetID = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.mapAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：mapAssetID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.beforeMovieID = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.beforeMovieID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：beforeMovieID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.afterMovieID = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.afterMovieID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：afterMovieID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 7:
                    try
                    {
                        // lineupGroup, buffGroup and rewardID all ignore their tokens and are set
                        // to null.
                        ref_obj.lineupGroup = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：lineupGroup , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.buffGroup = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：buffGroup , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 9:
                    try
                    {
                        // sbyte.Parse accepts only -128 to 127; "150" throws, is logged, and
                        // leaves enemyLV at 0. The same limit holds for enemyStar and
                        // enemyQuality.
                        ref_obj.enemyLV = sbyte.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：enemyLV , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.enemyStar = sbyte.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：enemyStar , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 11:
                    try
                    {
                        ref_obj.enemyQuality = sbyte.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：enemyQuality , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 12:
                    try
                    {
                        ref_obj.rewardID = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：rewardID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 13:
                    try
                    {
                        ref_obj.chgToObjID = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：chgToObjID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 14:
                    try
                    {
                        ref_obj.camera = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.camera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：camera , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 15:
                    try
                    {
                        // bgm carries AssetIDCheck, not LanguageCheck, so the type test never
                        // matches and the asset ID is stored unchanged.
                        ref_obj.bgm = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.bgm = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExperimentSectionData , field：bgm , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                default:
                    // Reached once for each token at index 16 or above; a trailing separator gives
                    // 17 tokens and one such log, while the first 16 fields are still set.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }

    // ExperimentSectionData可新增或修改程式碼

    #region 自動生成變數

	public int experimentSectionID;        //UID
	/// <summary>
	/// Case 1 looks for this attribute; without it, sectionName is never converted in non-zhtw
	/// languages.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string sectionName;        //jp-副本關卡名稱
	/// <summary>
	/// Any int is accepted; the range in the comment is not checked while parsing.
	/// </summary>
	public int sectionGroup;        //副本關卡組別ID，5001~5015
	/// <summary>
	/// Never filled from the text, because case 3 always assigns null.
	/// </summary>
	public ExperimentSectionData next;        //NEXT
	public string mapAssetID;        //<AssetID> BG-3 (遠景背景)|EFF-0(霧、星空)| EFF-5(落葉-秋季) |EFF-6(櫻花-春季) |EFF-7(雪花-冬季) | EFF-8(夏日-蟬的叫聲) |EFF-9(成就場景-銀河星空) |EFF-10(研究中心場景-水面反射) |EFF-11(冒險團場景-落葉由上而下自然飄落)
	public string beforeMovieID;        //<AssetID> MOV
	public string afterMovieID;        //<AssetID> MOV
	public ExperimentLineupData lineupGroup;        //指定怪物陣容
	public ExperimentBuffData buffGroup;        //指定Buff
	public sbyte enemyLV;        //指定怪物等級
	public sbyte enemyStar;        //指定怪物星數
	public sbyte enemyQuality;        //指定怪物質
	public List<StageRewardData> rewardID;        //關卡獎勵
	public int chgToObjID;        //副本場景模型
	public string camera;        //副本場景攝影機設定 (TutorialCameraAttribute)
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string bgm;        //<AssetID> BGM

    #endregion
}
