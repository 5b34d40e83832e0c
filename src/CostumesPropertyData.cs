/*
 * Builds CostumesPropertyData objects from a delimited text table in the same header-then-rows
 * way: the first line is the header, and each later line is split on the project field separator
 * and assigned by column position. Only the ID and the four base values are read from the text;
 * the four type columns are set to null. A parse failure is logged and leaves that field at 0.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Columns run propertyID at 0, then type/base pairs in order: property1Type at 1, property1Base at
/// 2, and so on up to property4Base at 8.
/// </summary>
public class CostumesPropertyData
{
	public int propertyID;

	public PropertyTypeData property1Type;

	public int property1Base;

	public PropertyTypeData property2Type;

	public int property2Base;

	public PropertyTypeData property3Type;

	public int property3Base;

	public PropertyTypeData property4Type;

	public int property4Base;

	/// <summary>
	/// Throws on input that parses to no lines, because lines[0] is read unchecked; a header-only
	/// table gives an empty array.
	/// </summary>
	public static CostumesPropertyData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<CostumesPropertyData> list = new List<CostumesPropertyData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CostumesPropertyData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		CostumesPropertyData item;
		for (int i = 1; i < lines.Length; ++i)
		{
			item = new CostumesPropertyData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Only the token count and position matter here. A row of 7 tokens leaves property4Type null
	/// and property4Base 0 with no error logged.
	/// </summary>
	private static void SetField(ref CostumesPropertyData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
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
					ref_obj.propertyID = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：propertyID , value = {0} , Error：{1}", new object[]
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
					// The token in this column is not parsed; property1Type, like the other three
					// type fields, is null after loading.
					ref_obj.property1Type = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property1Type , value = {0} , Error：{1}", new object[]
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
					// int.Parse accepts a sign and surrounding whitespace; a value such as 1.5 or
					// an empty cell throws, is logged, and leaves the field at 0.
					ref_obj.property1Base = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property1Base , value = {0} , Error：{1}", new object[]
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
					ref_obj.property2Type = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property2Type , value = {0} , Error：{1}", new object[]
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
					ref_obj.property2Base = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property2Base , value = {0} , Error：{1}", new object[]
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
					ref_obj.property3Type = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property3Type , value = {0} , Error：{1}", new object[]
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
					ref_obj.property3Base = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property3Base , value = {0} , Error：{1}", new object[]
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
					ref_obj.property4Type = null;
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property4Type , value = {0} , Error：{1}", new object[]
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
					ref_obj.property4Base = int.Parse(tokens[i]);
				}
				catch (Exception ex)
				{
					Debug.LogErrorFormat("excel：CostumesPropertyData , field：property4Base , value = {0} , Error：{1}", new object[]
					{
						tokens[i].ToString(),
						ex.ToString()
					});
				}
				break;
			}
			// Fires once for each token past index 8.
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
