/*
 * Loads trainer rows from a delimited table into PVPTrainerData objects. The header line yields
 * FieldInfos, and each later line goes through SetField, which parses four integer cells and one
 * list cell by position. The list cell is split on a second array symbol into an int array.
 * Failures are logged per cell, and the affected field keeps its default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class PVPTrainerData {
	public int pvpTrainerID;
	public int lowerCPBound;
	public int trainerLV;
	public int trainerStar;
	public int[] trainerTeam;

	/// <summary> 產生以資料表欄位名稱為name的PVPTrainerData陣列 </summary>
	public static PVPTrainerData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<PVPTrainerData> list = new List<PVPTrainerData>();
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( PVPTrainerData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			PVPTrainerData instance = new PVPTrainerData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref PVPTrainerData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// Columns 0 to 4 are pvpTrainerID, lowerCPBound, trainerLV, trainerStar and trainerTeam.
		// Extra cells log errors, and missing ones leave defaults.
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			switch ( i ) {
			case 0:
				try {
					ref_obj.pvpTrainerID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPTrainerData , field：pvpTrainerID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.lowerCPBound = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPTrainerData , field：lowerCPBound , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					ref_obj.trainerLV = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPTrainerData , field：trainerLV , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.trainerStar = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPTrainerData , field：trainerStar , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 4:
				try {
					// The cell is split again on the array symbol, so a cell holding two numbers
					// joined by that symbol yields a two-element array.
					string[] array_str = token_str[i].Split( RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray() );
					int[] array_value = new int[array_str.Length];
					for ( int j = 0 ; j < array_str.Length ; j++ ) {
						// One bad element, or an empty cell (which splits into a single empty
						// string), throws before the assignment below. trainerTeam then stays null
						// for that row.
						array_value[j] = int.Parse(array_str[j] );
					}
					// The array is assigned only after every element parses, so a row never keeps
					// a partly filled team.
					ref_obj.trainerTeam = array_value;
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPTrainerData , field：trainerTeam , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
