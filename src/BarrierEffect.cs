/*
 * Runs the base effect once per TimeToEffect. On expiry, a barrier cast by a player-team actor can
 * also trigger the tutorial step.
 */
using UnityEngine;

internal class BarrierEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
        }
        

    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);

        // FromActor is null-checked before its team is read, and the tutorial must be both active
        // and present.
        if (BattleCenter.Ins.GetIsTurtorial()&& iEffect.FromActor != null
                && iEffect.FromActor.actorData.TeamType == eBattleTeam.T_Player
            && BattleCenter.Ins.GetTurtorial() != null)
        {
            BattleCenter.Ins.GetTurtorial().StartTurtoise();
        }
    }
}
