/*
 * Holds a list of AI actions that run together and reports back once every one of them has
 * finished. DoAllAction starts each non-null action with CheckEndAction as its callback and counts
 * them in needCheckCount. Each callback decrements the count, and the caller's callback runs once
 * the loop is done and the count has reached zero. Priority is clamped to the range -1 through
 * 10000, with -1 as the default last place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// AI動作行為群組
/// </summary>
[System.Serializable]
public class AI_GroupAction {

    #region 變數
    #region Inspector
    /// <summary>
    /// 若當下群組無法執行則往下找符合條件的
    /// </summary>
    [HideInInspector]
    public int ActionNum = 0;

    [SerializeField]
    public string Action_Name;

    /// <summary>
    /// 滑鼠放上去會有預知圖示出現
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public Rect FatherConditionRect;

    [SerializeField]
    [HideInInspector]
    public Rect Action_Rect;
    #endregion Inspector
    private bool mIsOnMe = false;

    /// <summary>
    /// 滑鼠是否在我身上(Inspector用)
    /// </summary>
    [HideInInspector]
    public bool IsOnMe {
        get { return mIsOnMe; }
        set { mIsOnMe = value; }
    }

    private const int PiorityMax = 10000; 
    [SerializeField]
    private int mPiority = -1;

    /// <summary>
    /// 優先權, -1 是預設最末順序
    /// </summary>
    public int Piority {
        get {
            return mPiority;
        }
        set {
            //保護最大範圍不贊上
            mPiority = Mathf.Clamp(value, -1, PiorityMax);
        }
    }

    [SerializeField]
    AI_StateManager mAI_StateManager;
    public AI_StateManager OwnerStateManager {
        get { return mAI_StateManager; }
    }

    /// <summary>
    /// 行為資料
    /// </summary>
    [SerializeField]
    public List<AI_BaseAction> AIActions = new List<AI_BaseAction>();

    /// <summary>
    /// 記憶中的呼叫端
    /// </summary>
    Action mCallBack;
    #endregion 變數

    #region 函式
    /// <summary>
    /// 實例化自己的行為資料
    /// </summary>
    public void InstiateGroupAction() {
        if (AIActions == null || AIActions.Count == 0) {
            return;
        }

        // Each action asset is replaced with its own runtime copy, so runs change the copies'
        // fields rather than the shared originals. Null entries are dropped.
        List<AI_BaseAction> mCloneList = new List<AI_BaseAction>();
        foreach (AI_BaseAction iAiAction in AIActions) {
            if (iAiAction != null) {
                mCloneList.Add(MonoBehaviour.Instantiate(iAiAction));
            }
        }

        AIActions.Clear();
        AIActions = mCloneList;
    }

    /// <summary>
    /// 呼叫執行整個行為動作
    /// </summary>
    /// <param name="iAI_StateManager"></param>
    /// <param name="iCallBack"></param>
    public void DoAllAction(AI_StateManager iAI_StateManager, Action iCallBack) {
        mAI_StateManager = iAI_StateManager;
        mCallBack = iCallBack;

        // A null list finishes at once. An empty list also finishes at once, through the
        // isDoFinish setter, because the count stays 0.
        if (this.AIActions == null) {
            //直接結束
            RealCallBack();
        } else {
            needCheckCount = 0;
            // Setting this to false runs no check, so an action that finishes during the loop only
            // decrements the count and cannot trigger the callback early.
            isDoFinish = false;

            foreach (AI_BaseAction iAI_BaseAction in AIActions) {
                if (iAI_BaseAction != null) {
                    needCheckCount += 1;
                    iAI_BaseAction.DoAction(mAI_StateManager, CheckEndAction);
                }
            }

            // Setting this to true runs the check for actions that already finished inside the
            // loop. For example, three actions with two already done leave a count of 1, and the
            // last callback then brings it to 0.
            isDoFinish = true;
        }
    }

    int needCheckCount = 0;
    bool mIsDoFinish = false;
    /// <summary>
    /// 是否已經執行過所有行為了
    /// </summary>
    protected bool isDoFinish {
        set {
            this.mIsDoFinish = value;
            if (mIsDoFinish) { CheckCanCallBack(); }
        }
        get { return mIsDoFinish; }
    }
    
    /// <summary>
    /// 檢查是否可以呼叫結束行為
    /// </summary>
    void CheckEndAction() {
        needCheckCount--;
        // Until every action has been started, the check is left to the isDoFinish setter.
        if(!mIsDoFinish) {
            return;
        }
        
        CheckCanCallBack();
    }
    
    /// <summary>
    /// 檢查是否可以呼叫結束行為
    /// </summary>
    void CheckCanCallBack() {
        if (needCheckCount <= 0) {
            RealCallBack();
        }
    }

    /// <summary>
    /// 主動結算行為(NextAction呼叫的)
    /// </summary>
    void RealCallBack() {
        if (mCallBack != null) mCallBack();
    }
    #endregion 函式


}
