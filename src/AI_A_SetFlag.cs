/*
 * Sets the state manager's flag FlagType to true when NeedSetStatus is True, and to false for any
 * other value, then finishes at once. AI_C_Flag reads the result.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AI_A_SetFlag : AI_BaseAction
{
    public AI_Enum.eStateFlagType FlagType;
    public AI_Enum.eTrueOrFlaseType NeedSetStatus;
    
    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if (mAI_StateManager != null)
        {
            mAI_StateManager.SetFlagStatus(FlagType, NeedSetStatus == AI_Enum.eTrueOrFlaseType.True ? true : false);
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
