/*
 * Runs the base effect a single time per TimeToEffect and marks it done. Expiry passes straight to
 * the base class.
 */
using UnityEngine;

internal class PhyBarrierEffect : ActorDoEffect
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
    }
}
