/*
 * Turns a delimited settings table into PVPAchieveData objects, one per line after the header.
 * InstantiateObjBySwitchCaseEnumAll reads the header, fetches FieldInfos for the column names, and
 * hands each data line to SetField. SetField fills the eight fields by column position. Numeric
 * cells are parsed, and text cells may be converted to the current language. Any cell that fails
 * is logged and its field keeps the default value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class PVPAchieveData {
	public int pvpAchieveID;
	public int questOrder;
	/// <summary>
	/// SetField converts the text only when it finds this attribute on the FieldInfo at the
	/// column's index and the current language is not zhtw.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string questText;
	public string actionID;
	public string actionTarget;
	public int count;
	public List<OtherRewardData> rewardPack;
	public sbyte achieve;

	/// <summary> 產生以資料表欄位名稱為name的PVPAchieveData陣列 </summary>
	public static PVPAchieveData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<PVPAchieveData> list = new List<PVPAchieveData>();
		// At least one line is required, because index 0 is taken as the header row.
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( PVPAchieveData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		// Index 1 skips the header; every later line adds one object, kept in file order.
		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			PVPAchieveData instance = new PVPAchieveData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref PVPAchieveData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// Columns 0 to 7 map to pvpAchieveID through achieve in declaration order. A short row
		// leaves the remaining fields at their defaults without any log, and each surplus cell
		// logs one error from the default case.
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			switch ( i ) {
			case 0:
				try {
					ref_obj.pvpAchieveID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：pvpAchieveID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.questOrder = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：questOrder , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.questText = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.questText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：questText , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 3:
				try {
					// actionID and actionTarget follow the same attribute check as questText.
					// Without LanguageCheckAttribute on their FieldInfo, they keep the raw cell
					// text.
					ref_obj.actionID = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							// Cells reading NULL or -1, in any letter case, are never converted.
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.actionID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：actionID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 4:
				try {
					ref_obj.actionTarget = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.actionTarget = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：actionTarget , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 5:
				try {
					ref_obj.count = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：count , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 6:
				try {
					// The cell text is not read here; rewardPack is set to null for every row.
					ref_obj.rewardPack = null;
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：rewardPack , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 7:
				try {
					// sbyte only holds -128 to 127, so a cell such as "200" throws an overflow;
					// this is logged and achieve stays 0.
					ref_obj.achieve = sbyte.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPAchieveData , field：achieve , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
