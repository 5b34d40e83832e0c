/*
 * Tracks a boss's combo conditions and fires their trigger skills through BattleCenter as matching
 * effects arrive. SetupComboList appends conditions for a boss id from CoBattleModule.
 * CheckComboCondition is then fed each effect and counts matches per condition, casting when a
 * tally reaches its target. GetCompleteCombo reads the conditions' finish flags and
 * ClearAllCondition clears them, but nothing in this class sets them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CoBattleComboMember
{
	public List<CoBattleComboConditionMember> ComboConditions = new List<CoBattleComboConditionMember>();
	public List<SkillEffect> NeedCastSkill = new List<SkillEffect>();
	public eBattleTeam TargetTeam = eBattleTeam.T_Enemy;
	private float mEndComboSkillTime;

	public void CastCoSkill(SkillData skill, string msg)
	{
		Singleton<BattleCenter>.Ins.HideNpcCastSkill(skill.skillID, msg);
	}

	public void CastCoSkill(CoBattleComboConditionMember condition)
	{
		Singleton<BattleCenter>.Ins.HideNpcCastSkill(condition.TriggerSkill.skillID, condition.SuccessMessage);
	}

	public bool CheckIsFinishCombo()
	{
		return Singleton<BattleCenter>.Ins.GetBattleTime() >= mEndComboSkillTime;
	}

	public void CheckComboCondition(TimeToEffect iEffect, CoBattleModule.CoEffectType coEffectType = CoBattleModule.CoEffectType.None)
	{
		if (iEffect == null)
		{
			return;
		}
		if (ComboConditions == null || ComboConditions.Count == 0)
		{
			return;
		}
		foreach (CoBattleComboConditionMember item in ComboConditions)
		{
			if (item == null || item.IsFinish)
			{
				continue;
			}
			// Element conditions are counted only for plain effects with co-effect type None, and
			// they match on the effect's group id.
			if (item.FromEle != 0 && coEffectType == CoBattleModule.CoEffectType.None)
			{
				if (item.NeedCheckTypes.Contains(iEffect.ToEffectType().effectGroupID))
				{
					Debug.Log("合擊系別達成:" + item.FromEle.ToString() + ", 效果：" + iEffect.ToEffectType().effectGroupID);
					item.NowAmount++;
					if (item.NowAmount >= item.NeedCheckAmount)
					{
						CastCoSkill(item.TriggerSkill, string.Format("{0}達成合擊，發動合擊效果{1}", iEffect.FromActor.name, item.TriggerSkill.skillName));
						// With NeedCheckAmount 3, the third match casts and the count returns to
						// 0, so the next three matches cast again.
						item.NowAmount = 0;
					}
					// The loop stops at the first element condition that matches, so one effect
					// advances at most one of them.
					break;
				}
			}
			else if (item.Race == -1 || coEffectType != 0)
			{
				if (item.NeedCheckTypes.Contains((int)coEffectType))
				{
					// Only Break raises the tally, so other matching types cast only if the tally
					// already meets the target; with NeedCheckAmount 0, every match casts.
					if (coEffectType == CoBattleModule.CoEffectType.Break)
					{
						Debug.Log("合擊斷法達成");
						item.NowAmount++;
					}
					if (item.NowAmount >= item.NeedCheckAmount)
					{
						CastCoSkill(item);
						item.NowAmount = 0;
					}
				}
			}
		}
	}

	public int GetCompleteCombo()
	{
		if (ComboConditions == null)
		{
			return 0;
		}
		int completeCount = 0;
		foreach (CoBattleComboConditionMember comboCondition in ComboConditions)
		{
			// Null entries and unfinished conditions are skipped.
			if (comboCondition != null && comboCondition.IsFinish)
			{
				completeCount++;
			}
		}
		return completeCount;
	}

	public void ClearAllCondition()
	{
		if (ComboConditions == null)
		{
			return;
		}
		foreach (CoBattleComboConditionMember comboCondition in ComboConditions)
		{
			if (comboCondition != null)
			{
				comboCondition.SetFinish(false);
			}
		}
	}

	public void SetupComboList(int bossId)
	{
		// This adds to any conditions already in the list rather than replacing them.
		ComboConditions.AddRange(Singleton<CoBattleModule>.Ins.GetCoComditionList(bossId));
	}
}
