/*
 * Passes when BattleCenter's battle time relates to NowBattleTime as compareFuc says. For example,
 * MoreAndEqual with 30 passes once GetBattleTime reaches 30.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_C_BattleTimeCheck : AI_BaseCondition
{
    public float NowBattleTime = -1;
    public AI_Enum.eCompareFuc compareFuc = AI_Enum.eCompareFuc.Equal;

    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);

        float _nowBattleTime = Singleton<BattleCenter>.Ins.GetBattleTime();
        return (SimpleValueCompare(_nowBattleTime, NowBattleTime, compareFuc));
    }
}
