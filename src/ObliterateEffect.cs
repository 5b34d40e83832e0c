using System.Collections.Generic;

/// <summary>
/// On the first DoEffect call it removes the four listed stone effect kinds from the target, then
/// runs the base effect and deals one hit of damage; later calls do nothing.
/// </summary>
internal class ObliterateEffect : ActorDoEffect
{
	public ObliterateEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			this.RemoveTargetSkillEffect(new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.STONE,
				eSkillEffectTypeData.STONE_M,
				eSkillEffectTypeData.STONE_L,
				eSkillEffectTypeData.STONE_EL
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
