using UnityEngine;
using System.Collections.Generic;
using System;

public class SkillVfxGroupData
{
	/// <summary>
	/// The only field filled from the table; a bad cell leaves it 0, so several failing rows would
	/// all share id 0.
	/// </summary>
	public int vfxGroupID;
	public SkillVFXData normalAtk_Vfx;
	public SkillVFXData critAtk_Vfx;
	public SkillVFXData active_Vfx;
	public SkillVFXData loop_Vfx;
	public SkillVFXData passive1_Vfx;
	public SkillVFXData passive2_Vfx;
	public SkillVFXData phase2_Vfx;
	public SkillVFXData awakening_Vfx;
	public SkillVFXData awakeningSub_Vfx;

	/// <summary>
	/// Returns one group per data line. Text with only a header line returns an empty array, while
	/// text yielding no lines at all throws on index 0.
	/// </summary>
	public static SkillVfxGroupData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<SkillVfxGroupData> dataClassObjs = new List<SkillVfxGroupData>();
		string[] __tmpStringOneSection = SettingsTextParser.ParseToLines (iAllDataText).ToArray();
		string[] __fieldNames = __tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		// The FieldInfo array is built from the same header split as __fieldNames.
		System.Reflection.FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SkillVfxGroupData),__tmpStringOneSection [0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ()));
		//使用第0行是欄位名子, 所以第一筆資料從第1行開始讀
		for (int i = 1; i < __tmpStringOneSection.Length; i++) 
		{
			SkillVfxGroupData aSectionData = new SkillVfxGroupData ();
			SetField (ref aSectionData, __fieldNames, fieldInfos, __tmpStringOneSection [i]);
			dataClassObjs.Add (aSectionData);
		}
		return dataClassObjs.ToArray ();
	}

	/// <summary>
	/// Walks the cells of one row; the column index alone decides which field is written, and extra
	/// cells fall to the default case.
	/// </summary>
	static private void SetField(ref SkillVfxGroupData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		string[] strArrTmpOneLine = iTokenStrOneLine.Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());
		for (int i = 0; i < strArrTmpOneLine.Length; i++)
		{
			switch (i) 
			{
			case 0:
				try
				{
					// An empty or non-numeric id cell throws FormatException, which is logged, and
					// vfxGroupID stays 0.
					ref_obj.vfxGroupID = Int32.Parse(strArrTmpOneLine [i]);
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：vfxGroupID , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 1:
				try
				{
					// The cell text, for example 101, is neither parsed nor looked up; this field
					// and the eight after it are set to null.
					ref_obj.normalAtk_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：normalAtk_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 2:
				try
				{
					ref_obj.critAtk_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：critAtk_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 3:
				try
				{
					ref_obj.active_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：active_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 4:
				try
				{
					ref_obj.loop_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：loop_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 5:
				try
				{
					ref_obj.passive1_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：passive1_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 6:
				try
				{
					ref_obj.passive2_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：passive2_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 7:
				try
				{
					ref_obj.phase2_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：phase2_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 8:
				try
				{
					ref_obj.awakening_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：awakening_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			case 9:
				try
				{
					ref_obj.awakeningSub_Vfx = null;
				}
				catch(Exception ex)
				{
					Debug.LogErrorFormat ("excel：SkillVfxGroupData , field：awakeningSub_Vfx , value = {0} , Error：{1}", strArrTmpOneLine [i].ToString (),ex.ToString ());
				}
				break;
			default:
				// Every cell past column 9 logs this mismatch error; an 11-cell row logs it once.
				Debug.LogError ("資料數量與欄位數量不符");
				break;
			}//end of switch case
		}
	}
}
