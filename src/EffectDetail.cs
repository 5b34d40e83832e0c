/*
 * Skill effect handlers, one class per effect kind, each overriding ActorDoEffect's DoEffect and
 * EndEffect for a TimeToEffect that carries the caster, the target, the configured SkillEffect and
 * the ShowedBuffTextAndEffectDone flag. Every DoEffect shown is wrapped in a check of that flag,
 * which makes it a per-instance gate. Most handlers set the flag on the first pass, while the
 * damage, taunt and flat score handlers leave it clear for effects with a nonzero time, so later
 * calls apply again. Handlers that change the battle do so through the singletons
 * SkillEffectManager, ActorController, BattleCenter and BattleFormula, or by writing target fields
 * that their EndEffect resets. The remaining classes only call the base methods and set the flag.
 */
using UnityEngine;

/// <summary>
/// 清掉目标身上所有debuf
/// </summary>
class EffectErase_DebuffEffect : ActorDoEffect
{
    public EffectErase_DebuffEffect()
    {
    }
    /// <summary>
    /// Each call runs in this order: base effect, then the done flag, then the debuff clear.
    /// SkillEffectManager.ClearActorDebuff receives only the target actor, not the effect itself.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        // The done flag makes every effect below act only once per TimeToEffect, however often
        // DoEffect is called.
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            // base.DoEffect runs while the flag is still clear, because the flag is set only on
            // the next line. Most handlers below keep this order of base call first, then flag.
            base.DoEffect(iEffect);
            // The flag is set before the null check on the target, so an effect with no target is
            // still marked done and never retried.
            iEffect.ShowedBuffTextAndEffectDone = true;
            if (iEffect != null && iEffect.TargetActor != null)
            {
                // The removal itself is done by SkillEffectManager; EndEffect does not restore
                // cleared debuffs.
                Singleton<SkillEffectManager>.Ins.ClearActorDebuff(iEffect.TargetActor);
            }
        }
    }
    /// <summary>
    /// Only the base end handling runs; DoEffect set nothing on the actor here that would need
    /// undoing.
    /// </summary>
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}

/// <summary>
/// 护盾
/// </summary>
class BarrierOpEffect : ActorDoEffect
{
    public BarrierOpEffect()
    {
    }
    /// <summary>
    /// This class and the five barrier classes below share one body: base effect once, then the
    /// flag. None of them reads skillEffect or touches the actor, so whatever a barrier does is
    /// decided outside these classes.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            // Other code looks for this effect's presence; nothing is changed on the actor here.
            iEffect.ShowedBuffTextAndEffectDone = true;
            //This is only an identifier, so do nothing here.
        }
    }
    /// <summary>
    /// EndEffect adds nothing to the base, so ending a barrier changes no actor field in this
    /// class.
    /// </summary>
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}


/// <summary>
/// Same once-only, flag-only body as BarrierOpEffect. Only the class type differs, so the type
/// alone tells the barrier kinds apart.
/// </summary>
class HpBarrierOpEffect : ActorDoEffect
{
    public HpBarrierOpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            //This is only an identifier, so do nothing here.
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}

class PhyBarrierOpEffect : ActorDoEffect
{
    public PhyBarrierOpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            //This is only an identifier, so do nothing here.
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}


class PhyHpBarrierOpEffect : ActorDoEffect
{
    public PhyHpBarrierOpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            //This is only an identifier, so do nothing here.
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}

/// <summary>
/// Same body as the other barrier classes. A new barrier kind of this shape needs the flag set
/// after base.DoEffect to stay once-only.
/// </summary>
class MagicBarrierOpEffect : ActorDoEffect
{
    public MagicBarrierOpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            //This is only an identifier, so do nothing here.
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}


class MagicHpBarrierOpEffect : ActorDoEffect
{
    public MagicHpBarrierOpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            //This is only an identifier, so do nothing here.
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}




//Special_Dmg effect 只对特定的目标触发下面的dmg-effect
class Special_DmgEffect : ActorDoEffect
{
    public Special_DmgEffect()
    {
    }
    /// <summary>
    /// Filters by role before dealing damage. The target's role data chain must be complete and its
    /// RoleInfoID must be listed in skillEffect.targetHasEffect; only then do the base effect, the
    /// damage and the optional extra effects run. TargetActor itself is dereferenced without a
    /// check, so callers must supply a non-null target, unlike memberData and the objects below it.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            // A zero effect time marks the effect done on the first pass; otherwise the flag stays
            // clear and DoEffect keeps running on every later call.
            if (iEffect.skillEffect.GetEffectTime() == 0)
                iEffect.ShowedBuffTextAndEffectDone = true;

