/*
 * Runs only the base effect, with no damage or heal call. A zero effect time runs it once; any
 * other time repeats it on each call.
 */
using UnityEngine;

internal class FrostbiteEffect : ActorDoEffect
{

    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {

            base.DoEffect(iEffect);
            if (iEffect.skillEffect.GetEffectTime() == 0)
            {
                iEffect.ShowedBuffTextAndEffectDone = true;
            }
        }
    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}
