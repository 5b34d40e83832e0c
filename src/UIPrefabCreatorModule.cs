/*
 * Creates UI prefabs through AssetCreatorModule and connects them to the view modules. A main UI
 * goes from CreateUI_OnStack or CreateUI_NoneStack into CreateUI_WithStackProcess. CreateMainUI
 * loads it and sets its canvas, SetUI_initSpecialPos pushes its children off screen, and
 * AddComponent_AndAddUIView attaches the script and registers it. When the component's
 * InitComplete_OutCallBack fires, Do_UIBringIn places the UI in a view module, positions it or
 * plays its bring-in, and hands the component back. Simple prefabs reuse CreateSubUI and then
 * ChangeGOProcess, and backend PNGs go through a cache check and a two-URL download fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;



/// <summary>
/// 
/// 
/// 
/// </summary>
public sealed class UIPrefabCreatorModule : DataModuleBase
{
    /// <summary>
    /// Hides the inherited Ins with `new`, so calls made through this type resolve to the singleton
    /// of this exact class.
    /// </summary>
    public static new UIPrefabCreatorModule Ins => Singleton<UIPrefabCreatorModule>.Ins; 


	/// <summary>
	/// Counts on-stack main UI creations since the last bundle unload. Only CreateUI_OnStack
	/// increments it.
	/// </summary>
	private int m_createMainUICount = 0 ;

	/// <summary>
	/// Set when an on-stack UI is requested. Cleared when any bring-in finishes, whether stacked or
	/// not.
	/// </summary>
	private bool m_mustLoading; 

	//---------------------------------------------------------------- Private Function Body Part
	//Start 讓主程式指名狀態 ， 繼承的 Moducel中 ， 會有執行一次的 Function 王國
	void Start ()
	{
		// Runs once at Unity Start. This signals that the module is ready, if the caller assigned
		// a callback.
		if(this.InitComplete_OutCallBack != null)
		{
			this.InitComplete_OutCallBack.Invoke() ; // 最終 初始化步驟
		}
	}

	//---------------------------------------------------------------- IDataModule - Public Function Body Part
	public override void OnDataModuleMessage(params object[] iObjects) //**
	{

	}

	public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) //**
	{

	}

	//---------------------------------------------------------------- Public Function Body Part
	/// <summary>
	/// 在 UIViewStackModule 裡面 ， 創建一個 MainUI ， 需要 LoadingViewModule 隔開
	/// </summary>
	public void CreateUI_OnStack<T>(string iAssetID, Action<T> iCompleteCallback , params System.Object[] iObjects) where T : MainUIBase 
	{
		//---------------- 如果沒有顯示取代APP畫面的時候，卻呼叫 LoadingViewModule 此時就是程式的問題，需要檢查
		if(! Singleton<LoadingViewModule>.Ins.isGameLogicLoading){

			// Only logs. Creation still goes ahead without a loading screen.
			Debug.LogError ("開啟Main UI：" + typeof(T) + "，請呼叫Loading");
		}
		//----------------------紀錄 取代APP畫面的時候，已經被呼叫 後 ， LoadingViewModule 隔開 ， 所以創建結束後 ， 一定要關閉 LoadingViewUIScript
		m_mustLoading = true;
		
		//--------------請求創建
		this.CreateUI_WithStackProcess<T>(true , iAssetID, iCompleteCallback, iObjects);
		//----------------
		this.m_createMainUICount++;

		// Example: if RosourcesUnLoadCount is 3, the third call resets the counter to 0 and
		// unloads the bundle of that third asset ID. The unload starts right after creation was
		// requested, before the load callback has run.
		if (this.m_createMainUICount >= RPS_ProjectSettings.RosourcesUnLoadCount) {

			this.m_createMainUICount = 0;

			Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle (iAssetID, false);
		}
	}
	/// <summary>
	/// 在 UIViewNoneStackModule 裡面 ， 創建一個 MainUI
	/// </summary>
	public void CreateUI_NoneStack<T>(string iAssetID, Action<T> iCompleteCallback , params System.Object[] iObjects) where T : MainUIBase 
	{
		// Has no loading check, no counter and no m_mustLoading change; only the target module
		// differs.
		this.CreateUI_WithStackProcess<T>(false , iAssetID, iCompleteCallback, iObjects);
	}

	/// <summary>
	/// 
	/// 
	/// </summary>
	public void CreateRTCamera(string iAssetID, Action<GameObject> iCompleteCallback)
	{
		// After loading, the instance is checked, parented under the RT camera root, and then
		// given to the optional callback.
		Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab (iAssetID, (GameObject iGo) => {

			this.RTCameraCheck(iGo);

			Singleton<UIViewRTCameraModule>.Ins.AddUIToRTCameraRoot(iGo);

			if(iCompleteCallback != null){

				iCompleteCallback(iGo) ;
			}

		} , false);
	}

	/// <summary>
	/// 創建在 MainUIBase 下面的產物 ， 應該要將產物 管理起來
	/// </summary>
	public void CreateSubUI(string iAssetID, Action<GameObject> iCompleteCallback, bool iIsNullObjExcuteCallBack = false)
	{
		// Returns the raw instance with no canvas, camera or position processing. The null flag is
		// forwarded unchanged.
		Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab (iAssetID, iCompleteCallback, iIsNullObjExcuteCallBack);
	}

	/// <summary>
	/// 創建的 Prefab ， 他的父物件都是 MainUIRootCanvas 或這本身
	/// </summary>
	public void CreateSimplePrefab(string iAssetID , Action<GameObject> iCompleteCallback , bool iIsNullObjExcuteCallBack = false)
	{
		// Passes no original and no parent, with all-null allowed, so the new object is kept where
		// it was instantiated instead of destroyed.
		this.CreateSimplePrefab (iAssetID ,  iCompleteCallback ,  null ,  null, true , iIsNullObjExcuteCallBack) ;
	}

	/// <summary>
	/// 下載後台的 .png 圖片並轉為 Sprite
	/// * 先從快取中尋找 無語系 與 有語系 的路徑
	/// * 先下載無語系的路徑 ， 失敗時再下載有語系的路徑 ， 都失敗時回傳 null
	/// </summary>
	public void Download_BackendPng_toSprite(string iFileName_with_Extension , Action<Sprite> iCompleteCallback_Sprite)
	{
		// The comparison ignores case, so "a.PNG" passes. A wrong extension such as "a.jpg" is
		// only logged, and the download still runs.
		if (System.IO.Path.GetExtension (iFileName_with_Extension).ToLower () != ".png") {

			Debug.LogError ("下載後台圖片時，使用的檔案格式需要是 .png ，目前為：" + iFileName_with_Extension);
		}

		this.StartCoroutine(this.Ienu_CheckAndDownload_BackendPng_toSprite(iFileName_with_Extension , iCompleteCallback_Sprite));
	}

	private IEnumerator Ienu_CheckAndDownload_BackendPng_toSprite(string iFileName_with_Extension , Action<Sprite> iCompleteCallback_Sprite)
	{
		var _bannerModule = Singleton<BannerModule>.Ins;

		var _url_none = RPSUtility.Logic.BackEndFileName_convertTo_URL_noneLanguage (iFileName_with_Extension);

		// A cache hit calls back within the coroutine's first step, so no download happens. The
		// language-free URL is checked before the language URL.
		if (_bannerModule.GetSpriteFromTemp (_url_none) != null) {

			iCompleteCallback_Sprite (_bannerModule.GetSpriteFromTemp (_url_none));

			yield break;
		}

		var _url_with = RPSUtility.Logic.BackEndFileName_convertTo_URL_withLanguage (iFileName_with_Extension);

		if (_bannerModule.GetSpriteFromTemp (_url_with) != null) {

			iCompleteCallback_Sprite (_bannerModule.GetSpriteFromTemp (_url_with));

			yield break;
		}

		// The download is started as a separate coroutine rather than yielded, so this coroutine
		// ends at once.
		this.StartCoroutine (this.Ienu_Download_BackendPng_toSprite_noneLanguage (iFileName_with_Extension , iCompleteCallback_Sprite));

	}


	private IEnumerator Ienu_Download_BackendPng_toSprite_noneLanguage(string iFileName_with_Extension , Action<Sprite> iCompleteCallback_Sprite)
	{
		var _url = RPSUtility.Logic.BackEndFileName_convertTo_URL_noneLanguage (iFileName_with_Extension);

		var _bannerModule = Singleton<BannerModule>.Ins;

		WWW _www = new WWW (_url);

		yield return _www;

		if (string.IsNullOrEmpty (_www.error)) {

			// Builds the sprite at 100 pixels per unit and stores it under its URL. Later cache
			// checks for that URL then find it.
			_bannerModule.SaveSpriteToTemp (_url , Utility.BytesArray_ToSprite (_www.bytes,100F));

			// Hands back the sprite read from the cache under the same URL key, not the local
			// value.
			iCompleteCallback_Sprite (_bannerModule.GetSpriteFromTemp (_url));

		} else {

			// On any error, falls back to the language-specific URL.
			this.StartCoroutine (this.Ienu_Download_BackendPng_toSprite_withLanguage (iFileName_with_Extension , iCompleteCallback_Sprite));

		}
	}

	private IEnumerator Ienu_Download_BackendPng_toSprite_withLanguage(string iFileName_with_Extension , Action<Sprite> iCompleteCallback_Sprite)
	{
		var _url = RPSUtility.Logic.BackEndFileName_convertTo_URL_withLanguage (iFileName_with_Extension);

		var _bannerModule = Singleton<BannerModule>.Ins;

		WWW _www = new WWW (_url);

		yield return _www;

		if (string.IsNullOrEmpty (_www.error)) {

			_bannerModule.SaveSpriteToTemp (_url , Utility.BytesArray_ToSprite (_www.bytes,100F));

			iCompleteCallback_Sprite (_bannerModule.GetSpriteFromTemp (_url));

		} else {

			// Both URLs failed, so callers must handle a null sprite.
			iCompleteCallback_Sprite (null);

		}
	}

	/// <summary>
	/// 創建的 Prefab ， 他的父物件都是 MainUIRootCanvas 或這本身
	/// </summary>
	public void CreateSimplePrefab(string iAssetID , Action<GameObject> iCompleteCallback , GameObject iOrgGameObject , GameObject iParentOfNewGameObject , bool isAllowOrgGOParentGO_AllNull = false , bool iIsNullObjExcuteCallBack = false)
	{
		// The replace-or-parent step runs before the caller's callback, so the callback sees the
		// object already placed.
		this.CreateSubUI (iAssetID, (GameObject iNewGO) => {

			//----------------------- 將新創造的物件 以 原物件取代
			this.ChangeGOProcess (iNewGO, iOrgGameObject, iParentOfNewGameObject,  isAllowOrgGOParentGO_AllNull);

			//-----------------------
			iCompleteCallback (iNewGO);
		} , iIsNullObjExcuteCallBack);
	}

	/// <summary>
	/// 創建的 Prefab ， 他的父物件都是 MainUIRootCanvas 或這本身
	/// </summary>
	public void CreateSimplePrefab_withCustomObj<T>(string iAssetID, T iCustomObj , Action<GameObject , T> iCompleteCallback, bool iIsNullObjExcuteCallBack = false)
	{
		// With no original and no parent but all-null allowed, the new object survives where it
		// was created.
		this.CreateSimplePrefab_withCustomObj<T> (iAssetID, iCustomObj, iCompleteCallback , null , null, true , iIsNullObjExcuteCallBack);

	}

	/// <summary>
	/// 創建的 Prefab ， 他的父物件都是 MainUIRootCanvas 或這本身
	/// </summary>
	public void CreateSimplePrefab_withCustomObj<T>(string iAssetID, T iCustomObj , Action<GameObject , T> iCompleteCallback , GameObject iOrgGameObject , GameObject iParentObject, bool isAllowOrgGOParentGO_AllNull = false , bool iIsNullObjExcuteCallBack = false)
	{
		this.CreateSimplePrefab (iAssetID, (GameObject iNewGO) => {

			//----------------------- 將新創造的物件 以 原物件取代
			this.ChangeGOProcess (iNewGO, iOrgGameObject, iParentObject,  isAllowOrgGOParentGO_AllNull);

			//-----------------------
			iCompleteCallback(iNewGO, iCustomObj);
		} , iIsNullObjExcuteCallBack);
	}

	private void ChangeGOProcess(GameObject iNewGO , GameObject iOrgGameObject , GameObject iParentObject, bool isAllowOrgGOParentGO_AllNull = false)
	{
		// Both sides of this test hold whenever iOrgGameObject is non-null. An original object
		// therefore takes priority over a parent, and the new object takes its place.
		if (iOrgGameObject != null && iParentObject != null || iOrgGameObject != null && iParentObject == null) {
			
			RPSUtility.UI.ChangeUIObj(iOrgGameObject, iNewGO);
		}
		//--------------
		else if (iParentObject != null && iOrgGameObject == null) {

			// Only a parent was given, so the new object is added as its child.
			Utility.AddChild(iNewGO , iParentObject , false);
		}
		//--------------
		else if (iParentObject == null && iOrgGameObject == null && ! isAllowOrgGOParentGO_AllNull) {

			// With neither target given and all-null not allowed, the new object is destroyed.
			// Assigning null only changes the local parameter.
			GameObject.Destroy(iNewGO);
			iNewGO = null;
		}
	}


	//---------------------------------------------------------------- Private Function Body Part

	private void CreateMainUI(string iAssetID , Action<GameObject> iCompleteCallback)
	{
		// The loaded root must carry a Canvas, or reading worldCamera fails.
		Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab (iAssetID, (GameObject iGo) => {

			//-----------
			RPSUtility.UI.UIPrefabProcess(iGo, iAssetID, 10F);
			//--------
			if (iGo.GetComponent<Canvas> ().worldCamera == null) {

				// Only fills in a camera the prefab left empty, so a camera set in the prefab is
				// kept.
				iGo.GetComponent<Canvas> ().worldCamera = Singleton<CameraModule>.Ins.Camera2D;
			}

			//------------
			iCompleteCallback(iGo);
		}, false);
	}

	/// <summary>
	/// 將新創建的UI，如果有子物件 ， 一定要讓他是初始的值 ， 為了之後動畫效果作準備
	/// </summary>
	private void SetUI_initSpecialPos(GameObject iGameObject)
	{
		//-------------------
		foreach (Transform _child in iGameObject.transform) {

			// Each direct child is stretched to its parent, with both offsets set to the
			// off-screen constant. Children start hidden until Do_UIBringIn repositions them or an
			// animation plays.
			_child.gameObject.GetComponent<RectTransform> ().anchorMin = Vector2.zero;
			_child.gameObject.GetComponent<RectTransform> ().anchorMax = Vector2.one;
			_child.gameObject.GetComponent<RectTransform> ().offsetMin = RPSUtility.UI.Const_RectTransform_OutScreen_localPosition;
			_child.gameObject.GetComponent<RectTransform> ().offsetMax = RPSUtility.UI.Const_RectTransform_OutScreen_localPosition;
		}
	}

	/// <summary>
	/// iIsOnStack selects UIViewStackModule or UIViewNoneStackModule, and also whether the
	/// loading-screen checks apply.
	/// </summary>
	private void CreateUI_WithStackProcess<T>(bool iIsOnStack, string iAssetID, Action<T> iCompleteCallback , params System.Object[] iObjects) where T : MainUIBase 
	{
		this.CreateMainUI (iAssetID, (GameObject iGO) => {

			this.SetUI_initSpecialPos(iGO);

			//將創建的Script加入指定的 Canvas
			this.AddComponent_AndAddUIView<T>(iGO, (T iComponent) => {

				// Keeps the UI alive across scene loads, so its removal is left to the view
				// modules.
				GameObject.DontDestroyOnLoad(iGO);

				// Assigned before OnCreateUISend. A UI that fires the callback during
				// OnCreateUISend therefore still triggers its bring-in.
				iComponent.InitComplete_OutCallBack = () => {

					this.StartCoroutine(this.Do_UIBringIn(iIsOnStack, iComponent.gameObject, (GameObject iCallBackGameObject) => {

						// Checked again at completion, because the loading screen must stay up
						// through the bring-in for stacked UIs.
						if (!Singleton<LoadingViewModule>.Ins.isGameLogicLoading && iIsOnStack) {
							
							Debug.LogError (iAssetID + "在呼叫UIInitEnd(); 之前，請不要關閉Loading");
						}

						this.m_mustLoading = false;

						// Looks the component up again on the returned object and casts it to T
						// for the caller.
						iCompleteCallback(iCallBackGameObject.GetComponent<T>());

					}));
				};

				// Only logs. OnCreateUISend is still called.
				if (!Singleton<LoadingViewModule>.Ins.isGameLogicLoading && iIsOnStack) {
					Debug.LogError (iAssetID + "在呼叫OnCreateUISend(); 之前，請不要關閉Loading");
				}

				//--------------
				iComponent.OnCreateUISend(iObjects) ;
			});
		});
	}

	/// <summary>
	/// 雖然呼叫但有保護機制 ， 沒有加入 UIViewModule 裡面
	/// </summary>
	private void AddComponent_AndAddUIView<T>(GameObject iGameObject, Action<T> iCompleteCallback) where T : MainUIBase 
	{
		T _AddComponent = iGameObject.AddComponent<T>();

		// Registration happens before the callback, so the component is already known to
		// UIViewMessage when OnCreateUISend runs.
		Singleton<UIViewMessage>.Ins.AddUIView(_AddComponent);

		iCompleteCallback(_AddComponent);
	}

	private IEnumerator  Do_UIBringIn(bool isUIStack , GameObject iNewGameObject , Action<GameObject> iCompleteCallback)
	{
		// Waits one frame before adding the UI to a view module.
		yield return null;

		if(isUIStack){

			Singleton<UIViewStackModule>.Ins.AddUIToUIViewStack(iNewGameObject);

		}else{

			Singleton<UIViewNoneStackModule>.Ins.AddUITo_NoneStack(iNewGameObject);

		}

		// Without a bring-in animation, each direct child is repositioned by the first matching
		// rule. Example: on iPad, a child named BackGround_FullScreen fills the screen and other
		// children get 106-unit top and bottom insets. With iPhoneX mode alone, every child gets
		// the iPhoneX insets, including BackGround_FullScreen.
		if (! RPSUtility.UI.IsHaveUiAnim_Bringin (iNewGameObject)) {

			foreach (Transform _child in iNewGameObject.transform) {

				if (_child.name == "BackGround_FullScreen" && TeldatiaDefineStatic.IsiPadMode) {

					this.ScreenPush_ToInit (_child.gameObject);

				} else if (TeldatiaDefineStatic.IsiPhoneXMode) {

					this.iPhoneX_Style_ScreenPush (_child.gameObject);

				} else if (TeldatiaDefineStatic.IsiPadMode) {
					this.iPad_Style_ScreenPush (_child.gameObject);
				} else {

					this.ScreenPush_ToInit (_child.gameObject);
				}
			}

			iCompleteCallback (iNewGameObject);

		} else {

			// The default OnUIBringIn plays the bring-in state on the first child and calls back
			// after 0.5 seconds. Subclasses may override it.
			iNewGameObject.GetComponent<MainUIBase>().OnUIBringIn (() => {

				iCompleteCallback (iNewGameObject);
			});
		}
	}

	public void iPhoneX_Style_ScreenPush(GameObject iGameObject){

		iGameObject.GetComponent<RectTransform>().anchorMin  = Vector2.zero;
		iGameObject.GetComponent<RectTransform>().anchorMax  = Vector2.one;
		// Insets 59 units left and right and 25 at the bottom, with no top inset.
		iGameObject.GetComponent<RectTransform>().offsetMin = new Vector2 (59F, 25F);
		iGameObject.GetComponent<RectTransform>().offsetMax = new Vector2 (-59F, 0);
	}

	private void iPad_Style_ScreenPush(GameObject iGameObject){

		iGameObject.GetComponent<RectTransform>().anchorMin  = Vector2.zero;
		iGameObject.GetComponent<RectTransform>().anchorMax  = Vector2.one;
		// Insets 106 units at top and bottom, with no side inset.
		iGameObject.GetComponent<RectTransform>().offsetMin =  new Vector2 (0, 106F);
		iGameObject.GetComponent<RectTransform>().offsetMax =  new Vector2 (0, -106F);
	}

	private void ScreenPush_ToInit(GameObject iGameObject){

		iGameObject.GetComponent<RectTransform>().anchorMin  = Vector2.zero;
		iGameObject.GetComponent<RectTransform>().anchorMax  = Vector2.one;
		// Zero offsets make the child fill its parent exactly, undoing the off-screen start.
		iGameObject.GetComponent<RectTransform>().offsetMin  =  new Vector2 (0, 0);
		iGameObject.GetComponent<RectTransform>().offsetMax  =  new Vector2 (0, 0);
	}

	private void RTCameraCheck(GameObject _newGameObject)
	{
	}
}
