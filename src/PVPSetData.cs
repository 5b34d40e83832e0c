/*
 * Reads a delimited table of score settings into PVPSetData objects, one per line after the
 * header. SetField parses the three cells by position as integers into pvpSetID, victoryScore and
 * failScore. A bad cell is logged and its field is left at 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class PVPSetData {
	public int pvpSetID;
	public int victoryScore;
	public int failScore;

	/// <summary> 產生以資料表欄位名稱為name的PVPSetData陣列 </summary>
	public static PVPSetData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<PVPSetData> list = new List<PVPSetData>();
		// The text must contain at least the header line, because index 0 is read unconditionally.
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( PVPSetData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			PVPSetData instance = new PVPSetData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref PVPSetData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// Position alone decides the target field. A fourth cell or any later one logs an error,
		// and a short row leaves the later fields at 0.
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			switch ( i ) {
			case 0:
				try {
					ref_obj.pvpSetID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPSetData , field：pvpSetID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.victoryScore = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPSetData , field：victoryScore , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					// int.Parse accepts a leading minus sign, so a cell such as "-10" stores -10;
					// text like "ten" is logged and leaves failScore at 0.
					ref_obj.failScore = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPSetData , field：failScore , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
