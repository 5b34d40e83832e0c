/*
 * Clears the state manager's flag of type FlagType, which AI_A_SetFlag sets and AI_C_Flag tests,
 * then finishes immediately.
 */
using System;
using UnityEngine;

public class AI_A_ClearFlag : AI_BaseAction
{
    public AI_Enum.eStateFlagType FlagType;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if (mAI_StateManager != null)
        {
            mAI_StateManager.ClearFlagStatus( FlagType );
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
