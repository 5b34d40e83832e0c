/*
 * Turns a delimited settings text into DrawMachineData objects: the first line is a header of
 * field names and each later line becomes one object. InstantiateObjBySwitchCaseEnumAll splits off
 * the header, gets FieldInfo entries for it, then hands each row to SetField. SetField splits the
 * row into cells and uses each cell's position to pick the field it fills. Int cells go through
 * int.Parse, int[] cells are split again by the array splitter, and string cells are stored raw
 * and then, unless the language is zhtw, may be translated through LanguageModule. Any cell that
 * fails is logged and skipped, so one bad cell never stops the row or the table.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One row of the machine table. SetField fills fields by column position, and cases 0 to 31 follow
/// the declaration order below, so a new or moved field needs its case number changed to match.
/// </summary>
public class DrawMachineData
{
    public int                                drawMachineID; // int , machineID
    /// <summary>
    /// Loading never reads this column: case 1 sets the field to null whatever the cell holds.
    /// </summary>
    public DrawMachineGroupData               drawMachineGroupID; // DrawMachineGroupData , DrawMachineGroupData 編號
    public int                                groupTopCap; // int , 機台群組達標次數上限(1~N次：N>1代表有限制，>1時需至少與達標製量額度的行數相同)
    public int                                drawPlanBSwitch; // int , 機台群A/B計次切換(0:機台群A | 1:機台群B)
    public int                                machineType; // int , 機台類型(1:神秘 2:商品)
    /// <summary>
    /// SetField's int[] branch parses numbers without looking at attributes, so this LanguageCheck
    /// attribute does not affect how featureList is loaded.
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public int[]                              featureList; // int[] , 機台吃東西時的特殊效果(1:看吃特效加抽數 2:看機台得到產品 3:是否計算為數值衰退次數 4:是否取消抽滿機機制儘速轉)
    public int                                drawSinglePhase1; // int , 機台產品消耗階段設定值1(0:無限制次數顯示一般的抽一次、抽十次 | ！0:顯示抽N次, , 比如：耗用機數量為3,而此字段值為4,則只有抽一次.抽十次按鈕)
    public int                                drawSinglePhase2; // int , 機台產品消耗階段設定值2
    public int                                drawSinglePhase3; // int , 機台產品消耗階段設定值3
    public int                                phase3UpperBound; // int , 機台產品消耗上限
    public int                                drawTenReward; // int , 計數獎勵類型(0:不啟用 1:計數獎勵)
    /// <summary>
    /// Like the other ItemData fields, case 11 sets this to null and does not use the cell text.
    /// </summary>
    public ItemData                           drawGainBonusA; // ItemData , 計數獎勵A
    public int                                drawBonusAmountA; // int , 抽數達此數量即獲得A獎勵物
    /// <summary>
    /// Column 13 is translated because of this attribute, except under zhtw or when the cell reads
    /// NULL or -1.
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             drawBonusTipA; // string , 機台獎勵A文字
    public ItemData                           drawGainBonusB; // ItemData , 計數獎勵B
    public int                                drawBonusAmountB; // int , 抽數達此數量即獲得B獎勵物
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             drawBonusTipB; // string , 機台獎勵B文字
    /// <summary>
    /// Set to null by case 17 without using the cell, as with drawCoinPlanA, drawCoin0PlanB and
    /// drawCoinPlanB.
    /// </summary>
    public ItemData                           drawCoin0PlanA; // ItemData , 動態產品消耗(1)
    public int                                drawRequire0PlanA; // int , 動態數量(1)
    public ItemData                           drawCoinPlanA; // ItemData , 產品消耗(A)
    public int                                drawRequirePlanA; // int , 產品消耗數量(A)
    public int                                drawTimesPlanA; // int , 保證機制(最低次數)(A)
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             drawGuaranteeTipPlanA; // string , 保證機制(文字)(A)
    /// <summary>
    /// int.Parse accepts a leading minus sign, so a cell of -1 loads as -1 here.
    /// </summary>
    public int                                drawFreeTimes; // int , 免費抽獎機制 , 免費機制抽取次數,對應後台設定：次數為1-10,決定固定一次為單抽還是10抽則寫1,決定消耗為任意一次寫-1
    /// <summary>
    /// A cell that fails to parse also leaves 0 here, so after loading a real 0 and a bad cell look
    /// the same.
    /// </summary>
    public int                                drawFreeTimesCD; // int , 免費機制CD , 後台欄位顯示兩次刷新時間間隔（但同時也必須給予抽數限制才會生效,若要無限次數則寫0） //設定「0」為關閉免費機制
    public ItemData                           drawCoin0PlanB; // ItemData , 動態消耗(1)
    public int                                drawRequire0PlanB; // int , 動態數量(1)
    public ItemData                           drawCoinPlanB; // ItemData , 消耗(B)
    public int                                drawRequirePlanB; // int , 消耗數量(1)
    public int                                drawTimesPlanB; // int , 抽數累積數量(B)
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             drawGuaranteeTipPlanB; // string , 保證機制(文字)(B)
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string                             gCDrawTip; // string , 機台群B限定免費次數提示文字(剩餘次數/詳情內容)
    /// <summary>
    /// Builds one object per data line, in file order, and returns them as an array. Header-only
    /// text returns an empty array. Rows whose cells fail are still added, with the bad fields left
    /// at their defaults.
    /// </summary>
    public static DrawMachineData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<DrawMachineData> iDataAll = new List<DrawMachineData>();
        // If the parsed text has no lines at all, all_lines[0] below throws
        // IndexOutOfRangeException, and nothing in this method catches it.
        string[] all_lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // 2017/09/04 修改為與橫向TAB一致
        string[] iFieldNames = all_lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // SetField indexes this array by column number when it checks a string column's
        // attributes. Its entries must therefore follow the header order, or a string column would
        // read another field's attributes.
        FieldInfo[] iInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DrawMachineData), all_lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        // Starts at 1 to skip the header line.
        for (int iForLine = 1; iForLine < all_lines.Length; iForLine++)
        {
            DrawMachineData iObj = new DrawMachineData();
            // SetField fills the new object in place, and the object is added to the list even if
            // some of its cells failed.
            SetField(ref iObj, iFieldNames, iInfos, all_lines[iForLine]);
            iDataAll.Add(iObj);
        }
        return iDataAll.ToArray();
    }
    /// <summary>
    /// Fills one object from one data line. It reads cells left to right and dispatches each one on
    /// its index alone. Every case catches its own exceptions, so a failed cell is logged with the
    /// field name and raw text and the next cell is still processed. iFieldInfos supplies the
    /// attribute lookup for string columns.
    /// </summary>
    private static void SetField(ref DrawMachineData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // A row with fewer cells than fields leaves the trailing fields at their defaults: 0 for
        // int and null for strings, arrays and references.
        string[] iTokenStrSplits = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < iTokenStrSplits.Length; i++)
        {
            // Only the cell's position chooses the target field; the header names play no part
            // here.
            switch (i)
            {
                // int
                case 0:
                    {
                        // Every int case follows this pattern. An empty cell, non-numeric text or
                        // a value beyond the int range makes int.Parse throw. The catch logs it
                        // and the field stays 0.
                        try{
                            ref_obj.drawMachineID = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawMachineID , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // DrawMachineGroupData
                case 1:
                    {
                        try
                        {
                            // The cell is ignored and the group reference is always set to null
                            // here.
                            ref_obj.drawMachineGroupID = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawMachineGroupID , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;    
                // int
                case 2:
                    {
                        try{
                            ref_obj.groupTopCap = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：groupTopCap , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 3:
                    {
                        try{
                            ref_obj.drawPlanBSwitch = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawPlanBSwitch , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 4:
                    {
                        try{
                            ref_obj.machineType = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：machineType , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int[]
                case 5:
                    {
                        try{
                            // A cell of three parts joined by the array splitter gives a
                            // three-element array. If any part fails to parse, including an empty
                            // cell that splits into a single empty string, the jump to catch skips
                            // the assignment below. featureList then stays null rather than half
                            // filled.
                            string[] iSplits = iTokenStrSplits[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                            int[] iDataArr = new int[iSplits.Length];
                            for (int j = 0; j < iSplits.Length; j++)
                            {
                                iDataArr[j] = int.Parse(iSplits[j]);
                            }
                            ref_obj.featureList = iDataArr;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：featureList , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 6:
                    {
                        try{
                            ref_obj.drawSinglePhase1 = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawSinglePhase1 , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 7:
                    {
                        try{
                            ref_obj.drawSinglePhase2 = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawSinglePhase2 , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 8:
                    {
                        try{
                            ref_obj.drawSinglePhase3 = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawSinglePhase3 , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 9:
                    {
                        try{
                            // Parsed on its own, like the three phase values before it; nothing
                            // here checks it against them.
                            ref_obj.phase3UpperBound = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：phase3UpperBound , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 10:
                    {
                        try{
                            ref_obj.drawTenReward = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawTenReward , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // ItemData
                case 11:
                    {
                        try{
// Cell text unused; the field is set to null, matching the other ItemData columns.
ref_obj.drawGainBonusA = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawGainBonusA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 12:
                    {
                        try{
                            ref_obj.drawBonusAmountA = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawBonusAmountA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 13:
                    {
                        try{
                            // The raw cell is stored first, so it stays in place when translation
                            // is skipped below or when the conversion call throws.
                            ref_obj.drawBonusTipA = iTokenStrSplits[i];
								// Under zhtw this break leaves the switch from inside the try, so
								// the raw text is kept and the loop goes on to the next column.
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            // Reads the attributes of the FieldInfo at this column's index, so
                            // translation depends on that array lining up with the columns.
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                // A cell reading NULL in any letter case, or -1, keeps its raw
                                // text. The check sits inside the loop, so it is repeated for each
                                // attribute.
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                // The type comparison is exact, so only LanguageCheckAttribute
                                // itself, not a subclass, triggers the conversion.
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.drawBonusTipA = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            // If the conversion call throws, the raw text assigned above remains
                            // in the field.
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawBonusTipA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // ItemData
                case 14:
                    {
                        try{
ref_obj.drawGainBonusB = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawGainBonusB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 15:
                    {
                        try{
                            ref_obj.drawBonusAmountB = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawBonusAmountB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 16:
                    {
                        try{
                            // Same steps as column 13, applied to the B bonus text.
                            ref_obj.drawBonusTipB = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.drawBonusTipB = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawBonusTipB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // ItemData
                case 17:
                    {
                        try{
ref_obj.drawCoin0PlanA = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawCoin0PlanA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 18:
                    {
                        try{
                            ref_obj.drawRequire0PlanA = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawRequire0PlanA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // ItemData
                case 19:
                    {
                        try{
ref_obj.drawCoinPlanA = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawCoinPlanA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 20:
                    {
                        try{
                            ref_obj.drawRequirePlanA = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawRequirePlanA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 21:
                    {
                        try{
                            ref_obj.drawTimesPlanA = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawTimesPlanA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 22:
                    {
                        try{
                            // Column 22 is translated on the same terms as the other tip strings.
                            ref_obj.drawGuaranteeTipPlanA = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.drawGuaranteeTipPlanA = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawGuaranteeTipPlanA , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 23:
                    {
                        try{
                            ref_obj.drawFreeTimes = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawFreeTimes , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 24:
                    {
                        try{
                            ref_obj.drawFreeTimesCD = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawFreeTimesCD , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // ItemData
                case 25:
                    {
                        try{
ref_obj.drawCoin0PlanB = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawCoin0PlanB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 26:
                    {
                        try{
                            ref_obj.drawRequire0PlanB = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawRequire0PlanB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // ItemData
                case 27:
                    {
                        try{
ref_obj.drawCoinPlanB = null;
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawCoinPlanB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 28:
                    {
                        try{
                            ref_obj.drawRequirePlanB = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawRequirePlanB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // int
                case 29:
                    {
                        try{
                            ref_obj.drawTimesPlanB = int.Parse(iTokenStrSplits[i]);
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawTimesPlanB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 30:
                    {
                        try{
                            // Column 30 is handled the same way as the plan A guarantee text.
                            ref_obj.drawGuaranteeTipPlanB = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.drawGuaranteeTipPlanB = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：drawGuaranteeTipPlanB , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;
                // string
                case 31:
                    {
                        try{
                            // Column 31 is the last declared case; any cell after it falls into
                            // default.
                            ref_obj.gCDrawTip = iTokenStrSplits[i];
								if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) // zh-tw 表示為原文則不用轉翻譯
									break;
                            foreach (Attribute objAttrib in Attribute.GetCustomAttributes(iFieldInfos[i])) // 取得該欄位有哪些attributes
                            {
                                if (iTokenStrSplits[i].ToUpper().Equals("NULL") || iTokenStrSplits[i].ToUpper().Equals("-1"))
                                    continue;
                                if (objAttrib.GetType() == typeof(LanguageCheckAttribute))
                                {
                                    //*** 客戶文本為 _language ，進行轉換操作 ***
                                    ref_obj.gCDrawTip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(iTokenStrSplits[i]);
                                }
                            }
                        }catch(Exception ex){
                            Debug.LogErrorFormat("excel：DrawMachineData , field：gCDrawTip , value = {0} , Error：{1}", iTokenStrSplits[i].ToString(), ex.ToString());
                        }
                    }
                    break;

                // Reached once for every cell past column 31. A row of 34 cells logs this error
                // twice, and the extra cells are otherwise ignored.
                default: // 欄位數量大於程式宣告的數量
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
}
