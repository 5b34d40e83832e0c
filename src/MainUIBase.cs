using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI的主體，只有透過 UIPrefabCreatorModule 的 CreateUI<T> 使用，
/// 或是場景上有的，請不要使用其他方法創建
/// </summary>
public abstract class MainUIBase : AdhUIViewBase
{
	//---------------------------------------------------------------- Private Function Body Part
	/// <summary>
	/// 在UI下顯示新的 SubUI 物件 ， 一定返回一個 SubUI 給 UI
	/// </summary>
	protected void CreateSubUI<T>(string iAssetID, Action<T> iCompleteCallback) where T : SubUIBase
	{
		// The false flag means nothing is returned if creation fails.
		Singleton<UIPrefabCreatorModule>.Ins.CreateSubUI (iAssetID, (GameObject iGO) => {

			var _subUIBase = iGO.AddComponent<T>();
			//*** * * * * * * * * * * * * * * * * * * * 設定子物件的父物件是誰
			_subUIBase.SetUnderWhichMainUI(this);
			//*** * * * * * * * * * * * * * * * * * * * 返回子物件 ， 讓父UI 可以管理
			iCompleteCallback(_subUIBase);
		} , false);
	}

	/// <summary>
	/// 創建的 Prefab ， 他的父物件都是 MainUIRootCanvas 或這本身
	/// </summary>
	protected void CreateSimplePrefab_withCustomObj<T>(string iAssetID, T iCustomObj , Action<GameObject , T> iCompleteCallback)
	{
		// All-null is allowed here, so the object stays where the creator put it.
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<T> (iAssetID, iCustomObj, iCompleteCallback , null , null, true , false);
	}

	/// <summary>
	/// 創建的 Prefab ， 他的父物件都是 MainUIRootCanvas 或這本身
	/// </summary>
	protected void CreateSimplePrefab_withCustomObj<T>(string iAssetID, T iCustomObj , Action<GameObject , T> iCompleteCallback , GameObject iOrgGameObject , GameObject iParentObject)
	{
		// All-null is not allowed here; passing neither original nor parent destroys the new
		// object.
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<T> (iAssetID, iCustomObj, iCompleteCallback , iOrgGameObject , iParentObject, false , false);
	}
		
	/// <summary>
	/// 在 UI 上 建立一個 ReturnButton
	/// </summary>
	protected void CreateReturnButton(eSystemIDData ieSystemIDData , Action iActon_Close)
	{
		// The button script is added to the object returned here.
		ReturnBtnScript _returnBtnScript = this.CreateReturnButton_AndAutoAddParent ().AddComponent<ReturnBtnScript> ();

		_returnBtnScript.SetReturnBtnTitleName (ieSystemIDData);

		_returnBtnScript.AddReturnBtnCloseEvent (iActon_Close);
	}
}
