/*
 * Parses a delimited reward table into PVPRewardData objects. The first line is the header, and
 * every later line becomes one object through SetField. SetField reads the ID, type and ranking
 * bounds as integers by column position. Failed parses are logged per cell and leave the field at
 * 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;


public class PVPRewardData {
	public int pvpRewardID;
	public int pvpRewardType;
	public int startRanking;
	public int endRanking;
	public OtherRewardData attachReward;

	/// <summary> 產生以資料表欄位名稱為name的PVPRewardData陣列 </summary>
	public static PVPRewardData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )  {

		List<PVPRewardData> list = new List<PVPRewardData>();
		// At least one line must be produced here, because index 0 is used as the header.
		string[] token_lines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		string[] lineFieldNames = token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		FieldInfo[] FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( PVPRewardData ), token_lines[ 0 ].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );

		for ( int i = 1 ; i < token_lines.Length ; i++ )  {
			PVPRewardData instance = new PVPRewardData();
			SetField( ref instance, lineFieldNames, FieldInfos, token_lines[ i ] );
			list.Add( instance );
		}
		return list.ToArray();
	}

	private static void SetField(ref PVPRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)  {
		string[] token_str = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		// Columns 0 to 4 are pvpRewardID, pvpRewardType, startRanking, endRanking and
		// attachReward. A sixth cell or any later one logs an error, and missing cells keep their
		// defaults silently.
		for ( int i = 0 ; i < token_str.Length ; i++ ) {
			switch ( i ) {
			case 0:
				try {
					ref_obj.pvpRewardID = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRewardData , field：pvpRewardID , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 1:
				try {
					ref_obj.pvpRewardType = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRewardData , field：pvpRewardType , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 2:
				try {
					// startRanking and endRanking are parsed independently, with no check that
					// start is at most end.
					ref_obj.startRanking = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRewardData , field：startRanking , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 3:
				try {
					ref_obj.endRanking = int.Parse(token_str[i] );
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRewardData , field：endRanking , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			case 4:
				try {
					// The cell text is ignored, and attachReward is set to null on every row.
					ref_obj.attachReward = null;
				} catch ( System.Exception ex ) {
					Debug.LogErrorFormat( "excel：PVPRewardData , field：attachReward , value = {0} , Error：{1}" , token_str[i].ToString() , ex.ToString());
				}
				break;
			default:
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}
}
