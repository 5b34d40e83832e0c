using UnityEngine;
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Diagnostics;

/// <summary>
/// One stage area: table columns that the parser fills, plus fields (areaState, isSync,
/// receiveStarReward, allStar, clearCount and the readonly ones) that only the SpecialAreaData
/// constructor assigns.
/// </summary>
public class StageAreaData
{
	public int areaID;
	public StageRegionData regionID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string areaName;
	public string mapAssetID;
	public int unlockLV;
	public sbyte starCount1;
	public List<StageRewardData> rewardData1;
	public sbyte starCount2;
	public List<StageRewardData> rewardData2;
	public sbyte starCount3;
	public List<StageRewardData> rewardData3;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string areaDescribe;
	public string url;
    /// <summary>
    /// -1 is what parsed rows and a null SpecialAreaData leave here, since neither path assigns
    /// this field.
    /// </summary>
    public int areaState = -1;
    public bool isSync;
    /// <summary>
    /// Three slots, each starting at -1; the copy constructor replaces the whole list with the
    /// source's value.
    /// </summary>
    public List<int> receiveStarReward = new List<int>() { -1,-1,-1};
    public int allStar;
    /// <summary>
    /// These readonly fields can only be set in a constructor, and only the SpecialAreaData
    /// constructor sets them, so rows built by the parser keep 0 or null.
    /// </summary>
    public readonly int areaType; // 區域型態
    public readonly List<SpecialRestrainData> restrainID;                // 條件
    public readonly int weekDay;                // 條件
    public readonly int arealimit; // 場次限制
    public int clearCount; // 領取的後續獎勵數

    /// <summary>
    /// Used by the parser, which then fills the fields column by column.
    /// </summary>
    public StageAreaData()
	{
		
	}
    /// <summary>
    /// Copies area settings and progress from a SpecialAreaData. On null it logs a warning and
    /// returns early, leaving areaState at -1, receiveStarReward at {-1,-1,-1} and the readonly
    /// fields at 0 or null.
    /// </summary>
    public StageAreaData(SpecialAreaData iStageAreaData)
    {
        if (iStageAreaData == null)
        {
            UnityEngine.Debug.LogWarning("傳入內容為空請檢察~!!");
            return;
        }

        areaID = iStageAreaData.areaID;
        areaType = iStageAreaData.areaType;
        regionID = iStageAreaData.regionID;
        restrainID = iStageAreaData.restrainID;
        weekDay = iStageAreaData.weekDay;
        areaName = iStageAreaData.areaName;
        mapAssetID = iStageAreaData.mapAssetID;
        unlockLV = iStageAreaData.unlockLV;
        starCount3 = iStageAreaData.starCount3;
        rewardData3 = iStageAreaData.rewardData3;
        areaDescribe = iStageAreaData.areaDescribe;
        arealimit = iStageAreaData.arealimit;
        areaState = iStageAreaData.areaState;
        isSync = iStageAreaData.isSync;
        receiveStarReward = iStageAreaData.receiveStarReward;
        allStar = iStageAreaData.allStar;
        clearCount = iStageAreaData.clearCount;
    }
    public static StageAreaData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<StageAreaData> _Data = new List<StageAreaData>();
		
		string[] _AllLines = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
		
		// find and set 欄位屬性
		string[] _FieldNames = _AllLines[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ); 
		// SetField indexes this array by column position, so its order has to follow the header's
		// columns.
		FieldInfo[] _FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( StageAreaData ) ,  _AllLines[0].Split(  RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
		
		// 每一行的token字串 開始
		for( int i = 1 , iEnd = _AllLines.Length; i < iEnd; ++i  ) {
			// A fresh instance for each line means that cells missing from a short line leave
			// their fields at the declared defaults.
			StageAreaData _InstanceData = new StageAreaData();
			
			SetField( ref _InstanceData , _FieldNames , _FieldInfos , _AllLines[i] );
			_Data.Add( _InstanceData );
		}
		
		return _Data.ToArray();
	}
	
