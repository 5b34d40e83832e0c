/*
 * Loads compose-book rows from a settings text table and answers questions about their material
 * slots. Loading reads the header, then turns each row into an object: itemID and the two amounts
 * are parsed as int, while the three ItemData columns are set to null without reading their
 * tokens. The query methods check which of the two material slots holds an ItemData. For a row
 * with exactly one filled slot they return that slot's item and amount and cache the answer in
 * private fields.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class ItemComposeBookData
{
	public int itemID;
	public ItemData materialID1;
	public int materialAmount1;
	public ItemData materialID2;
	public int materialAmount2;
	public ItemData outputTargetItem;

	#region InstantiateObjBySwitchCaseEnumAll
	public static ItemComposeBookData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ItemComposeBookData> tList_ItemComposeBookData = new List<ItemComposeBookData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// checkFieldNames and get FieldInfos
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ItemComposeBookData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// create all objects
		for (int i = 1; i < lines.Length; i++)
		{
			ItemComposeBookData t_ItemComposeBookData = new ItemComposeBookData();
			SetField(ref t_ItemComposeBookData, fieldNames, fieldInfos, lines[i]);
			tList_ItemComposeBookData.Add(t_ItemComposeBookData);
		}
		return tList_ItemComposeBookData.ToArray();
	}

	/// <summary>
	/// Column order is fixed by the case numbers; each token past index 5 logs a count mismatch and
	/// is ignored.
	/// </summary>
	private static void SetField(ref ItemComposeBookData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		for (int iTokenIndex = 0; iTokenIndex < tokens.Length; iTokenIndex++)
		{
			switch (iTokenIndex)
			{
				case 0: // itemID
					try
					{
						ref_obj.itemID = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemComposeBookData , field：itemID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 1: // materialID1
					try
					{
						// The token for this column is not parsed; the field is set to null, so
						// IsExistComposeItem1 returns false for a freshly loaded row.
						ref_obj.materialID1 = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemComposeBookData , field：materialID1 , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 2: // materialAmount1
					try
					{
						ref_obj.materialAmount1 = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemComposeBookData , field：materialAmount1 , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 3: // materialID2
					try
					{
						ref_obj.materialID2 = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemComposeBookData , field：materialID2 , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 4: // materialAmount2
					try
					{
						ref_obj.materialAmount2 = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemComposeBookData , field：materialAmount2 , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 5: // outputTargetItem
					try
					{
						ref_obj.outputTargetItem = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemComposeBookData , field：outputTargetItem , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
	#endregion

	public bool IsExistComposeItem1()
	{
		return materialID1 != null;
	}

	public bool IsExistComposeItem2()
	{
		return materialID2 != null;
	}

	/// <summary>
	/// True only when both slots are non-null; GetSingleItemSetting and GetSingleItemRequireAmount
	/// log an error for that case.
	/// </summary>
	public bool IsCoupleComposeItem()
	{
		return IsExistComposeItem1() && IsExistComposeItem2();
	}

	/// <summary>
	/// Cache for GetSingleItemSetting; null means not yet resolved, so a null result is worked out
	/// again on every call.
	/// </summary>
	private ItemData m_cache_ItemDataSetting;
	/// <summary>
	/// With one slot filled it returns that slot, preferring materialID1; with neither filled it
	/// returns materialID2, which is null; with both filled it logs an error and returns null.
	/// </summary>
	public ItemData GetSingleItemSetting()
	{
		if (m_cache_ItemDataSetting == null)
		{
			if (!IsCoupleComposeItem())
			{
				m_cache_ItemDataSetting = IsExistComposeItem1() ? materialID1 : materialID2;
			}
			else
			{
				UnityEngine.Debug.LogError("此ItemComposeBookData不是單一道具設定～");
			}
		}
		return m_cache_ItemDataSetting;
	}

	/// <summary>
	/// -1 means not yet computed; a negative amount read from the table is therefore never cached
	/// and is recomputed each call.
	/// </summary>
	private int m_cache_RequireAmount = -1;
	/// <summary>
	/// Example: only materialID2 set and materialAmount2 = 3 returns 3 and caches it. With both
	/// slots filled it logs an error and returns -1 on every call; with neither filled it returns
	/// materialAmount2.
	/// </summary>
	public int GetSingleItemRequireAmount()
	{
		if (m_cache_RequireAmount < 0)
		{
			if (!IsCoupleComposeItem())
			{
				m_cache_RequireAmount = IsExistComposeItem1() ? materialAmount1 : materialAmount2;
			}
			else
			{
				UnityEngine.Debug.LogError("此ItemComposeBookData不是單一道具設定～");
			}
		}
		return m_cache_RequireAmount;
	}
}