            // Each missing link in the role data chain ends the call without damage, and for a
            // timed effect the done flag stays clear, so the check repeats on later calls.
            if (iEffect.TargetActor.memberData == null)
                return;
            if (iEffect.TargetActor.memberData.RoleMain == null)
                return;
            if (iEffect.TargetActor.memberData.RoleMain.RoleDataSetting == null)
                return;
            if (iEffect.TargetActor.memberData.RoleMain.RoleDataSetting.info == null)
                return;
            // Damage lands only when the target's RoleInfoID appears in targetHasEffect; an empty
            // array means no target ever qualifies.
            for (int i = 0; i < iEffect.skillEffect.targetHasEffect.Length; i++)
            {
                // Example: with targetHasEffect = {1001, 1002} and a target whose RoleInfoID is
                // 1002, i = 0 misses and i = 1 matches, so damage is dealt once and the loop
                // breaks. A target with RoleInfoID 1003 gets neither damage nor the base effect.
                if (iEffect.skillEffect.targetHasEffect[i] == iEffect.TargetActor.memberData.RoleMain.RoleInfoID)
                {
                    // base.DoEffect sits inside the match, so a target outside the list misses the
                    // base effect as well as the damage.
                    base.DoEffect(iEffect);
                    // DmgToActor takes the whole TimeToEffect, so caster, target and skill data
                    // reach the damage step through iEffect; nothing is computed here.
                    Singleton<ActorController>.Ins.DmgToActor(iEffect);

                    //target Effect
                    if (iEffect.skillEffect.extraEffect != null && iEffect.skillEffect.extraEffect.Length > 0)
                    {
                        // The extra effects are cast all together or not at all: one null, untyped
                        // or None entry cancels the whole set.
                        bool CanDoExtraEffect = true;
                        // Example: extraEffect = {A, null, B} stops at k = 1 with CanDoExtraEffect
                        // false, so neither A nor B is cast. {A, B} with valid types passes every
                        // check, and the set is cast in one call.
                        for (int k = 0; k < iEffect.skillEffect.extraEffect.Length; k++)
                        {
                            SkillEffect tempExtraEffect = iEffect.skillEffect.extraEffect[k];

                            // The null test comes first and || short-circuits, so effectType and
                            // ToEnum are not reached for a null entry.
                            if (tempExtraEffect == null
                                || tempExtraEffect.effectType == null
                                || tempExtraEffect.ToEnum() == eSkillEffectTypeData.None)
                            {
                                CanDoExtraEffect = false;
                                break;
                            }
                        }
                        // One CastExtraEffect call covers the whole set. It receives caster and
                        // target, the skill type, the SureHit, SureDodge, SureCrit and SureBlk
                        // flags unchanged, and this TimeToEffect's hash code as the last argument.
                        if (CanDoExtraEffect)
                            Singleton<SkillEffectManager>.Ins.CastExtraEffect(iEffect, iEffect.FromActor, iEffect.TargetActor,
                                                                              iEffect.skillType,
                                                                              iEffect.SureHit, iEffect.SureDodge, iEffect.SureCrit, iEffect.SureBlk,
                                                                              iEffect.GetHashCode());
                    }
                    // Stops at the first matching ID, so duplicate IDs in targetHasEffect never
                    // deal the damage twice in one call.
                    break;
                }
            }
        }

    }
}

/// <summary>
/// Unconditional counterpart of Special_DmgEffect: no role filter and no extra effects, just the
/// base effect and the damage call.
/// </summary>
class ComboDmgEffect : ActorDoEffect
{
    public ComboDmgEffect()
    {
    }
    /// <summary>
    /// Example: with GetEffectTime() == 0, the first call sets the flag and deals damage once. With
    /// a nonzero time, each DoEffect call deals another hit, so the hit count follows how often the
    /// caller invokes DoEffect. There is no EndEffect override, so nothing is reversed.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            // Same rule as Special_DmgEffect: with a nonzero effect time the flag stays clear, so
            // DoEffect deals damage again on each call until the effect ends.
            if (iEffect.skillEffect.GetEffectTime() == 0)
                iEffect.ShowedBuffTextAndEffectDone = true;
            // base.DoEffect also repeats on each such call, not only on the first.
            base.DoEffect(iEffect);
            Singleton<ActorController>.Ins.DmgToActor(iEffect);
        }

    }
}



