/*
 * Once per TimeToEffect, strips every SHOCK effect from the target, then runs the base effect and
 * deals one hit of damage.
 */
using System.Collections.Generic;

using UnityEngine;

internal class Overload_ELEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            // All four SHOCK types are listed, so whichever of them the target carries is consumed
            // before the damage lands.
            List<eSkillEffectTypeData> ToRemoveSkillEffects = new List<eSkillEffectTypeData>() {
               eSkillEffectTypeData.SHOCK_S,
                eSkillEffectTypeData.SHOCK_M,
                eSkillEffectTypeData.SHOCK_L,
                eSkillEffectTypeData.SHOCK_EL,
            };

            RemoveTargetSkillEffect(ToRemoveSkillEffects, iEffect.TargetActor);

            base.DoEffect(iEffect);


            Singleton<ActorController>.Ins.DmgToActor(iEffect);



            iEffect.ShowedBuffTextAndEffectDone = true;
        }
     
    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        
        // Expiry adds nothing beyond the base class.
        base.EndEffect(iEffect);
    }
}
