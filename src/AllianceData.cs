using System.Collections.Generic;
using System;

public class AllianceData
{
    public int allianceDataID;
    public int value;

    public AllianceData()
    {
    }

        #region static function

        public static AllianceData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AllianceData> list_instance = new List<AllianceData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AllianceData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AllianceData instance = new AllianceData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        private static void SetField(ref AllianceData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // Tokens map to fields purely by position, not by header name; a line with only one
            // token leaves value at 0.
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                switch (i_tokenIdx)
                {
                    case 0:/*allianceDataID*/
                        // A token that fails int.Parse, such as "abc" or an empty string, is
                        // logged with its text and the field keeps 0; the loop then goes on with
                        // the next column.
                        try
                        {
                            ref_obj.allianceDataID = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceData , field：allianceDataID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*value*/
                        try
                        {
                            ref_obj.value = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceData , field：value , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Every token past column 1 logs the mismatch message once, so a four-token
                    // line logs it twice while still keeping the first two values.
                    default: 
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion
}
