/*
 * Holds one donation option parsed from delimited settings text and answers UI questions about it.
 * InstantiateObjBySwitchCaseEnumAll treats the first line as a header and feeds each later line to
 * SetField, which assigns ten columns by position: integers through int.Parse, name and icon as
 * text with an optional language conversion, and the three ItemData columns left null. At runtime
 * GetGainObjName_outValue lazily builds and caches a private name/value list through
 * CreateList_GetObjInfo. IsCantDonate, IsDonateByDiamond and IsDonateByCoin read costItemID, so
 * that field must be assigned before those calls.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class AllianceDonateData
{
    public int donateID;
    [LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string name;
    public string icon;
    public ItemData costItemID;
    public int costAmount;
    public int creditAmount;
    public ItemData feebackItemID1;
    public int feebackItemAmount1;
    public ItemData feebackItemID2;
    public int feebackItemAmount2;

    /// <summary>
    /// Built on the first GetGainObjName_outValue call and not rebuilt afterwards, so later edits
    /// to creditAmount or the feedback fields do not show in it. It holds between two and four
    /// entries, each a display name and a value string.
    /// </summary>
    private List<DonateInfo> m_list_donateInfo;//['名稱','數值']

    public AllianceDonateData()
    {
    }

        #region static function

        public static AllianceDonateData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AllianceDonateData> list_instance = new List<AllianceDonateData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // The returned FieldInfo array is indexed by column in SetField, where only the name
            // and icon columns read attributes from it.
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AllianceDonateData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AllianceDonateData instance = new AllianceDonateData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        private static void SetField(ref AllianceDonateData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // Columns are matched to fields by index only; a short line leaves trailing fields at
            // 0 or null, and a parse failure in one column does not stop the later ones.
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                switch (i_tokenIdx)
                {
                    case 0:/*donateID*/
                        try
                        {
                            ref_obj.donateID = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：donateID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*name*/
                        try
                        {
                            ref_obj.name = tokenStrAry[i_tokenIdx];//Language
                            // Under zhtw the token is kept untouched; any other language may
                            // replace it with converted text through the attribute scan below.
                            if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {
                                //only translate excel (zhtw) to other language table.
                            }
                            else
                            {
                                // Attributes come from the FieldInfo at the same index as the
                                // column, so the conversion depends on iFieldInfos following the
                                // column order.
                                object[] customAttriArray = System.Attribute.GetCustomAttributes(iFieldInfos[i_tokenIdx]);
                                foreach (System.Attribute customAttri in customAttriArray)
                                {
                                    // Placeholder tokens "NULL" in any letter case, or "-1", skip
                                    // conversion and keep the raw text; the check runs once per
                                    // attribute but gives the same outcome each time.
                                    if (tokenStrAry[i_tokenIdx].ToUpper().Equals("NULL") || tokenStrAry[i_tokenIdx].ToUpper().Equals("-1"))
                                    {
                                        continue;
                                    }

                                    // Only a LanguageCheckAttribute triggers
                                    // ConvertToTargetLanguage; name is declared with one, so under
                                    // a non-zhtw language its token is replaced by the converted
                                    // string.
                                    if (customAttri.GetType() == typeof(LanguageCheckAttribute))
                                    {
                                        ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenStrAry[i_tokenIdx]);
                                    }
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：name , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 2:/*icon*/
                        try
                        {
                            ref_obj.icon = tokenStrAry[i_tokenIdx];//Language
                            if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                            {
                                //only translate excel (zhtw) to other language table.
                            }
                            else
                            {
                                // Same attribute scan as for name, but the icon field is declared
                                // without any attribute, so the token is replaced only if the
                                // FieldInfo at column 2 carries LanguageCheckAttribute.
                                object[] customAttriArray = System.Attribute.GetCustomAttributes(iFieldInfos[i_tokenIdx]);
                                foreach (System.Attribute customAttri in customAttriArray)
                                {
                                    if (tokenStrAry[i_tokenIdx].ToUpper().Equals("NULL") || tokenStrAry[i_tokenIdx].ToUpper().Equals("-1"))
                                    {
                                        continue;
                                    }

                                    if (customAttri.GetType() == typeof(LanguageCheckAttribute))
                                    {
                                        ref_obj.icon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenStrAry[i_tokenIdx]);
                                    }
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：icon , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 3:/*costItemID*/
                        try
                        {
                            // The column's token is not read and costItemID is null after parsing,
                            // so the donation checks further down depend on it being filled in
                            // afterwards.
                            ref_obj.costItemID = null;//not support type：ItemData
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：costItemID , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 4:/*costAmount*/
                        try
                        {
                            ref_obj.costAmount = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：costAmount , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 5:/*creditAmount*/
                        try
                        {
                            ref_obj.creditAmount = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：creditAmount , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 6:/*feebackItemID1*/
                        try
                        {
                            // Left null by the parser; while it is null, CreateList_GetObjInfo
                            // skips the first feedback entry whatever feebackItemAmount1 holds.
                            ref_obj.feebackItemID1 = null;//not support type：ItemData
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：feebackItemID1 , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 7:/*feebackItemAmount1*/
                        try
                        {
                            ref_obj.feebackItemAmount1 = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：feebackItemAmount1 , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 8:/*feebackItemID2*/
                        try
                        {
                            // Left null as well, so the second feedback entry is also skipped
                            // until this field is assigned elsewhere.
                            ref_obj.feebackItemID2 = null;//not support type：ItemData
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：feebackItemID2 , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 9:/*feebackItemAmount2*/
                        try
                        {
                            ref_obj.feebackItemAmount2 = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AllianceDonateData , field：feebackItemAmount2 , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Reached for every token after column 9, logging the mismatch once per extra
                    // token; the ten fields are already set by then.
                    default://數量不正確
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion

        #region 一般方法

      /// <summary>取得回饋物品名稱</summary>
        public string GetGainObjName_outValue(int iIdx, out string iOut_Value)
        {
            // The first call builds and caches the list; later calls reuse it as is.
            if (m_list_donateInfo == null)
            {
                CreateList_GetObjInfo();
            }
            // An index at or beyond Count, e.g. 2 when both feedback items are absent, gives empty
            // strings for both the returned name and the out value.
            if (iIdx < m_list_donateInfo.Count)
            {
                DonateInfo list_info = m_list_donateInfo[iIdx];
                iOut_Value = list_info.Value;
                return list_info.Name;
            }
            iOut_Value = string.Empty;
            return string.Empty;
        }
        /// <summary>是否不能捐獻</summary>
        public bool IsCantDonate()
        {
            // Compares the amount of the cost item held in ItemModule with costAmount; holding 80
            // against a costAmount of 100 returns true, while holding exactly 100 returns false.
            // It dereferences costItemID, which must be set first.
            return Singleton<ItemModule>.Ins.GetItem(costItemID.itemID).amount < costAmount;
        }

        /// <summary>是否使用鑽石捐獻</summary>
        public bool IsDonateByDiamond()
        {
            // Delegates to costItemID, so like IsCantDonate it needs that field to be non-null.
            return costItemID.IsDiamond();
        }
        /// <summary>是否使用金幣捐獻</summary>
        public bool IsDonateByCoin()
        {
            // Same requirement as IsDonateByDiamond: the answer comes entirely from costItemID.
            return costItemID.IsCoin();
        }

        #region 隱藏方法

        /// <summary>
        /// Fixed order: index 0 is the experience line, index 1 the contribution line, then the
        /// first and second feedback items when present, so a missing first item moves the second
        /// one to index 2.
        /// </summary>
        private void CreateList_GetObjInfo()
        {
            m_list_donateInfo = new List<DonateInfo>(4);
            // Both leading entries show creditAmount: here it is formatted into the plusOne_text
            // game text, while index 1 uses the bare number.
            m_list_donateInfo.Add(CreateDonateInfo(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AllianceUI.exp), string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.plusOne_text), creditAmount.ToString())));
            m_list_donateInfo.Add(CreateDonateInfo(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AllianceUI.contribution), creditAmount.ToString()));
            // An item counts only when it is non-null and its amount differs from
            // RPS_Const.NullDataOnSetting; item1 set with amount 3 and item2 null gives three
            // entries, with "3" as the value at index 2.
            if (feebackItemID1 != null && feebackItemAmount1 != RPS_Const.NullDataOnSetting)
            {
                m_list_donateInfo.Add(CreateDonateInfo(feebackItemID1.name, feebackItemAmount1.ToString()));
            }
            // Checked independently of item1, so item2 can appear at index 2 or 3 depending on
            // whether item1 was added.
            if (feebackItemID2 != null && feebackItemAmount2 != RPS_Const.NullDataOnSetting)
            {
                m_list_donateInfo.Add(CreateDonateInfo(feebackItemID2.name, feebackItemAmount2.ToString()));
            }
        }
        private DonateInfo CreateDonateInfo(string iName, string iValue)
        {
            return new DonateInfo
                   {
                       Name = iName,
                       Value = iValue
                   };
        }
        #endregion

        #endregion

        #region 屬性

        /// <summary>
        /// Plain holder for one display row (name plus value text), used only inside this class.
        /// </summary>
        class DonateInfo
        {
            public string Name;
            public string Value;
        }

        #endregion
    }
