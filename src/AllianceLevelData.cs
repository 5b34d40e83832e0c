using System.Collections.Generic;
using System;

public class AllianceLevelData
{
    public int allianceLV;
    public int allianceEXP;
    public int maxPeople;
    public int allowSystem1;
    public int allowSystem2;
    public int boxSendLimit;
    public int pitLimit;

    public AllianceLevelData()
    {
    }

        #region static function

        /// <summary>
        /// Requires at least the header line; rows come back in text order with one new instance
        /// each, and a header-only text gives an empty array.
        /// </summary>
        public static AllianceLevelData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AllianceLevelData> list_instance = new List<AllianceLevelData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AllianceLevelData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AllianceLevelData instance = new AllianceLevelData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        private static void SetField(ref AllianceLevelData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // Column index alone picks the field, from 0 for allianceLV through 6 for pitLimit, so
            // reordering the data columns reorders the values whatever the header says.
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                switch (i_tokenIdx)
                {
                    case 0:/*allianceLV*/
                        // A non-numeric or out-of-range token, e.g. "10a" or a number beyond int's
                        // range, is caught and logged with its text, and allianceLV stays 0.
                        try
                        {
                            ref_obj.allianceLV = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：allianceLV , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*allianceEXP*/
                        try
                        {
                            ref_obj.allianceEXP = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：allianceEXP , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // A line with only two tokens stops before this case, leaving maxPeople and
                    // every later field at 0.
                    case 2:/*maxPeople*/
                        try
                        {
                            ref_obj.maxPeople = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：maxPeople , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // allowSystem1 and allowSystem2 are read as separate plain integers, each with
                    // its own error log.
                    case 3:/*allowSystem1*/
                        try
                        {
                            ref_obj.allowSystem1 = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：allowSystem1 , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 4:/*allowSystem2*/
                        try
                        {
                            ref_obj.allowSystem2 = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：allowSystem2 , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 5:/*boxSendLimit*/
                        try
                        {
                            ref_obj.boxSendLimit = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：boxSendLimit , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Last mapped column; an eighth token or more falls through to the default
                    // case.
                    case 6:/*pitLimit*/
                        try
                        {
                            ref_obj.pitLimit = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLevelData , field：pitLimit , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Logs the mismatch once for each extra token, so a nine-token line logs it
                    // twice after all seven fields have been set.
                    default://數量不正確
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion
}
