// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Builds training entries from delimited settings text, giving one object per data line with an
/// id, name, cooldown, multiplier, item amount, ratio and cap. The public entry point reads the
/// header, obtains matching FieldInfos and loops over the data lines. SetField fills each object's
/// fields by the position of each token in the line. The single ItemData field is never taken from
/// the text and stays null. Parse errors are logged with the class, field and value, and loading
/// continues with the next cell.
/// </summary>
public class TrainingData
{


	public System.Int32 trainingID;
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public System.String trainingName;
	public System.Int32 coolDown;
	public System.Int32 trainingExpMultiple;
	public ItemData useItemID;
	public System.Int32 itemAmount;
	public System.SByte ratio;
	public System.Int32 maxToll;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static TrainingData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<TrainingData> objs = new List<TrainingData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TrainingData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			// A new object for each line means a failed cell shows the type default, not a value
			// left over from the previous row.
			TrainingData obj = new TrainingData();
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		return objs.ToArray();
	}

	/// <summary>
	/// ref_obj is never reassigned. Fields are written through the same instance that the caller
	/// then adds to its list.
	/// </summary>
	private static void SetField(ref TrainingData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						ref_obj.trainingID = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：trainingID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.trainingName = tokens[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) 				{

						} else              				{
							// iFieldInfos is indexed with the token's column number, so its order
							// has to line up with the text columns for the attribute lookup to hit
							// trainingName.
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
						Debug.LogErrorFormat("excel：TrainingData , field：trainingName , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.coolDown = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：coolDown , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.trainingExpMultiple = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：trainingExpMultiple , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 4:
					try
					{
						// useItemID is set to null whatever the cell contains.
						ref_obj.useItemID = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：useItemID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 5:
					try
					{
						ref_obj.itemAmount = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：itemAmount , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 6:
					try
					{
						// ratio only accepts -128 to 127. A cell of "150" is logged as an error
						// and ratio stays 0.
						ref_obj.ratio = SByte.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：ratio , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 7:
					try
					{
						ref_obj.maxToll = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingData , field：maxToll , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// There are eight columns here, so a line with nine cells logs this message
					// once and still keeps the first eight values.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
