/*
 * Runs the base effect once per TimeToEffect. On expiry, after the base cleanup, it always turns
 * the target's Step2 state off.
 */
using UnityEngine;

internal class Step2Effect : ActorDoEffect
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
        iEffect.TargetActor.SetStep2State(false);
    }
}
