/*
 * Passes when the holder's cancel record count for SkillID compares to NeedCheckCount as
 * CompareFuc says. AI_A_ClearInterupRecord clears the same record.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AI_C_InterupCounter : AI_BaseCondition
{
    public int SkillID;
    public int NeedCheckCount = 1;
    public AI_Enum.eCompareFuc CompareFuc = AI_Enum.eCompareFuc.Equal;

    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);

        if (mAI_StateManager != null)
        {
            int _count = iAI_StateManager.AI_Controller.AI_Holder.GetRecordForCancel( SkillID );
            return SimpleValueCompare(_count, NeedCheckCount, CompareFuc);
        }

        return false;
    }
}