/// <summary>
/// Has no DoEffect of its own; the passive is applied elsewhere, in SkillEffectManager.
/// </summary>
class ThornEffect : ActorDoEffect
{
    /// <summary>
    /// The class holds only the constructor, so DoEffect and EndEffect are ActorDoEffect's own.
    /// </summary>
    public ThornEffect()
    {
    }
    //被动效果可放到SkillEffectManager中被Invoke
}

class TauntEffect : ActorDoEffect
{
    public TauntEffect()
    {
    }
    /// <summary>
    /// Points the target's SkillTarget at the caster alone. For instant taunts the flag is set
    /// before the battle-type check, so an instant taunt skipped by that check is spent and not
    /// retried.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            // With a nonzero effect time the target list is set again on each call, so retargeting
            // away from the caster does not hold while the taunt lasts.
            if (iEffect.skillEffect.GetEffectTime() == 0)
                iEffect.ShowedBuffTextAndEffectDone = true;
            // base.DoEffect runs before the target null check and before the battle-type block, so
            // a blocked or targetless taunt still gets the base effect.
            base.DoEffect(iEffect);
            if (iEffect.TargetActor != null)
            {
                // Enemy taunts are dropped in global fights and YiMoBattle, so configured skills
                // that command other actors have no effect there; taunts on other teams still
                // apply.
                if (iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_Enemy)
                {
                    //以下战斗配表里会配命令别人的智障技能
                    if (Singleton<BattleCenter>.Ins.IsGlobalFight
                        || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
                    {
                        return;
                    }
                }
                // Replaces the target's whole target list with only the caster.
                iEffect.TargetActor.SkillTarget = new Actor[] { iEffect.FromActor };
            }
        }
    }
    /// <summary>
    /// SkillTarget is cleared on each end, with no HaveSameTypeEffect check as in InvincibleEffect.
    /// After one taunt ends, the list stays empty until a still-active timed taunt sets it again on
    /// its next DoEffect call. This also runs for taunts the battle-type check blocked, clearing
    /// whatever target list the actor had.
    /// </summary>
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
        if (iEffect.TargetActor != null)
        {
            // Clears the target list outright rather than restoring the one held before the taunt.
            iEffect.TargetActor.SkillTarget = null;
        }
    }
}
/// <summary>
/// Has no DoEffect of its own; the passive is applied elsewhere, in SkillEffectManager.
/// </summary>
class CriForStatusEffect : ActorDoEffect
{
    //被动效果可放到SkillEffectManager中被Invoke
    public CriForStatusEffect()
    {
    }
}




/// <summary>
//觉醒
/// </summary>
class AwakeEffect : ActorDoEffect
{
    public AwakeEffect()
    {
    }
    /// <summary>
    /// Sends the awake tip to the UI once, keyed on the caster rather than the target, and only
    /// when the caster is on T_My and the battle UI is loaded. FromActor and its actorData are read
    /// without a check, so both must be non-null.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            //这个效果做特殊处理 给玩家发送消息，告知需要显示UI
            //由于没法确定目标，暂时处理成fromactor，也属于玩家，所以还是通过ed
            if (iEffect.FromActor.actorData.TeamType == eBattleTeam.T_My && Singleton<BattleCenter>.Ins.IsLoadBattleUI)
            {
                // The message is an object array: the AwakeTip event type, the caster's seat
                // number, then the literal true.
                Singleton<BattleCenter>.Ins.SendMsgToUI(new object[] { eBattleShowEventType.AwakeTip,
                                                            iEffect.FromActor.actorData.SeatNumber,
                                                            true});
            }
            // The flag is set whether or not the message went out, so a tip skipped because the UI
            // was not loaded is not sent later by this effect.
            iEffect.ShowedBuffTextAndEffectDone = true;
        }
    }
    /// <summary>
    /// Requires a non-null TargetActor, since SetAwakeingState is called on it directly.
    /// </summary>
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
        // Awakening is switched off on the target at the end, although DoEffect never sets it
        // here.
        iEffect.TargetActor.SetAwakeingState(false);
    }
}

