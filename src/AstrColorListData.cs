/*
 * Loads colour slot rows from settings text into AstrColorListData records.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines, reads the header and gets field
 * infos from Utility, then hands each later line to SetField. SetField splits the line on the
 * project's field splitter and assigns each cell to a field by its column index. A cell that fails
 * to parse is logged, its field keeps its default, and the row is still added to the result.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// One colour slot row; the two sbyte fields accept only -128 to 127.
/// </summary>
public class AstrColorListData
{
    public int colorGroup;
    public sbyte astrolabeLV;
    public sbyte slotSeriesNumber;
    public int colorOfSlot;

    public AstrColorListData()
    {
    }

        #region static function

        /// <summary>
        /// The header line is skipped; each following line becomes one colour entry in file order.
        /// No lines at all makes reading the header throw.
        /// </summary>
        public static AstrColorListData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
        {
            List<AstrColorListData> list_instance = new List<AstrColorListData>();
            string[] textLineAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
            string[] fieldNames = textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            // The header is split a second time here, so fieldNames and the array given to the
            // field check hold the same names.
            System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AstrColorListData), textLineAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            // Starting at 1 skips the header, so text with only a header line returns an empty
            // array.
            for (int i = 1; i < textLineAry.Length; i++)
            {
                AstrColorListData instance = new AstrColorListData();
                SetField(ref instance, fieldNames, fieldInfos, textLineAry[i]);
                list_instance.Add(instance);
            }
            return list_instance.ToArray();
        }
        /// <summary>
        /// Columns map by position: 0 colorGroup, 1 astrolabeLV, 2 slotSeriesNumber, 3 colorOfSlot.
        /// </summary>
        private static void SetField(ref AstrColorListData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
        {
            // Split takes each character of the splitter string as a separate separator, so a
            // splitter of two characters breaks the line at either one of them.
            string[] tokenStrAry = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
            for (int i_tokenIdx = 0; i_tokenIdx < tokenStrAry.Length; i_tokenIdx++)
            {
                // A row with fewer than four cells logs nothing. For example, a row of two cells
                // sets colorGroup and astrolabeLV and leaves slotSeriesNumber and colorOfSlot at
                // 0.
                switch (i_tokenIdx)
                {
                    case 0:/*colorGroup*/
                        try
                        {
                            ref_obj.colorGroup = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AstrColorListData , field：colorGroup , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 1:/*astrolabeLV*/
                        try
                        {
                            // A value such as 200 overflows sbyte; the error is logged and the
                            // field stays 0.
                            ref_obj.astrolabeLV = sbyte.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AstrColorListData , field：astrolabeLV , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 2:/*slotSeriesNumber*/
                        try
                        {
                            // Because sbyte is signed, a cell such as -5 parses to -5. A cell of
                            // 128 or more throws, is logged, and leaves the field at 0.
                            ref_obj.slotSeriesNumber = sbyte.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AstrColorListData , field：slotSeriesNumber , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    case 3:/*colorOfSlot*/
                        try
                        {
                            // colorOfSlot is an int, so any value that int.Parse accepts is kept
                            // without range checks.
                            ref_obj.colorOfSlot = int.Parse(tokenStrAry[i_tokenIdx]);

                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.LogErrorFormat("excel：AstrColorListData , field：colorOfSlot , value = {0} , Error：{1}", tokenStrAry[i_tokenIdx].ToString(), e.ToString());
                        }
                        break;
                    // Runs once for each cell past the fourth. A six-cell row logs two errors but
                    // keeps the values of its first four cells.
                    default://數量不正確
                        UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                        break;
                }
            }
        }

        #endregion

        #region 一般方法

        /// <summary>
        /// Always returns an empty string whatever the row holds.
        /// </summary>
        public string GetSlotResourceName()
        {
            return string.Empty;
        }

        #endregion
}
