/*
 * Moves the AI's state machine to the state numbered StateNum. The action finishes only when
 * ChangeStateNum invokes CallFinish, so its completion waits on the state manager.
 */
using System;

public class AI_A_ChangeState : AI_BaseAction
{
    public int StateNum = -1;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);
        mAI_StateManager.ChangeStateNum( StateNum , CallFinish);
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }

    /// <summary>
    /// Returns the state StateNum refers to, or null while no state manager is stored.
    /// </summary>
    public AI_State GetTargetState()
    {
        if ( mAI_StateManager != null )
        {
            return mAI_StateManager.GetStateByNum( StateNum );
        }
        return null;
    }
}