/// <summary>
/// 无敌
/// </summary>
class InvincibleEffect : ActorDoEffect
{
    public InvincibleEffect()
    {
    }
    /// <summary>
    /// Sets the target's IsInvincible once, so TargetActor and its actorData must be non-null.
    /// Several invincibility effects share that one true/false value, and only EndEffect's
    /// same-type check keeps them from switching each other off.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            iEffect.TargetActor.actorData.IsInvincible = true;
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
        // Invincibility is only cleared when no other effect of this type remains on the target,
        // so overlapping invincibility effects keep the actor invincible until the last one ends.
        if (!HaveSameTypeEffect(iEffect))
            iEffect.TargetActor.actorData.IsInvincible = false;
    }
}

/// <summary>
/// 免疫状态
/// </summary>
class stateimmuneEffect : ActorDoEffect
{
    public stateimmuneEffect()
    {
    }
    /// <summary>
    /// TargetActor and its actorData must be non-null in both DoEffect and EndEffect, since both
    /// are read without a check.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
            // The immunity is registered per effect instance, and EndEffect removes the same
            // instance, so overlapping immunities each hold their own entry.
            iEffect.TargetActor.actorData.AddImmuneStatus(iEffect);
        }
    }
    /// <summary>
    /// EndEffect has no done-flag check, so it calls RemoveImmuneStatus for this instance even when
    /// DoEffect never registered it.
    /// </summary>
    public override void EndEffect(TimeToEffect iEffect)
    {
        // Removal happens before the base end handling, the reverse of the order in DoEffect.
        iEffect.TargetActor.actorData.RemoveImmuneStatus(iEffect);
        base.EndEffect(iEffect);
    }
}




class battleTime_UpEffect : ActorDoEffect
{
    public battleTime_UpEffect()
    {
    }
    /// <summary>
    /// The battle clock changes before base.DoEffect, the reverse of most handlers here. Dividing
    /// by 1000f keeps fractions, so effectValue 1500 adds 1.5 seconds; a negative value would
    /// shorten the limit by the same rule.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            // effectValue is read in thousandths; for example 5000 adds 5 seconds to the battle
            // limit. The time is added once and is not taken back in EndEffect.
            Singleton<BattleCenter>.Ins.battleLimitTime += (iEffect.skillEffect.effectValue / 1000f);
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
        }
    }
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}

/// <summary>
/// Adds a flat score through BattleFormula. The class has no EndEffect override, so nothing here
/// takes the score back when the effect ends.
/// </summary>
class wbAddScore_UpEffect : ActorDoEffect
{
    public wbAddScore_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            // With a nonzero effect time the score is added again on each call until the effect
            // ends, not just once.
            if (iEffect.skillEffect.GetEffectTime() == 0)
                iEffect.ShowedBuffTextAndEffectDone = true;
            base.DoEffect(iEffect);
            // No amount is computed here; AddGlobalScore receives only iEffect.
            BattleFormula.AddGlobalScore(iEffect);
        }
    }
}




/// <summary>
/// Marks a percentage score bonus; the class itself changes no score.
/// </summary>
class wbAddScore_Per_UpEffect : ActorDoEffect
{
    public wbAddScore_Per_UpEffect()
    {
    }
    /// <summary>
    /// Same once-only body as the stat classes below. Unlike wbAddScore_UpEffect, it does not call
    /// BattleFormula.
    /// </summary>
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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



/// <summary>
/// This and the stat classes after it only play the base effect once and set the done flag; none of
/// them changes a stat in its own code.
/// </summary>
class hp_UpEffect : ActorDoEffect
{
    public hp_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
        {
            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;
        }
    }
    /// <summary>
    /// EndEffect has no flag check and no undo of its own, so ending the effect relies on
    /// base.EndEffect alone. The same holds for each stat class below.
    /// </summary>
    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}
