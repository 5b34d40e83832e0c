/*
 * One AI state that evaluates an ordered list of group conditions one at a time, round-robin.
 * RunConditionCheck starts the current group and closes a gate. The group's completion callback
 * schedules a coroutine on the manager's controller that, one frame later, advances the index with
 * wraparound and reopens the gate. StartState and ClearAIState both put the index back on the
 * first group and reopen the gate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class AI_State  
{
    [SerializeField]
    [HideInInspector]
    public Rect State_Rect;

    private bool mIsOnMe = false;
    [HideInInspector]
    public bool IsOnMe
    {
        get
        {
            return mIsOnMe;
        }
        set
        {
            mIsOnMe = value;
        }
    }

    [SerializeField]
    [HideInInspector]
    private AI_StateManager m_StateManager;
    public AI_StateManager StateManager
    {
        get
        {
            return m_StateManager;
        }
    }

    [HideInInspector]
    public bool IsShowAll = true;

    [SerializeField]
    public bool IsDefaultState = false;

    [HideInInspector]
    private int mNowConditionNum;

    [SerializeField]
    public string State_Name = string.Empty;

    [SerializeField]
    public int AI_StateNum = -1;

    [SerializeField]
    public List<AI_GroupCondition> All_Conditions = new List<AI_GroupCondition>();

    public void InstantiateAllGroupAI()
    {
        if(All_Conditions != null && All_Conditions.Count > 0)
        {
            for(int i = 0; i < All_Conditions.Count; i++)
            {
                All_Conditions[i].InstiateGroupCondition();
            }
        }
    }

    #region RunState
    /// <summary>
    /// Gate that stops a group from being started again before the previous one has reported
    /// completion. If a group never invokes its callback, the state stays stalled until StartState
    /// or ClearAIState resets it.
    /// </summary>
    bool mIsCanRunNext = true;

    public void StartState(AI_StateManager iStateManager)
    {
        if(All_Conditions == null || All_Conditions.Count == 0)
        {
            Debug.LogError("該階段沒有任何處理"); 
            return;
        }

        if(iStateManager == null)
        {
            Debug.LogError("AI 階段控制為空請檢察 ~!!");
            return;
        }
        SetAI_StataManager(iStateManager);

        mIsCanRunNext = true;
        mNowConditionNum = 0;
    }

    public void SetAI_StataManager(AI_StateManager iStateManager)
    {
        m_StateManager = iStateManager;
    }

    public void ClearAIState()
    {
        mIsCanRunNext = true;
        mNowConditionNum = 0;
    }

    private void EndCondtionCheck()
    {
        m_StateManager.AI_Controller.RunCoroutine(DelayDoEndConditionCheck());
    }

    IEnumerator DelayDoEndConditionCheck()
    {
        yield return null;
        // With 3 groups and index 2, the index becomes 3 and then 3 % 3 = 0, so evaluation wraps
        // to the first group.
        mNowConditionNum = (++mNowConditionNum) % All_Conditions.Count;
        mIsCanRunNext = true;
    }

    public void RunConditionCheck()
    {
        if(mIsCanRunNext == false)
        {
            return;
        }

        mIsCanRunNext = false;

        All_Conditions[mNowConditionNum].CheckAllCondition(m_StateManager , 
                 () =>
                 {
                     EndCondtionCheck();
                 }
            );
    }
    #endregion
}
