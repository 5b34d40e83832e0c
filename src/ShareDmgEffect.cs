/*
 * Runs the base effect, then deals damage through ActorController. With a zero effect time it hits
 * once; otherwise every call hits again.
 */
using UnityEngine;

internal class ShareDmgEffect : ActorDoEffect
{

    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {

            base.DoEffect(iEffect);

            Singleton<ActorController>.Ins.DmgToActor(iEffect);
            if (iEffect.skillEffect.GetEffectTime() == 0)
            {
                iEffect.ShowedBuffTextAndEffectDone = true;
            }
        }
    }
}
