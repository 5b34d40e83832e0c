// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Loads rows of training-level settings from delimited text, producing one object per data line
/// with a level, experience, cost amount, unlock level and two text columns. The header line is
/// checked against the class fields through Utility, and the resulting FieldInfo array is then read
/// by column index inside SetField. Each numeric cell is parsed independently, so one bad cell only
/// leaves its own field at default. Text columns can be swapped for a converted form when the
/// current language is not zhtw.
/// </summary>
public class TrainingBaseData
{


	public System.SByte trainingLV;
	public System.Int32 trainingExp;
	public ItemData coinType;
	public System.Int32 amount;
	public System.Int32 nextunlockPlayerLV;
	public System.String woodenDummy;
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public System.String trainingName;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static TrainingBaseData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<TrainingBaseData> objs = new List<TrainingBaseData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TrainingBaseData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Starting at 1 keeps the header out of the result, so header-only text yields an empty
		// array.
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			TrainingBaseData obj = new TrainingBaseData();
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		return objs.ToArray();
	}

	private static void SetField(ref TrainingBaseData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// Split does not drop empty entries, so two adjacent separators produce an empty token.
		// Int32.Parse and SByte.Parse reject an empty token, which is then logged and the field
		// stays 0.
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						// trainingLV is an SByte, so only -128 to 127 parse. A cell of "200", for
						// example, throws OverflowException, is logged, and leaves trainingLV at
						// 0.
						ref_obj.trainingLV = SByte.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：trainingLV , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.trainingExp = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：trainingExp , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2:
					try
					{
						// The cell text is not read for coinType, and the field is left null for
						// every row.
						ref_obj.coinType = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：coinType , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.amount = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：amount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 4:
					try
					{
						ref_obj.nextunlockPlayerLV = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：nextunlockPlayerLV , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 5:
					try
					{
						ref_obj.woodenDummy = tokens[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) 				{

						} else              				{
							// woodenDummy has no LanguageCheckAttribute in its declaration. If
							// iFieldInfos[5] is its FieldInfo, the loop finds no match and the raw
							// token stays.
							Attribute[] attributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
							foreach (var _item in attributes)
							{
								// Cells reading NULL or -1, in any letter case, keep their raw
								// text and are never converted.
								if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
									continue;

								// The check is an exact type comparison, so an attribute of a type
								// derived from LanguageCheckAttribute would not trigger
								// conversion.
								if (_item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.woodenDummy = LanguageModule.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：woodenDummy , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 6:
					try
					{
						ref_obj.trainingName = tokens[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) 				{

						} else              				{
							Attribute[] attributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
							foreach (var _item in attributes)
							{
								if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
									continue;

								if (_item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.trainingName = LanguageModule.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingBaseData , field：trainingName , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// This branch is reached for every token after index 6 in the line.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
