/*
 * Builds AchievementCategoryData rows from a delimited text table whose first line is the header.
 * InstantiateObjBySwitchCaseEnumAll gets FieldInfos for the header from Utility and passes every
 * later line to SetField on a new instance. SetField maps column 0 to categoryID and column 1 to
 * categoryName by position, translating the name through LanguageModule unless the language is
 * zhtw.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AchievementCategoryData
{
  
	public 					int	            categoryID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public 					string	            categoryName;

	public static AchievementCategoryData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<AchievementCategoryData>	tList   = new List<AchievementCategoryData>();


		string[]	tLines  = SettingsTextParser.ParseToLines( iAllDataText).ToArray();
		string[]	tFieldNames	= tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());


		//field 欄位資訊以及一些判斷


		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AchievementCategoryData) , tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );

		for( int tD = 1 ; tD < tLines.Length ; tD ++ )
		{
			AchievementCategoryData	 tInst	 = new AchievementCategoryData();

			SetField( ref tInst , tFieldNames , tFieldInfos , tLines[tD]);

			tList.Add( tInst );
		}

		return tList.ToArray();
	}
  
	private static void SetField( ref AchievementCategoryData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
	{
		string[]	tTokenStr	= iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for( int tI = 0 ; tI < tTokenStr.Length ; tI ++ )
		{
			switch( tI )
			{
				case 0 :    
					try
					{
						// A non-numeric, empty or out-of-range cell throws here; the catch logs
						// table, field and value, and categoryID stays 0.
						ref_obj.categoryID = int.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementCategoryData" , "categoryID" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 1 :    
					try
					{
						ref_obj.categoryName = tTokenStr[tI] ;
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
									ref_obj.categoryName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[tI]);
								}
							}
						}
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementCategoryData" , "categoryName" ,   tTokenStr[tI]  , tE);
					}
				break;

				// Any third or later column lands here and logs one count mismatch per extra
				// column.
				default :
					Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}        
	}
	public AchievementCategoryData()
	{
	}
}
