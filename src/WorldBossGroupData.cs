/*
 * Parses the world boss group table into WorldBossGroupData rows. The header line fixes the
 * FieldInfo array, and SetField fills each later line by column position. The bossID and dropItems
 * columns hold lists joined by the array splitter and become int arrays. restrainDesc and
 * bannerName keep their text, while restrainID, special_EnemyType, bossBuff and friendBuff are
 * left null. A list is stored only after every element parses, so one bad entry leaves the whole
 * field null rather than partly filled.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class WorldBossGroupData{

		/// <summary>世界王組合序號</summary>
		public int bossGroupID;
		/// <summary>世界王序號</summary>
		public int[] bossID;
		/// <summary> 剋制類型ID </summary>
		public SpecialRestrainData restrainID;
		/// <summary>剋制說明顯示用字串</summary>
		public string restrainDesc;
		/// <summary> 怪物類型, 要和像stage這種參照TypeData, 怪物的EnemyType 相同! </summary>
		public EnemyTypeData special_EnemyType;
		/// <summary> 固定掉落 </summary>
		public int[] dropItems;
		/// <summary> 怪物附挿的BUFF鏈結ID </summary>
		public WorldBossBuffData bossBuff;
		/// <summary> 好友助力的鏈結ID </summary>
		public WorldBossFriendBuffData friendBuff;
		/// <summary>宣傳Banner選項</summary>
		public string bannerName;





		public static WorldBossGroupData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText ){
			List< WorldBossGroupData > lo_result = new List<WorldBossGroupData>();
			string[] lo_tokenStrArray = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
			string[] lo_fieldNames = lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			FieldInfo[] lo_setFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( WorldBossGroupData ), lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
			for( int i = 1, max = lo_tokenStrArray.Length; i < max; i++ ){
				WorldBossGroupData lo_obj = new WorldBossGroupData();

				SetField( ref lo_obj, lo_fieldNames, lo_setFieldInfo, lo_tokenStrArray[i] );


				lo_result.Add( lo_obj );
			}

			return lo_result.ToArray();

		}

		private static void SetField( ref WorldBossGroupData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine ){
			// The line is split on every character of the field splitter setting, and the array
			// splitter is applied afterwards inside the list columns.
			string[] lo_tokenContents = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			for( int i = 0, max = lo_tokenContents.Length; i < max; i++ ){
				switch( i ){
					////// 世界王組合序號
					case 0:
						try{
							ref_obj.bossGroupID = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：bossGroupID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 世界王序號
					case 1:
						try{
							// Each character of the array splitter separates entries, so three IDs
							// joined by it give a three-element array. An empty cell splits into
							// one empty string, which int.Parse rejects, so bossID stays null.
							string[] lo_stageids = lo_tokenContents[i].Split( RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray() );
							var toInts = new int[lo_stageids.Length];
							for( int j = 0; j < lo_stageids.Length; j++ ){
								toInts[j] = int.Parse( lo_stageids[j] );
							}
							// The array is assigned only after the loop, so a failure at any
							// element leaves bossID null instead of holding partial values.
							ref_obj.bossID = toInts;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：bossID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 剋制類型ID
					case 2:
						try{
							// restrainID is not read from the cell and is null after parsing.
							ref_obj.restrainID = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：restrainID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 剋制說明顯示用字串
					case 3:
						try{
							// restrainDesc declares no LanguageCheckAttribute, so when
							// iFieldInfos[3] is its own field the text stays as written in every
							// language.
							ref_obj.restrainDesc = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.restrainDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：restrainDesc , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物類型, 要和像stage這種參照TypeData, 怪物的EnemyType 相同!
					case 4:
						try{
							// special_EnemyType is set to null, whatever the cell holds.
							ref_obj.special_EnemyType = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：special_EnemyType , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 固定掉落
					case 5:
						try{
							// List parsing works as for bossID: two IDs joined by the array
							// splitter give a two-element dropItems. A trailing splitter adds an
							// empty entry that fails to parse and leaves dropItems null.
							string[] lo_stageids = lo_tokenContents[i].Split( RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray() );
							var toInts = new int[lo_stageids.Length];
							for( int j = 0; j < lo_stageids.Length; j++ ){
								toInts[j] = int.Parse( lo_stageids[j] );
							}
							ref_obj.dropItems = toInts;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：dropItems , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物附挿的BUFF鏈結ID
					case 6:
						try{
							// bossBuff is null after parsing, whatever the cell holds.
							ref_obj.bossBuff = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：bossBuff , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 好友助力的鏈結ID
					case 7:
						try{
							// friendBuff stays null here, because this parser does not look up
							// WorldBossFriendBuffData rows from the cell.
							ref_obj.friendBuff = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：friendBuff , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 宣傳Banner選項
					case 8:
						try{
							// Like restrainDesc, bannerName has no LanguageCheckAttribute, so the
							// raw cell is kept.
							ref_obj.bannerName = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.bannerName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossGroupData , field：bannerName , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;


					default:
						// Each cell past index 8 logs this message once.
						UnityEngine.Debug.LogError( "資料數量與欄位數量不符" );
						break;
				}
			}
		}




	
}
