using UnityEngine;

public static class FindTarget
{
	//iGo為開始搜尋的物件，往上搜尋，直到Parent為空 或是 找到目標後Retuen
	public static T FromSelfToParent<T>(UnityEngine.GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		// if there's a component on this game object then return it.
		T comp = go.GetComponent<T>();

		if (comp != null)
			return comp;

		// Attempt to find the component in the game object's parent.
		for (Transform t = go.transform.parent; t != null && comp == null; comp = t.GetComponent<T>(), t = t.parent) ;


		// Return the component
		return comp;
	}
	//iGo為開始搜尋的物件，往上搜尋，直到Parent為空回傳路徑，找到目標後回傳完整路徑
	public static string StackOfPathForTargetComp<T>(UnityEngine.GameObject iGo) where T : Component
	{
		if (iGo == null)
		{
			return string.Empty;
		}

		string format_IgoIsTarget = "{0}";
		string format_IgoIsNotTarget = "/{0}";

		// if there's a component on this game object then return it. (就是自己)
		T comp = iGo.GetComponent<T>();
		if (comp != null)
		{
			// When the start object itself has the component, only its name is returned, without
			// the "UI Path" prefix.
			return string.Format(format_IgoIsTarget, comp.name);
		}

		// Attempt to find the component in the game object's parents.
		var sbPath = new System.Text.StringBuilder();
		Transform t = iGo.transform.parent;//自己的Parent是誰?
		bool isBreakIn_forLoop = false;//是否為中斷迴圈，True:順利目標找到, False:最終無符合條件条件的Component
		for (; t != null && comp == null; t = t.parent)
		{
			isBreakIn_forLoop = (comp = t.GetComponent<T>()) != null;
			// Each parent is put in front, so the path reads from the found ancestor down to the
			// start object.
			sbPath.Insert(0, string.Format(isBreakIn_forLoop ? format_IgoIsTarget : format_IgoIsNotTarget, t.name));
		}

		sbPath.Insert(0, "UI Path : ");
		sbPath.AppendFormat(format_IgoIsNotTarget, iGo.name);
		// Returns a fixed not-found message, not empty, when no ancestor matches.
		return isBreakIn_forLoop ? sbPath.ToString() : "未找到對應的元件路徑";
	}
	//iGo為開始搜尋的物件，往上搜尋，直到Parent為空回傳路徑，找到目標後回傳完整路徑(搜尋目標為Canvas)
	public static string StackOfPathForTargetComp(UnityEngine.GameObject iGo)
	{
		return StackOfPathForTargetComp<UnityEngine.Canvas>(iGo);
	}
}
