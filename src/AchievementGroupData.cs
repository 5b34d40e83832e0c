/*
 * Parses a delimited text table into AchievementGroupData rows. The header line goes to Utility to
 * obtain FieldInfos, and each following line is filled by SetField on a fresh object and appended
 * to the result. SetField matches columns to fields by index only: 0 groupID, 1 name, 2 depiction,
 * 3 medalID, 4 undoneHide, 5 categoryID. name and depiction carry LanguageCheck and are translated
 * through LanguageModule unless the language is zhtw; a parse failure in any cell is logged and
 * leaves the default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AchievementGroupData
{
  
	public 					int	            groupID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public 					string	            name;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public 					string	            depiction;
	public 					MedalData	            medalID;
	public 					sbyte	            undoneHide;
	public 					AchievementCategoryData	            categoryID;

	public static AchievementGroupData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<AchievementGroupData>	tList   = new List<AchievementGroupData>();


		string[]	tLines  = SettingsTextParser.ParseToLines( iAllDataText).ToArray();
		string[]	tFieldNames	= tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());


		//field 欄位資訊以及一些判斷


		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AchievementGroupData) , tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );

		// Starting at 1 skips the header; each data line yields exactly one instance even if every
		// cell fails to parse.
		for( int tD = 1 ; tD < tLines.Length ; tD ++ )
		{
			AchievementGroupData	 tInst	 = new AchievementGroupData();

			SetField( ref tInst , tFieldNames , tFieldInfos , tLines[tD]);

			tList.Add( tInst );
		}

		return tList.ToArray();
	}
  
	private static void SetField( ref AchievementGroupData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
	{
		string[]	tTokenStr	= iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for( int tI = 0 ; tI < tTokenStr.Length ; tI ++ )
		{
			switch( tI )
			{
				case 0 :    
					try
					{
						ref_obj.groupID = int.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementGroupData" , "groupID" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 1 :    
					try
					{
						ref_obj.name = tTokenStr[tI] ;
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
							//語系為中文的時候 改為不替換
						}
						else
						{
							// 判斷Attribute 轉換語系
							foreach( System.Attribute tAtt in System.Attribute.GetCustomAttributes( iFieldInfos[tI] ) )
							{
								if( tTokenStr[tI].ToUpper().Equals("NULL") ||  tTokenStr[tI].ToUpper().Equals("-1") )
								{
									continue;
								}

								if( tAtt.GetType() == typeof(LanguageCheckAttribute) )
								{
									ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[tI]);
								}
							}
						}
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementGroupData" , "name" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 2 :    
					try
					{
						ref_obj.depiction = tTokenStr[tI] ;
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
							//語系為中文的時候 改為不替換
						}
						else
						{
							// 判斷Attribute 轉換語系
							foreach( System.Attribute tAtt in System.Attribute.GetCustomAttributes( iFieldInfos[tI] ) )
							{
								// Example: under a non-zhtw language, "-1" stays "-1", while any
								// other depiction text is replaced by the result of
								// ConvertToTargetLanguage.
								if( tTokenStr[tI].ToUpper().Equals("NULL") ||  tTokenStr[tI].ToUpper().Equals("-1") )
								{
									continue;
								}

								if( tAtt.GetType() == typeof(LanguageCheckAttribute) )
								{
									ref_obj.depiction = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[tI]);
								}
							}
						}
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementGroupData" , "depiction" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 3 :    
					try
					{
						ref_obj.medalID = 	null;
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementGroupData" , "medalID" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 4 :    
					try
					{
						// sbyte accepts -128 to 127: "1" gives 1, "200" throws OverflowException,
						// and after a failure is logged undoneHide stays 0.
						ref_obj.undoneHide = sbyte.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementGroupData" , "undoneHide" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 5 :    
					try
					{
						ref_obj.categoryID = 	null;
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementGroupData" , "categoryID" ,   tTokenStr[tI]  , tE);
					}
				break;

				// With six cases, a seventh or later token logs the mismatch message once per
				// extra token.
				default :
					Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}        
	}
	public AchievementGroupData()
	{
	}
}
