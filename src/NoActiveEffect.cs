/*
 * Once per TimeToEffect, sets IsSilentActive and sets the control time from EndTime and
 * effectTime. Expiry clears the flag only if no same-type effect remains.
 */
using UnityEngine;

internal class NoActiveEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {

        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            if (iEffect.TargetActor != null)
            {
                iEffect.TargetActor.actorData.IsSilentActive = true;
                iEffect.TargetActor.SetCanControlTime(iEffect.EndTime, iEffect.skillEffect.effectTime);
            }
           

            base.DoEffect(iEffect);

            iEffect.ShowedBuffTextAndEffectDone = true;

        }


    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        // While an overlapping same-type effect is still running, the target stays silenced and
        // the base cleanup is skipped.
        if (HaveSameTypeEffect(iEffect) == false)
        {
            if (iEffect.TargetActor != null)
            {
                iEffect.TargetActor.actorData.IsSilentActive = false;
            }
            
            base.EndEffect(iEffect);
        }


    }
}
