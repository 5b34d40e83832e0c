using UnityEngine;
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Diagnostics;

public class StageRewardData
{
	public int rewardID;
	public int chgToObjID;
	public int maxAmount;

	public StageRewardData()
	{
		
	}
	public static StageRewardData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<StageRewardData> _Data = new List<StageRewardData>();
		
		string[] _AllLines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		
		// find and set 欄位屬性
		string[] _FieldNames = _AllLines[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ); 
		FieldInfo[] _FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( StageRewardData ) ,  _AllLines[0].Split(  RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
		
		// 每一行的token字串 開始
		for( int i = 1 , iEnd = _AllLines.Length; i < iEnd; ++i  ) {
			StageRewardData _InstanceData = new StageRewardData();
			
			SetField( ref _InstanceData , _FieldNames , _FieldInfos , _AllLines[i] );
			_Data.Add( _InstanceData );
		}
		
		return _Data.ToArray();
	}
	
	/// <summary>
	/// Column 0 is rewardID, column 1 is chgToObjID and column 2 is maxAmount; a line with 2 cells
	/// leaves maxAmount at 0.
	/// </summary>
	private static void SetField( ref StageRewardData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
	{
		string[] _TokenArray = iTokenStrOneLine.Split(  RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		
		for(int i = 0 ; i < _TokenArray.Length ; ++i )
		{
			switch( i )
			{
				case 0:
					{
                        
                        try
                            {
                                ref_obj.rewardID = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRewardData , field：rewardID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 1:
					{
                        
                        try
                            {
                                ref_obj.chgToObjID = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRewardData , field：chgToObjID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 2:
					{
                        
                        try
                            {
                                ref_obj.maxAmount = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRewardData , field：maxAmount , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Token index 3 and up land here; a 5-cell line logs this error twice.
				default:
					UnityEngine.Debug.LogError( "資料數量與欄位數量不符" ); 
					break;
			}
		}
	}
}