/// <summary>
/// Body identical to hp_UpEffect; the flat stat classes differ only in class type, since none reads
/// effectValue.
/// </summary>
class pAtk_UpEffect : ActorDoEffect
{
    public pAtk_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class mAtk_UpEffect : ActorDoEffect
{
    public mAtk_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class pDef_UpEffect : ActorDoEffect
{
    public pDef_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class mDef_UpEffect : ActorDoEffect
{
    public mDef_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class hit_UpEffect : ActorDoEffect
{
    public hit_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class ddg_UpEffect : ActorDoEffect
{
    public ddg_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class crit_UpEffect : ActorDoEffect
{
    public crit_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class critAmp_UpEffect : ActorDoEffect
{
    public critAmp_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class blk_UpEffect : ActorDoEffect
{
    public blk_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class blkRdc_UpEffect : ActorDoEffect
{
    public blkRdc_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class pDefPen_UpEffect : ActorDoEffect
{
    public pDefPen_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class mDefPen_UpEffect : ActorDoEffect
{
    public mDefPen_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class healAmp_UpEffect : ActorDoEffect
{
    public healAmp_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class manaAmp_UpEffect : ActorDoEffect
{
    public manaAmp_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class hpRcv_UpEffect : ActorDoEffect
{
    public hpRcv_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class mpRcv_UpEffect : ActorDoEffect
{
    public mpRcv_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class ccRes_UpEffect : ActorDoEffect
{
    public ccRes_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class atkSpd_UpEffect : ActorDoEffect
{
    public atkSpd_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
/// <summary>
/// The _Per_ variants repeat the same body. Flat and percentage kinds are told apart only by class
/// type, because neither kind reads skillEffect in its own code.
/// </summary>
class hp_Per_UpEffect : ActorDoEffect
{
    public hp_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class pDmgAmp_Per_UpEffect : ActorDoEffect
{
    public pDmgAmp_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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

class pDmgRdc_Per_UpEffect : ActorDoEffect
{
    public pDmgRdc_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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

class mDmgAmp_Per_UpEffect : ActorDoEffect
{
    public mDmgAmp_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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

class mDmgRdc_Per_UpEffect : ActorDoEffect
{
    public mDmgRdc_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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

class dmgAmp_Per_UpEffect : ActorDoEffect
{
    public dmgAmp_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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

class dmgRdc_Per_UpEffect : ActorDoEffect
{
    public dmgRdc_Per_UpEffect()
    {
    }
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (!iEffect.ShowedBuffTextAndEffectDone)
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


/// <summary>
/// The extra blank lines from here on change nothing; the body is still base effect once, then the
/// flag.
/// </summary>
class hit_Per_UpEffect : ActorDoEffect
{
    public hit_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class ddg_Per_UpEffect : ActorDoEffect
{
    public ddg_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class crit_Per_UpEffect : ActorDoEffect
{
    public crit_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class critAmp_Per_UpEffect : ActorDoEffect
{
    public critAmp_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class blk_Per_UpEffect : ActorDoEffect
{
    public blk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class blkRdc_Per_UpEffect : ActorDoEffect
{
    public blkRdc_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class pDefPen_Per_UpEffect : ActorDoEffect
{
    public pDefPen_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class mDefPen_Per_UpEffect : ActorDoEffect
{
    public mDefPen_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class healAmp_Per_UpEffect : ActorDoEffect
{
    public healAmp_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class manaAmp_Per_UpEffect : ActorDoEffect
{
    public manaAmp_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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

/// <summary>
/// Same once-only shape. A recovery bonus would have to come from base.DoEffect or from outside the
/// class, since nothing here touches the actor.
/// </summary>
class hpRcv_Per_UpEffect : ActorDoEffect
{
    public hpRcv_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class mpRcv_Per_UpEffect : ActorDoEffect
{
    public mpRcv_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class ccRes_Per_UpEffect : ActorDoEffect
{
    public ccRes_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class atkSpd_Per_UpEffect : ActorDoEffect
{
    public atkSpd_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
/// <summary>
/// The element attack variants share the same flag-only body; the element is carried only by the
/// class type.
/// </summary>
class waterAtk_Per_UpEffect : ActorDoEffect
{
    public waterAtk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class earthAtk_Per_UpEffect : ActorDoEffect
{
    public earthAtk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class windAtk_Per_UpEffect : ActorDoEffect
{
    public windAtk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class fireAtk_Per_UpEffect : ActorDoEffect
{
    public fireAtk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
class lightAtk_Per_UpEffect : ActorDoEffect
{
    public lightAtk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
/// <summary>
/// Last of the element variants. Its EndEffect adds nothing to base.EndEffect, so this class
/// removes no element bonus itself.
/// </summary>
class darkAtk_Per_UpEffect : ActorDoEffect
{
    public darkAtk_Per_UpEffect()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (!iEffect.ShowedBuffTextAndEffectDone)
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
