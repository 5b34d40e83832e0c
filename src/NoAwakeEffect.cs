/*
 * Once per TimeToEffect, sets IsSilentAwake on the target. Expiry clears it only if no same-type
 * effect remains.
 */
using UnityEngine;

internal class NoAwakeEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {

        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            // A null target skips only the flag step.
            if (iEffect.TargetActor != null)
            {
                iEffect.TargetActor.actorData.IsSilentAwake = true;
            }
            base.DoEffect(iEffect);

            iEffect.ShowedBuffTextAndEffectDone = true;

        }


    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        // An overlapping same-type effect keeps the flag set and skips the base cleanup.
        if (HaveSameTypeEffect(iEffect) == false)
        {
            if (iEffect.TargetActor != null)
            {
                iEffect.TargetActor.actorData.IsSilentAwake = false;
            }
           
            base.EndEffect(iEffect);
        }


    }
}
