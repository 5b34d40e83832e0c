/*
 * Loads material-requirement rows from delimited text and exposes each row's items as a list of
 * item and amount pairs. InstantiateObjBySwitchCaseEnumAll reads field metadata from the header
 * and calls SetField once per data line. SetField fills fields by column position and logs cells
 * that fail to parse. GetAry_MaterialItem then packs the three item and count slots into
 * MaterialItem entries on its first call and keeps that array for every later call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class RoleQualityMaterialData
{
    public int          ID;
    public ItemData           item1;
    public int          count1;
    public ItemData           item2;
    public int          count2;
    public ItemData           item3;
    public int          count3;



	//------------------------------------------------
	//------------------------------------------------
    /// <summary>
    /// RoleQualityMaterialData
    /// 透過 switch-case 方式，將文字內容轉換成 Entity 物件。
    /// 但由於 Entity 類別結構資訊已存在，故不需再透過第一排文字資訊定位欄位名稱。
    /// </summary>
    public static RoleQualityMaterialData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<RoleQualityMaterialData> tableDataAry = new List<RoleQualityMaterialData>();
        // The text needs at least the header line; zero lines makes the index 0 reads throw.
        string[]                  allTextAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[]          fieldNamesLineTexts = allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        FieldInfo[]        fieldInfos_Correct = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleQualityMaterialData), allTextAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Each line after the header becomes one object, even when its cells fail to parse.
        for (int i1 = 1 /*忽略第一行的欄位名稱*/; i1 < allTextAry.Length; i1++) {
            RoleQualityMaterialData indexObj = new RoleQualityMaterialData();

            SetField(ref indexObj, fieldNamesLineTexts, fieldInfos_Correct, allTextAry[i1]);


            tableDataAry.Add(indexObj);
        }

        return tableDataAry.ToArray();
    }
    //------------------------------------------------
    //轉換至 Entity Tmp
    private static void SetField(ref RoleQualityMaterialData   ref_obj,
                                 string[]        iFieldNames,
                                 FieldInfo[]     iFieldInfos, string iTokenStrOneLine) {
        // Tokens map to fields by position: a short row leaves trailing fields at defaults without
        // a log, and each extra token logs the mismatch error.
        string[] tokenTexts = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        for (int i2 = 0; i2 < tokenTexts.Length; i2++) {
            switch (i2) {
                //---------------------------------------------------------
                case 0:  try { ref_obj.ID                        = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：ID , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 1:  try { ref_obj.item1                     = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：item1 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 2:  try { ref_obj.count1                    = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：count1 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 3:  try { ref_obj.item2                     = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：item2 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 4:  try { ref_obj.count2                    = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：count2 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 5:  try { ref_obj.item3                     = null;                                                                          } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：item3 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                case 6:  try { ref_obj.count3                    = int.Parse(        tokenTexts[i2]); } catch (Exception e) { Debug.LogErrorFormat("excel：RoleQualityMaterialData , field：count3 , value = {0} , Error：{1}", tokenTexts[i2].ToString(), e.ToString()); } break;
                // Logged once per token beyond the seventh.
                default:              Debug.LogError("資料數量與欄位數量不符");      break;
            } //switch
        }
    }
    //------------------------------------------------




    private MaterialItem[] m_cache_AryMaterialItem;
    /// <summary>
    /// The array is built on the first call, and the same instance is returned afterwards, so edits
    /// a caller makes to it are seen by later callers. A slot is kept only if its item is non-null
    /// and its count is above zero, in slot order. For example, with item1 and item3 set, item2
    /// null, count1 = 2 and count3 = 4, the result holds two entries: item1 with 2, then item3 with
    /// 4.
    /// </summary>
    public  MaterialItem[] GetAry_MaterialItem() {
        if (m_cache_AryMaterialItem == null) {
            // The capacity of 3 matches the three item slots.
            List<MaterialItem> tmpContainer = new List<MaterialItem>(3);
            if (IsNotNullSetting(item1) && count1 > 0) {
                tmpContainer.Add(CreateMaterialItem(item1, count1));
            }
            if (IsNotNullSetting(item2) && count2 > 0) {
                tmpContainer.Add(CreateMaterialItem(item2, count2));
            }
            if (IsNotNullSetting(item3) && count3 > 0) {
                tmpContainer.Add(CreateMaterialItem(item3, count3));
            }
            // An empty result is still a non-null array, so a row with no usable slots is cached
            // too and not rebuilt on each call.
            m_cache_AryMaterialItem = new MaterialItem[tmpContainer.Count];
            tmpContainer.CopyTo(m_cache_AryMaterialItem);
        }
        return m_cache_AryMaterialItem;
    }
    /// <summary>
    /// Any non-null reference counts as a configured slot.
    /// </summary>
    private bool IsNotNullSetting(object iObject)
    {
        return iObject != null ? true : false;
    }
    private MaterialItem CreateMaterialItem(ItemData iItemData, int iReqAmount)
    {
        return new MaterialItem() { Material = iItemData, ReqAmount = iReqAmount };
    }

    /// <summary>
    /// Pairs one material item with the quantity required of it.
    /// </summary>
    public class MaterialItem
    {
        public ItemData Material;
        public int ReqAmount;
    }

}
