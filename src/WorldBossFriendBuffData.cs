/*
 * Builds WorldBossFriendBuffData rows from a delimited table whose first line is the header.
 * SetField maps the six columns of each later line by position. The ID, amount and rank columns
 * are parsed as ints. The currency, skill and effect columns are not read, so their fields stay
 * null. A bad number logs an error naming the field and leaves it 0, so one bad cell does not drop
 * the row.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class WorldBossFriendBuffData{

		/// <summary>好友助力序號</summary>
		public int friendBuffID;
		/// <summary>消耗的貨幣種類</summary>
		public ItemData buff_Currency;
		/// <summary>結算當次總獲得貨幣數,API參數,該項目不用真的填寫</summary>
		public int buff_CurAmount;
		/// <summary>助力的技能ID</summary>
		public SkillData buff;
		/// <summary>助力特效ID</summary>
		public SkillVFXData buffVfx;
		/// <summary>技能Rank數字</summary>
		public int buffRank;




		/// <summary>
		/// Row order is kept, and every line returned after the header yields an object, even one
		/// whose cells all fail.
		/// </summary>
		public static WorldBossFriendBuffData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText ){
			List< WorldBossFriendBuffData > lo_result = new List<WorldBossFriendBuffData>();
			string[] lo_tokenStrArray = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
			string[] lo_fieldNames = lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			FieldInfo[] lo_setFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( WorldBossFriendBuffData ), lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
			for( int i = 1, max = lo_tokenStrArray.Length; i < max; i++ ){
				WorldBossFriendBuffData lo_obj = new WorldBossFriendBuffData();

				SetField( ref lo_obj, lo_fieldNames, lo_setFieldInfo, lo_tokenStrArray[i] );


				lo_result.Add( lo_obj );
			}

			return lo_result.ToArray();

		}

		private static void SetField( ref WorldBossFriendBuffData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine ){
			string[] lo_tokenContents = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			// Each cell past index 5 logs the count mismatch, while a short line leaves the later
			// fields at default without a log.
			for( int i = 0, max = lo_tokenContents.Length; i < max; i++ ){
				switch( i ){
					////// 好友助力序號
					case 0:
						try{
							ref_obj.friendBuffID = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFriendBuffData , field：friendBuffID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 消耗的貨幣種類
					case 1:
						try{
							// buff_Currency, buff and buffVfx are all set to null, whatever their
							// cells hold.
							ref_obj.buff_Currency = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFriendBuffData , field：buff_Currency , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 結算當次總獲得貨幣數,API參數,該項目不用真的填寫
					case 2:
						try{
							// The cell still has to be numeric: an empty cell throws
							// FormatException, which is logged, and the field stays 0.
							ref_obj.buff_CurAmount = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFriendBuffData , field：buff_CurAmount , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 助力的技能ID
					case 3:
						try{
							ref_obj.buff = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFriendBuffData , field：buff , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 助力特效ID
					case 4:
						try{
							ref_obj.buffVfx = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFriendBuffData , field：buffVfx , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 技能Rank數字
					case 5:
						try{
							// buffRank takes any int, including 0 or a negative value, with no
							// range check.
							ref_obj.buffRank = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFriendBuffData , field：buffRank , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;


					default:
						UnityEngine.Debug.LogError( "資料數量與欄位數量不符" );
						break;
				}
			}
		}




	
}
