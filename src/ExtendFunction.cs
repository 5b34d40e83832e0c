/*
 * Extension helpers for Unity objects: a name lookup across all descendants that logs on zero or
 * several matches, get-or-add for components, GameObject lookup through Utility, text setters that
 * resolve game-text keys before writing to a UI Text, and ID checks that test the leading decimal
 * digits of an int.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ExtendFunction
{
	/// <summary>
	/// 避免直接Find而非進入順序變動時，會因為進入的順序而找到錯誤的object
	/// </summary>
	public static Transform Find_Enhance(this Transform iTransform, string iGameObjName)
	{
		List<Transform> transStack = new List<Transform>();
		// Every descendant gathered by the search is scanned, so the result does not depend on
		// sibling order; with several matches an error is logged and the last one in list order is
		// returned.
		Utility.DFS_DepthFirstSearchAllChildren(iTransform, ref transStack);
		Transform result = null;
		foreach (var item in transStack)
		{
			if (item.name == iGameObjName)
			{
				if (result != null)
				{
					Debug.LogErrorFormat("Game object：{0}底下，Find到兩個以上，名為{1}的Game object",
						iTransform.name, iGameObjName);
				}

				result = item;
			}
		}
		// Returns null after logging when no descendant has the name.
		if (result == null)
		{
			Debug.LogErrorFormat("Game object：{0}底下，Find找不到，名為{1}的Game object",
						iTransform.name, iGameObjName);
		}
		return result;
	}

	public static T GetorAddComponent<T>(this Transform iTargetGobjTrans) where T : Component
	{
		return iTargetGobjTrans.gameObject.GetorAddComponent<T>();
	}
	public static T GetorAddComponent<T>(this GameObject iTargetGobj) where T : Component
	{
		T resultComp = iTargetGobj.GetComponent<T>();
		// Adds T only when the GameObject has none, so repeated calls reuse one component.
		if (resultComp == null) resultComp = iTargetGobj.AddComponent<T>();
		return resultComp;
	}

	public static GameObject GetGO(this Transform iRootTransform, string iGameObjectName)
	{
		// Takes the first entry of a single-name lookup; a fresh Hashtable is handed to
		// Utility.GetGOs on every call.
		return iRootTransform.GetGOs(iGameObjectName)[0];
	}
	public static GameObject[] GetGOs(this Transform iRootTransform, params string[] iGameObjectNameOrPathArray)
	{
		return Utility.GetGOs(new System.Collections.Hashtable(), iRootTransform, iGameObjectNameOrPathArray);
	}
	public static UnityEngine.UI.Text GetText(this GameObject iTargetGObj)
	{
		return iTargetGObj.GetComponent<UnityEngine.UI.Text>();
	}

	public static void SetText(this GameObject iTargetGObj, string iStr)
	{
		var txtCom = iTargetGObj.GetComponent<UnityEngine.UI.Text>();
		// A missing Text only logs an error; nothing is written.
		if (txtCom)
		{
			txtCom.text = iStr;
		}
		else
		{
			Debug.LogError("It is not exist component of Text!");
		}
	}
	public static void SetText(this Transform iTargetTrans, object ieGameEnum, params object[] iArr_Params)
	{
		SetText(iTargetTrans.gameObject, ieGameEnum, iArr_Params);
	}
	public static void SetText(this Transform iTargetTrans, string iStr)
	{
		SetText(iTargetTrans.gameObject, iStr);
	}

	/// <summary>
	/// The enum-based overloads turn the key into a string through SettingsModule or RPSUtility and
	/// then go through the string overload, so the missing-Text check applies to all of them.
	/// </summary>
	public static void SetText(this GameObject iTargetGObj, object ieGameEnum)
	{
		SetText(iTargetGObj, Singleton<SettingsModule>.Ins.GetGameText(ieGameEnum));
	}
	public static void SetText(this GameObject iTargetGObj, object ieGameEnum, params object[] iArr_Params)
	{
		SetText(iTargetGObj, RPSUtility.Logic.GetGameTxt(ieGameEnum, iArr_Params));
	}
	public static void SetText(this GameObject iTargetGObj, eGameText.GuideSentence ieGuieSentence)
	{
		SetText(iTargetGObj, Singleton<SettingsModule>.Ins.GetGameText(ieGuieSentence));
	}
	public static void SetText(this GameObject iTargetGObj, eGameText.DialogSentence ieDialogSentence)
	{
		SetText(iTargetGObj, Singleton<SettingsModule>.Ins.GetGameText(ieDialogSentence));
	}

	//----------------------------------------------
	public static bool IsItem(this int iTargetID)
	{
		// Tests the prefix of the decimal string, not its length: 200 and 2001234 both match,
		// while a negative ID never does because its string starts with '-'.
		return iTargetID.ToString().StartsWith("200");
	}
	public static bool IsGem(this int iTargetID)
	{
		return iTargetID.ToString().StartsWith("400");
	}
	public static bool IsEquip(this int iTargetID)
	{
		return iTargetID.ToString().StartsWith("300");
	}
	public static bool IsRoleMain(this int iTargetID)
	{
		return iTargetID.ToString().StartsWith("130");
	}
	public static bool IsRoleInfo(this int iTargetID)
	{
		return iTargetID.ToString().StartsWith("133");
	}
	public static bool IsCostumes(this int iTargetID)
	{
		return iTargetID.ToString().StartsWith("189");
	}
	public static bool isSkills(this int iTargetID)
	{
		return iTargetID.ToString().StartsWith("150");
	}

}
