/*
 * Passes NeedAddCount unchanged to AddCounterCount for the state manager's counter of type
 * CounterType, then finishes at once. AI_C_Counter compares the resulting count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AI_A_Counter : AI_BaseAction
{
    public AI_Enum.eCounterType CounterType;
    public int NeedAddCount = 1;
    
    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if( mAI_StateManager != null )
        {
            mAI_StateManager.AddCounterCount( CounterType , NeedAddCount);
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
