/*
 * Asset-based state machine for one AI. It holds the active and passive states, picks the default
 * state at init, and forwards each tick to either the current state's or the passive state's
 * condition check. It also keeps counters and flags keyed by AI_Enum values, which callers read
 * and change through the methods below; these caches are rebuilt on each InitAI_State. States
 * reach the controller through this manager to run their delayed coroutines, so InitAI_State must
 * run before any tick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;


[System.Serializable]
public class AI_StateManager : ScriptableObject
{
    [HideInInspector]
    private AI_Controller mAI_Controller;
    public AI_Controller AI_Controller
    {
        get
        {
            return mAI_Controller;
        }
    }

    /// <summary>
    /// mNowState is driven by UpdateAIStep and mPassiveState by UpdatePassiveAIStep. Only the first
    /// entry of Passive_AIState is ever assigned to mPassiveState.
    /// </summary>
    private AI_State mNowState;
    private AI_State mPassiveState;

    [HideInInspector]
    public Rect AI_Rect = new Rect(Vector2.zero, new Vector2(100, 50));
    public string AI_Name = "AI_StateManager";

    [SerializeField]
    public List<AI_State> All_AIState = new List<AI_State>();
    /// <summary>
    /// 被動 AI 的部分
    /// </summary>
    public List<AI_State> Passive_AIState = new List<AI_State>();
    private Dictionary<AI_Enum.eCounterType, int> mCounterCache = new Dictionary<AI_Enum.eCounterType, int>();
    private Dictionary<AI_Enum.eStateFlagType, bool> mFlagCache = new Dictionary<AI_Enum.eStateFlagType, bool>();
    #region InitAsState

    /// <summary>
    /// With no active states, this returns before storing the controller or resetting the caches.
    /// The default state is the first entry with IsDefaultState set. If none is flagged, mNowState
    /// keeps its prior value, which is null on a fresh manager, so StartAI_State logs an error and
    /// nothing runs.
    /// </summary>
    public void InitAI_State(AI_Controller iController, int iNum = 0)
    {
        if (All_AIState == null || All_AIState.Count == 0)
        {
            return;
        }

        mAI_Controller = iController;

        // The caches are reset before the states are instantiated, so a re-init starts every
        // counter at 0 and every flag at false.
        InitAiNeedData();
        InitAllNeedInstantiateAI();

        if (Passive_AIState != null && Passive_AIState.Count > 0)
        {
            mPassiveState = Passive_AIState[0];
        }

        for (int i = 0; i < All_AIState.Count; i++)
        {
            if (All_AIState[i].IsDefaultState)
            {
                SetNowState(All_AIState[i]);
                break;
            }
        }

        StartAI_State(mNowState);
    }

    private void InitAllNeedInstantiateAI()
    {
        if (Passive_AIState != null && Passive_AIState.Count > 0)
        {
            for (int i = 0; i < Passive_AIState.Count; i++)
            {
                Passive_AIState[i].InstantiateAllGroupAI();
            }
        }

        if (All_AIState != null && All_AIState.Count > 0)
        {
            for (int i = 0; i < All_AIState.Count; i++)
            {
                All_AIState[i].InstantiateAllGroupAI();
            }
        }
    }
    /// <summary>
    /// counter 和 ai flag 必須有始值才不會報錯誤
    /// </summary>
    private void InitAiNeedData()
    {
        mCounterCache = new Dictionary<AI_Enum.eCounterType, int>();
        mFlagCache = new Dictionary<AI_Enum.eStateFlagType, bool>();
    }

    /// <summary>
    /// 改變到某個狀態
    /// </summary>
    /// <param name="iStateNum"></param>
    /// <param name="iCallBack"></param>
    public void ChangeStateNum(int iStateNum, System.Action iCallBack)
    {
        if (All_AIState == null || All_AIState.Count == 0)
        {
            if (iCallBack != null)
            {
                iCallBack.Invoke();
            }
            return;
        }


        // If no state has that number, the current state is kept and iCallBack is not invoked. A
        // state that is found is restarted from its first group, even if it is already the current
        // state.
        AI_State tTargetState = GetStateByNum(iStateNum);
        if (tTargetState != null)
        {
            SetNowState(tTargetState);
            StartAI_State(mNowState);
            if (iCallBack != null)
            {
                iCallBack.Invoke();
            }
        }
    }

    public AI_State GetStateByNum(int iStateNum)
    {
        // List.Find returns the first match or null, so when several states share an AI_StateNum
        // value, only the earliest one is reachable.
        AI_State tResultState = All_AIState.Find((AI_State x) => { return x.AI_StateNum == iStateNum; });

        return tResultState;
    }
    /// <summary>
    /// 清除狀態機資料
    /// </summary>
    public void ClearSAIState()
    {
        // Only the current state's index and gate are reset; the passive state, counters and flags
        // are left unchanged.
        if (mNowState != null)
        {
            mNowState.ClearAIState();
        }
    }

    private void StartAI_State(AI_State iAiState)
    {
        if (iAiState == null)
        {
            Debug.LogError("傳近來的ai 狀態為空~!! 請檢察");
            return;
        }

        // StartState also hands the state this manager, which the state needs in order to reach
        // the controller for its delayed advance.
        iAiState.StartState(this);
    }

    public void SetNowState(AI_State iState)
    {

        mNowState = iState;
    }
    #endregion

    #region 執行相關
    /// <summary>
    /// 更新AI Step
    /// </summary>
    public void UpdateAIStep()
    {
        if (mNowState != null)
        {
            // A null current state, as after an init with no default, turns each tick into a
            // no-op.
            mNowState.RunConditionCheck();
        }
    }

    public void UpdatePassiveAIStep()
    {
        if (mPassiveState != null)
        {
            mPassiveState.RunConditionCheck();
        }
    }
    #endregion
    #region Counter管理相關
    /// <summary>
    /// 增加Counter 的次數
    /// </summary>
    /// <param name="iType"></param>
    /// <param name="iCount"></param>
    public void AddCounterCount(AI_Enum.eCounterType iType, int iCount)
    {
        if (mCounterCache == null)
        {
            mCounterCache = new Dictionary<AI_Enum.eCounterType, int>();
        }

        if (mCounterCache.ContainsKey(iType) == false)
        {
            mCounterCache.Add(iType, iCount);
        }
        else
        {
            mCounterCache[iType] += iCount;
        }

        // Counts are clamped at 0 after adding, and this includes a first negative add. For
        // example, a counter at 2 plus -5 gives -3, which is stored as 0.
        if (mCounterCache[iType] < 0)
        {
            mCounterCache[iType] = 0;
        }
    }

    /// <summary>
    /// 清除Counter
    /// </summary>
    /// <param name="iType"></param>
    public void ClearCounterCount(AI_Enum.eCounterType iType)
    {
        if (mCounterCache == null)
        {
            mCounterCache = new Dictionary<AI_Enum.eCounterType, int>();
        }

        // Only existing keys are touched, since an absent counter already reads as 0 through
        // GetCounterCount.
        if (mCounterCache.ContainsKey(iType))
        {
            mCounterCache[iType] = 0;
        }
    }

    /// <summary>
    /// 依類型取得計數
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public int GetCounterCount(AI_Enum.eCounterType iType)
    {
        if (mCounterCache == null)
        {
            mCounterCache = new Dictionary<AI_Enum.eCounterType, int>();
        }

        // Reading an unknown counter inserts it with 0, so reads also grow the cache.
        if (mCounterCache.ContainsKey(iType) == false)
        {
            mCounterCache.Add(iType, 0);
        }

        if (mCounterCache[iType] < 0)
        {
            mCounterCache[iType] = 0;
        }

        return mCounterCache[iType];
    }
    #endregion

    #region Flag管理相關
    /// <summary>
    /// 設定Flag
    /// </summary>
    /// <param name="iType"></param>
    /// <param name="iStatus"></param>
    public void SetFlagStatus(AI_Enum.eStateFlagType iType, bool iStatus)
    {
        if (mFlagCache == null)
        {
            mFlagCache = new Dictionary<AI_Enum.eStateFlagType, bool>();
        }

        if (mFlagCache.ContainsKey(iType) == false)
        {
            mFlagCache.Add(iType, iStatus);
        }
        else
        {
            mFlagCache[iType] = iStatus;
        }
    }

    /// <summary>
    /// 清除Flag
    /// </summary>
    public void ClearFlagStatus(AI_Enum.eStateFlagType iType)
    {
        if (mFlagCache == null)
        {
            mFlagCache = new Dictionary<AI_Enum.eStateFlagType, bool>();
        }
        // Absent flags are left absent, because GetFlagStatus reports them as false anyway.
        if (mFlagCache.ContainsKey(iType))
        {
            mFlagCache[iType] = false;
        }
    }

    /// <summary>
    /// 取得Flag狀態
    /// </summary>
    /// <returns></returns>
    public bool GetFlagStatus(AI_Enum.eStateFlagType iType)
    {
        if (mFlagCache == null)
        {
            mFlagCache = new Dictionary<AI_Enum.eStateFlagType, bool>();
        }

        // Reading an unknown flag inserts it as false.
        if (mFlagCache.ContainsKey(iType) == false)
        {
            mFlagCache.Add(iType, false);
        }
        return mFlagCache[iType];
    }
    #endregion
}
