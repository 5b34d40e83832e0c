/*
 * Loads scene rows from a delimited table into PVPScenesData objects. The first line supplies the
 * column names used to fetch FieldInfos, and each following line is filled by SetField by column
 * position. Text cells may be replaced with converted text when the current language is not zhtw.
 * This depends on LanguageCheckAttribute on the FieldInfo at each column's index. Errors in a cell
 * are logged, and that field keeps its default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class PVPScenesData {
	public int scenesID;
	/// <summary>
	/// Both scene names carry this attribute, so they are the text columns that can be converted
	/// outside zhtw.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string scenesName1;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string scenesName2;
	/// <summary>
	/// SetField only tests for LanguageCheckAttribute, so this attribute does not change how
	/// mapAssetID is loaded here.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string mapAssetID;
	public string camera;

	/// <summary> 產生以資料表欄位名稱為name的PVPScenesData陣列 </summary>
	public static PVPScenesData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<PVPScenesData> list = new List<PVPScenesData>();
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( PVPScenesData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			PVPScenesData instance = new PVPScenesData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref PVPScenesData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// Columns 0 to 4 map to scenesID, scenesName1, scenesName2, mapAssetID and camera. Extra
		// cells each log an error, and missing cells leave null or 0 without a log.
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			switch ( i ) {
			case 0:
				try {
					ref_obj.scenesID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPScenesData , field：scenesID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.scenesName1 = token_str[i];
					// When the language is zhtw, the raw text is kept. Otherwise the attributes on
					// iFieldInfos[1] decide whether conversion happens.
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							// A cell reading NULL or -1 in any letter case is never converted, so
							// "Null" stays "Null".
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.scenesName1 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPScenesData , field：scenesName1 , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.scenesName2 = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.scenesName2 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPScenesData , field：scenesName2 , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 3:
				try {
					// If the FieldInfo at index 3 carries AssetIDCheckAttribute only, the loop
					// finds no LanguageCheckAttribute and the raw asset ID is kept.
					ref_obj.mapAssetID = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.mapAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPScenesData , field：mapAssetID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 4:
				try {
					// Without LanguageCheckAttribute on its FieldInfo, camera keeps the raw cell
					// text in every language.
					ref_obj.camera = token_str[i];
					if ( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ) {
					} else {
						foreach ( System.Attribute attr in System.Attribute.GetCustomAttributes( iFieldInfos[i] ) ) {
							if ( token_str[i].ToUpper().Equals("NULL") || token_str[i].ToUpper().Equals("-1") ) {
								continue;
							}
							if ( attr.GetType() == typeof( LanguageCheckAttribute ) ) {
								ref_obj.camera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(token_str[i]);
							}
						}
					}
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPScenesData , field：camera , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
