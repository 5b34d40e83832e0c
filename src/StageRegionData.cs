using UnityEngine;
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Diagnostics;

/// <summary>
/// A region row from the table; isSync and RegionState are not columns and are never set by the
/// parser.
/// </summary>
public class StageRegionData
{
	public int regionID;
	public sbyte difficultyType;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string regionName;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string bgAssetID;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string bgm;
	public bool isSync;
    /// <summary>
    /// Parsed rows keep -1 here, since SetField has no case for this field.
    /// </summary>
    public int RegionState = -1;
    public StageRegionData()
	{
		
	}
    public static StageRegionData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<StageRegionData> _Data = new List<StageRegionData>();
		
		string[] _AllLines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		
		// find and set 欄位屬性
		string[] _FieldNames = _AllLines[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ); 
		FieldInfo[] _FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( StageRegionData ) ,  _AllLines[0].Split(  RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
		
		// 每一行的token字串 開始
		for( int i = 1 , iEnd = _AllLines.Length; i < iEnd; ++i  ) {
			StageRegionData _InstanceData = new StageRegionData();
			
			SetField( ref _InstanceData , _FieldNames , _FieldInfos , _AllLines[i] );
			_Data.Add( _InstanceData );
		}
		
		return _Data.ToArray();
	}
	
	/// <summary>
	/// Columns 0 to 4 map to regionID, difficultyType, regionName, bgAssetID and bgm; a short line
	/// leaves the remaining fields at their defaults.
	/// </summary>
	private static void SetField( ref StageRegionData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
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
                                ref_obj.regionID = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRegionData , field：regionID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 1:
					{
                        
                        try
                            {
                                // sbyte.Parse accepts -128 to 127; "128" throws an
                                // OverflowException, which is logged, and difficultyType stays 0.
                                ref_obj.difficultyType = sbyte.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRegionData , field：difficultyType , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// The raw token is kept unless the language is not zhtw, the token is neither
				// "NULL" (in any case) nor "-1", and iFieldInfos[2] has a LanguageCheckAttribute.
				// The continue moves on to the next token of the outer loop.
				case 2: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.regionName = _TokenArray[i]; 
								
								// 只在不是中文的時候處理轉換
								if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw )
									continue;
								
								// 取得欄位訊息
								FieldInfo _CurFieldInfos = iFieldInfos[i];
								
								// 看看是否該欄位需要多國語言的轉換
								Attribute[] _Attributes = Attribute.GetCustomAttributes( _CurFieldInfos );
								
								foreach( Attribute _Attribute in _Attributes )
								{
									// 空的不用處理
									if( _TokenArray[i].ToUpper().Equals("NULL") || _TokenArray[i].ToUpper().Equals("-1") )
										continue;
									
									// 轉換LanguageID為目標語言
									if( _Attribute.GetType() == typeof(LanguageCheckAttribute) )
										ref_obj.regionName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRegionData , field：regionName , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// bgAssetID and bgm are declared with AssetIDCheck, not LanguageCheck, but the
				// test reads the attributes of iFieldInfos[3] and iFieldInfos[4]. So conversion
				// runs only if those entries carry a LanguageCheckAttribute.
				case 3: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.bgAssetID = _TokenArray[i]; 
								
								// 只在不是中文的時候處理轉換
								if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw )
									continue;
								
								// 取得欄位訊息
								FieldInfo _CurFieldInfos = iFieldInfos[i];
								
								// 看看是否該欄位需要多國語言的轉換
								Attribute[] _Attributes = Attribute.GetCustomAttributes( _CurFieldInfos );
								
								foreach( Attribute _Attribute in _Attributes )
								{
									// 空的不用處理
									if( _TokenArray[i].ToUpper().Equals("NULL") || _TokenArray[i].ToUpper().Equals("-1") )
										continue;
									
									// 轉換LanguageID為目標語言
									if( _Attribute.GetType() == typeof(LanguageCheckAttribute) )
										ref_obj.bgAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRegionData , field：bgAssetID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 4: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.bgm = _TokenArray[i]; 
								
								// 只在不是中文的時候處理轉換
								if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw )
									continue;
								
								// 取得欄位訊息
								FieldInfo _CurFieldInfos = iFieldInfos[i];
								
								// 看看是否該欄位需要多國語言的轉換
								Attribute[] _Attributes = Attribute.GetCustomAttributes( _CurFieldInfos );
								
								foreach( Attribute _Attribute in _Attributes )
								{
									// 空的不用處理
									if( _TokenArray[i].ToUpper().Equals("NULL") || _TokenArray[i].ToUpper().Equals("-1") )
										continue;
									
									// 轉換LanguageID為目標語言
									if( _Attribute.GetType() == typeof(LanguageCheckAttribute) )
										ref_obj.bgm = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageRegionData , field：bgm , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Reached for token index 5 and above; each extra cell logs one error.
				default:
					UnityEngine.Debug.LogError( "資料數量與欄位數量不符" ); 
					break;
			}
		}
	}
}
