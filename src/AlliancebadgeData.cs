using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class AlliancebadgeData
{
    public int alliancebadgDataID;
    [AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string iconID;
    public int value;

    public AlliancebadgeData()
    {
    }

        #region static function

        /// <summary>
        /// Requires at least one line for the header; each data line yields one fresh instance,
        /// returned in text order.
        /// </summary>
        public static AlliancebadgeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AlliancebadgeData> list_instance = new List<AlliancebadgeData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AlliancebadgeData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AlliancebadgeData instance = new AlliancebadgeData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        private static void SetField(ref AlliancebadgeData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // Matching is positional, so the header's names do not decide which field gets which
            // token.
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                switch (i_tokenIdx)
                {
                    case 0:/*alliancebadgDataID*/
                        try
                        {
                            // A bad token is logged and leaves the ID at 0; iconID and value are
                            // still read.
                            ref_obj.alliancebadgDataID = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AlliancebadgeData , field：alliancebadgDataID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*iconID*/
                        try
                        {
                            ref_obj.iconID = tokenStrAry[i_tokenIdx];//Language
                            if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {
                                //only translate excel (zhtw) to other language table.
                            }
                            else
                            {
                                // iconID is declared with AssetIDCheckAttribute rather than
                                // LanguageCheckAttribute, so the scan below replaces the token
                                // only if the FieldInfo at column 1 carries a
                                // LanguageCheckAttribute.
                                object[] customAttriArray = System.Attribute.GetCustomAttributes(iFieldInfos[i_tokenIdx]);
                                foreach (System.Attribute customAttri in customAttriArray)
                                {
                                    // Tokens "NULL" in any letter case, or "-1", are kept raw and
                                    // skip conversion for this column.
                                    if (tokenStrAry[i_tokenIdx].ToUpper().Equals("NULL") || tokenStrAry[i_tokenIdx].ToUpper().Equals("-1"))
                                    {
                                        continue;
                                    }

                                    if (customAttri.GetType() == typeof(LanguageCheckAttribute))
                                    {
                                        ref_obj.iconID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenStrAry[i_tokenIdx]);
                                    }
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AlliancebadgeData , field：iconID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 2:/*value*/
                        try
                        {
                            // Parsed in its own try block, so an exception while handling iconID
                            // does not stop value from being set.
                            ref_obj.value = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AlliancebadgeData , field：value , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Any fourth or later token logs the mismatch once per extra token, after the
                    // three fields are filled.
                    default://數量不正確
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion
}
