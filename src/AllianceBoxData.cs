/*
 * Reads a settings table into AllianceBoxData rows. The header line resolves to FieldInfos, and
 * SetField fills each later line's five columns by position. The three int columns are parsed with
 * int.Parse, while the two ItemData columns are consumed without reading their text and left null.
 * Each failing cell is logged with its value and does not stop the row.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class AllianceBoxData
{
	public int boxDataID;
	public int hvLv;
	public ItemData boxID;
	public ItemData sendRewardID;
	public int sendRewardAmount;

	public AllianceBoxData () {}

	static public AllianceBoxData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<AllianceBoxData> tList = new List<AllianceBoxData>();
		string[] tLines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		string[] tFieldNames = tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AllianceBoxData), tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int j = 1; j < tLines.Length; j++)
		{
			AllianceBoxData tData = new AllianceBoxData();
			SetField(ref tData, tFieldNames, tFieldInfos, tLines[j]);
			tList.Add(tData);
		}
		return tList.ToArray();
	}

	/// <summary>
	/// The token index picks the field; fields for missing trailing tokens keep their defaults
	/// without a log.
	/// </summary>
	static private void SetField(ref AllianceBoxData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] tTokenStr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < tTokenStr.Length; i++)
		{
			switch (i)
			{
				case 0:
					try
					{
						ref_obj.boxDataID = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：AllianceBoxData , field：boxDataID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.hvLv = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：AllianceBoxData , field：hvLv , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 2:
					try
					{
						// boxID and sendRewardID are null after this method whatever the cell
						// says.
						ref_obj.boxID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：AllianceBoxData , field：boxID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.sendRewardID = null;
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：AllianceBoxData , field：sendRewardID , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;
				case 4:
					try
					{
						ref_obj.sendRewardAmount = int.Parse(tTokenStr[i]);
					}
					catch (Exception ex)
					{
						Debug.LogErrorFormat("excel：AllianceBoxData , field：sendRewardAmount , value = {0} , Error：{1}", tTokenStr[i].ToString(), ex.ToString());
					}
					break;

				default:
					// Each token past column 4 logs here once.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
