using UnityEngine;

/// <summary>
/// 所有 Prefab 的基本，只有透過 UIPrefabCreatorModule 的 CreateSubUI 使用
/// </summary>
public abstract class SubUIBase : UIViewBase
{
	/// <summary>
	/// Set only through SetUnderWhichMainUI; null until the creator assigns it.
	/// </summary>
	protected MainUIBase m_underWhichMainUI;

	public void SetUnderWhichMainUI(MainUIBase iParentMainUI)
	{
		this.m_underWhichMainUI = iParentMainUI;
	}
}
