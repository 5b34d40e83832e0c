/*
 * Holds one timed skill effect between FromActor and TargetActor. SetSkillEffect must come first:
 * it stores the SkillEffect and builds MyEffect, the handler whose CheckEffect and EndEffect this
 * class forwards to with itself as argument.
 */
using UnityEngine;using System.Collections;
public class TimeToEffect {public int SkillSid;
    SkillEffect mSkillEffect;public SkillEffect skillEffect { get { return mSkillEffect; } }public ActorDoEffect MyEffect;
    /// <summary>
    /// Setting BeOtherSkillCancle to true is refused when the effect time is negative; with no
    /// skillEffect it logs an error and still sets true. False is always stored.
    /// </summary>
    public Actor FromActor, TargetActor;public float StartTime, LastTime, EndTime;public int LastValue, TriggerID = -1;public SkillEnum.eSkillType skillType;public bool ShowedBuffTextAndEffectDone = false;public float NextCastSkillTime = -1;bool mBeOtherSkillCancle = false;public bool BeOtherSkillCancle{get{return mBeOtherSkillCancle;}set{if (value){if(skillEffect != null){if (skillEffect.GetEffectTime() < 0){mBeOtherSkillCancle = false;return;}
                }else{Debug.LogError("skillEffect == NULL~!! 找阿Kai");}mBeOtherSkillCancle = value;}else{mBeOtherSkillCancle = value;}}}public bool SureHit, SureDodge, SureCrit, SureBlk;
public eSkillEffectTypeData ToEnum_SkillEffect(){return skillEffect.ToEnum();}
public SkillEffectTypeData ToEffectType(){return skillEffect.effectType;}
/// <summary>
/// Logging is wanted only for player-team sources using active, loop, awake or awakeSub skills.
/// </summary>
public bool GetIsNeedSetLog(){if (FromActor == null){return false;}if (FromActor.actorData.TeamType != eBattleTeam.T_Player){return false;}if (skillType == SkillEnum.eSkillType.active || skillType == SkillEnum.eSkillType.loop || skillType == SkillEnum.eSkillType.awake || skillType == SkillEnum.eSkillType.awakeSub){return true;}return false;}public void SetSkillEffect(SkillEffect iSkillEffect){mSkillEffect = iSkillEffect;CreatorNewTimeToEffect();}
/// <summary>
/// The handler class is found by name, the effect enum's name plus "Effect", and built with its
/// parameterless constructor. When effectType.effect is below -100, positive values are negated in
/// the shared SkillEffect object: 30 becomes -30, while 0 and negatives stay.
/// </summary>
void CreatorNewTimeToEffect(){System.Type tType = System.Type.GetType(ToEnum_SkillEffect().ToString() + "Effect");System.Object tNew = null;if (tType != null){tNew = System.Activator.CreateInstance(tType);}else{Debug.LogError(ToEnum_SkillEffect().ToString() + "Effect.Type => 不存在 請找阿Kai");}if (tNew != null){MyEffect = (ActorDoEffect)tNew;if (mIsDownValue()){if (skillEffect.effectValue > 0){skillEffect.effectValue = skillEffect.effectValue * (-1);}if (skillEffect.effectValuePercent > 0){skillEffect.effectValuePercent = skillEffect.effectValuePercent * (-1);}}}else{Debug.LogError(tType + "Class => 無法建立 請找阿Kai");}}
/// <summary>
/// CheckMyEffect returns null when no handler was built.
/// </summary>
bool mIsDownValue(){if (ToEffectType().effect < -100){return true;}return false;}public TimeToEffect CheckMyEffect(bool bDoEffect = true){if (MyEffect != null){return MyEffect.CheckEffect(this, bDoEffect);}return null;}public void EndEffect(){if (MyEffect != null){MyEffect.EndEffect(this);}}
}
