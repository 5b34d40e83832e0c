/*
 * Builds EnemyTypeData records from a delimited text table whose first line is a header of field
 * names and whose later lines are data rows. InstantiateObjBySwitchCaseEnumAll splits the text
 * into lines and resolves the header against the class's fields. It then passes each row to
 * SetField, which assigns values by column position, not by header name. A value that fails to
 * parse is logged and leaves that field at its default, so one bad cell does not stop the rest of
 * the row or table from loading.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One row of enemy-type settings; SetField fills these fields by column position 0 through 16 in
/// the order they are declared here.
/// </summary>
public class EnemyTypeData
{
	public int enemyTypeID;

	/// <summary>
	/// Parsed with sbyte.Parse, so only -128 to 127 load; a cell such as 200 overflows, is logged,
	/// and leaves this field at 0.
	/// </summary>
	public sbyte eliteDisplay;

	public int eliteScale_per;

	public int eliteHp_per;

	public int eliteDmgAmp_per;

	public int eliteDmgRdc_per;

	public int eliteHeal_per;

	public int eliteBarrier_per;

	public int eliteManaAmp_per;

	public int eliteCcRes_per;

	public int eliteAtkHaste_per;

	public int eliteCdHaste_per;

	public int normalAtkSwitch;

	public int loopSkillSwitch;

	public int awakeningSkillSwitch;

	public RoleElementData roleElementSwitch;

	public string aiNum;

	public static EnemyTypeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<EnemyTypeData> list = new List<EnemyTypeData>();
		string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The resolved FieldInfo array is indexed by column position in SetField, and only the
		// aiNum column reads it, to look up that field's attributes.
		FieldInfo[] fieldInfos_AndCheckFieldNames_Settings = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(EnemyTypeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// Starting at 1 skips the header, so text that holds only a header yields an empty array.
		for (int i = 1; i < lines.Length; i++)
		{
			EnemyTypeData item = new EnemyTypeData();
			SetField(ref item, fieldNames, fieldInfos_AndCheckFieldNames_Settings, lines[i]);
			list.Add(item);
		}
		return list.ToArray();
	}

	private static void SetField(ref EnemyTypeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// Tokens are matched to fields by index alone; if a row has fewer tokens than columns, the
		// trailing fields keep their defaults.
		string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{
			case 0:
				// Each case catches its own exception, so a bad cell such as an empty string or a
				// non-number is logged with the field name and value, and parsing moves on to the
				// next column.
				try
				{
					ref_obj.enemyTypeID = int.Parse(tokens[i]);
				}
				catch (Exception ex15)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：enemyTypeID , value = {0} , Error：{1}", tokens[i].ToString(), ex15.ToString());
				}
				break;
			case 1:
				try
				{
					ref_obj.eliteDisplay = sbyte.Parse(tokens[i]);
				}
				catch (Exception ex14)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteDisplay , value = {0} , Error：{1}", tokens[i].ToString(), ex14.ToString());
				}
				break;
			case 2:
				try
				{
					ref_obj.eliteScale_per = int.Parse(tokens[i]);
				}
				catch (Exception ex13)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteScale_per , value = {0} , Error：{1}", tokens[i].ToString(), ex13.ToString());
				}
				break;
			case 3:
				try
				{
					ref_obj.eliteHp_per = int.Parse(tokens[i]);
				}
				catch (Exception ex12)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteHp_per , value = {0} , Error：{1}", tokens[i].ToString(), ex12.ToString());
				}
				break;
			case 4:
				try
				{
					ref_obj.eliteDmgAmp_per = int.Parse(tokens[i]);
				}
				catch (Exception ex11)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteDmgAmp_per , value = {0} , Error：{1}", tokens[i].ToString(), ex11.ToString());
				}
				break;
			case 5:
				try
				{
					ref_obj.eliteDmgRdc_per = int.Parse(tokens[i]);
				}
				catch (Exception ex10)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteDmgRdc_per , value = {0} , Error：{1}", tokens[i].ToString(), ex10.ToString());
				}
				break;
			case 6:
				try
				{
					ref_obj.eliteHeal_per = int.Parse(tokens[i]);
				}
				catch (Exception ex9)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteHeal_per , value = {0} , Error：{1}", tokens[i].ToString(), ex9.ToString());
				}
				break;
			case 7:
				try
				{
					ref_obj.eliteBarrier_per = int.Parse(tokens[i]);
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteBarrier_per , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			case 8:
				try
				{
					ref_obj.eliteManaAmp_per = int.Parse(tokens[i]);
				}
				catch (Exception ex7)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteManaAmp_per , value = {0} , Error：{1}", tokens[i].ToString(), ex7.ToString());
				}
				break;
			case 9:
				try
				{
					ref_obj.eliteCcRes_per = int.Parse(tokens[i]);
				}
				catch (Exception ex6)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteCcRes_per , value = {0} , Error：{1}", tokens[i].ToString(), ex6.ToString());
				}
				break;
			case 10:
				try
				{
					ref_obj.eliteAtkHaste_per = int.Parse(tokens[i]);
				}
				catch (Exception ex5)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteAtkHaste_per , value = {0} , Error：{1}", tokens[i].ToString(), ex5.ToString());
				}
				break;
			case 11:
				try
				{
					ref_obj.eliteCdHaste_per = int.Parse(tokens[i]);
				}
				catch (Exception ex4)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：eliteCdHaste_per , value = {0} , Error：{1}", tokens[i].ToString(), ex4.ToString());
				}
				break;
			case 12:
				try
				{
					ref_obj.normalAtkSwitch = int.Parse(tokens[i]);
				}
				catch (Exception ex3)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：normalAtkSwitch , value = {0} , Error：{1}", tokens[i].ToString(), ex3.ToString());
				}
				break;
			case 13:
				try
				{
					ref_obj.loopSkillSwitch = int.Parse(tokens[i]);
				}
				catch (Exception ex2)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：loopSkillSwitch , value = {0} , Error：{1}", tokens[i].ToString(), ex2.ToString());
				}
				break;
			case 14:
				try
				{
					ref_obj.awakeningSkillSwitch = int.Parse(tokens[i]);
				}
				catch (Exception ex8)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：awakeningSkillSwitch , value = {0} , Error：{1}", tokens[i].ToString(), ex8.ToString());
				}
				break;
			case 15:
				try
				{
					ref_obj.roleElementSwitch = null;
				}
				catch (Exception ex7)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：roleElementSwitch , value = {0} , Error：{1}", tokens[i].ToString(), ex7.ToString());
				}
				break;
			case 16:
				try
				{
					// The raw token is stored first, so it stays in place when the language is
					// zhtw, when no conversion applies, or when the attribute lookup below throws.
					ref_obj.aiNum = tokens[i];
					if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
					{
						// This break leaves the switch, so the language conversion is skipped
						// entirely for zhtw.
						break;
					}
					object[] customAttributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
					foreach (object obj in customAttributes)
					{
						// Conversion happens only when the field carries LanguageCheckAttribute
						// and the token is not NULL or -1; the upper-case comparison means null or
						// Null also count as NULL.
						if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && obj.GetType() == typeof(LanguageCheckAttribute))
						{
							ref_obj.aiNum = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
						}
					}
				}
				catch (Exception ex5)
				{
					UnityEngine.Debug.LogErrorFormat("excel：EnemyTypeData , field：aiNum , value = {0} , Error：{1}", tokens[i].ToString(), ex5.ToString());
				}
				break;
			default:
				// Reached once for each token past index 16, so a row with 19 tokens logs this
				// twice, and the extra values are dropped.
				UnityEngine.Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
