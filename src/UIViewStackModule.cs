/*
 * Keeps UI view GameObjects in a list used as a render stack, whose last entry is the topmost
 * view, and decides which of them are shown. New views are appended and parented under the
 * UI_Stack object found in Awake. When a view is pushed, older copies of store-type views below it
 * are destroyed. A visibility pass then keeps the top view active and hides any lower view whose
 * Canvas sortingOrder is not below the shown views above it. Closing a view drops it from the list
 * and, one frame later, reruns that pass and calls OnUpdateUI on the new top with the closed
 * view's type. The Escape key is forwarded to the topmost active view, and SwitchUISytem parks the
 * home stack under UI_Stack_Temp while another UI system uses the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using MarchingBytes;

public sealed class UIViewStackModule : DataModuleBase
{
	/// <summary>
	/// When false, CheckAndDoEsc returns at once, so Escape presses are ignored.
	/// </summary>
	public bool EscKeyEnable = true;
    /// <summary>
    /// While true, CallToppestUI_OnUpdateUI still refreshes visibility but skips notifying the top
    /// view; Awake resets it to false.
    /// </summary>
    public bool InterruptStatus;

    /// <summary>
    /// Parent of every view added through AddUIToUIViewStack; it is located by path in Awake, so
    /// the scene must contain V_UIView/UI_Stack when this module wakes.
    /// </summary>
    GameObject m_UIView_Stack_Root;

    /// <summary>
    /// Holds the home system's view objects between a SwitchUISytem(false) call and the following
    /// SwitchUISytem(true).
    /// </summary>
    GameObject m_UIView_Stack_Root_Temp;

    List<GameObject> m_OnStack_UIViewList = new List<GameObject>(); // 當前渲染堆疊 中的UI List

    /// <summary>
    /// The assignments in SwitchUISytem move the list object itself between this field and
    /// m_OnStack_UIViewList; the list is not copied.
    /// </summary>
    List<GameObject> m_OnStack_UIViewList_Temp_HomeUISystem = new List<GameObject>(); // 僅在SwitchUISytem functin中使用

    /// <summary>
    /// Type names whose older copies DeleteTheSameUI destroys when a newer copy is pushed; other
    /// repeated types stay on the stack.
    /// </summary>
    List<string> m_CycleOpenUICheckList = new List<string>() { typeof(Store_UIView).ToString() , typeof(IAPStore_UIView).ToString() };

    #region 內建function
	
    
	private void Awake()
    {
        InterruptStatus = false;

        m_UIView_Stack_Root = GameObject.Find("V_UIView/UI_Stack");
        m_UIView_Stack_Root_Temp = GameObject.Find("V_UIView/UI_Stack_Temp");
    }

    void Start()
    {
        // Start runs after Awake, so the root lookups are done before the owner is told the module
        // is ready.
        if (InitComplete_OutCallBack != null)
            InitComplete_OutCallBack();
    }

    #endregion

    public void SwitchUISytem(bool iIsHomeUISystem)
    {
        if (false == iIsHomeUISystem)
        {
            //要進入 map , login , tutorial mode

            m_OnStack_UIViewList_Temp_HomeUISystem = m_OnStack_UIViewList;
            m_OnStack_UIViewList = new List<GameObject>();

            // Every child of the root is hidden, including any not tracked in the list, before all
            // of them are moved under the temp root.
            foreach (Transform go in m_UIView_Stack_Root.transform)
                go.gameObject.SetActive(false);
                
            ChangeChild(m_UIView_Stack_Root.transform, m_UIView_Stack_Root_Temp.transform);
        }
        else
        {
            // Destroy completes at the end of the frame, which is why the refresh below runs in a
            // coroutine that waits one frame.
            DesrtoyCurrentAllUI();

            ChangeChild(m_UIView_Stack_Root_Temp.transform, m_UIView_Stack_Root.transform);
            // The home views come back still inactive; the delayed visibility pass reactivates
            // them, and BattleMain_UIView is passed to the top view's OnUpdateUI as the closed
            // type.
            m_OnStack_UIViewList = m_OnStack_UIViewList_Temp_HomeUISystem;
            m_OnStack_UIViewList_Temp_HomeUISystem = new List<GameObject>();

            //並開始 呼叫 BattleMain_UIView 的 OnUpdateUI
            StartCoroutine(CallToppestUI_OnUpdateUI_StartCoroutine(typeof(BattleMain_UIView)));
        }
    }

    /// <summary>
    /// The children are gathered into a list first because SetParent removes each one from
    /// iOrgParent while its child enumeration is being walked, which would skip entries.
    /// </summary>
    void ChangeChild(Transform iOrgParent , Transform iNewParent)
    { 
        //創建一個Transform的集合list
        List<UnityEngine.Transform> aChild = new List<UnityEngine.Transform>();

        //遍歷原始父位置 添加所有子類進入 集合
        foreach (Transform mChild in iOrgParent.transform)
        {
            aChild.Add(mChild);
        }

        //把 集合 中的子類 逐一 改變父類
        foreach (Transform mChild in aChild)
        {
           mChild.SetParent(iNewParent);
        }
    }

	// 外部模組呼叫 進入點
    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// The list update and visibility pass run before reparenting, so the new view is already the
    /// top entry and forced active when it moves under the stack root.
    /// </summary>
    public void AddUIToUIViewStack(GameObject iNewUIGameObject)
    {
        AddOn_mUIViewOnStack(iNewUIGameObject);

        RectTransform mTargetTransform = iNewUIGameObject.GetComponent<RectTransform>();
        mTargetTransform.SetParent(m_UIView_Stack_Root.transform);
    }

    /// <summary>
    /// Nulls are purged first, the new view is appended as the top, duplicates are then checked
    /// against it, and the visibility pass runs last.
    /// </summary>
    void AddOn_mUIViewOnStack(GameObject iUIViewGameObject)
    {
        RemoveNullUI();

        //add 到 最上層 ，所以他的 canvas sortingOrder 數值亦為 最大
        m_OnStack_UIViewList.Add(iUIViewGameObject);

        //連續呼叫相同 ui 只需顯示一次
        DeleteTheSameUI();

        //設定各個的狀屬性
        SetAcitveTorF_OnUIViewStack_All();
    }

    /// <summary>
    /// The view found must carry a MainUIBase component to receive OnEscKeyCalled.
    /// </summary>
    void OnEscEnter_CallFunction()
    {
        RemoveNullUI();

        GameObject mPutOutFlyObject = GetActiveUIOnTopest();
        if (null != mPutOutFlyObject)
        {
            mPutOutFlyObject.GetComponent<MainUIBase>().OnEscKeyCalled();
        }
    }

    /// <summary>
    /// Scans from the end of the list, so the first active entry found is the highest one shown;
    /// returns null when the list is empty or every view is inactive.
    /// </summary>
    GameObject GetActiveUIOnTopest()
    {
         RemoveNullUI();
         
        //回傳 當前 active 並且 canvas sortingOrder數值 最大
        for (int i = m_OnStack_UIViewList.Count -1;i >= 0 ;i--)
        {
            if (m_OnStack_UIViewList[i].activeInHierarchy == true)
            {
                return m_OnStack_UIViewList[i];
            }
        }
        return null;
    }

    public string GetActiveUITopest_TwoUI_str(int iToppestCount = 2)
    {
        return GetUITopest_TwoUI_str(true , iToppestCount);
    }

    public string GetUITopest_TwoUI_str(int iToppestCount = 2)
    {
        return GetUITopest_TwoUI_str(false, iToppestCount);
    }


	/// <summary>
	/// Gets the type of ui topest two string.
	/// </summary>
	/// <returns>return Ex : BattleModeLastCardPointdisplay_UIView</returns>
    string GetUITopest_TwoUI_str(bool iActiveInHierarchyMustBeTrue , int iToppestCount = 2){
        
         RemoveNullUI();

        int iNumber = iToppestCount;
        //回傳 最上層 iToppestCount 個 UI 名稱
        string str = string.Empty;
        // Builds a comma-separated list of runtime type names, top first, stopping after
        // iToppestCount names; with the active flag, inactive views are skipped and not counted.
        // Example: stack [A, B (inactive), C] with count 2 gives "C,A" when only active views
        // count and "C,B" otherwise. A count of 0 or less returns an empty string.
        for (int i = m_OnStack_UIViewList.Count - 1; i >= 0; i--)
        {
            if (iNumber <= 0) break;

            if (iActiveInHierarchyMustBeTrue == true)
            {
                if (m_OnStack_UIViewList[i].activeInHierarchy == true)
                {
                    string iType = m_OnStack_UIViewList[i].GetComponent<MainUIBase>().GetType().ToString();
                    str += str == string.Empty ? iType : "," + iType;
                    iNumber--;
                }
            }
            else if (iActiveInHierarchyMustBeTrue == false)
            {
                string iType = m_OnStack_UIViewList[i].GetComponent<MainUIBase>().GetType().ToString();
                str += str == string.Empty ? iType : "," + iType;
                iNumber--;
            }
        }
        return str == string.Empty ? string.Empty : str;
    }

    // Destroyed screens go too (a view that destroys itself, as the story view does, stays on the stack): List.Contains(null)
    // finds only null references on this runtime, where Mono's compared through the engine's Equals.
    void RemoveNullUI()
    {
        m_OnStack_UIViewList.RemoveAll(ui => ui == null);
    }
    
    /// <summary>
    /// The list itself is left untouched; destroyed entries read as null afterwards and are dropped
    /// by the next RemoveNullUI.
    /// </summary>
    void DesrtoyCurrentAllUI(){
        foreach (GameObject go in m_OnStack_UIViewList)
        {
            if (go != null)
            {
                GameObject.Destroy(go.gameObject);
            }
        }
    }

    /// <summary>
    /// The view must carry a UIViewBase component. Its slot is set to null before Destroy because
    /// Destroy is deferred to the end of the frame; the null lets RemoveNullUI drop it at once. A
    /// view that is not on the stack is still destroyed. When views remain, the new top is told one
    /// frame later which type was closed.
    /// </summary>
    public void DesrtoyUI(GameObject iGoWantToDestroy , params object [] iObject)
    {
        UIViewBase mBaseClass = iGoWantToDestroy.GetComponent<UIViewBase>();
        Type mUITypeWillBeDestroyClass = mBaseClass.GetType();

        if (m_OnStack_UIViewList.IndexOf(iGoWantToDestroy) >= 0)
        {
            m_OnStack_UIViewList[m_OnStack_UIViewList.IndexOf(iGoWantToDestroy)] = null;
        }

        GameObject.Destroy(iGoWantToDestroy);

        RemoveNullUI();

        if (m_OnStack_UIViewList.Count > 0)
        {
            StartCoroutine(CallToppestUI_OnUpdateUI_StartCoroutine(mUITypeWillBeDestroyClass , iObject));
        }
    }

    IEnumerator CallToppestUI_OnUpdateUI_StartCoroutine(Type iDestroyUIClassType , params object[] iObject){
        // Waiting one frame lets deferred Destroy calls finish before visibility and the top view
        // are refreshed.
        yield return null;
        CallToppestUI_OnUpdateUI(iDestroyUIClassType , iObject);
    }

    void CallToppestUI_OnUpdateUI(Type iDestroyUIClassType , params object[] iObject)
    {
        // Visibility is refreshed even when InterruptStatus suppresses the notification below.
        SetAcitveTorF_OnUIViewStack_All();

        if (InterruptStatus == true)
            return;

        if (m_OnStack_UIViewList.Count > 0 && m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1] != null)
        {
            MainUIBase mBaseClass = m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1].GetComponent<MainUIBase>();
            Type mUIClassType = mBaseClass.GetType();
            Debug.Log("刪除" + iDestroyUIClassType.ToString() + "，而呼叫" + mUIClassType.ToString() + "的 OnUpdateUI");
            mBaseClass.OnUpdateUI(iDestroyUIClassType, iObject);

        }
    }

    /// <summary>
    /// Same refresh as CallToppestUI_OnUpdateUI, but it ignores InterruptStatus, always passes
    /// Home_UIView as the type and sends no extra arguments.
    /// </summary>
    void CallToppestUI_OnUpdateUI_whenReturnHome()
    {
        SetAcitveTorF_OnUIViewStack_All();

        if (m_OnStack_UIViewList.Count > 0 && m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1] != null)
        {
            MainUIBase mBaseClass = m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1].GetComponent<MainUIBase>();
            Type mUIClassType = mBaseClass.GetType();
            Debug.Log("回Home，而呼叫" + mUIClassType.ToString() + "的 OnUpdateUI");
            mBaseClass.OnUpdateUI(typeof(Home_UIView));

        }
    }

    /// <summary>
    /// 這個 method 會在 有需要回到 主城的 情境下呼叫 因此定義了一個 ReturnHomeInfo 的 class
    /// </summary>
    /// <returns></returns>
    public ReturnHomeInfo GetNextMainUIFromHomeOnStack_And_ToppestMainUI()
    {
        // toppestMainUI is the type of the last entry, or null for an empty stack.
        // nextMainUIFromHome is the first non-null entry above the lowest Home_UIView, or null
        // when Home_UIView is absent or on top. Example: [Home_UIView, A, B] gives toppestMainUI B
        // and nextMainUIFromHome A.
        ReturnHomeInfo mReturnHomeInfo = new ReturnHomeInfo();

        Type mToppestMainUIType = null;
        if (m_OnStack_UIViewList.Count > 0 && m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1] != null)
        {
            MainUIBase mBaseClass = m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1].GetComponent<MainUIBase>();
            mToppestMainUIType = mBaseClass.GetType();
        }
        mReturnHomeInfo.toppestMainUI = mToppestMainUIType;

        bool iIsHomeInStackExist = false;
        for (int i = 0; i < m_OnStack_UIViewList.Count; i++)
        {
            if (m_OnStack_UIViewList[i] != null)
            {
                if (iIsHomeInStackExist == true)
                { 
                    mReturnHomeInfo.nextMainUIFromHome = m_OnStack_UIViewList[i].GetComponent<MainUIBase>().GetType();
                    break;
                }

                string iTmepType = m_OnStack_UIViewList[i].GetComponent<MainUIBase>().GetType().ToString();
                if(iTmepType == typeof(Home_UIView).ToString())
                {
                    iIsHomeInStackExist = true;
                }
            }
        }

        return mReturnHomeInfo;
    }

    /// <summary>
    /// The visibility pass also purges destroyed views before the top entry's runtime type, or null
    /// for an empty stack, is read.
    /// </summary>
    public System.Type GetStackToppestMainUI()
    {
        SetAcitveTorF_OnUIViewStack_All();

        Type mToppestMainUIType = null;
        if (m_OnStack_UIViewList.Count > 0 && m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1] != null)
        {
            MainUIBase mBaseClass = m_OnStack_UIViewList[m_OnStack_UIViewList.Count - 1].GetComponent<MainUIBase>();
            mToppestMainUIType = mBaseClass.GetType();
        }
        return mToppestMainUIType;
    }
    
    /// <summary>
    /// Walks from the top down, remembering the topmost view of each runtime type name; lower views
    /// of an already-seen type are collected for destruction only if that type is in
    /// m_CycleOpenUICheckList. Example: pushing Store_UIView onto [Home_UIView, Store_UIView, X]
    /// destroys the older Store_UIView. Destroy is deferred, so those entries stay in the list for
    /// the visibility pass that follows and leave at a later RemoveNullUI.
    /// </summary>
    void DeleteTheSameUI()
    {
        Dictionary<string , GameObject> mCompareDic = new Dictionary<string , GameObject>();
        List<GameObject> mLookUpDic = new List<GameObject>();
        
        for(int com = m_OnStack_UIViewList.Count - 1 ; com >= 0 ; com-- )
        {
            if(m_OnStack_UIViewList[com] != null)
            {
                MainUIBase mTargetBaseClasss = m_OnStack_UIViewList[com].GetComponent<MainUIBase>();

                if(mCompareDic.ContainsKey(mTargetBaseClasss.GetType().ToString()) == true)
                {
                    if (m_CycleOpenUICheckList.Contains(mTargetBaseClasss.GetType().ToString()) == false) continue;

                    mLookUpDic.Add(m_OnStack_UIViewList[com]);
                }else{
                    mCompareDic.Add(mTargetBaseClasss.GetType().ToString() , m_OnStack_UIViewList[com]);
                }
            }
        }

        for (int com = 0; com < mLookUpDic.Count; com++)
        {
            Destroy(mLookUpDic[com]);
        }
    }

    /// <summary>
    /// Forces the top entry visible and lets Recursive_SetActiveTorF_Data decide the rest by Canvas
    /// sortingOrder. SetActive is then called only on entries whose state changes.
    /// </summary>
    void SetAcitveTorF_OnUIViewStack_All()
    {
        RemoveNullUI();
        if (m_OnStack_UIViewList.Count == 0)
            return;
            
        List<bool> iuiViewOnStack_boolList = new List<bool>();
        for (int com = 0; com < m_OnStack_UIViewList.Count; com++)
        {
            if (com == m_OnStack_UIViewList.Count - 1)
            {
                iuiViewOnStack_boolList.Add(true);
                continue;
            }
            iuiViewOnStack_boolList.Add(m_OnStack_UIViewList[com].activeInHierarchy);
        }

        Recursive_SetActiveTorF_Data(m_OnStack_UIViewList, iuiViewOnStack_boolList);

        for (int com = 0; com < iuiViewOnStack_boolList.Count; com++)
        {
            if (iuiViewOnStack_boolList[com] != m_OnStack_UIViewList[com].activeInHierarchy)
            {
                m_OnStack_UIViewList[com].SetActive(iuiViewOnStack_boolList[com]);
            }
        }
    }

	/* ex : 
     * 1 ~ 5
	 *  2 ~ 4
     *  遞回判定 1 5 是否為 true 
     * 把 2 ~ 4 細分 變成 2 3 4
     * 遞回下去
     */
	void Recursive_SetActiveTorF_Data(List<GameObject> iList, List<bool> iuiViewOnStack_boolList)
	{
		// The last entry of iList is the reference and keeps its flag. Each earlier entry is
		// marked shown if its sortingOrder is strictly below the reference and hidden otherwise,
		// and the shown ones go to the next call with their own last entry as the new reference.
		// Example with orders [1, 5, 3, 7]: the pass against 7 keeps all three, and the pass
		// against 3 hides 5, giving shown, hidden, shown, shown. Every entry needs a Canvas
		// component, and flags are written by each object's index in the full stack.
		List<GameObject> mGOTempList = new List<GameObject>();
        int mTemp = iList[iList.Count - 1].GetComponent<Canvas>().sortingOrder;
		for (int i = 0; i < iList.Count - 1; i++)
		{
			int mCurrentCanvasSortingOrder = iList[i].GetComponent<Canvas>().sortingOrder;
			if (mCurrentCanvasSortingOrder < mTemp)
			{
                iuiViewOnStack_boolList[m_OnStack_UIViewList.IndexOf(iList[i])] = true;
				mGOTempList.Add(iList[i]);
			}
            else iuiViewOnStack_boolList[m_OnStack_UIViewList.IndexOf(iList[i])] = false;
		}

		if (mGOTempList.Count > 0)
		{
			Recursive_SetActiveTorF_Data(mGOTempList, iuiViewOnStack_boolList);
		}
	}

    #region UI switch

    void Update()
    {
        // Escape is read on key release.
        if (Input.GetKeyUp(KeyCode.Escape) == true)
        {
            CheckAndDoEsc();
        }

    }

    /// <summary>
    /// when isTutorial mode , Control escape button , only teaching module's order can call (for example : TagTeaching module)
    /// </summary>
    public void CheckAndDoEsc()
    {
		if(EscKeyEnable == false) return;

        // Escape is ignored while game logic is loading. While a TeachingModule exists, it only
        // goes through when that module's teaching status is false.
        if (Singleton<LoadingViewModule>.Ins.isGameLogicLoading == false)
        {
            if (Singleton<TeachingModule>.isSingletonExist())
            {
                if (Singleton<TeachingModule>.Ins.GetTeachingStatus() == false)
                {
                    OnEscEnter_CallFunction();
                }
            }
            else
            {
                OnEscEnter_CallFunction();
            }
        }
    }

    #endregion

    #region function

    /// <summary>
    /// For each requested type, only the topmost matching view is closed through
    /// OnDirectlyCloseThisUI and its slot nulled; lower views of that type are counted but left.
    /// Types match by exact runtime type name, so a subclass does not match its base. No visibility
    /// pass or OnUpdateUI follows. Example: [A first copy, X, A second copy] with [A] closes only
    /// the second copy.
    /// </summary>
    public void Call_DirectlyDestroyUI(List<Type> iMainUIBaseList)
    {
        RemoveNullUI();

        for (int com = 0; com < iMainUIBaseList.Count; com++)
        {
            int mCount = 0;
            for (int iView = m_OnStack_UIViewList.Count - 1; iView >= 0; iView--)   //從最上層開始找 一個 ui view
            {
                if (m_OnStack_UIViewList[iView] != null && m_OnStack_UIViewList[iView].GetComponent<MainUIBase>().GetType().ToString() == iMainUIBaseList[com].ToString())
                {
                    if (mCount <= 0)
                    {
                        m_OnStack_UIViewList[iView].GetComponent<MainUIBase>().OnDirectlyCloseThisUI();
                        m_OnStack_UIViewList[iView] = null;     //直接將他刪除
                    }
                    mCount++;
                }
            }
        }
        RemoveNullUI();
    }

    /// <summary>
    /// Closes every view whose exact type name is not in the retained list, nulling its slot so the
    /// final RemoveNullUI drops it.
    /// </summary>
    public void Call_RetainedUI_OthersDirectlyDestroy(List<Type> iMainUIBase_RetainedList)
    {
        RemoveNullUI();

        List<string> mRetainedStringList = new List<string>();
        for (int i = 0; i < iMainUIBase_RetainedList.Count; i++)
        {
            mRetainedStringList.Add(iMainUIBase_RetainedList[i].ToString());
        }


        for (int mCount = m_OnStack_UIViewList.Count - 1; mCount >= 0; mCount--)   //從最上層開始找 一個 ui view
        {
            if (m_OnStack_UIViewList[mCount] != null)
            {
                string iTypeStr = m_OnStack_UIViewList[mCount].GetComponent<MainUIBase>().GetType().ToString();
                if (mRetainedStringList.Contains(iTypeStr) == true) continue;

                m_OnStack_UIViewList[mCount].GetComponent<MainUIBase>().OnDirectlyCloseThisUI();
                m_OnStack_UIViewList[mCount] = null;     //直接將他刪除
            }
        }
        RemoveNullUI();

        // The home-return refresh is started through Invoke by method name, so renaming
        // delay_CallToppestUI_OnUpdateUI_whenReturnHome would stop it from being called without
        // any compile error.
        Invoke("delay_CallToppestUI_OnUpdateUI_whenReturnHome" , 0);
    }

    void delay_CallToppestUI_OnUpdateUI_whenReturnHome()
    {
        CallToppestUI_OnUpdateUI_whenReturnHome();
    }

    /// <summary>
    /// Returns true if any non-null entry's runtime type name equals the name of any given type; an
    /// empty stack or no types gives false.
    /// </summary>
    public bool isExistThisUiType(params Type [] iLookUpType)
    {
        for (int i = m_OnStack_UIViewList.Count - 1; i >= 0; i--)   //從最上層開始找 一個 ui view
        {
            if (m_OnStack_UIViewList[i] != null)
            {
                MainUIBase mBaseClass = m_OnStack_UIViewList[i].GetComponent<MainUIBase>();

                foreach (Type mTypeClass in iLookUpType)
                {
                    if (mTypeClass.ToString() == mBaseClass.GetType().ToString()) return true;
                }
            }
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Result of GetNextMainUIFromHomeOnStack_And_ToppestMainUI; either field may be null.
    /// </summary>
    public class ReturnHomeInfo
    {
        public System.Type toppestMainUI;
        public System.Type nextMainUIFromHome;
    }
}
