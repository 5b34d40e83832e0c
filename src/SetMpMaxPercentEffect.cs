/*
 * Once per TimeToEffect, runs the base effect, marks it done, then sets the target's MP by calling
 * SetMPToActor with true.
 */
using UnityEngine;

internal class SetMpMaxPercentEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);

            iEffect.ShowedBuffTextAndEffectDone = true;

            Singleton<ActorController>.Ins.SetMPToActor(iEffect, true);
        }


    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}
