using System.Collections.Generic;
using System;

public class AllianceLogData
{
    public int allianceLogDataID;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string logString;

    public AllianceLogData()
    {
    }

        #region static function

        /// <summary>
        /// Needs at least the header line; every following line, in order, becomes one new
        /// instance.
        /// </summary>
        public static AllianceLogData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AllianceLogData> list_instance = new List<AllianceLogData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AllianceLogData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AllianceLogData instance = new AllianceLogData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        private static void SetField(ref AllianceLogData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                switch (i_tokenIdx)
                {
                    case 0:/*allianceLogDataID*/
                        // A parse failure logs the bad token and leaves the ID at 0 without
                        // skipping logString.
                        try
                        {
                            ref_obj.allianceLogDataID = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLogData , field：allianceLogDataID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*logString*/
                        try
                        {
                            ref_obj.logString = tokenStrAry[i_tokenIdx];//Language
                            if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {
                                //only translate excel (zhtw) to other language table.
                            }
                            else
                            {
                                // The FieldInfo is taken at the token's index, so iFieldInfos has
                                // to follow the column order for logString's attribute to be
                                // found.
                                object[] customAttriArray = System.Attribute.GetCustomAttributes(iFieldInfos[i_tokenIdx]);
                                foreach (System.Attribute customAttri in customAttriArray)
                                {
                                    // A token equal to "NULL" in any letter case, or "-1", is left
                                    // unconverted, e.g. "null" stays "null" as logString.
                                    if (tokenStrAry[i_tokenIdx].ToUpper().Equals("NULL") || tokenStrAry[i_tokenIdx].ToUpper().Equals("-1"))
                                    {
                                        continue;
                                    }

                                    // logString is declared with LanguageCheckAttribute, so this
                                    // is the branch that replaces the raw text with its converted
                                    // form.
                                    if (customAttri.GetType() == typeof(LanguageCheckAttribute))
                                    {
                                        ref_obj.logString = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenStrAry[i_tokenIdx]);
                                    }
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceLogData , field：logString , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Any third or later token only logs the mismatch message; both fields are
                    // already set.
                    default://數量不正確
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion
}
