/*
 * Every method here is a one-line pass-through, so its result, side effects and handling of odd
 * input are those of the helper it calls, and a change of behavior belongs in that helper rather
 * than here.
 */
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;

/// <summary>
/// The extension-call forms (x.Method()) of the RPSUtility.Convert and RPSUtility.Logic helpers, and of
/// DrawMachineUI.ToClone, that the code uses. Nested static classes cannot declare extension methods, so
/// each one here hands its call on to the helper of the same name.
/// </summary>
public static class ExtendFunction_RPSUtility
{
	/// <summary>
	/// The receiver's static type picks the overload, so a value held as a string goes to the
	/// string form even when its text is digits.
	/// </summary>
	public static bool IsFieldNull(this int iFieldValue) { return RPSUtility.Logic.IsFieldNull(iFieldValue); }
	public static bool IsFieldNull(this string iFieldValue) { return RPSUtility.Logic.IsFieldNull(iFieldValue); }
	public static string GetIconByRank(this int iRank) { return RPSUtility.Logic.GetIconByRank(iRank); }
	/// <summary>
	/// The receiver and iResource are passed on in that order; the GameObject and Transform forms
	/// reach separate helper overloads.
	/// </summary>
	public static bool IsSameName(this GameObject iCreatePrefab, string iResource) { return RPSUtility.Logic.IsSameName(iCreatePrefab, iResource); }
	public static bool IsSameName(this Transform iCreateTrans, string iResource) { return RPSUtility.Logic.IsSameName(iCreateTrans, iResource); }
	public static bool IsStartComboEffect(this SkillEffect iSkillEffect) { return RPSUtility.Logic.IsStartComboEffect(iSkillEffect); }
	public static bool IsChaseComboEffect(this SkillEffect iSkillEffect) { return RPSUtility.Logic.IsChaseComboEffect(iSkillEffect); }
	public static GetObjClass SetToDataModule_ReturnDiff(this GetObjClass iGetObjClass) { return RPSUtility.Logic.SetToDataModule_ReturnDiff(iGetObjClass); }

	public static ItemClass ToPacketClz(this Item iItem) { return RPSUtility.Convert.ToPacketClz(iItem); }
	public static EquipClass ToPacketClz(this Equip iEquip) { return RPSUtility.Convert.ToPacketClz(iEquip); }
	public static RoleInfoData ToRoleInfo(this Item iItem) { return RPSUtility.Convert.ToRoleInfo(iItem); }
	public static GetObjClass ToGetObjClass(this List<StageRewardData> iStageRewardDataList) { return RPSUtility.Convert.ToGetObjClass(iStageRewardDataList); }
	public static GetObjClass GetObjClassMany_to_One(this List<GetObjClass> iGetObjClassList) { return RPSUtility.Convert.GetObjClassMany_to_One(iGetObjClassList); }
	/// <summary>
	/// The receiver becomes the helper's first argument and iGetObjClass2 its second; nothing is
	/// returned, so any merged result exists only in what the helper does to those objects.
	/// </summary>
	public static void GetObjClass_Merge(this GetObjClass iGetObjClass1, GetObjClass iGetObjClass2) { RPSUtility.Convert.GetObjClass_Merge(iGetObjClass1, iGetObjClass2); }
	/// <summary>
	/// The receiver is passed as the role ID, then iStar and iLv in that order; the RoleClass and
	/// list forms below reach their own helper overloads.
	/// </summary>
	public static RoleMain ToRoleLvCstrct(this int iRoleMainID, int iStar, int iLv) { return RPSUtility.Convert.ToRoleLvCstrct(iRoleMainID, iStar, iLv); }
	public static RoleMain ToRoleLvCstrct(this RoleClass iRoleClz) { return RPSUtility.Convert.ToRoleLvCstrct(iRoleClz); }
	public static List<RoleMain> ToRoleLvCstrct(this List<RoleClass> iList_RoleMain) { return RPSUtility.Convert.ToRoleLvCstrct(iList_RoleMain); }
	public static RoleMain ToRoleMainForBattle(this RoleClass iRoleClass, List<EquipClass> iEquipClass) { return RPSUtility.Convert.ToRoleMainForBattle(iRoleClass, iEquipClass); }
	public static List<RoleClass> ToRoleClass(this List<IconClass> iList_PlayerIconClz) { return RPSUtility.Convert.ToRoleClass(iList_PlayerIconClz); }
	public static Item ToItem(this RoleMain iRole) { return RPSUtility.Convert.ToItem(iRole); }
	public static Skill ToAstrolableSkill(this SkillData iSkillData) { return RPSUtility.Convert.ToAstrolableSkill(iSkillData); }
	/// <summary>
	/// The params values arrive as one array, empty when the caller gives none, and that array is
	/// handed on as it is rather than spread again.
	/// </summary>
	public static PreviewModule.PreviewBase ToPreviewBase(this int iGameSettingId, params int[] iValue) { return RPSUtility.Convert.ToPreviewBase(iGameSettingId, iValue); }
	public static List<IAPproduct> CreateList_IapProduct(this List<IAPProductClass> iList_IAPProductClass) { return RPSUtility.Convert.CreateList_IapProduct(iList_IAPProductClass); }
	public static string ToDrawCardSE(this eRear ieRear) { return RPSUtility.Convert.ToDrawCardSE(ieRear); }
	public static string ToFiveLenght(this string iTxt) { return RPSUtility.Convert.ToFiveLenght(iTxt); }

	public static DrawExpense ToClone(this DrawExpense iDrawExpense) { return DrawMachineUI.ToClone(iDrawExpense); }
	/// <summary>
	/// The only member that calls no helper: it casts the channel to its underlying integer, so the
	/// result is the enum member's number, for example 0 for a first member declared without an
	/// explicit value.
	/// </summary>
	public static int ToInt(this RPS_ProjectSettings.eChannelType ieChannelType) { return (int)ieChannelType; }
}
