/*
 * Loads a delimited settings table into WorldBossData rows, one per line after the header, and
 * maps a row's bossType to eWorldBossType. InstantiateObjBySwitchCaseEnumAll splits the text into
 * lines, sends the header to Utility for the FieldInfo array, then passes each later line to
 * SetField. SetField assigns cells by column position: it parses numbers, keeps or translates
 * strings, and leaves fields typed as other data classes null. A failing cell only logs an error
 * and leaves that field at its default, so loading goes on. The language step reads iFieldInfos by
 * the same column index, so that array has to line up with the column order.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

/// <summary>
/// Field declaration order matches the column positions SetField switches on, from bossID at column
/// 0 to bgm at column 16.
/// </summary>
public class WorldBossData{

		/// <summary> 世界王編號, 一定要像100100稱王難度編號的方式 </summary>
		public int bossID;
		/// <summary> 世界王類型,0:物理王,1:法術王 的enum </summary>
		public sbyte bossType;
		/// <summary>description</summary>
		[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
		public string description;
		/// <summary>世界王的BOSS描述1,請參考如何取得BOSS氛圍的實裝說明說明</summary>
		[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
		public string bossDesc1;
		/// <summary>世界王的BOSS描述2,請參考如何取得BOSS氛圍的實裝說明說明</summary>
		[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
		public string bossDesc2;
		/// <summary> 戰鬥時間限制,單位為秒 </summary>
		public int timeLimit;
		/// <summary> 造成傷害轉換為分數的比重 </summary>
		public int baseScore;
		/// <summary> 主人可調整的稱王等級上限 </summary>
		public int boss1_LimitLv;
		/// <summary>稱王等級上限顯示字串</summary>
		[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
		public string boss1_LvDesc;
		/// <summary> 怪物角色 </summary>
		public RoleMainData boss1_Info;
		/// <summary> 怪物星等 </summary>
		public int boss1_StarRank;
		/// <summary> 怪物等級 </summary>
		public int boss1_Lv;
		/// <summary> 怪物類型, 要和像stage這種參照TypeData, 怪物的EnemyType 相同! </summary>
		public EnemyTypeData boss1_EnemyType;
		/// <summary> 怪物附挿的BUFF鏈結ID </summary>
		public WorldBossBuffData bossBuff;
		/// <summary>戰門關卡路徑AssetID。</summary>
		[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
		public string battleStage;
		/// <summary>戰門關卡於戰鬥開始鏡頭的關卡路徑</summary>
		[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
		public string battleRoomInCamera;
		/// <summary>bgm</summary>
		[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
		public string bgm;





		public static WorldBossData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText ){
			List< WorldBossData > lo_result = new List<WorldBossData>();
			string[] lo_tokenStrArray = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
			// Splitting by ToCharArray treats each character of the splitter setting as a
			// separator on its own.
			string[] lo_fieldNames = lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			// SetField indexes the returned array by column number, not by header name.
			FieldInfo[] lo_setFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( WorldBossData ), lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
			// Starting at 1 keeps the header line from being parsed as data.
			for( int i = 1, max = lo_tokenStrArray.Length; i < max; i++ ){
				// Each line gets a fresh object, so a field whose cell is missing or fails keeps
				// its type's default of 0 or null.
				WorldBossData lo_obj = new WorldBossData();

				SetField( ref lo_obj, lo_fieldNames, lo_setFieldInfo, lo_tokenStrArray[i] );


				lo_result.Add( lo_obj );
			}

			return lo_result.ToArray();

		}

		/// <summary>
		/// Writes each cell of one line into the field fixed for its position and does not consult
		/// the header names, so swapping two columns in the table swaps the stored values. A line
		/// with fewer cells than fields leaves the rest at default without a log.
		/// </summary>
		private static void SetField( ref WorldBossData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine ){
			string[] lo_tokenContents = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			for( int i = 0, max = lo_tokenContents.Length; i < max; i++ ){
				switch( i ){
					////// 世界王編號, 一定要像100100稱王難度編號的方式
					case 0:
						try{
							// int.Parse follows the current culture: "100100" gives 100100, while
							// an empty or non-numeric cell throws FormatException, is logged
							// below, and leaves bossID at 0.
							ref_obj.bossID = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：bossID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 世界王類型,0:物理王,1:法術王 的enum
					case 1:
						try{
							// sbyte holds -128 to 127, so "1" gives 1, but "200" throws
							// OverflowException and bossType stays 0, which GetBossBattleType then
							// reads as Atk.
							ref_obj.bossType = sbyte.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：bossType , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// description
					case 2:
						try{
							// The raw cell is stored first, so under zhtw, or when no
							// LanguageCheckAttribute is found, the table text itself is kept.
							ref_obj.description = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								// Attributes are read from iFieldInfos at the column index.
								// Because description carries LanguageCheck, the text is converted
								// when index 2 is this field.
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									// A cell reading NULL or -1, in any letter case, skips
									// conversion and stays as written, so "null" remains "null".
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										// If ConvertToTargetLanguage throws, the catch logs it and
										// description keeps the raw cell assigned above.
										ref_obj.description = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：description , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 世界王的BOSS描述1,請參考如何取得BOSS氛圍的實裝說明說明
					case 3:
						try{
							// bossDesc1 also carries LanguageCheck and follows the description
							// steps: raw text under zhtw, converted otherwise unless the cell is
							// NULL or -1.
							ref_obj.bossDesc1 = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.bossDesc1 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：bossDesc1 , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 世界王的BOSS描述2,請參考如何取得BOSS氛圍的實裝說明說明
					case 4:
						try{
							// bossDesc2 is handled the same way as bossDesc1.
							ref_obj.bossDesc2 = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.bossDesc2 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：bossDesc2 , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 戰鬥時間限制,單位為秒
					case 5:
						try{
							// There is no range check, so 0 or a negative number is stored as
							// written.
							ref_obj.timeLimit = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：timeLimit , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 造成傷害轉換為分數的比重
					case 6:
						try{
							// Negative values are accepted, and a number beyond int range throws
							// OverflowException and leaves baseScore at 0.
							ref_obj.baseScore = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：baseScore , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 主人可調整的稱王等級上限
					case 7:
						try{
							ref_obj.boss1_LimitLv = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：boss1_LimitLv , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 稱王等級上限顯示字串
					case 8:
						try{
							// boss1_LvDesc carries LanguageCheck, so it is translated outside zhtw
							// in the same way as the description columns.
							ref_obj.boss1_LvDesc = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.boss1_LvDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：boss1_LvDesc , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物角色
					case 9:
						try{
							// The cell is not read. boss1_Info is null after parsing whatever the
							// column holds, so code using it has to set it or check it.
							ref_obj.boss1_Info = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：boss1_Info , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物星等
					case 10:
						try{
							// Star rank and level take any int with no bounds check; a blank cell
							// logs and leaves 0.
							ref_obj.boss1_StarRank = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：boss1_StarRank , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物等級
					case 11:
						try{
							ref_obj.boss1_Lv = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：boss1_Lv , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物類型, 要和像stage這種參照TypeData, 怪物的EnemyType 相同!
					case 12:
						try{
							// boss1_EnemyType is set to null regardless of the cell.
							ref_obj.boss1_EnemyType = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：boss1_EnemyType , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 怪物附挿的BUFF鏈結ID
					case 13:
						try{
							// bossBuff is set to null regardless of the cell.
							ref_obj.bossBuff = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：bossBuff , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 戰門關卡路徑AssetID。
					case 14:
						try{
							// battleStage declares AssetIDCheck but no LanguageCheck. When
							// iFieldInfos[14] is its own field, the loop finds nothing to act on
							// and the raw asset ID is kept in every language.
							ref_obj.battleStage = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.battleStage = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：battleStage , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 戰門關卡於戰鬥開始鏡頭的關卡路徑
					case 15:
						try{
							// battleRoomInCamera also declares only AssetIDCheck, so its asset
							// path is kept as written.
							ref_obj.battleRoomInCamera = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.battleRoomInCamera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：battleRoomInCamera , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// bgm
					case 16:
						try{
							// bgm declares only AssetIDCheck as well, so the cell is stored
							// unchanged.
							ref_obj.bgm = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.bgm = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossData , field：bgm , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;


					default:
						// This is reached once per cell beyond column 16: a row with 18 cells logs
						// it once, and a row with 19 cells logs it twice.
						UnityEngine.Debug.LogError( "資料數量與欄位數量不符" );
						break;
				}
			}
		}


	// getter

	public eWorldBossType GetBossBattleType(){
		// Converts the raw bossType into the enum and returns Null for anything other than Atk or
		// Def.
		if( this == null ){return eWorldBossType.Null;}
		// Only 0 and 1 are cast through. A bossType of 1 gives Def, while 2 (the value of Max) or
		// -1 gives Null.
		if( this.bossType < 0 || this.bossType >= 2 ){return eWorldBossType.Null;}
		else{return (eWorldBossType)this.bossType;}
	}

	

	/// <summary> 世界王類型 </summary>
	public enum eWorldBossType{
		/// <summary> 世界王類型 </summary>
		Null = -1,
		/// <summary> 物理王 </summary>
		Atk = 0,
		/// <summary> 法術王 </summary>
		Def = 1,
		/// <summary> 世界王類型, 用於取 陣列長度時用的 </summary>
		Max
	}
	
}
