using UnityEngine;
using System.Collections.Generic;
using System;

public class SocialQuestData
{
	public int socialQuestID;
	/// <summary>
	/// Stored as sbyte, so column 1 accepts only -128 to 127.
	/// </summary>
	public sbyte socialPlatform;
	/// <summary>
	/// This tag lets column 2 pass through ConvertToTargetLanguage, provided iFieldInfos[2] is this
	/// field.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string socialConditionText;
	public int socialCondition;
	public List<OtherRewardData> reward;

	/// <summary>
	/// Returns one quest per data line after the header; text with no lines throws on index 0.
	/// </summary>
	public static SocialQuestData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<SocialQuestData> dataClassObjs = new List<SocialQuestData>();
		string[] __tmpStringOneSection = SettingsTextParser.ParseToLines (iAllDataText).ToArray();
		string[] __fieldNames = __tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SocialQuestData),__tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ()));
		//使用第0行是欄位名子, 所以第一筆資料從第1行開始讀
		for (int i = 1; i < __tmpStringOneSection.Length; i++) 
		{
			SocialQuestData aSectionData = new SocialQuestData ();
			SetField (ref aSectionData, __fieldNames, fieldInfos, __tmpStringOneSection [i]);
			dataClassObjs.Add (aSectionData);
		}
		return dataClassObjs.ToArray ();
	}

	/// <summary>
	/// Maps the cells of one row by position into ref_obj. The attribute check reads iFieldInfos at
	/// the same index as the cell.
	/// </summary>
	static private void SetField(ref SocialQuestData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] strArrTmpOneLine = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		for (int i = 0; i < strArrTmpOneLine.Length; i++)
		{
			switch (i) 
			{
			case 0:
				try
				{
					ref_obj.socialQuestID = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialQuestData , field：socialQuestID , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 1:
				try
				{
					// SByte.Parse of 200 throws OverflowException, which is logged, and
					// socialPlatform stays 0.
					ref_obj.socialPlatform = SByte.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialQuestData , field：socialPlatform , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 2:
				try
				{
					ref_obj.socialConditionText = strArrTmpOneLine [i];
                    // In a language other than zhtw, a cell other than NULL or -1 is replaced by
                    // the converted text, because this field carries LanguageCheckAttribute.
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.socialConditionText = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialQuestData , field：socialConditionText , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 3:
				try
				{
					// Integer column: an empty cell leaves socialCondition at 0 after the logged
					// error.
					ref_obj.socialCondition = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialQuestData , field：socialCondition , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 4:
				try
				{
					// The reward cell is ignored and the list stays null, so code that reads
					// reward has to handle null.
					ref_obj.reward = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialQuestData , field：reward , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			default:
				// Any cell past column 4 logs this mismatch error.
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}//end of switch case
		}
	}
}
