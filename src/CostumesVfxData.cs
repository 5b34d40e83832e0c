/*
 * Loads CostumesVfxData objects from a delimited text table: the header line comes first, then one
 * object per data line, with tokens assigned by column position. costumesVfxID is parsed as an
 * integer, and modelID is kept as text with optional language conversion. Both skill VFX group
 * columns are set to null whatever their text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class CostumesVfxData
{
	public int costumesVfxID;

	public string modelID;

	public SkillVfxGroupData skillVfxGroup;

	public SkillVfxGroupData p2skillVfxGroup;

	public static CostumesVfxData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<CostumesVfxData> list = new List<CostumesVfxData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CostumesVfxData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		CostumesVfxData item;
		for (int i = 1; i < lines.Length; ++i)
		{
			item = new CostumesVfxData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	/// <summary>
	/// A row shorter than 4 tokens leaves the trailing fields at their defaults with no log.
	/// </summary>
	private static void SetField(ref CostumesVfxData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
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
					ref_obj.costumesVfxID = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesVfxData , field：costumesVfxID , value = {0} , Error：{1}", new object[]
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
					ref_obj.modelID = tokens[i];
					// Under zhtw the raw modelID is kept. Elsewhere, conversion needs a
					// LanguageCheckAttribute on the field info at index 1; modelID as declared has
					// none, so when that entry is modelID the token is stored as read.
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
					}
					else
					{
						foreach (Attribute languageCheck in Attribute.GetCustomAttributes(iFieldInfos[i]))
						{
							if (tokens[i].ToUpper().Equals("NULL") == true || tokens[i].ToUpper().Equals("-1") == true) continue;
							if (languageCheck.GetType() == typeof(LanguageCheckAttribute)) ref_obj.modelID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesVfxData , field：modelID , value = {0} , Error：{1}", new object[]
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
					// The token is ignored, so skillVfxGroup and p2skillVfxGroup both end up null.
					ref_obj.skillVfxGroup = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesVfxData , field：skillVfxGroup , value = {0} , Error：{1}", new object[]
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
					ref_obj.p2skillVfxGroup = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesVfxData , field：p2skillVfxGroup , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			// A row longer than 4 tokens logs once per extra token, so 6 tokens log twice.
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
