/*
 * Builds SysBanWordData records from a delimited text table. The first line is the header, and
 * each later line fills banWordsID from cell 0 and banWords from cell 1 by position; any further
 * cell is only logged as a mismatch.
 */
using UnityEngine;

[System.Serializable]
public class SysBanWordData{
    public int banWordsID;
    /// <summary>
    /// banWords has no LanguageCheck attribute, so the conversion loop in SetField keeps the text
    /// as written.
    /// </summary>
    public string banWords;


    /// <summary>
    /// InstantiateObjBySwitchCaseEnumAll
    /// </summary>
     /// <param name="iAllDataText">整欄位資料</param> 
    public static SysBanWordData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText){
        // Returns one record per line after the header. With no lines at all, datas[0] throws
        // before parsing.
        System.Collections.Generic.List<SysBanWordData> ret_pair = new System.Collections.Generic.List<SysBanWordData>();
        string[] datas = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        //3. 取出第一欄欄位資訊
        string[] txtFieldNames = datas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] iFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SysBanWordData), datas[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        //4. 從第二項開始為資料區
        for (int i = 1; i < datas.Length; ++i)
        {
            SysBanWordData statistics = new SysBanWordData();
            SetField(ref statistics, txtFieldNames, iFieldInfos, datas[i]);
            ret_pair.Add(statistics);
        }
        return ret_pair.ToArray();
    }

    private static void SetField(ref SysBanWordData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] getstr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
       //getstr[i]  每一欄資料
        for (int i = 0; i < getstr.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // A non-numeric or empty ID leaves banWordsID at 0 and logs the raw value.
                        ref_obj.banWordsID = int.Parse(getstr[i]);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "banWordsID", ""+getstr[i], "SysBanWordData", ""+e);
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.banWords = getstr[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) { }
                        else
                        {
                            foreach (System.Attribute attr in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                            {
                                // Even in non-zhtw languages, NULL or -1 values skip conversion
                                // and stay as written.
                                if (getstr[i].ToUpper().Equals("NULL") || getstr[i].ToUpper().Equals("-1"))
                                    continue;
                                if (attr.GetType() == typeof(LanguageCheckAttribute))
                                    ref_obj.banWords = LanguageModule.Ins.ConvertToTargetLanguage(getstr[i]);
                            }

                        }
                                                  
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogErrorFormat("excel：{2} , field：{0} , value = {1} , Error：{3}",
                    "banWords", ""+getstr[i], "SysBanWordData", ""+e);
                    }
                    break;
                default:
                    // Any cell from index 2 onward logs the mismatch message once and is dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }


}
