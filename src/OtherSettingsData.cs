/*
 * Loads rows of a delimited settings table into OtherSettingsData objects, and also holds two
 * enums that alias eOtherSettings values. InstantiateObjBySwitchCaseEnumAll splits the text into
 * lines, reads the first line as the header of column names, then fills one object per remaining
 * line through SetField. SetField maps each cell to a fixed field by its column position. A bad
 * cell is logged and leaves its field at the default, so it never stops the load.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class OtherSettingsData {
	/// <summary>
	/// Each member takes its number from an eOtherSettings member, so casting from one enum to the
	/// other keeps the same integer.
	/// </summary>
	public enum eOtherID { playerMaxExperimentRestorCount = eOtherSettings.Experiment_RestoreCount, experimentMonsterRateForUltimateSkill = eOtherSettings.Experiment_EnemyInitialMana }
	public enum eOtherSettingsData { NewRolePushUrl = eOtherSettings.GetNewRolePushUrl }
	public int otherSettingsID;
	public int value;
	public string str;
	public string str_jp;
	public string str_asia;

	/// <summary> 產生以資料表欄位名稱為name的OtherSettingsData陣列 </summary>
	public static OtherSettingsData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<OtherSettingsData> list = new List<OtherSettingsData>();
		// The text must yield at least one line, because index 0 is read as the header; a
		// header-only table returns an empty array.
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// SetField indexes this array by column position, so entry i is the FieldInfo whose
		// attributes decide language conversion for column i.
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( OtherSettingsData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			OtherSettingsData instance = new OtherSettingsData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref OtherSettingsData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			// Columns map to fields by position only. If a row has fewer cells, the trailing
			// fields keep their defaults and nothing is logged; each extra cell reaches the
			// default case and logs one error.
			switch ( i ) {
			case 0:
				try {
					// A cell such as "abc" or "3000000000" makes int.Parse throw; the error is
					// logged and otherSettingsID stays 0.
					ref_obj.otherSettingsID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：OtherSettingsData , field：otherSettingsID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.value = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：OtherSettingsData , field：value , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.str = token_str[i];
					// When the current language is zhtw, the raw cell text is kept; otherwise the
					// text is replaced only if the FieldInfo at this index carries
					// LanguageCheckAttribute.
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							// A cell reading NULL or -1 in any letter case keeps its raw text, so
							// "null" stays "null".
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.str = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：OtherSettingsData , field：str , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.str_jp = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.str_jp = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：OtherSettingsData , field：str_jp , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 4:
				try {
					ref_obj.str_asia = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.str_asia = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：OtherSettingsData , field：str_asia , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
