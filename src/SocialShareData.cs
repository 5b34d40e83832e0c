using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One share entry: id, platform, an asset id, five language-checked text fields and a single quest
/// slot.
/// </summary>
public class SocialShareData
{
	public int socialID;
	public sbyte socialPlatform;
	/// <summary>
	/// Tagged AssetIDCheck rather than LanguageCheck, so its cell is kept as written in every
	/// language, given that iFieldInfos[2] is this field.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string assetID;
	/// <summary>
	/// msg, link, picture, name and description are all tagged LanguageCheck. Outside zhtw, each of
	/// their cells except NULL or -1 is replaced by ConvertToTargetLanguage's result.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string msg;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string link;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string picture;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string name;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string description;
	/// <summary>
	/// A single SocialQuestData, not a list; the loader always leaves it null.
	/// </summary>
	public SocialQuestData quests;

	/// <summary>
	/// Returns one share entry per data line; the header yields none, and text with no lines throws
	/// on index 0.
	/// </summary>
	public static SocialShareData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<SocialShareData> dataClassObjs = new List<SocialShareData>();
		string[] __tmpStringOneSection = SettingsTextParser.ParseToLines (iAllDataText).ToArray();
		string[] __fieldNames = __tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		// The FieldInfo array returned here is indexed by column position in SetField, so its
		// order decides which attributes each column sees.
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SocialShareData),__tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ()));
		//使用第0行是欄位名子, 所以第一筆資料從第1行開始讀
		for (int i = 1; i < __tmpStringOneSection.Length; i++) 
		{
			SocialShareData aSectionData = new SocialShareData ();
			SetField (ref aSectionData, __fieldNames, fieldInfos, __tmpStringOneSection [i]);
			dataClassObjs.Add (aSectionData);
		}
		return dataClassObjs.ToArray ();
	}

	/// <summary>
	/// Fills ref_obj from one row. Each column has its own try/catch, so a bad platform cell, for
	/// example, does not stop msg or link from loading.
	/// </summary>
	static private void SetField(ref SocialShareData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] strArrTmpOneLine = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		for (int i = 0; i < strArrTmpOneLine.Length; i++)
		{
			switch (i) 
			{
			case 0:
				try
				{
					ref_obj.socialID = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：socialID , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 1:
				try
				{
					// Column 1 must fit in sbyte, -128 to 127; 300 throws OverflowException and
					// leaves 0.
					ref_obj.socialPlatform = SByte.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：socialPlatform , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 2:
				try
				{
					// The raw asset id is stored first and remains the value unless the FieldInfo
					// at index 2 carries LanguageCheck.
					ref_obj.assetID = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            // A NULL or -1 cell in any letter case skips conversion and keeps the
                            // raw placeholder text.
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.assetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：assetID , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 3:
				try
				{
					// msg carries LanguageCheck, so outside zhtw this raw copy is overwritten by
					// the converted text.
					ref_obj.msg = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.msg = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：msg , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 4:
				try
				{
					// link is a language-checked field as well, so outside zhtw its final value is
					// the converted text rather than the raw cell.
					ref_obj.link = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.link = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：link , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 5:
				try
				{
					// picture follows the same rule: converted outside zhtw unless the cell is
					// NULL or -1.
					ref_obj.picture = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.picture = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：picture , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 6:
				try
				{
					// name is converted the same way, with the attribute check reading
					// iFieldInfos[6].
					ref_obj.name = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：name , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 7:
				try
				{
					// description is the last string column and is converted under the same
					// conditions.
					ref_obj.description = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.description = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：description , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 8:
				try
				{
					// The quests cell is ignored, so every loaded entry has quests null.
					ref_obj.quests = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SocialShareData , field：quests , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			default:
				// Cells past column 8 each log this mismatch error and are otherwise ignored.
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}//end of switch case
		}
	}
}
