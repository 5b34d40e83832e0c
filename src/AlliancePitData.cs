using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class AlliancePitData
{
    public int pitDataID;
    public int number;
    public OtherRewardData pitRewardID;

    public AlliancePitData()
    {
    }

        #region static function

        public static AlliancePitData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AlliancePitData> list_instance = new List<AlliancePitData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AlliancePitData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AlliancePitData instance = new AlliancePitData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        private static void SetField(ref AlliancePitData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // Fields are chosen by token position only; with a single token, number stays 0 and
            // pitRewardID stays null.
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                switch (i_tokenIdx)
                {
                    case 0:/*pitDataID*/
                        try
                        {
                            // A failed parse is logged with the offending token and pitDataID
                            // keeps 0; the next column is still processed.
                            ref_obj.pitDataID = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AlliancePitData , field：pitDataID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*number*/
                        try
                        {
                            ref_obj.number = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AlliancePitData , field：number , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 2:/*pitRewardID*/
                        try
                        {
                            // Whatever the column holds, pitRewardID ends up null after parsing,
                            // so any OtherRewardData link has to be filled in afterwards.
                            ref_obj.pitRewardID = null;//not support type：OtherRewardData
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AlliancePitData , field：pitRewardID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // A fourth or later token logs the mismatch message once per extra token
                    // without changing the three fields.
                    default://數量不正確
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion
}
