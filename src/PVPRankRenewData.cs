/*
 * Builds PVPRankRenewData objects from a delimited table whose first line names the columns. Each
 * later line is split on the field symbol and its three cells are parsed as integers by position
 * into pvpRankRenewID, beforeScore and afterScore. A cell that fails to parse is logged and its
 * field stays 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class PVPRankRenewData {
	public int pvpRankRenewID;
	public int beforeScore;
	public int afterScore;

	/// <summary> 產生以資料表欄位名稱為name的PVPRankRenewData陣列 </summary>
	public static PVPRankRenewData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<PVPRankRenewData> list = new List<PVPRankRenewData>();
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( PVPRankRenewData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			PVPRankRenewData instance = new PVPRankRenewData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref PVPRankRenewData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// Cells map by position only. Missing cells leave fields at 0 silently, while a fourth or
		// later cell logs an error per cell.
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			switch ( i ) {
			case 0:
				try {
					ref_obj.pvpRankRenewID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRankRenewData , field：pvpRankRenewID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					// A cell such as "12.5" or an empty cell makes int.Parse throw; the error is
					// logged and beforeScore stays 0.
					ref_obj.beforeScore = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRankRenewData , field：beforeScore , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.afterScore = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRankRenewData , field：afterScore , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
