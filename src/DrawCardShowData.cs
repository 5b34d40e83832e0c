/*
 * Loads draw-result display rules from a delimited settings table and uses them to decide whether
 * drawn cards are shown as a lower rarity, how many are, and by how many tiers. Parsing follows
 * the same header-then-rows path as the other tables, with SetField assigning six columns by
 * position. IsFakeResult, GetCountToFake and ToFake each take their own roll and walk a chance
 * threshold or cumulative list, so callers combine the three calls themselves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VALMEMEX_ProjectSettings = RPS_ProjectSettings;
using VALMEMEXUtility = RPSUtility;

/// <summary>
///抽卡結果表格：
///0.出現張數
///	1.是否出現假結果
///	2.出現假結果張數機率
///	3.向下降幾階的機率
/// </summary>
public class DrawCardShowData {
	public DrawCardShowData() { }
	public int amount;
	public int maskChance;
	public int[] maskAmountChance;
	public int down1Chance;
	public int down2Chance;
	public int down3Chance;

	/// <summary>
	/// 以switch case寫法生成excel解析EnumAll，速度快，但新增欄位後必須重新生成這個解析。
	/// </summary>
	public static DrawCardShowData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		List<DrawCardShowData> dataList = new List<DrawCardShowData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(VALMEMEX_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(DrawCardShowData), lines[0].Split(VALMEMEX_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

		for(int i = 1 ; i < lines.Length ; i++) {
			DrawCardShowData tmp_data = new DrawCardShowData();
			DrawCardShowData.SetField(ref tmp_data, fieldNames, fieldInfos, lines[i]);
			dataList.Add(tmp_data);
		}
		return dataList.ToArray();
	}
	/// <summary>
	/// 以Switch case方法設定欄位值。iAllDataLines[0]為欄位名稱。速度快。
	/// </summary>
	private static void SetField(ref DrawCardShowData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine) {
		string[] tokens = iTokenStrOneLine.Split(VALMEMEX_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for(int i = 0 ; i < tokens.Length ; i++) {
			switch(i) {
				case 0://amount
					try {
						ref_obj.amount = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DrawCardShowData , field：amount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1://maskChance
					try {
						ref_obj.maskChance = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DrawCardShowData , field：maskChance , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2://maskAmountChance
					try {
						// If any piece fails to parse, the whole list is dropped and
						// maskAmountChance stays null, which GetCountToFake then cannot index.
						string[] mArray = tokens[i].Split(VALMEMEX_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] tmpArray = new int[mArray.Length];
						for(int index = 0 ; index < mArray.Length; index++) { tmpArray[index] = int.Parse(mArray[index]); }
						ref_obj.maskAmountChance = tmpArray;
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DrawCardShowData , field：maskAmountChance , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 3://down1Chance
					try {
						ref_obj.down1Chance = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DrawCardShowData , field：down1Chance , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 4://down2Chance
					try {
						ref_obj.down2Chance = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DrawCardShowData , field：down2Chance , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 5://down3Chance
					try {
						ref_obj.down3Chance = int.Parse(tokens[i]);
					} catch(Exception e) {
						Debug.LogErrorFormat("excel：DrawCardShowData , field：down3Chance , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				// This runs once for each token past the sixth, while the first six columns still
				// load.
				default: Debug.LogError("資料數量與欄位數量不符"); break;
			}
		}
	}

	/// <summary>
	/// 取得1~100亂數
	/// </summary>
	/// <returns></returns>
	private int GetRandomInHundred() {
		// Every roll in this class goes through here, so IsFakeResult, GetCountToFake and ToFake
		// each draw a fresh number. IsFakeResult succeeds when that number is at most maskChance
		// after conversion by TENMILLToPercent.
		return VALMEMEXUtility.Logic.GetRandomInHundred();
	}
	/// <summary>
	/// 回傳是否為假結果
	/// </summary>
	public bool IsFakeResult() {
		//從此excel生產機率：「1萬分之1」
		return GetRandomInHundred() <= VALMEMEXUtility.Convert.TENMILLToPercent(maskChance);
	}
	/// <summary>
	/// 出現幾張為假結果：回傳1~4
	/// </summary>
	public int GetCountToFake() {
		// Walks a running total of maskAmountChance. With amount 4 and chances {50,30,15,5}, a
		// roll of 60 passes 50, reaches 80 at i = 1 and returns 2. A roll above the total returns
		// 0, and the result never exceeds amount. Entries past the list's end add nothing. A
		// non-empty maskAmountChance is required.
		int mRandomIndex = GetRandomInHundred();
		int cumulative = maskAmountChance[0];
		int i = 0;
		while(i < amount) {
			if(mRandomIndex <= cumulative) {
				//假結果張數為i+1
				return i + 1;
			}
			i++;
			if(i < maskAmountChance.Length) { cumulative += maskAmountChance[i]; }
		}
		return 0;
	}

	/// <summary>
	/// Built once from the three down chances on first use; later changes to those fields are not
	/// picked up.
	/// </summary>
	private int[] m_arr_DownChance;
	private int[] Arr_DownChance {
		get {
			if(m_arr_DownChance == null) {
				m_arr_DownChance = new int[] { down1Chance, down2Chance, down3Chance };
			}
			return m_arr_DownChance;
		}
	}
	/// <summary>
	/// 變形為假結果
	/// </summary>
	public eRear ToFake(eRear ieRear) {
		// Only SSR, LR and UR are demoted; any other rarity falls through and is returned
		// unchanged.
		switch(ieRear) {
			case eRear.SSR:
			case eRear.LR:
			case eRear.UR:
				//假結果：依照機率衰退1，2，3階
				int mRandomIndex = GetRandomInHundred();
				// This is the same running-total walk over the down chances. With {60,30,10}, a
				// roll of 75 passes 60, reaches 90 at i = 1 and drops two tiers by subtracting 2
				// from the enum value. A roll above the sum leaves the loop and returns the input
				// rarity.
				int cumulative = Arr_DownChance[0];
				int i = 0;
				while(i < Arr_DownChance.Length) {
					if(mRandomIndex <= cumulative) {
						return CheckLessRear((int)ieRear - (i + 1));
					}
					i++;
					if(i < Arr_DownChance.Length) { cumulative += Arr_DownChance[i]; }
				}
				break;
		}
		return ieRear;
	}
	//檢查假結果階數不可低於SR
	private eRear CheckLessRear(int iRear) {
		// eRear comparison uses underlying integer values, so any result below SR, including a
		// value with no named member, is raised to SR.
		eRear tmpRear = (eRear)iRear;
		if(tmpRear.CompareTo(eRear.SR) < 0) {
			tmpRear = eRear.SR;
		}
		return tmpRear;
	}
}
