using System.Collections.Generic;

/// <summary>
/// On the first DoEffect call it removes the four listed freeze effect kinds from the target, then
/// runs the base effect and deals one hit of damage; later calls do nothing.
/// </summary>
internal class BrokenFreezeEffect : ActorDoEffect
{
	public BrokenFreezeEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			this.RemoveTargetSkillEffect(new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.Freeze,
				eSkillEffectTypeData.Freeze_M,
				eSkillEffectTypeData.Freeze_L,
				eSkillEffectTypeData.Freeze_EL
			}, iEffect.TargetActor);
			base.DoEffect(iEffect);
			Singleton<ActorController>.Ins.DmgToActor(iEffect, false);
			iEffect.ShowedBuffTextAndEffectDone = true;
		}
	}

	public override void EndEffect(TimeToEffect iEffect)
	{
		base.EndEffect(iEffect);
	}
}
