/*
 * Resets the state manager's counter of type CounterType, which AI_A_Counter adds to and
 * AI_C_Counter tests, then finishes immediately.
 */
using System;
using UnityEngine;

public class AI_A_ClearCounter : AI_BaseAction
{
    public AI_Enum.eCounterType CounterType;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if (mAI_StateManager != null)
        {
            mAI_StateManager.ClearCounterCount( CounterType );
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
