using UnityEngine;
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Diagnostics;

public class StageLimitRefreshData
{
	public int limitRefreshID;
	public int refreshCostTimes1;
	public int refreshCostTimes2;
	public int refreshCostTimes3;
	public int refreshCostTimes4;
	public int refreshCostTimes5;

	public StageLimitRefreshData()
	{
		
	}
    public static StageLimitRefreshData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<StageLimitRefreshData> _Data = new List<StageLimitRefreshData>();
		
		string[] _AllLines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		
		// find and set 欄位屬性
		string[] _FieldNames = _AllLines[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ); 
		FieldInfo[] _FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( StageLimitRefreshData ) ,  _AllLines[0].Split(  RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
		
		// 每一行的token字串 開始
		for( int i = 1 , iEnd = _AllLines.Length; i < iEnd; ++i  ) {
			StageLimitRefreshData _InstanceData = new StageLimitRefreshData();
			
			SetField( ref _InstanceData , _FieldNames , _FieldInfos , _AllLines[i] );
			_Data.Add( _InstanceData );
		}
		
		return _Data.ToArray();
	}
	
	/// <summary>
	/// Column i maps to case i: 0 is limitRefreshID and 1 to 5 are refreshCostTimes1 to
	/// refreshCostTimes5. A line with 4 cells leaves refreshCostTimes4 and refreshCostTimes5 at 0,
	/// and a line with 8 cells logs the mismatch error twice.
	/// </summary>
	private static void SetField( ref StageLimitRefreshData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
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
                                // Each cell has its own try, so a parse failure here, such as an
                                // empty cell, still lets the cost columns be read.
                                ref_obj.limitRefreshID = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageLimitRefreshData , field：limitRefreshID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 1:
					{
                        
                        try
                            {
                                ref_obj.refreshCostTimes1 = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageLimitRefreshData , field：refreshCostTimes1 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 2:
					{
                        
                        try
                            {
                                ref_obj.refreshCostTimes2 = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageLimitRefreshData , field：refreshCostTimes2 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 3:
					{
                        
                        try
                            {
                                ref_obj.refreshCostTimes3 = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageLimitRefreshData , field：refreshCostTimes3 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 4:
					{
                        
                        try
                            {
                                ref_obj.refreshCostTimes4 = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageLimitRefreshData , field：refreshCostTimes4 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 5:
					{
                        
                        try
                            {
                                ref_obj.refreshCostTimes5 = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageLimitRefreshData , field：refreshCostTimes5 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Only token indexes 6 and up land here; those extra cells are logged and
				// otherwise ignored.
				default:
					UnityEngine.Debug.LogError( "資料數量與欄位數量不符" ); 
					break;
			}
		}
	}
}
