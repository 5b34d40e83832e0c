/*
 * Loads the world boss reward table into WorldBossFightRewardData rows. The first line goes to
 * Utility for the field lookup, and SetField writes each later line by column position.
 * otherRewardID is parsed as an int and itemID is left null whatever its cell holds. modelId keeps
 * the raw text because the field declares no LanguageCheckAttribute.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class WorldBossFightRewardData{

		/// <summary>固定額外獎勵ID</summary>
		public int otherRewardID;
		/// <summary>固定獎勵ID</summary>
		public ItemData itemID;
		/// <summary>對應模型ID</summary>
		public string modelId;





		public static WorldBossFightRewardData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText ){
			List< WorldBossFightRewardData > lo_result = new List<WorldBossFightRewardData>();
			string[] lo_tokenStrArray = SettingsTextParser.ParseToLines( iAllDataText ).ToArray();
			string[] lo_fieldNames = lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			FieldInfo[] lo_setFieldInfo = Utility.GetFieldInfos_AndCheckFieldNames_Settings( typeof( WorldBossFightRewardData ), lo_tokenStrArray[0].Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() ) );
			for( int i = 1, max = lo_tokenStrArray.Length; i < max; i++ ){
				WorldBossFightRewardData lo_obj = new WorldBossFightRewardData();

				SetField( ref lo_obj, lo_fieldNames, lo_setFieldInfo, lo_tokenStrArray[i] );


				lo_result.Add( lo_obj );
			}

			return lo_result.ToArray();

		}

		private static void SetField( ref WorldBossFightRewardData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine ){
			string[] lo_tokenContents = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
			// Only columns 0 to 2 are mapped; each cell from the fourth on logs a count mismatch.
			for( int i = 0, max = lo_tokenContents.Length; i < max; i++ ){
				switch( i ){
					////// 固定額外獎勵ID
					case 0:
						try{
							// An empty or non-numeric cell is logged and leaves otherRewardID at
							// 0.
							ref_obj.otherRewardID = int.Parse( lo_tokenContents[i] );
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFightRewardData , field：otherRewardID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 固定獎勵ID
					case 1:
						try{
							// itemID is null after parsing no matter what the cell holds.
							ref_obj.itemID = null;
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFightRewardData , field：itemID , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;
					////// 對應模型ID
					case 2:
						try{
							ref_obj.modelId = lo_tokenContents[i] ;
							if( LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw ){
								// default language code
							}
							else{
								// modelId declares no attributes, so outside zhtw the loop has
								// nothing to match and the cell text stays as written.
								object[] att = System.Attribute.GetCustomAttributes( iFieldInfos[i] );
								foreach( System.Attribute a in att ){
									if( lo_tokenContents[i].ToUpper().Equals("NULL") || lo_tokenContents[i].ToUpper().Equals("-1") ){continue;}
									if( a.GetType() == typeof(LanguageCheckAttribute) ){
										ref_obj.modelId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(lo_tokenContents[i]);
									}
								}
							}
						}
						catch( Exception ex ){
							UnityEngine.Debug.LogErrorFormat("excel：WorldBossFightRewardData , field：modelId , value = {0} , Error：{1}", lo_tokenContents[i].ToString(), ex.ToString() );
						}
						break;


					default:
						UnityEngine.Debug.LogError( "資料數量與欄位數量不符" );
						break;
				}
			}
		}




	
}
