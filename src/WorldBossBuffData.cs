// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Builds world-boss buff entries from delimited settings text. Only the integer id is taken from
/// each line; the SkillData and SkillVFXData fields are set to null. The header line is checked by
/// Utility, and every later line becomes a fresh object that SetField fills by column position.
/// Errors are logged per cell and loading continues.
/// </summary>
public class WorldBossBuffData
{


	public System.Int32 bossBuffID;
	public SkillData buff;
	public SkillVFXData buffVfx;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static WorldBossBuffData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<WorldBossBuffData> objs = new List<WorldBossBuffData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(WorldBossBuffData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			WorldBossBuffData obj = new WorldBossBuffData();
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		return objs.ToArray();
	}

	private static void SetField(ref WorldBossBuffData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						// A non-numeric id is logged and bossBuffID stays 0, so several bad rows
						// can share the id 0.
						ref_obj.bossBuffID = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：WorldBossBuffData , field：bossBuffID , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						// buff stays null for every row; the cell text is not read.
						ref_obj.buff = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：WorldBossBuffData , field：buff , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.buffVfx = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：WorldBossBuffData , field：buffVfx , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// Any cell past the third logs this message once per extra cell.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
