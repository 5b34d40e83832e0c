// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Turns a block of delimited settings text into an array of tip records, each with a group number
/// and a tip string. InstantiateObjBySwitchCaseEnumAll reads the first line as the header of field
/// names. It then creates one new object for each later line and passes it to SetField, which
/// splits that line and assigns each token by its column position. A cell that fails to parse is
/// logged and skipped rather than stopping the load, and its field keeps its default value.
/// </summary>
public class TipTextData
{


	public System.Int32 tipGroup;
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public System.String tip;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static TipTextData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<TipTextData> objs = new List<TipTextData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		// The header row is read from lines[0], so an input with no lines throws
		// IndexOutOfRangeException here. Split treats every character of the splitter string as a
		// separator.
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TipTextData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			TipTextData obj = new TipTextData();
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		return objs.ToArray();
	}

	private static void SetField(ref TipTextData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						ref_obj.tipGroup = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TipTextData , field：tipGroup , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.tip = tokens[i];
						// For zhtw the raw cell text is kept as it is. For any other language, the
						// field's attributes are checked and the text may be replaced by its
						// converted form.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) 				{

						} else              				{
							Attribute[] attributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
							foreach (var _item in attributes)
							{
								if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
									continue;

								if (_item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.tip = LanguageModule.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TipTextData , field：tip , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// Logs once for each cell beyond column 1. A line with too few cells logs
					// nothing and leaves the missing fields at their defaults.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
