/*
 * Passes when the holder's be-cast record count for NeedCheckSkillEffectTypeID compares to
 * NeedCheckCount as CompareFuc says. With the defaults, it passes only when the count is exactly
 * 1. AI_A_ClearBeCastRecord clears this count.
 */
using UnityEngine;
using System;

[Serializable]
public class AI_C_BeCastCounter : AI_BaseCondition
{
    public int NeedCheckSkillEffectTypeID = -1;
    public int NeedCheckCount = 1;
    public AI_Enum.eCompareFuc CompareFuc = AI_Enum.eCompareFuc.Equal;

    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);

        if (mAI_StateManager != null)
        {
            int _count = iAI_StateManager.AI_Controller.AI_Holder.GetRecordForBeCast( NeedCheckSkillEffectTypeID );
            return SimpleValueCompare(_count, NeedCheckCount, CompareFuc);
        }

        return false;
    }
}
