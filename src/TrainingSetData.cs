// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Parses delimited settings text into entries that pair a training id with a required player level
/// and VIP level. The header line supplies the names that Utility checks against the class fields.
/// Each following line becomes one object whose three integer fields are filled in column order by
/// SetField. A bad cell is logged and its field stays 0.
/// </summary>
public class TrainingSetData
{


	public System.Int32 trainingID;
	public System.Int32 unlockPlayerLv;
	public System.Int32 vipLv;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static TrainingSetData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<TrainingSetData> objs = new List<TrainingSetData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(TrainingSetData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			// Each line gets its own fresh object, so missing trailing cells stay 0 rather than
			// inheriting earlier values.
			TrainingSetData obj = new TrainingSetData();
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		return objs.ToArray();
	}

	private static void SetField(ref TrainingSetData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						// Leading or trailing spaces are accepted by Int32.Parse, but letters
						// throw and are reported by the catch below.
						ref_obj.trainingID = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingSetData , field：trainingID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.unlockPlayerLv = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingSetData , field：unlockPlayerLv , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.vipLv = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：TrainingSetData , field：vipLv , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// A line such as 1,5,2,9 fills the three fields and logs this message once for
					// the fourth cell, assuming a comma separator.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
