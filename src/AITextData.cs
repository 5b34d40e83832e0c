/*
 * Turns a delimited text table into an array of AITextData rows, one per line after the header.
 * InstantiateObjBySwitchCaseEnumAll takes the first line as the header, asks Utility for the
 * matching FieldInfo array, then hands each later line to SetField on a fresh instance. SetField
 * fills fields by column position, not by header name, and sends marked string columns through
 * LanguageModule for translation unless the current language is zhtw. A bad cell is logged and
 * leaves that field at its default, so loading goes on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AITextData
{
  
	public 					int	            textNum;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public 					string	            text;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public 					string	            speaker;

	public static AITextData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<AITextData>	tList   = new List<AITextData>();


		// tLines[0] is read without a length check, so the input needs at least a header line; a
		// header-only input returns an empty array.
		string[]	tLines  = SettingsTextParser.ParseToLines( iAllDataText).ToArray();
		string[]	tFieldNames	= tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());


		//field 欄位資訊以及一些判斷


		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AITextData) , tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );

		for( int tD = 1 ; tD < tLines.Length ; tD ++ )
		{
			AITextData	 tInst	 = new AITextData();

			SetField( ref tInst , tFieldNames , tFieldInfos , tLines[tD]);

			tList.Add( tInst );
		}

		return tList.ToArray();
	}
  
	private static void SetField( ref AITextData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
	{
		// Split takes a char array, so each character of the splitter string separates columns on
		// its own.
		string[]	tTokenStr	= iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for( int tI = 0 ; tI < tTokenStr.Length ; tI ++ )
		{
			// Column index alone picks the field (0 textNum, 1 text, 2 speaker), whatever the
			// header says, and iFieldInfos is indexed the same way.
			switch( tI )
			{
				case 0 :    
					try
					{
						ref_obj.textNum = int.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AITextData" , "textNum" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 1 :    
					try
					{
						ref_obj.text = tTokenStr[tI] ;
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{
							//語系為中文的時候 改為不替換
						}
						else
						{
							// 判斷Attribute 轉換語系
							foreach( System.Attribute tAtt in System.Attribute.GetCustomAttributes( iFieldInfos[tI] ) )
							{
								// Placeholders NULL or -1, in any letter case, keep the raw token;
								// e.g. "null" in a non-zhtw run stays "null" instead of being
								// translated.
								if( tTokenStr[tI].ToUpper().Equals("NULL") ||  tTokenStr[tI].ToUpper().Equals("-1") )
								{
									continue;
								}

								if( tAtt.GetType() == typeof(LanguageCheckAttribute) )
								{
									ref_obj.text = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[tI]);
								}
							}
						}
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AITextData" , "text" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 2 :    
					try
					{
						ref_obj.speaker = tTokenStr[tI] ;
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
									ref_obj.speaker = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[tI]);
								}
							}
						}
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AITextData" , "speaker" ,   tTokenStr[tI]  , tE);
					}
				break;

				// Each column past the third logs one mismatch error; a short row logs nothing and
				// leaves the missing fields at their defaults.
				default :
					Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}        
	}
	public AITextData()
	{
	}
}
