/*
 * Turns a delimited text table into an array of CostumesData objects. The first parsed line is a
 * header, and its split names go to Utility.GetFieldInfos_AndCheckFieldNames_Settings to obtain
 * field metadata. Every later line becomes one object through SetField. SetField splits the line
 * on the project-wide field separator and assigns the tokens by position: it parses the numbers,
 * may pass text columns through LanguageModule, and sets the propertyID column to null. A bad
 * value is logged with Debug.LogErrorFormat and leaves that field at its default, and the load
 * carries on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// SetField fills each public field from the column whose index equals its case number, from
/// costumesID at column 0 to costumesCPBonus at column 16, so changing the column order means
/// changing the case numbers to match.
/// </summary>
public class CostumesData
{
	public int costumesID;

	/// <summary>
	/// Carries the LanguageCheck marker that SetField tests for: outside zhtw, the raw token goes
	/// through LanguageModule's ConvertToTargetLanguage unless it reads NULL or -1.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string name;

	public int belongRoleInfo;

	/// <summary>
	/// Read with SByte.Parse, so only -128 to 127 fit; a token such as 200 overflows, is logged,
	/// and leaves the field at 0.
	/// </summary>
	public SByte qualityStar;

	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string iconID;

	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string assetID;

	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string battleAssetID;

	public int unlockPrice;

	public int unlockCredit0;

	public int unlockPrice0;

	public int unlockCredit1;

	public int unlockPrice1;

	public int productSalesType;

	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string unlockConditon;

	/// <summary>
	/// No text value reaches this field; SetField sets it to null for column 14 whatever the token
	/// says.
	/// </summary>
	public CostumesPropertyData propertyID;

	public int costumesCPBonusPercent;

	public int costumesCPBonus;

	/// <summary>
	/// Needs at least one parsed line, because lines[0] is read as the header without a check; a
	/// header-only table gives an empty array. Rows keep their text order, and every data row
	/// yields an object even if all its tokens fail to parse.
	/// </summary>
	public static CostumesData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<CostumesData> list = new List<CostumesData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// The header is split with the same separator as the data rows, so header names and row
		// tokens line up by index.
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CostumesData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		CostumesData item;
		for (int i = 1; i < lines.Length; ++i)
		{
			// A fresh object per row, so fields missing from a short row keep their defaults (0 or
			// null) instead of values from the previous row.
			item = new CostumesData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	/// <summary>
	/// The token count, not the header, bounds the loop, and the case number picks the target
	/// field. A row with fewer than 17 tokens leaves the rest at their defaults without a log, and
	/// each token past index 16 reaches the default case. iFieldInfos is read at the same index i,
	/// so it must list field infos in column order.
	/// </summary>
	private static void SetField(ref CostumesData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length; ++i)
		{
			switch(i)
			{
			case 0:
			{
				try
				{
					ref_obj.costumesID = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					// The exception is logged and not rethrown, so a bad cell such as abc leaves
					// costumesID at 0 and parsing moves on to the next column.
					Debug.LogErrorFormat("excel：CostumesData , field：costumesID , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 1:
			{
				try
				{
					ref_obj.name = tokens[i];
					// Under zhtw the raw token assigned above is kept; otherwise the attributes on
					// the field info at this column decide whether it is converted.
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
					}
					else
					{
						foreach (Attribute languageCheck in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							// A cell reading NULL or -1, in any letter case, is never converted
							// and keeps the raw token, so a cell reading null stays the string
							// null.
							if (tokens[i].ToUpper().Equals("NULL") == true || tokens[i].ToUpper().Equals("-1") == true) continue;
							// The check matches only the exact LanguageCheckAttribute type. If the
							// conversion throws, the catch below runs and name still holds the raw
							// token.
							if (languageCheck.GetType() == typeof(LanguageCheckAttribute)) ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：name , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 2:
			{
				try
				{
					ref_obj.belongRoleInfo = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：belongRoleInfo , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 3:
			{
				try
				{
					ref_obj.qualityStar = SByte.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：qualityStar , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 4:
			{
				try
				{
					ref_obj.iconID = tokens[i];
					// Only an exact LanguageCheckAttribute converts; iconID, like assetID and
					// battleAssetID, carries AssetIDCheck instead, so when this entry is iconID
					// the token is stored as read.
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
					}
					else
					{
						foreach (Attribute languageCheck in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tokens[i].ToUpper().Equals("NULL") == true || tokens[i].ToUpper().Equals("-1") == true) continue;
							if (languageCheck.GetType() == typeof(LanguageCheckAttribute)) ref_obj.iconID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：iconID , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 5:
			{
				try
				{
					ref_obj.assetID = tokens[i];
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
					}
					else
					{
						foreach (Attribute languageCheck in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tokens[i].ToUpper().Equals("NULL") == true || tokens[i].ToUpper().Equals("-1") == true) continue;
							if (languageCheck.GetType() == typeof(LanguageCheckAttribute)) ref_obj.assetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：assetID , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 6:
			{
				try
				{
					ref_obj.battleAssetID = tokens[i];
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
					}
					else
					{
						foreach (Attribute languageCheck in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tokens[i].ToUpper().Equals("NULL") == true || tokens[i].ToUpper().Equals("-1") == true) continue;
							if (languageCheck.GetType() == typeof(LanguageCheckAttribute)) ref_obj.battleAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：battleAssetID , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 7:
			{
				try
				{
					ref_obj.unlockPrice = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：unlockPrice , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 8:
			{
				try
				{
					ref_obj.unlockCredit0 = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：unlockCredit0 , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 9:
			{
				try
				{
					ref_obj.unlockPrice0 = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：unlockPrice0 , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 10:
			{
				try
				{
					ref_obj.unlockCredit1 = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：unlockCredit1 , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 11:
			{
				try
				{
					ref_obj.unlockPrice1 = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：unlockPrice1 , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 12:
			{
				try
				{
					ref_obj.productSalesType = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：productSalesType , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 13:
			{
				try
				{
					ref_obj.unlockConditon = tokens[i];
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
					}
					else
					{
						foreach (Attribute languageCheck in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tokens[i].ToUpper().Equals("NULL") == true || tokens[i].ToUpper().Equals("-1") == true) continue;
							if (languageCheck.GetType() == typeof(LanguageCheckAttribute)) ref_obj.unlockConditon = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：unlockConditon , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 14:
			{
				try
				{
					ref_obj.propertyID = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：propertyID , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 15:
			{
				try
				{
					ref_obj.costumesCPBonusPercent = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：costumesCPBonusPercent , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			case 16:
			{
				try
				{
					ref_obj.costumesCPBonus = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesData , field：costumesCPBonus , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			// Reached once for each token past column 16, so a 19-token row logs two errors; the
			// extra tokens are otherwise ignored.
			default:
			{
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
			}
		}
		return;
	}
}
