/*
 * Tints the target with the shock color only once, but deals damage on every call. Expiry restores
 * the normal color only when no same-type effect remains.
 */
using UnityEngine;

internal class SHOCK_ELEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            iEffect.TargetActor.ChangeBaseColor(eActorBodyColorType.shock);
            iEffect.ShowedBuffTextAndEffectDone = true;
        }

        base.DoEffect(iEffect);


        Singleton<ActorController>.Ins.DmgToActor(iEffect);


      
    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        // If another same-type effect is still active, both the color reset and the base cleanup
        // are skipped.
        if (HaveSameTypeEffect(iEffect) == false)
        {
            iEffect.TargetActor.ChangeBaseColor(eActorBodyColorType.normal);
            base.EndEffect(iEffect);
        }

    }
}
