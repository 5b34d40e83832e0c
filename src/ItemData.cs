/*
 * Holds one item definition loaded from a settings table and derives display values from it.
 * InstantiateObjBySwitchCaseEnumAll turns the header and each data line into ItemData objects
 * through SetField. SetField parses ids and numbers, stores text columns, and translates the
 * LanguageCheck ones outside zhtw. After loading, the Is* helpers classify an item by fixed
 * itemIDs or by comparing useType with eItemUseType, and GetStars and GetQuality decode the
 * quality number and cache it. SetMaterial_ExceedEq attaches an ItemMateiralData, which
 * IsMaterial_ExceedEq reports on.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class ItemData
{
	public int itemID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string name;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string itemDescription;
	public sbyte useType;
	public sbyte quality;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string iconAssetID;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string uiAssetID;
	public int soldPrice;

	#region ItemMateiralData
	/// <summary>
	/// Null until SetMaterial_ExceedEq is called; IsMaterial_ExceedEq only tests it against null.
	/// </summary>
	private ItemMateiralData m_mateiral_ExceedEq;
	#endregion

	#region InstantiateObjBySwitchCaseEnumAll
	/// <summary>
	/// Uses the same header-then-rows load as the other settings classes; text with no lines throws
	/// on lines[0].
	/// </summary>
	public static ItemData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<ItemData> tList_ItemData = new List<ItemData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// checkFieldNames and get FieldInfos
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ItemData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// create all objects
		for (int i = 1; i < lines.Length; i++)
		{
			ItemData t_ItemData = new ItemData();
			SetField(ref t_ItemData, fieldNames, fieldInfos, lines[i]);
			tList_ItemData.Add(t_ItemData);
		}
		return tList_ItemData.ToArray();
	}

	/// <summary>
	/// Eight columns by position, itemID through soldPrice; each token beyond index 7 logs a
	/// mismatch and is ignored.
	/// </summary>
	private static void SetField(ref ItemData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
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
						Debug.LogErrorFormat("excel：ItemData , field：itemID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 1: // name
					try
					{
						ref_obj.name = tokens[iTokenIndex];
						// name and itemDescription carry LanguageCheck: outside zhtw the raw token
						// is replaced by its translation, unless it is NULL in any case or -1.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：name , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 2: // itemDescription
					try
					{
						ref_obj.itemDescription = tokens[iTokenIndex];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.itemDescription = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：itemDescription , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 3: // useType
					try
					{
						// sbyte.Parse accepts only -128 to 127; a value such as 200 throws
						// OverflowException, which is logged, and useType stays 0.
						ref_obj.useType = sbyte.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：useType , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 4: // quality
					try
					{
						ref_obj.quality = sbyte.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：quality , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 5: // iconAssetID
					try
					{
						ref_obj.iconAssetID = tokens[iTokenIndex];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							// The scan translates only when the matching FieldInfo has
							// LanguageCheckAttribute; the AssetIDCheck marking on iconAssetID does
							// not trigger it.
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.iconAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：iconAssetID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 6: // uiAssetID
					try
					{
						ref_obj.uiAssetID = tokens[iTokenIndex];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
						}
						else
						{
							var customAttributes = Attribute.GetCustomAttributes(iFieldInfos[iTokenIndex]);
							foreach (var item in customAttributes) {
								if (tokens[iTokenIndex].ToUpper().Equals("NULL") || tokens[iTokenIndex].ToUpper().Equals("-1"))
								{
									continue;
								}
								if (item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.uiAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[iTokenIndex]);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：uiAssetID , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				case 7: // soldPrice
					try
					{
						ref_obj.soldPrice = int.Parse(tokens[iTokenIndex]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：ItemData , field：soldPrice , value = {0} , Error：{1}", tokens[iTokenIndex].ToString(), ex.ToString());
					}
					break;
				default:
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
	#endregion

	/// <summary>
	/// Compares the stored sbyte with the enum's integer value, so useType must hold exactly that
	/// number.
	/// </summary>
	private bool IsSameUseType(eItemUseType ieItemUseType)
	{
		return useType == (int)ieItemUseType;
	}

	#region Quality、Stars Method

	#region variable

	/// <summary>
	/// -1 marks a cache as not yet computed; a computed negative result looks the same, so it is
	/// recomputed on every call.
	/// </summary>
	private sbyte m_cach_star = -1;
	private sbyte m_cach_quality = -1;
	#endregion

	/// <summary>
	/// Stars are the last decimal digit of quality plus one: quality 23 gives 23 % 10 = 3, so 4
	/// stars, and quality 7 gives 8.
	/// </summary>
	public sbyte GetStars()
	{
		if (m_cach_star < 0)
		{
			m_cach_star = (sbyte)((quality % 10) + 1);
		}
		return m_cach_star;
	}

	/// <summary>
	/// Role pieces take their quality from RPSUtility conversions of this item. Other items drop
	/// the last digit of quality, the digit that GetStars uses.
	/// </summary>
	public sbyte GetQuality()
	{
		if (m_cach_quality < 0)
		{
			if (IsRolePieces())
			{
				m_cach_quality = (sbyte)RPSUtility.Convert.GeteQualityTypeBy(RPSUtility.Convert.ToQualification(this));
			}
			else
			{
				// Example: quality 23 becomes '23', then Substring(0, 1) = '2', giving 2. A single
				// digit such as 5 keeps the whole string, because the length is clamped to at
				// least 1, giving 5.
				var v_convertToChar = quality.ToString();
				m_cach_quality = sbyte.Parse(v_convertToChar.Substring(0, Mathf.Max(v_convertToChar.Length - 1, 1)));
			}
		}
		return m_cach_quality;
	}
	#endregion

	/// <summary>
	/// Compares against a fixed item id; IsCoin and IsEnergy below follow the same form with their
	/// own ids.
	/// </summary>
	public bool IsDiamond()
	{
		return itemID == 200000001;
	}

	public bool IsCoin()
	{
		return itemID == 200000050;
	}

	public bool IsEnergy()
	{
		return itemID == 200000002;
	}

	public bool IsSelectedSelfType()
	{
		return IsSameUseType(eItemUseType.SelectedSelf);
	}

	public bool IsRolePieces()
	{
		return IsSameUseType(eItemUseType.rolePieces);
	}

	public bool IsEquipPieces()
	{
		return IsSameUseType(eItemUseType.pieces);
	}

	/// <summary>
	/// Both the open and the SelectedSelf use types count as openable.
	/// </summary>
	public bool IsCanOpen()
	{
		return IsSameUseType(eItemUseType.open) || IsSelectedSelfType();
	}

	/// <summary>
	/// 是否為寶石類型 [暫時保留這命名方式]
	/// </summary>
	/// <returns></returns>
	public bool IsGemType()
	{
		return IsSameUseType(eItemUseType.Gem);
	}

	/// <summary>
	/// Returns false for a null argument instead of throwing; otherwise only the two itemIDs are
	/// compared.
	/// </summary>
	public bool IsBounsItem(ItemData iItemSetting)
	{
		if (iItemSetting == null)
		{
			return false;
		}
		return itemID == iItemSetting.itemID;
	}

	#region ReborderSpLine

	/// <summary>
	/// Casts the cached GetQuality value, so it follows the role-piece and digit rules there.
	/// </summary>
	public eQualityTypeData eQuality
	{
		get
		{
			return (eQualityTypeData)GetQuality();
		}
	}
	#endregion

	#region ItemMateiralData

	public bool IsMaterial_ExceedEq()
	{
		return m_mateiral_ExceedEq != null;
	}

	public void SetMaterial_ExceedEq(ItemMateiralData iItemMateiral)
	{
		m_mateiral_ExceedEq = iItemMateiral;
	}
	#endregion
}
