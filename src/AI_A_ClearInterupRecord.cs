/*
 * Clears the holder's cancel record for SkillID, the count AI_C_InterupCounter reads through
 * GetRecordForCancel, then finishes immediately.
 */
using System;
using UnityEngine;

public class AI_A_ClearInterupRecord : AI_BaseAction
{
    public int SkillID = -1;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if (mAI_StateManager != null)
        {
            mAI_StateManager.AI_Controller.AI_Holder.ClearRecordForCancel( SkillID );
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