	/// <summary>
	/// Assigns one line's tokens by position: case i writes column i. Each case has its own
	/// try/catch, so one bad cell does not block the rest of the line. A line with fewer than 13
	/// cells leaves the later fields untouched.
	/// </summary>
	private static void SetField( ref StageAreaData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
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
                                // int.Parse throws on empty, non-numeric or out-of-range text such
                                // as "abc"; the catch logs the cell, and areaID stays 0.
                                ref_obj.areaID = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：areaID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 1:
					{
                        
                        try
                            {
                                ref_obj.regionID = null; 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：regionID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Text columns store the raw token first, so a skipped or failed conversion still
				// leaves that token in place. Under zhtw the continue jumps to the next token of
				// the outer for loop rather than leaving the switch, so no lookup runs.
				case 2: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.areaName = _TokenArray[i]; 
								
								// 只在不是中文的時候處理轉換
								if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw )
									continue;
								
								// 取得欄位訊息
								FieldInfo _CurFieldInfos = iFieldInfos[i];
								
								// 看看是否該欄位需要多國語言的轉換
								Attribute[] _Attributes = Attribute.GetCustomAttributes( _CurFieldInfos );
								
								// Loops over the attributes of the FieldInfo at this column
								// position, and only a LanguageCheckAttribute triggers
								// ConvertToTargetLanguage. Tokens equal to "NULL" in any letter
								// case, or "-1", are kept raw; for example, "Null" upper-cases to
								// "NULL" and is skipped.
								foreach( Attribute _Attribute in _Attributes )
								{
									// 空的不用處理
									if( _TokenArray[i].ToUpper().Equals("NULL") || _TokenArray[i].ToUpper().Equals("-1") )
										continue;
									
									// 轉換LanguageID為目標語言
									if( _Attribute.GetType() == typeof(LanguageCheckAttribute) )
										ref_obj.areaName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：areaName , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Same flow as areaName. Whether conversion runs depends only on the attributes of
				// iFieldInfos[3], not on the declaration of mapAssetID, which has no LanguageCheck
				// attribute.
				case 3: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.mapAssetID = _TokenArray[i]; 
								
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
										ref_obj.mapAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：mapAssetID , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 4:
					{
                        
                        try
                            {
                                ref_obj.unlockLV = int.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：unlockLV , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 5:
					{
                        
                        try
                            {
                                // sbyte.Parse accepts -128 to 127, so "200" throws an
                                // OverflowException, which is logged, and starCount1 stays 0.
                                ref_obj.starCount1 = sbyte.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：starCount1 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 6:
					{
                        
                        try
                            {
                                ref_obj.rewardData1 = null; 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：rewardData1 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 7:
					{
                        
                        try
                            {
                                // Same sbyte range rule as starCount1 applies.
                                ref_obj.starCount2 = sbyte.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：starCount2 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 8:
					{
                        
                        try
                            {
                                ref_obj.rewardData2 = null; 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：rewardData2 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 9:
					{
                        
                        try
                            {
                                // Same sbyte range rule; this is the only star count that the copy
                                // constructor also sets.
                                ref_obj.starCount3 = sbyte.Parse( _TokenArray[i] ); 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：starCount3 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				case 10:
					{
                        
                        try
                            {
                                ref_obj.rewardData3 = null; 
                            }
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：rewardData3 , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Same raw-then-convert flow, with the attribute test reading iFieldInfos[11].
				case 11: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.areaDescribe = _TokenArray[i]; 
								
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
										ref_obj.areaDescribe = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：areaDescribe , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Same flow again; url's declaration has no LanguageCheck attribute, so conversion
				// hinges on iFieldInfos[12].
				case 12: // 多國語言
					{
						try
							{
								// 先塞中文
								ref_obj.url = _TokenArray[i]; 
								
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
										ref_obj.url = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage( _TokenArray[i] );
								}
							}
						catch( Exception ex  )
							{
								UnityEngine.Debug.LogErrorFormat( "excel：StageAreaData , field：url , value = {0} , Error：{1}" , _TokenArray[i].ToString() , ex.ToString() ); 
							}
					}
					break;
				// Reached only for token index 13 and above; a line with 15 cells logs this error
				// twice, and the extra cells are otherwise ignored.
				default:
					UnityEngine.Debug.LogError( "資料數量與欄位數量不符" ); 
					break;
			}
		}
	}
}
