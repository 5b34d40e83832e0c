/*
 * Turns delimited table text into an array of PlayerLevelData rows.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines and treats the first line as the
 * header, which it uses to fetch FieldInfo objects. It then builds one object per remaining line
 * by handing that line to SetField. SetField splits the line into columns and assigns each one by
 * its position, parsing ints and one int array. A cell that fails to parse is logged and skipped,
 * so it does not stop the rest of the row or the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// table:PlayerLevel, rows:玩家角色等級
/// </summary> [Serializable]
public class PlayerLevelData
{
	//************************* csv motherFileds *************************
	/// <summary>
	/// field:playerLV type:int 
	/// </summary>
	public int		playerLV;
									/// <summary>
	/// field:playerEXPSum type:int 
	/// </summary>
	public int		playerEXPSum;
									/// <summary>
	/// field:maxEnergy type:int 
	/// </summary>
	public int		maxEnergy;
									/// <summary>
	/// field:energyFeedback type:int 
	/// </summary>
	public int		energyFeedback;
									/// <summary>
	/// field:roleLVMax type:int 
	/// </summary>
	public int		roleLVMax;
									/// <summary>
	/// field:allowSystem1 type:int[] 
	/// </summary>
	public int[]		allowSystem1;
									/// <summary>
	/// field:coinBuyAmount type:int 
	/// </summary>
	public int		coinBuyAmount;
						//************************** Methods **************************
	
//# constructor
    public PlayerLevelData() { }

//# === Mapping - table field to class field ===
    //使用連點設置值
    public static PlayerLevelData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
List<PlayerLevelData> tempList = new List<PlayerLevelData>();
        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();

        // Split on ToCharArray treats each character of the splitter setting as its own delimiter,
        // and empty pieces are kept, so two delimiters in a row still count as a column.
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(PlayerLevelData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        for (int i = 1; i < lines.Length; i++)
        {
            PlayerLevelData newObj = new PlayerLevelData();
            // SetField fills this fresh object in place, and the object is added even if some of
            // its cells failed, with those fields left at 0 or null.
            SetField(ref newObj, fieldNames, fieldInfos, lines[i]);
            tempList.Add(newObj);
        }

        return tempList.ToArray();
    }

    /// <summary>
    /// Maps tokens to fields purely by column index, not by header name, so table columns must stay
    /// in this order: playerLV, playerEXPSum, maxEnergy, energyFeedback, roleLVMax, allowSystem1,
    /// coinBuyAmount. A row with fewer tokens leaves the later fields at their defaults.
    /// </summary>
    static void SetField(ref PlayerLevelData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

//# === field table switch-case mapping ===
                for (int i = 0; i < tokens.Length; i++)
        {
            switch (i)
            {
                case 0 :
                    try {
                        // int.Parse throws on empty, non-numeric or out-of-range text such as ""
                        // or "2147483648". The catch logs the raw value, playerLV stays 0, and the
                        // loop moves on to column 1.
                        ref_obj.playerLV = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：playerLV , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 1 :
                    try {
                        ref_obj.playerEXPSum = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：playerEXPSum , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 2 :
                    try {
                        ref_obj.maxEnergy = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：maxEnergy , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 3 :
                    try {
                        ref_obj.energyFeedback = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：energyFeedback , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 4 :
                    try {
                        ref_obj.roleLVMax = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：roleLVMax , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 5 :
                    try {                                            
                        // The cell is split again with the array splitter, so pieces "3", "5", "8"
                        // give {3, 5, 8}. If any piece fails, for example an empty cell that
                        // yields one empty piece, the assignment below is skipped and allowSystem1
                        // stays null.
                        string[] tempSplits = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        int[] tempArray = new int[tempSplits.Length];
                        for (int k = 0; k < tempSplits.Length; k++)
                        {
                            tempArray[k] = int.Parse(tempSplits[k]);
                        }
                        ref_obj.allowSystem1 = tempArray;
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：allowSystem1 , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                case 6 :
                    try {
                        ref_obj.coinBuyAmount = int.Parse(tokens[i]);
                    } catch (System.Exception e) {
                        Debug.LogErrorFormat("excel：PlayerLevelData , field：coinBuyAmount , value = {0} , Error：{1}",tokens[i].ToString(), e.ToString());
                    }
                    break;
                
                default:
                    // Reached once for every token past index 6, so a row with nine tokens logs
                    // this error twice and its extra values are dropped.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }

    }
    
}
