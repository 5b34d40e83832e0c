/*
 * Clears the holder's be-cast record for SkillEffectTypeID, the count that AI_C_BeCastCounter
 * checks, then finishes at once. With no state manager it only finishes.
 */
using System;
using UnityEngine;

public class AI_A_ClearBeCastRecord : AI_BaseAction
{
    public int SkillEffectTypeID = -1;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if (mAI_StateManager != null)
        {
            mAI_StateManager.AI_Controller.AI_Holder.ClearBeCastSkill(SkillEffectTypeID);
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
