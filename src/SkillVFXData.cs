using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One table row: three integer fields and nine string fields tagged AssetIDCheck. Every field
/// starts at 0 or null and keeps that value when its cell is missing or fails.
/// </summary>
public class SkillVFXData
{
	public int vfxID;
	public int decideTarget;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxSpell;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxBeforeSkill;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxMyself;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxTarget1;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxTarget2;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxTarget3;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxFlying;
	/// <summary>
	/// Column 9 sits between vfxFlying and vfxHitEffect and is the only integer among the later
	/// columns.
	/// </summary>
	public int vfxFlyingSpeed;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxHitEffect;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string vfxSkillHurt;

	/// <summary>
	/// Returns one object per data line, in line order; the header line produces none. A header
	/// plus three rows gives an array of length 3, even if every cell of a row fails. The split
	/// text must hold at least one line, because index 0 is read unconditionally and an empty array
	/// throws IndexOutOfRangeException.
	/// </summary>
	public static SkillVFXData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<SkillVFXData> dataClassObjs = new List<SkillVFXData>();
		string[] __tmpStringOneSection = SettingsTextParser.ParseToLines (iAllDataText).ToArray();
		// Data rows are split with this same splitter, which keeps cell i of a row aligned with
		// header column i.
		string[] __fieldNames = __tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		// SetField indexes the returned FieldInfo array by column position, so the attribute check
		// for column i reads entry i.
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SkillVFXData),__tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ()));
		//使用第0行是欄位名子, 所以第一筆資料從第1行開始讀
		for (int i = 1; i < __tmpStringOneSection.Length; i++) 
		{
			// A new object for each row means a failed cell can never inherit a value from an
			// earlier row.
			SkillVFXData aSectionData = new SkillVFXData ();
			SetField (ref aSectionData, __fieldNames, fieldInfos, __tmpStringOneSection [i]);
			dataClassObjs.Add (aSectionData);
		}
		return dataClassObjs.ToArray ();
	}

	/// <summary>
	/// Fills ref_obj from one row, writing its fields and never replacing the object. The index i
	/// both selects the switch case and indexes iFieldInfos, so case 2 writes vfxSpell and reads
	/// its attributes from iFieldInfos[2]. Each case has its own try/catch, so one bad cell is
	/// logged and the loop moves on to the next column.
	/// </summary>
	static private void SetField(ref SkillVFXData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] strArrTmpOneLine = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		// The loop covers only the cells actually present: a row of 5 cells sets columns 0 to 4
		// and leaves the rest at 0 or null. An empty cell between two splitters still counts as a
		// cell and takes its column slot.
		for (int i = 0; i < strArrTmpOneLine.Length; i++)
		{
			switch (i) 
			{
			case 0:
				try
				{
					// Int32.Parse throws FormatException on empty or non-numeric text and
					// OverflowException outside the int range. Either is caught below and vfxID
					// stays 0.
					ref_obj.vfxID = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxID , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 1:
				try
				{
					// Same integer rule as column 0: an empty cell here logs an error and leaves
					// decideTarget at 0.
					ref_obj.decideTarget = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：decideTarget , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 2:
				try
				{
					// The raw cell is stored first, so it remains the value whenever no conversion
					// runs: in zhtw, for NULL or -1 cells, or when no LanguageCheckAttribute is
					// found.
					ref_obj.vfxSpell = strArrTmpOneLine [i];
                    // In zhtw the whole conversion block is skipped and the table text is used as
                    // written.
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        // Attributes come from iFieldInfos[i], the entry at this column's
                        // position, not from a lookup of vfxSpell by name. An index past the
                        // array's end throws, and the catch below logs it.
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            // The comparison runs after ToUpper, so null, Null and NULL all match,
                            // as does -1; such placeholder cells keep their raw text.
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            // Only a LanguageCheckAttribute triggers conversion. The string fields
                            // of this class are declared with AssetIDCheck, so their copied text
                            // stays unless the FieldInfo at this index carries LanguageCheck.
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxSpell = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxSpell , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 3:
				try
				{
					// Same copy-then-maybe-convert steps as column 2, reading attributes from
					// iFieldInfos[3].
					ref_obj.vfxBeforeSkill = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxBeforeSkill = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxBeforeSkill , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 4:
				try
				{
					// Column 4 follows the same steps, with the attribute check on iFieldInfos[4].
					ref_obj.vfxMyself = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxMyself = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxMyself , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 5:
				try
				{
					// The three target columns 5 to 7 each follow the column 2 steps, with their
					// own index.
					ref_obj.vfxTarget1 = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxTarget1 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxTarget1 , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 6:
				try
				{
					ref_obj.vfxTarget2 = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxTarget2 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxTarget2 , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 7:
				try
				{
					ref_obj.vfxTarget3 = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxTarget3 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxTarget3 , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 8:
				try
				{
					// Column 8 is copied as text; only column 9 after it is numeric.
					ref_obj.vfxFlying = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxFlying = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxFlying , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 9:
				try
				{
					// Column 9 is parsed as an integer, so a decimal such as 2.5 throws
					// FormatException and the speed stays 0.
					ref_obj.vfxFlyingSpeed = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxFlyingSpeed , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 10:
				try
				{
					// Column 10 resumes the string steps, with the attribute check on
					// iFieldInfos[10].
					ref_obj.vfxHitEffect = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxHitEffect = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxHitEffect , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 11:
				try
				{
					// Column 11 is the last mapped column; any later cell falls to the default
					// case.
					ref_obj.vfxSkillHurt = strArrTmpOneLine [i];
                    if (LanguageModule.CurrentLanguageCodeEnum != eLanguageCode.zhtw)
                    {
                        foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
                        {
                            if (strArrTmpOneLine[i].ToUpper().Equals("NULL") || strArrTmpOneLine[i].ToUpper().Equals("-1"))
                                continue;
                            if (attr.GetType() == typeof(LanguageCheckAttribute))
                                ref_obj.vfxSkillHurt = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(strArrTmpOneLine[i]);
                    }

                    }
                }
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVFXData , field：vfxSkillHurt , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			// Reached for every cell past column 11. A row of 14 cells logs this error twice, and
			// the extra cells are otherwise ignored.
			default:
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}//end of switch case
		}
	}
}
