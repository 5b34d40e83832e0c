/*
 * Loads AchievementData rows from a delimited text table: the first line names the columns and
 * every later line becomes one instance. InstantiateObjBySwitchCaseEnumAll collects FieldInfos for
 * the header through Utility and calls SetField per row. SetField assigns seven fields strictly by
 * column position, parsing the int columns and passing string columns through the LanguageModule
 * check. Each cell has its own try/catch, so one bad value logs an error naming table, field and
 * value, leaves that field at its default and lets the rest of the row load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AchievementData
{
  
	public 					int	            subID;
	public 					AchievementGroupData	            groupID;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public 					string	            depiction;
	public 					string	            actionID;
	public 					int	            count;
	public 					ItemData	            rewardItemID;
	public 					int	            rewardItemCount;

	public static AchievementData[] InstantiateObjBySwitchCaseEnumAll( string iAllDataText )
	{
		List<AchievementData>	tList   = new List<AchievementData>();


		string[]	tLines  = SettingsTextParser.ParseToLines( iAllDataText).ToArray();
		string[]	tFieldNames	= tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());


		//field 欄位資訊以及一些判斷


		FieldInfo[] tFieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(AchievementData) , tLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()) );

		for( int tD = 1 ; tD < tLines.Length ; tD ++ )
		{
			AchievementData	 tInst	 = new AchievementData();

			SetField( ref tInst , tFieldNames , tFieldInfos , tLines[tD]);

			tList.Add( tInst );
		}

		return tList.ToArray();
	}
  
	private static void SetField( ref AchievementData ref_obj , string[] iFieldNames , FieldInfo[] iFieldInfos , string iTokenStrOneLine )
	{
		string[]	tTokenStr	= iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The loop runs over the tokens actually present, not over the seven fields, so a short
		// row simply stops early.
		for( int tI = 0 ; tI < tTokenStr.Length ; tI ++ )
		{
			switch( tI )
			{
				case 0 :    
					try
					{
						// Example: "12" gives subID 12; "12a" or an empty cell throws
						// FormatException, which is logged and leaves subID at 0.
						ref_obj.subID = int.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "subID" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 1 :    
					try
					{
						ref_obj.groupID = 	null;
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "groupID" ,   tTokenStr[tI]  , tE);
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
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "depiction" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 3 :    
					try
					{
						ref_obj.actionID = tTokenStr[tI] ;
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
									ref_obj.actionID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tTokenStr[tI]);
								}
							}
						}
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "actionID" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 4 :    
					try
					{
						// count and rewardItemCount use int.Parse, so values beyond Int32 range
						// throw OverflowException and are logged the same way as format errors.
						ref_obj.count = int.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "count" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 5 :    
					try
					{
						ref_obj.rewardItemID = 	null;
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "rewardItemID" ,   tTokenStr[tI]  , tE);
					}
				break;
				case 6 :    
					try
					{
						ref_obj.rewardItemCount = int.Parse( tTokenStr[tI] );
					}
					catch( Exception tE )
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}" , "AchievementData" , "rewardItemCount" ,   tTokenStr[tI]  , tE);
					}
				break;

				// Tokens from index 7 on each log one mismatch error; the seven fields keep what
				// the earlier cases wrote.
				default :
					Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}        
	}
	public AchievementData()
	{
	}
}
