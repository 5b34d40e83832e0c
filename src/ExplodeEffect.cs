using System.Collections.Generic;

/// <summary>
/// On the first DoEffect call it removes the four listed burn effect kinds from the target, then
/// runs the base effect and deals one hit of damage through ActorController; later calls do
/// nothing.
/// </summary>
internal class ExplodeEffect : ActorDoEffect
{
	public ExplodeEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			List<eSkillEffectTypeData> iEffectList = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.BURN_S,
				eSkillEffectTypeData.BURN_M,
				eSkillEffectTypeData.BURN_L,
				eSkillEffectTypeData.BURN_EL
			};
			this.RemoveTargetSkillEffect(iEffectList, iEffect.TargetActor);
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
