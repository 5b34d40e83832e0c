/*
 * Builds ExtraEnergyData records from a delimited text table with a header line. Each later line
 * becomes one object, whose seven columns SetField fills by position. Numeric columns are parsed
 * inside their own try/catch and logged on failure. The three reference-typed columns are always
 * left null, and assetID is kept as raw text unless its field metadata carries LanguageCheck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class ExtraEnergyData
{
    /// <summary>
    /// 與Excel裡的定義相同，此項目是用來整理好初始化原始資料表用的
    /// </summary>
    public static ExtraEnergyData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<ExtraEnergyData> _allDataObjs = new List<ExtraEnergyData>();
        // With no lines, the [0] index below throws; a table with only a header returns an empty
        // array.
        string[] _iLineStrSet = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] _iFieldNames = _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] _iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ExtraEnergyData), _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int heap_i = 1; heap_i < _iLineStrSet.Length; heap_i++)
        {
            ExtraEnergyData objTemp = new ExtraEnergyData();
            SetField(ref objTemp, _iFieldNames, _iFieldInfos, _iLineStrSet[heap_i]);
            _allDataObjs.Add(objTemp);
        }

        return _allDataObjs.ToArray();
    }

    private static void SetField(ref ExtraEnergyData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Example with a ',' splitter: "3,2,IMG_a,x,y,z,5" fills menuID 3, number 2, assetID
        // "IMG_a" and itemAmount 5. The x, y and z tokens are ignored.
        string[] _iTokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int heap_i = 0; heap_i < _iTokens.Length; heap_i++)
        {
            string _token = _iTokens[heap_i];
            switch (heap_i)
            {
                case 0:
                    try
                    {
                        ref_obj.menuID = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：menuID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 1:
                    try
                    {
                        // number is an sbyte, so values above 127 overflow, are logged, and leave
                        // 0.
                        ref_obj.number = sbyte.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：number , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 2:
                    try
                    {
                        // The raw token is stored first; it is converted only when the language is
                        // not zhtw, the token is not NULL or -1, and iFieldInfos[2] carries
                        // LanguageCheck.
                        ref_obj.assetID = _token;
                        if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                        {
                            foreach (Attribute _attr in Attribute.GetCustomAttributes(iFieldInfos[heap_i]))
                            {
                                if (_token.ToUpper().Equals("NULL") || _token.ToUpper().Equals("-1"))
                                    continue;
                                if (_attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.assetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_token);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：assetID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 3:
                    try
                    {
                        // selfReward, friendReward and useItemID ignore their tokens and are set
                        // to null on every load.
                        ref_obj.selfReward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：selfReward , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 4:
                    try
                    {
                        ref_obj.friendReward = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：friendReward , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.useItemID = null;
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：useItemID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 6:
                    try
                    {
                        // A blank or non-numeric token is logged, and itemAmount stays 0.
                        ref_obj.itemAmount = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：ExtraEnergyData , field：itemAmount , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                default:
                    // Fires once for each token past index 6, for example when a line has a
                    // trailing separator.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }

    // ExtraEnergyData可新增或修改程式碼

    #region 自動生成變數

	public int menuID;        //菜單ID
	public sbyte number;        //公1、共2
	public string assetID;        //<AssetID> IMG
	public OtherRewardData selfReward;        //自己的獎勵
	public OtherRewardData friendReward;        //對方的獎勵(公共菜單領取時)
	public ItemData useItemID;        //該菜使用消耗道具(清除CD用)
	public int itemAmount;        //清除CD使用道具的數量

    #endregion
}
