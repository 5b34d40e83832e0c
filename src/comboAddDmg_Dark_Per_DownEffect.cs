/*
 * Effect type that runs the base ActorDoEffect behaviour while ShowedBuffTextAndEffectDone is
 * false, latching that flag only when GetEffectTime() is 0; EndEffect just defers to base.
 */
using UnityEngine;

class comboAddDmg_Dark_Per_DownEffect : ActorDoEffect
{
    public comboAddDmg_Dark_Per_DownEffect() : base()
    {
    }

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
