using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class FriendData
{
    /// <summary>
    /// 與Excel裡的定義相同，此項目是用來整理好初始化原始資料表用的
    /// </summary>
    public static FriendData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<FriendData> _allDataObjs = new List<FriendData>();
        string[] _iLineStrSet = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // With no lines at all, the [0] index throws; a header alone gives an empty array.
        string[] _iFieldNames = _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[] _iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(FriendData), _iLineStrSet[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int heap_i = 1; heap_i < _iLineStrSet.Length; heap_i++)
        {
            FriendData objTemp = new FriendData();
            SetField(ref objTemp, _iFieldNames, _iFieldInfos, _iLineStrSet[heap_i]);
            _allDataObjs.Add(objTemp);
        }

        return _allDataObjs.ToArray();
    }

    private static void SetField(ref FriendData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Example with a ',' splitter: "12,300" sets friendDataID 12 and value 300. "12,300," adds
        // an empty third token that reaches the default case and logs one mismatch.
        string[] _iTokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int heap_i = 0; heap_i < _iTokens.Length; heap_i++)
        {
            string _token = _iTokens[heap_i];
            switch (heap_i)
            {
                case 0:
                    try
                    {
                        ref_obj.friendDataID = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：FriendData , field：friendDataID , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                case 1:
                    try
                    {
                        // Any int is accepted, including negatives; "abc" is logged and value
                        // stays 0.
                        ref_obj.value = int.Parse(_token);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：FriendData , field：value , value = {0} , Error：{1}", _token, e);
                    }
                    break;
                default:
                    // Fires for each token at index 2 or above.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }

    // FriendData可新增或修改程式碼

    #region 自動生成變數

	public int friendDataID;
	public int value;

    #endregion
}
