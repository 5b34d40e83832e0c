using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so callers use BattleFormula.Name directly. Nothing is cached between
/// calls, so each result reflects the effect lists and actor fields at the moment of the call.
/// </summary>
public class BattleFormula
{
	/// <summary>
	/// 等級傷害成長比
	/// </summary>
	private const float lvDmgRate = 1.07f;

	/// <summary>
	/// 遞減公式
	/// </summary>
	/// <param name="iSum">需要進行遞減的總和</param>
	/// <param name="iLv">施放者的等級</param>
	public static float Diminishing_Return_Formula(float iSum, int iLv)
	{
		// Turns a raw, unbounded sum into a fraction. The divisor is |iSum| plus a level term that
		// is positive for any level of 0 or more, so the result keeps the sign of iSum, stays
		// strictly between -1 and 1, and only nears ±1 once |iSum| is far larger than the level
		// term.
		float a = Mathf.Abs(iSum);
		float b = (float)(iLv - 1) * 0.00536f;
		// Worked example of the level term: at level 1 the exponent is 0, giving 1 × 1 × 100 + 900
		// = 1000, so a sum of 1000 maps to 1000 / 2000 = 0.5. At level 100 the exponent is 99 ×
		// 0.00536 ≈ 0.531 and 2^0.531 ≈ 1.445, giving about 14446 + 900 = 15346, so the same 1000
		// maps to only about 0.061. Higher levels need larger sums to reach the same fraction.
		float mem = a + (float)iLv * Mathf.Pow(2f, b) * 100f + 900f;
		return iSum / mem;
	}

	/// <summary>
	/// 相加公式 輸入多個數 輸出總和 
	/// </summary>
	/// <param name="iValues">需要相加的數值</param>
	public static int Add_Formula(List<int> iValues)
	{
		// A null list and an empty list both give 0, and callers rely on this when no matching
		// effect exists. Values are added as stored, so negative entries lower the total.
		if (iValues == null)
		{
			return 0;
		}
		int sum = 0;
		foreach (int value in iValues)
		{
			sum += value;
		}
		return sum;
	}

	/// <summary>
	/// 相加公式 輸入多個數 輸出總和 
	/// </summary>
	/// <param name="iValues">需要相加的數值</param>
	public static float Add_Formula(List<float> iValues)
	{
		// Uses the same summing rule as the int overload but stays in float, so fractions such as
		// 0.15 are not truncated before they are combined.
		if (iValues == null)
		{
			return 0f;
		}
		float sum = 0f;
		foreach (float value in iValues)
		{
			sum += value;
		}
		return sum;
	}

	/// <summary>
	/// 相乘公式 輸入多個數 輸出總和 
	/// </summary>
	/// <param name="iValues">需要相加的數值</param>
	public static float Mulit_Add_Formula(List<float> iValues)
	{
		// Stacks fractions so they compound instead of adding: the result is 1 minus the product
		// of (1 - v). For 0.2 and 0.3 the product is 0.8 × 0.7 = 0.56, giving 0.44 rather than
		// 0.5. For 0.2 and -0.1 it is 0.8 × 1.1 = 0.88, giving 0.12. Null or empty input gives 1 -
		// 1 = 0, and any entry equal to 1 forces the result to 1.
		if (iValues == null)
		{
			return 0f;
		}
		float one = 1f;
		float product = 1f;
		foreach (float value in iValues)
		{
			product *= 1f - value;
		}
		return one - product;
	}

	/// <summary>
	/// 傳入機率%數，判斷是否隨機的到(0~1)
	/// </summary>
	/// <param name="_rate">機率值</param>
	public static bool GetRandomIsOnRange(float _rate, Actor iActor)
	{
		// The rate is a fraction, not a percent. Because it is clamped first, values above 1
		// always succeed and negative values behave like 0.
		_rate = Mathf.Clamp(_rate, 0f, 1f);
		// A certain outcome skips the random draw, so a rate of 1 never consumes a random number.
		if (_rate >= 1f)
		{
			return true;
		}
		float roll = 0f;
		// UnityEngine.Random.Range with float bounds can return any value from 0 to 10000, both
		// ends included. A rate of 0 therefore succeeds only when the draw lands exactly on 0.
		roll = UnityEngine.Random.Range(0f, 10000f);
		// The rate is scaled to the same 0..10000 range as the roll. For a rate of 0.25 the
		// threshold is 2500, so draws up to 2500 succeed, about one time in four.
		return _rate * 10000f >= roll;
	}

	/// <summary>
	/// 無條件捨去轉成int
	/// </summary>
	/// <param name="_value">值</param>
	public static int FloatToInt(float _value)
	{
		// Floors toward negative infinity rather than truncating toward zero: 2.9 becomes 2, but
		// -1.5 becomes -2. Every integer rounding in this class goes through here, so negative
		// intermediate values can lose up to one whole point.
		return Mathf.FloorToInt(_value);
	}

	/// <summary>
	/// 取得傳入者身上，所包含著的技能效果
	/// </summary>
	/// <param name="iActor">傳入者</param>
	/// <param name="iTargetEffect">技能效果類型群</param>
	public static Dictionary<eSkillEffectTypeData, List<TimeToEffect>> GetTargetEffect(Actor iActor, List<eSkillEffectTypeData> iTargetEffect)
	{
		// Returns null rather than an empty map when the actor, the requested type list or the
		// manager's list for the actor is missing. Every caller here treats null and an empty map
		// the same way and falls back to its default.
		if (iActor == null || iTargetEffect == null)
		{
			return null;
		}
		// SkillEffectManager owns the live effect list. This method only reads it and never adds
		// or removes entries.
		List<TimeToEffect> actorEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(iActor);
		if (actorEffectList == null)
		{
			return null;
		}
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> effectsByType = new Dictionary<eSkillEffectTypeData, List<TimeToEffect>>();
		// Looping over a ToArray snapshot fixes the set of entries read here, so a change to the
		// manager's list while effect types are resolved cannot break the enumeration.
		foreach (TimeToEffect timeToEffect in actorEffectList.ToArray())
		{
			// Null slots in the manager's list are skipped without any log.
			if (timeToEffect != null)
			{
				// Each entry is classified by the type its own ToEnum_SkillEffect reports and kept
				// only if that type was requested. A type listed twice in iTargetEffect still
				// produces a single key.
				eSkillEffectTypeData effectType = timeToEffect.ToEnum_SkillEffect();
				if (iTargetEffect.Contains(effectType))
				{
					// Grouping keeps the manager's order within each type. A key is created only
					// when its first matching entry arrives, so every key this method adds holds
					// at least one entry.
					if (effectsByType.ContainsKey(effectType))
					{
						if (effectsByType[effectType] != null)
						{
							effectsByType[effectType].Add(timeToEffect);
						}
						else
						{
							effectsByType[effectType] = new List<TimeToEffect>();
							effectsByType[effectType].Add(timeToEffect);
						}
					}
					else
					{
						effectsByType.Add(effectType, new List<TimeToEffect>
						{
							timeToEffect
						});
					}
				}
			}
		}
		// An actor that has effects but none of the requested types gets an empty dictionary, not
		// null.
		return effectsByType;
	}

	/// <summary>
	/// 最終最大生命值的計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_HP(Actor iActor)
	{
		// Maximum HP is (TotalHP × (1 + HP_AmpPer) + HP_Amp) × eliteRate, floored, with a possible
		// battle-type scale afterwards. A null actor gives 0.
		if (iActor == null)
		{
			return 0;
		}
		// eliteHp_per is stored in ten-thousandths, so 15000 means ×1.5. Missing EliteData, or a
		// rate of 0 or below, leaves the multiplier at 1 instead of zeroing HP.
		float eliteRate = 1f;
		if (iActor.memberData.EliteData != null)
		{
			eliteRate = iActor.memberData.EliteData.eliteHp_per / 10000f;
			if (eliteRate <= 0f)
			{
				eliteRate = 1f;
			}
		}
		else
		{
			eliteRate = 1f;
		}
		int totalHP = iActor.memberData.TotalHP;
		float hP_AmpPer = iActor.actorData.HP_AmpPer;
		int hP_Amp = iActor.actorData.HP_Amp;
		// Worked example: TotalHP 10000, HP_AmpPer 0.2, HP_Amp 500 and eliteHp_per 15000 give
		// (10000 × 1.2 + 500) × 1.5 = 18750. The percent bonus is applied before the flat bonus,
		// so HP_Amp is not scaled by HP_AmpPer, but it is scaled by the elite rate.
		int finalHP = BattleFormula.FloatToInt(((float)totalHP * (1f + hP_AmpPer) + (float)hP_Amp) * eliteRate);
		// In a YiMoBattle, enemy-side actors get an extra scale of BossNowRate / 3 on the already
		// floored value. With BossNowRate 1.5, the 18750 above becomes 9375. Allies, and all
		// actors in other battle types, keep the unscaled value.
		if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle && iActor.actorData.TeamType == eBattleTeam.T_Enemy)
		{
			return BattleFormula.FloatToInt((float)finalHP * Singleton<YimoBattleModule>.Ins.BossNowRate / 3f);
		}
		return finalHP;
	}

	/// <summary>
	/// 最終最大生命值Amp的計算公式 %數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_HPAmp_Per(Actor iActor)
	{
		// Collects the percent HP effects. Up and Down entries are added exactly as stored, so any
		// decrease has to come from a negative stored value.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.hp_Per_Up,
			eSkillEffectTypeData.hp_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		// When no effects match, including for a null actor, the result is 0, so callers can add
		// it to a base rate without changing it.
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						// effectValuePercent is in ten-thousandths, so 2500 becomes 0.25. Entries
						// are summed, not compounded: two 0.25 entries give 0.5.
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終生命值Amp數值的計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_HPAmp(Actor iActor)
	{
		// Flat HP bonus: the integer effectValue of every hp_Up and hp_Down entry is summed, with
		// no diminishing and no level scaling.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.hp_Up,
			eSkillEffectTypeData.hp_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(fixedValues);
	}

	/// <summary>
	/// 最終物攻的計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_pAtk(Actor iActor)
	{
		// This null check matters because Get_Final_BaseValue reads iActor without checking it.
		// The mAtk, pDef and mDef getters below repeat the same guard.
		if (iActor == null)
		{
			return 0;
		}
		return BattleFormula.Get_Final_BaseValue(ePropertyTypeData.pAtk, iActor, 0);
	}

	/// <summary>
	/// 最終法攻的計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_mAtk(Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		return BattleFormula.Get_Final_BaseValue(ePropertyTypeData.mAtk, iActor, 0);
	}

	/// <summary>
	/// 最終物防的計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_pDef(Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		return BattleFormula.Get_Final_BaseValue(ePropertyTypeData.pDef, iActor, 0);
	}

	/// <summary>
	/// 最終法防的計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_mDef(Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		return BattleFormula.Get_Final_BaseValue(ePropertyTypeData.mDef, iActor, 0);
	}

	/// <summary>
	/// 最終屬性值的計算公式，提供UI顯示用
	/// </summary>
	/// <param name="iRole">相對應角色</param>
	public static int Get_Final_BaseValueForUI(ePropertyTypeData iType, RoleMain iRole)
	{
		// UI values come only from the role's GetBattleNumber data. Active skill effects,
		// actorData and elite scaling are not applied, so these values can differ from the
		// in-battle numbers given by Get_Final_BaseValue.
		if (iRole == null)
		{
			return 0;
		}
		RoleDataBase battleNumber = iRole.GetBattleNumber();
		if (battleNumber == null)
		{
			return 0;
		}
		// hpMax returns the raw TotalHP, not the result of Get_Final_HP.
		if (iType == ePropertyTypeData.hpMax)
		{
			return battleNumber.TotalHP;
		}
		// auto_Atk calls this method twice and returns the larger of physical and magic attack,
		// choosing physical on a tie. The recursion ends because pAtk and mAtk fall through to the
		// switch.
		if (iType == ePropertyTypeData.auto_Atk)
		{
			int pAtkValue = BattleFormula.Get_Final_BaseValueForUI(ePropertyTypeData.pAtk, iRole);
			int mAtkValue = BattleFormula.Get_Final_BaseValueForUI(ePropertyTypeData.mAtk, iRole);
			return (pAtkValue >= mAtkValue) ? pAtkValue : mAtkValue;
		}
		switch (iType)
		{
		case ePropertyTypeData.pAtk:
			return battleNumber.TotalPhysicalAtk;
		case ePropertyTypeData.mAtk:
			return battleNumber.TotalMagicAtk;
		case ePropertyTypeData.pDef:
			return battleNumber.TotalPhyDef;
		case ePropertyTypeData.mDef:
			return battleNumber.TotalMagDef;
		case ePropertyTypeData.baseDmg:
			return battleNumber.TotalBaseDmg;
		case ePropertyTypeData.none:
			return 0;
		// Any other property type, such as the penetration types, is logged as an error and shown
		// as 0.
		default:
			Debug.LogError(string.Concat(new object[]
			{
				"找不到相對應的屬性~請洽小林 : Type = ",
				iType
			}));
			return 0;
		}
	}

	/// <summary>
	/// 最終屬性值的計算公式
	/// </summary>
	/// <param name="iActor">相對應角色</param>
	public static int Get_Final_BaseValue(ePropertyTypeData iType, Actor iActor, int iDepandValue = 0)
	{
		// depandBefore returns the caller's carried value before iActor is touched, so that case
		// works even for a null actor. Callers pass TimeToEffect.LastValue here, and the barrier
		// path passes 0.
		if (iType == ePropertyTypeData.depandBefore)
		{
			return iDepandValue;
		}
		// hpMax reads actorData.MaxHP directly and skips HP effects. auto_Atk resolves both
		// attacks through this method, so both include their attack effects.
		if (iType == ePropertyTypeData.hpMax)
		{
			return iActor.actorData.MaxHP;
		}
		if (iType == ePropertyTypeData.auto_Atk)
		{
			int pAtkValue = BattleFormula.Get_Final_BaseValue(ePropertyTypeData.pAtk, iActor, 0);
			int mAtkValue = BattleFormula.Get_Final_BaseValue(ePropertyTypeData.mAtk, iActor, 0);
			return (pAtkValue >= mAtkValue) ? pAtkValue : mAtkValue;
		}
		// For pAtk, mAtk, pDef, mDef, baseDmg and none, the result is the memberData total plus
		// the flat effectValue of each matching Up/Down effect. Example: TotalPhysicalAtk 800 with
		// pAtk entries of 100 and -30 gives 800 + 70 = 870.
		int baseValue = BattleFormula.GetBaseValue(iType, iActor);
		// baseDmg and none map to an empty type list, so GetTargetEffect finds nothing and the
		// base value is returned unchanged.
		List<eSkillEffectTypeData> baseValueEffectSkillType = BattleFormula.GetBaseValueEffectSkillType(iType);
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, baseValueEffectSkillType);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return baseValue;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.ValueCollection.Enumerator listEnumerator = targetEffect.Values.GetEnumerator())
		{
			while (listEnumerator.MoveNext())
			{
				List<TimeToEffect> effectList = listEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = effectList.GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		// Percent effects play no part here. Only flat effect values are added, and they are not
		// diminished.
		return baseValue + BattleFormula.Add_Formula(fixedValues);
	}

	/// <summary>
	/// 取得最終的基礎屬性
	/// </summary>
	private static int GetBaseValue(ePropertyTypeData iType, Actor iActor)
	{
		// A plain lookup of memberData totals. none gives 0 without logging, while any other type
		// logs an error and also gives 0, so a wrong reference type in the data shows up as zero
		// damage or healing.
		switch (iType)
		{
		case ePropertyTypeData.pAtk:
			return iActor.memberData.TotalPhysicalAtk;
		case ePropertyTypeData.mAtk:
			return iActor.memberData.TotalMagicAtk;
		case ePropertyTypeData.pDef:
			return iActor.memberData.TotalPhyDef;
		case ePropertyTypeData.mDef:
			return iActor.memberData.TotalMagDef;
		case ePropertyTypeData.baseDmg:
			return iActor.memberData.TotalBaseDmg;
		case ePropertyTypeData.none:
			return 0;
		default:
			Debug.LogError(string.Concat(new object[]
			{
				"找不到相對應的屬性~請洽小林 : Type = ",
				iType
			}));
			return 0;
		}
	}

	/// <summary>
	/// 取得與最終的基礎屬性有關連的技能類型
	/// </summary>
	private static List<eSkillEffectTypeData> GetBaseValueEffectSkillType(ePropertyTypeData iType)
	{
		// Maps each base property to its Up and Down effect pair. A new list is built on every
		// call, so callers may keep or change it freely.
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		switch (iType)
		{
		case ePropertyTypeData.pAtk:
			effectTypes.Add(eSkillEffectTypeData.pAtk_Up);
			effectTypes.Add(eSkillEffectTypeData.pAtk_Down);
			break;
		case ePropertyTypeData.mAtk:
			effectTypes.Add(eSkillEffectTypeData.mAtk_Up);
			effectTypes.Add(eSkillEffectTypeData.mAtk_Down);
			break;
		case ePropertyTypeData.pDef:
			effectTypes.Add(eSkillEffectTypeData.pDef_Up);
			effectTypes.Add(eSkillEffectTypeData.pDef_Down);
			break;
		case ePropertyTypeData.mDef:
			effectTypes.Add(eSkillEffectTypeData.mDef_Up);
			effectTypes.Add(eSkillEffectTypeData.mDef_Down);
			break;
		// These two types have no effect pair, and they return the empty list without logging an
		// error.
		case ePropertyTypeData.none:
		case ePropertyTypeData.baseDmg:
			break;
		// An unknown type logs an error but still returns an empty list, which leaves the caller
		// with the unmodified base value.
		default:
			Debug.LogError(string.Concat(new object[]
			{
				"找不到影響相對應的屬性的技能~請洽小林 : Type = ",
				iType
			}));
			break;
		}
		return effectTypes;
	}

	/// <summary>
	/// 最終傷害計算公式
	/// </summary>
	/// <param name="iIsReferenceOp">是否是使用對方的可參考數值，如吸血傷害時</param>
	public static int Get_Final_Dmg(TimeToEffect iEffect, bool iIsReferenceOp)
	{
		// The caster's amplification acts as a divisor and the target's reduction as a multiplier:
		// DmgAmp 0.2 divides by 0.8, which is ×1.25, and DmgRdc 0.3 multiplies by 0.7. Both
		// actors' actorData are read here, before the null check below, so both actors must be
		// present.
		float ampFactor = 1f - iEffect.FromActor.actorData.DmgAmp;
		float rdcFactor = 1f - iEffect.TargetActor.actorData.DmgRdc;
		float levelFactor = 1f;
		// The level factor applies only outside global fights. It compounds 7% per level of
		// difference, taken as attacker level minus target level: +3 gives 1.07^3 ≈ 1.225 and -3
		// gives about 0.816.
		if (!Singleton<BattleCenter>.Ins.IsGlobalFight && iEffect.FromActor != null && iEffect.TargetActor != null)
		{
			levelFactor = Mathf.Pow(1.07f, (float)(iEffect.FromActor.memberData.Level - iEffect.TargetActor.memberData.Level));
		}
		float dmg = 0f;
		// effectAttributes picks the branch: 0 goes through Get_Final_trueDmg, 1 through
		// Get_Final_pDmg and 2 through Get_Final_mDmg. Every branch then applies the same general
		// amp and reduction, on top of the type-specific ones that the physical and magic paths
		// have already applied.
		if (iEffect.skillEffect.effectAttributes == 0)
		{
			dmg = BattleFormula.Get_Final_trueDmg(iEffect, iIsReferenceOp) / ampFactor * rdcFactor;
		}
		else if (iEffect.skillEffect.effectAttributes == 1)
		{
			dmg = BattleFormula.Get_Final_pDmg(iEffect, iIsReferenceOp) / ampFactor * rdcFactor;
		}
		else
		{
			// Any other attribute value logs an error and returns 0 damage before any level,
			// element or star scaling.
			if (iEffect.skillEffect.effectAttributes != 2)
			{
				Debug.LogError("無法判斷的傷害類型 請找小林~!!");
				return 0;
			}
			dmg = BattleFormula.Get_Final_mDmg(iEffect, iIsReferenceOp) / ampFactor * rdcFactor;
		}
		// Level scaling is applied to the unfloored value, so the fractions left by the amp and
		// reduction step are kept until the element step.
		dmg *= levelFactor;
		// eleAttributes 0 only floors the value. Any other value floors it and then passes it
		// through Get_Final_elemDmg, which scales by the gap between the caster's element attack
		// and the target's element resistance.
		if (iEffect.skillEffect.eleAttributes == 0)
		{
			dmg = (float)BattleFormula.FloatToInt(dmg);
		}
		else
		{
			dmg = (float)BattleFormula.Get_Final_elemDmg(BattleFormula.FloatToInt(dmg), iEffect);
		}
		// The caster's TotalStarPlus is added last as a fraction of the damage. Full trace with a
		// physical result of 1000, DmgAmp 0.2, DmgRdc 0.3, a level gap of +1, no element and
		// TotalStarPlus 0.1: 1000 / 0.8 × 0.7 = 875, × 1.07 = 936.25, floored to 936, then 936 ×
		// 1.1 = 1029.6, floored to 1029.
		float totalStarPlus = iEffect.FromActor.memberData.TotalStarPlus;
		return BattleFormula.FloatToInt(dmg + dmg * totalStarPlus);
	}

	/// <summary>
	/// 最終傷害提升Amp%數 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_DmgAmp(Actor iActor)
	{
		// A null actor gives 0. The elite rate comes from eliteDmgAmp_per in ten-thousandths, and
		// a missing or non-positive value counts as 1.
		if (iActor == null)
		{
			return 0f;
		}
		float eliteRate = 0f;
		if (iActor.memberData.EliteData != null)
		{
			eliteRate = iActor.memberData.EliteData.eliteDmgAmp_per / 10000f;
			if (eliteRate <= 0f)
			{
				eliteRate = 1f;
			}
		}
		else
		{
			eliteRate = 1f;
		}
		// Three layers are combined multiplicatively on the (1 - x) side and then divided by the
		// elite rate, so a larger elite rate pushes the result toward 1.
		float totalDmgAmp = iActor.memberData.TotalDmgAmp;
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.dmgAmp_Per_Up,
			eSkillEffectTypeData.dmgAmp_Per_Down,
			eSkillEffectTypeData.dmgAmp_Up,
			eSkillEffectTypeData.dmgAmp_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			// Without effects, only the member total and the elite rate remain: a total of 0.1
			// with elite rate 2 gives 1 - 0.9 / 2 = 0.55.
			return 1f - (1f - totalDmgAmp) / eliteRate;
		}
		List<float> perValues = new List<float>();
		List<float> fixedValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						// Percent and flat entries are split by key, because each list in the map
						// holds entries of only one type.
						if (effectType == eSkillEffectTypeData.dmgAmp_Per_Up || effectType == eSkillEffectTypeData.dmgAmp_Per_Down)
						{
							float per = (float)timeEffect.skillEffect.effectValuePercent / 10000f;
							// Mapping per to per / (1 + per) makes a percent entry work as an
							// exact multiplier once the result is used as a divisor, as
							// Get_Final_Dmg does. For example, 0.25 becomes 0.2, and dividing by 1
							// - 0.2 = 0.8 gives ×1.25.
							perValues.Add(per / (1f + per));
						}
						else
						{
							fixedValues.Add((float)timeEffect.skillEffect.effectValue);
						}
					}
				}
			}
		}
		float perAmp = BattleFormula.Mulit_Add_Formula(perValues);
		float fixedAmp = BattleFormula.Add_Formula(fixedValues);
		// Flat amplification points are summed and then passed through Diminishing_Return_Formula
		// with the actor's level, so 1000 points are worth 0.5 at level 1 but much less at high
		// levels.
		fixedAmp = BattleFormula.Diminishing_Return_Formula(fixedAmp, iActor.memberData.Level);
		// Example: total 0.1, one 0.25 percent entry (0.2 after mapping), flat points worth 0.1
		// after diminishing, and elite rate 1 give 1 - 0.9 × 0.8 × 0.9 = 0.352.
		return 1f - (1f - totalDmgAmp) * (1f - perAmp) * (1f - fixedAmp) / eliteRate;
	}

	/// <summary>
	/// 最終傷害減免%數 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_DmgRdc(Actor iActor)
	{
		// Same structure as Get_Final_DmgAmp, but for the reduction the actor applies, with the
		// elite rate taken from eliteDmgRdc_per.
		if (iActor == null)
		{
			return 0f;
		}
		float eliteRate = 0f;
		if (iActor.memberData.EliteData != null)
		{
			eliteRate = iActor.memberData.EliteData.eliteDmgRdc_per / 10000f;
			if (eliteRate <= 0f)
			{
				eliteRate = 1f;
			}
		}
		else
		{
			eliteRate = 1f;
		}
		float totalDmgRdc = iActor.memberData.TotalDmgRdc;
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.dmgRdc_Per_Up,
			eSkillEffectTypeData.dmgRdc_Per_Down,
			eSkillEffectTypeData.dmgRdc_Up,
			eSkillEffectTypeData.dmgRdc_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 1f - (1f - totalDmgRdc) / eliteRate;
		}
		List<float> perValues = new List<float>();
		List<float> fixedValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						// Percent reductions are used directly here, not mapped through per / (1 +
						// per) as in the amplification path, so a 0.3 entry removes exactly 30% of
						// what passes.
						if (effectType == eSkillEffectTypeData.dmgRdc_Per_Up || effectType == eSkillEffectTypeData.dmgRdc_Per_Down)
						{
							perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
						}
						else
						{
							fixedValues.Add((float)timeEffect.skillEffect.effectValue);
						}
					}
				}
			}
		}
		float perRdc = BattleFormula.Mulit_Add_Formula(perValues);
		float fixedRdc = BattleFormula.Add_Formula(fixedValues);
		fixedRdc = BattleFormula.Diminishing_Return_Formula(fixedRdc, iActor.memberData.Level);
		// Example: total 0.2, one 0.1 percent entry, no flat entries and elite rate 1 give 1 - 0.8
		// × 0.9 × 1 = 0.28. An elite rate of 2 halves the 0.72 that passes, giving 0.64.
		return 1f - (1f - totalDmgRdc) * (1f - perRdc) * (1f - fixedRdc) / eliteRate;
	}

	/// <summary>
	/// 最終真實傷害計算公式
	/// </summary>
	/// <param name="iIsReferenceOp">是否是使用對方的可參考數值，如吸血傷害時</param>
	public static int Get_Final_trueDmg(TimeToEffect iEffect, bool iIsReferenceOp)
	{
		int sumDmg = 0;
		// iIsReferenceOp picks whose stats the effect's percentage reads: normally the caster, or
		// the target when it is set, as for damage that scales from the opponent's values.
		if (!iIsReferenceOp)
		{
			sumDmg = BattleFormula.Get_Final_sum_Dmg(iEffect, iEffect.FromActor);
		}
		else
		{
			sumDmg = BattleFormula.Get_Final_sum_Dmg(iEffect, iEffect.TargetActor);
		}
		// Get_Final_sum_Dmg already includes effectValue, and true damage skips amp, reduction and
		// penetration.
		return sumDmg;
	}

	/// <summary>
	/// 最終物理傷害計算公式
	/// </summary>
	/// <param name="iIsReferenceOp">是否是使用對方的可參考數值，如吸血傷害時</param>
	public static int Get_Final_pDmg(TimeToEffect iEffect, bool iIsReferenceOp)
	{
		int sumDmg = 0;
		if (!iIsReferenceOp)
		{
			sumDmg = BattleFormula.Get_Final_sum_Dmg(iEffect, iEffect.FromActor);
		}
		else
		{
			sumDmg = BattleFormula.Get_Final_sum_Dmg(iEffect, iEffect.TargetActor);
		}
		// Amp and penetration always come from the caster and reduction from the target, whichever
		// actor supplied the reference stat.
		float pDmgAmp = iEffect.FromActor.actorData.pDmgAmp;
		float pDmgRdc = iEffect.TargetActor.actorData.pDmgRdc;
		float pDefPen = iEffect.FromActor.actorData.pDefPen;
		// Penetration only shrinks the target's reduction. With sum 1000, pDmgAmp 0.2, pDmgRdc 0.4
		// and pDefPen 0.25: 1000 / 0.8 × (1 - 0.4 × 0.75) = 1250 × 0.7 = 875.
		return BattleFormula.FloatToInt((float)sumDmg / (1f - pDmgAmp) * (1f - pDmgRdc * (1f - pDefPen)));
	}

	/// <summary>
	/// 最終魔法傷害計算公式
	/// </summary>
	/// <param name="iIsReferenceOp">是否是使用對方的可參考數值，如吸血傷害時</param>
	public static int Get_Final_mDmg(TimeToEffect iEffect, bool iIsReferenceOp)
	{
		int sumDmg = 0;
		if (!iIsReferenceOp)
		{
			sumDmg = BattleFormula.Get_Final_sum_Dmg(iEffect, iEffect.FromActor);
		}
		else
		{
			sumDmg = BattleFormula.Get_Final_sum_Dmg(iEffect, iEffect.TargetActor);
		}
		float mDmgAmp = iEffect.FromActor.actorData.mDmgAmp;
		float mDmgRdc = iEffect.TargetActor.actorData.mDmgRdc;
		float mDefPen = iEffect.FromActor.actorData.mDefPen;
		// Magic penetration counts for one third. With mDmgRdc 0.4 and mDefPen 0.3 the multiplier
		// is 1 - 0.4 × (1 - 0.1) = 0.64, while the physical formula with the same numbers gives 1
		// - 0.4 × 0.7 = 0.72.
		return BattleFormula.FloatToInt((float)sumDmg / (1f - mDmgAmp) * (1f - mDmgRdc * (1f - mDefPen / 3f)));
	}

	/// <summary>
	/// 相加各公式
	/// </summary>
	private static int Get_Final_sum_Dmg(TimeToEffect iEffect, Actor iActor)
	{
		// The shared base for all three damage paths is reference stat × percent + flat value,
		// floored once. A null effect or skillEffect gives 0.
		int result = 0;
		if (iEffect == null)
		{
			return result;
		}
		SkillEffect skillEffect = iEffect.skillEffect;
		if (skillEffect == null)
		{
			return result;
		}
		// effectReference is cast to a property type. depandBefore returns iEffect.LastValue, so
		// an effect can scale from a value carried on the effect instead of from an actor stat.
		int referenceValue = BattleFormula.Get_Final_BaseValue((ePropertyTypeData)skillEffect.effectReference, iActor, iEffect.LastValue);
		// Example: a reference of 800 with effectValuePercent 15000 (1.5) gives 1200, and
		// effectValue 50 brings it to 1250. Flooring happens after the flat value is added, so
		// only one floor is applied.
		result = BattleFormula.FloatToInt((float)referenceValue * ((float)skillEffect.effectValuePercent / 10000f) + (float)skillEffect.effectValue);
		return result;
	}

	/// <summary>
	/// 最終(物理 / 魔法)傷害提升Amp%數 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_pNm_DmgAmp(ePropertyTypeData iType, Actor iActor)
	{
		// Only pAtk and mAtk select effect pairs. Any other type logs an error but continues with
		// an empty list, so it falls into the no-effect branch and uses that type's base value.
		if (iActor == null)
		{
			return 0f;
		}
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		if (iType == ePropertyTypeData.pAtk)
		{
			effectTypes = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.pDmgAmp_Per_Up,
				eSkillEffectTypeData.pDmgAmp_Per_Down
			};
		}
		else if (iType == ePropertyTypeData.mAtk)
		{
			effectTypes = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.mDmgAmp_Per_Up,
				eSkillEffectTypeData.mDmgAmp_Per_Down
			};
		}
		else
		{
			Debug.LogError("未知的減免類型 請洽 阿杰~!!!");
		}
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, effectTypes);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			// Without effects, the result is just the attack value passed through
			// Diminishing_Return_Formula: 1000 attack at level 1 gives 0.5.
			int baseValue = BattleFormula.Get_Final_BaseValue(iType, iActor, 0);
			float amp = BattleFormula.Diminishing_Return_Formula((float)baseValue, iActor.memberData.Level);
			return 1f - (1f - amp);
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						float per = (float)timeEffect.skillEffect.effectValuePercent / 10000f;
						// Percent entries use the same per / (1 + per) mapping as
						// Get_Final_DmgAmp, so 0.25 becomes 0.2.
						perValues.Add(per / (1f + per));
					}
				}
			}
		}
		float perAmp = BattleFormula.Mulit_Add_Formula(perValues);
		int atkValue = BattleFormula.Get_Final_BaseValue(iType, iActor, 0);
		float baseAmp = BattleFormula.Diminishing_Return_Formula((float)atkValue, iActor.memberData.Level);
		// Example: attack 1000 at level 1 (0.5) and one 0.25 entry (0.2) give 1 - 0.5 × 0.8 = 0.6.
		// The attack value is read through Get_Final_BaseValue, so flat attack effects raise it
		// before diminishing.
		return 1f - (1f - baseAmp) * (1f - perAmp);
	}

	/// <summary>
	/// 最終(物理 / 魔法)傷害減免%數 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_pNm_DmgRdc(ePropertyTypeData iType, Actor iActor)
	{
		// The base reduction is computed from the defence value before the type is checked, so an
		// unsupported type still gets a diminished base from Get_Final_BaseValue, and only its
		// effect list stays empty.
		if (iActor == null)
		{
			return 0f;
		}
		int baseValue = BattleFormula.Get_Final_BaseValue(iType, iActor, 0);
		float baseRdc = BattleFormula.Diminishing_Return_Formula((float)baseValue, iActor.memberData.Level);
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		if (iType == ePropertyTypeData.pDef)
		{
			effectTypes = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.pDmgRdc_Per_Up,
				eSkillEffectTypeData.pDmgRdc_Per_Down
			};
		}
		else if (iType == ePropertyTypeData.mDef)
		{
			effectTypes = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.mDmgRdc_Per_Up,
				eSkillEffectTypeData.mDmgRdc_Per_Down
			};
		}
		else
		{
			Debug.LogError("未知的減免類型 請洽 阿杰~!!!");
		}
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, effectTypes);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 1f - (1f - baseRdc);
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						// Percent reductions are taken directly, without the per / (1 + per)
						// mapping.
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		float perRdc = BattleFormula.Mulit_Add_Formula(perValues);
		// Example: defence 1000 at level 1 (0.5) and one 0.2 entry give 1 - 0.5 × 0.8 = 0.6.
		return 1f - (1f - baseRdc) * (1f - perRdc);
	}

	/// <summary>
	/// 最終(物理 / 魔法)穿透% 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_pNm_DefPen(ePropertyTypeData iType, Actor iActor)
	{
		// Unlike the amp and reduction variants, an unsupported type returns 0 straight away
		// instead of falling back to a base value.
		if (iActor == null)
		{
			return 0f;
		}
		float basePen = 0f;
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		if (iType == ePropertyTypeData.pDefPen)
		{
			basePen = iActor.memberData.TotalPhyDefPen;
			effectTypes = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.pDefPen_Up,
				eSkillEffectTypeData.pDefPen_Down,
				eSkillEffectTypeData.pDefPen_Per_Up,
				eSkillEffectTypeData.pDefPen_Per_Down
			};
		}
		else if (iType == ePropertyTypeData.mDefPen)
		{
			basePen = iActor.memberData.TotalMagDefPen;
			effectTypes = new List<eSkillEffectTypeData>
			{
				eSkillEffectTypeData.mDefPen_Up,
				eSkillEffectTypeData.mDefPen_Down,
				eSkillEffectTypeData.mDefPen_Per_Up,
				eSkillEffectTypeData.mDefPen_Per_Down
			};
		}
		else
		{
			Debug.LogError("未知的穿透類型 請洽 阿杰~!!!");
			return 0f;
		}
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, effectTypes);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			// Without effects, the base penetration p is reported as p / (1 + p), so 0.5 becomes
			// about 0.333.
			return (1f - (1f - basePen)) / (2f - (1f - basePen));
		}
		List<float> perValues = new List<float>();
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				// The four category flags depend only on the key, so they are computed once per
				// type rather than once per entry.
				bool isPhyPer = effectType == eSkillEffectTypeData.pDefPen_Per_Up || effectType == eSkillEffectTypeData.pDefPen_Per_Down;
				bool isMagPer = effectType == eSkillEffectTypeData.mDefPen_Per_Up || effectType == eSkillEffectTypeData.mDefPen_Per_Down;
				bool isPhyFixed = effectType == eSkillEffectTypeData.pDefPen_Up || effectType == eSkillEffectTypeData.pDefPen_Down;
				bool isMagFixed = effectType == eSkillEffectTypeData.mDefPen_Up || effectType == eSkillEffectTypeData.mDefPen_Down;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						if (isPhyPer || isMagPer)
						{
							perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
						}
						else if (isPhyFixed || isMagFixed)
						{
							fixedValues.Add(timeEffect.skillEffect.effectValue);
						}
					}
				}
			}
		}
		float perPen = BattleFormula.Mulit_Add_Formula(perValues);
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		// Flat penetration points are summed as integers and then diminished by level, so 1000
		// points at level 1 add 0.5 on the (1 - x) side.
		float fixedPen = BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
		// With k = (1 - base)(1 - per)(1 - fixed), the result is (1 - k) / (2 - k), which equals p
		// / (1 + p) for the combined penetration p = 1 - k. Example: base 0.2 and one 0.25 percent
		// entry give k = 0.6 and p = 0.4, so the result is 0.4 / 1.4 ≈ 0.286; p = 1 gives 0.5.
		return (1f - (1f - basePen) * (1f - perPen) * (1f - fixedPen)) / (2f - (1f - basePen) * (1f - perPen) * (1f - fixedPen));
	}

	/// <summary>
	/// 最終元素傷害計算公式
	/// 
	/// iFinalDmg : 物理or魔法傷害的結果
	/// iEffect : 當前技能效果之內容
	/// </summary>
	public static int Get_Final_elemDmg(int iFinalDmg, TimeToEffect iEffect)
	{
		// Adjusts the already floored physical or magic damage by the gap between the caster's
		// element attack and the target's element resistance. A null effect returns the input
		// unchanged.
		if (iEffect == null)
		{
			return iFinalDmg;
		}
		// eleAttributes is cast straight to eAttributes. For values outside the six elements, both
		// per-element lookups fall back to 0, but the all-element terms still apply.
		eAttributes type = (eAttributes)iEffect.skillEffect.eleAttributes;
		float elemAtk = BattleFormula.Get_Final_elemAtk(type, iEffect.FromActor);
		float elemRes = BattleFormula.Get_Final_elemRes(type, iEffect.TargetActor);
		if (elemAtk > elemRes)
		{
			// When attack exceeds resistance, damage is multiplied by 1 plus the gap: attack 0.5
			// against resistance 0.2 gives ×1.3.
			float mem = 1f + (elemAtk - elemRes);
			return BattleFormula.FloatToInt((float)iFinalDmg * mem);
		}
		// Otherwise damage shrinks by the gap: resistance 0.5 against attack 0.2 gives ×0.7, and
		// equal values give ×1.
		float rate = 1f - (elemRes - elemAtk);
		// A gap of 1 or more does not zero the hit: the result is fixed at 1 damage, even when the
		// input damage was 0.
		if (rate <= 0f)
		{
			return 1;
		}
		return BattleFormula.FloatToInt((float)iFinalDmg * rate);
	}

	/// <summary>
	/// 最終元素傷害提升數值
	/// </summary>
	private static float Get_Final_elemAtk(eAttributes iType, Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		// Three sources are added: the member's base element attack, the actor's per-element amp
		// and the all-element amp. A null actor contributes 0.
		return BattleFormula.Get_Base_EleDmg(iType, iActor) + BattleFormula.Get_Base_EleDmgForSkill(iType, iActor) + iActor.actorData.AllElemAmp;
	}

	/// <summary>
	/// 最終元素傷害提升數值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_elemAtkPer(eAttributes iType, Actor iActor)
	{
		// Sums the percent entries of the element's attack pair. An element without a pair, such
		// as None or MAX, gets an empty list and therefore returns 0.
		List<eSkillEffectTypeData> iTargetEffect = BattleFormula.Get_Base_EleSkillDmg(iType);
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終元素抵抗數值
	/// </summary>
	private static float Get_Final_elemRes(eAttributes iType, Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		// Mirror of Get_Final_elemAtk for resistance, read from the target actor, with the same
		// null rule.
		return BattleFormula.Get_Base_EleRdc(iType, iActor) + BattleFormula.Get_Base_EleRdcForSkill(iType, iActor) + iActor.actorData.AllElemRes;
	}

	/// <summary>
	/// 最終元素抵抗提升%數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_elemRes_Per(eAttributes iType, Actor iActor)
	{
		// Same summing as Get_Final_elemAtkPer, using the element's resistance pair.
		List<eSkillEffectTypeData> iTargetEffect = BattleFormula.Get_Base_EleSkillRdc(iType);
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// Only the six elements have a member total; None, MAX and any other value give 0. iActor is
	/// read without a null check, so callers must pass a non-null actor, as Get_Final_elemAtk does.
	/// </summary>
	public static float Get_Base_EleDmg(eAttributes iType, Actor iActor)
	{
		switch (iType)
		{
		case eAttributes.Dark:
			return iActor.memberData.TotalDarkElemAtk;
		case eAttributes.Fire:
			return iActor.memberData.TotalFireElemAtk;
		case eAttributes.Light:
			return iActor.memberData.TotalLightElemAtk;
		case eAttributes.Water:
			return iActor.memberData.TotalWaterElemAtk;
		case eAttributes.Wind:
			return iActor.memberData.TotalWindElemAtk;
		case eAttributes.Earth:
			return iActor.memberData.TotalEarthElemAtk;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// 全部元素傷害提升%
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_All_EleDmgPer(Actor iActor)
	{
		// Sums the all-element attack percent entries without compounding: 0.1 and 0.15 give 0.25.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.allElemAtk_Per_Up,
			eSkillEffectTypeData.allElemAtk_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 全部元素抵抗無視%
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_All_EleDmgRes(Actor iActor)
	{
		// Same summing rule as Get_All_EleDmgPer, over the all-element resistance pair.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.allElemRes_Per_Up,
			eSkillEffectTypeData.allElemRes_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// Per-element amp held on actorData, with the same element coverage and non-null requirement
	/// as Get_Base_EleDmg.
	/// </summary>
	public static float Get_Base_EleDmgForSkill(eAttributes iType, Actor iActor)
	{
		switch (iType)
		{
		case eAttributes.Dark:
			return iActor.actorData.DarkElemAmp;
		case eAttributes.Fire:
			return iActor.actorData.FireElemAmp;
		case eAttributes.Light:
			return iActor.actorData.LightElemAmp;
		case eAttributes.Water:
			return iActor.actorData.WaterElemAmp;
		case eAttributes.Wind:
			return iActor.actorData.WindElemAmp;
		case eAttributes.Earth:
			return iActor.actorData.EarthElemAmp;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// 取得與最終的基礎元素攻擊有關連的技能類型
	/// </summary>
	public static List<eSkillEffectTypeData> Get_Base_EleSkillDmg(eAttributes iType)
	{
		// Builds a new list holding the element's attack Up/Down pair. Elements not listed get an
		// empty list, which callers treat as having no effects.
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		switch (iType)
		{
		case eAttributes.Dark:
			effectTypes.Add(eSkillEffectTypeData.darkAtk_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.darkAtk_Per_Down);
			break;
		case eAttributes.Fire:
			effectTypes.Add(eSkillEffectTypeData.fireAtk_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.fireAtk_Per_Down);
			break;
		case eAttributes.Light:
			effectTypes.Add(eSkillEffectTypeData.lightAtk_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.lightAtk_Per_Down);
			break;
		case eAttributes.Water:
			effectTypes.Add(eSkillEffectTypeData.waterAtk_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.waterAtk_Per_Down);
			break;
		case eAttributes.Wind:
			effectTypes.Add(eSkillEffectTypeData.windAtk_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.windAtk_Per_Down);
			break;
		case eAttributes.Earth:
			effectTypes.Add(eSkillEffectTypeData.earthAtk_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.earthAtk_Per_Down);
			break;
		}
		return effectTypes;
	}

	/// <summary>
	/// Member total resistance for each element; any value outside the six elements gives 0.
	/// </summary>
	public static float Get_Base_EleRdc(eAttributes iType, Actor iActor)
	{
		switch (iType)
		{
		case eAttributes.Dark:
			return iActor.memberData.TotalDarkElemRes;
		case eAttributes.Fire:
			return iActor.memberData.TotalFireElemRes;
		case eAttributes.Light:
			return iActor.memberData.TotalLightElemRes;
		case eAttributes.Water:
			return iActor.memberData.TotalWaterElemRes;
		case eAttributes.Wind:
			return iActor.memberData.TotalWindElemRes;
		case eAttributes.Earth:
			return iActor.memberData.TotalEarthElemRes;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Per-element resistance held on actorData, added to Get_Base_EleRdc in Get_Final_elemRes.
	/// </summary>
	public static float Get_Base_EleRdcForSkill(eAttributes iType, Actor iActor)
	{
		switch (iType)
		{
		case eAttributes.Dark:
			return iActor.actorData.DarkElemRes;
		case eAttributes.Fire:
			return iActor.actorData.FireElemRes;
		case eAttributes.Light:
			return iActor.actorData.LightElemRes;
		case eAttributes.Water:
			return iActor.actorData.WaterElemRes;
		case eAttributes.Wind:
			return iActor.actorData.WindElemRes;
		case eAttributes.Earth:
			return iActor.actorData.EarthElemRes;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Resistance counterpart of Get_Base_EleSkillDmg, with the same empty-list rule for other
	/// elements.
	/// </summary>
	public static List<eSkillEffectTypeData> Get_Base_EleSkillRdc(eAttributes iType)
	{
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		switch (iType)
		{
		case eAttributes.Dark:
			effectTypes.Add(eSkillEffectTypeData.darkRes_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.darkRes_Per_Down);
			break;
		case eAttributes.Fire:
			effectTypes.Add(eSkillEffectTypeData.fireRes_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.fireRes_Per_Down);
			break;
		case eAttributes.Light:
			effectTypes.Add(eSkillEffectTypeData.lightRes_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.lightRes_Per_Down);
			break;
		case eAttributes.Water:
			effectTypes.Add(eSkillEffectTypeData.waterRes_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.waterRes_Per_Down);
			break;
		case eAttributes.Wind:
			effectTypes.Add(eSkillEffectTypeData.windRes_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.windRes_Per_Down);
			break;
		case eAttributes.Earth:
			effectTypes.Add(eSkillEffectTypeData.earthRes_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.earthRes_Per_Down);
			break;
		}
		return effectTypes;
	}

	/// <summary>
	/// 獲得元素combo時額外傷害提升%
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_All_EleComboDmg(Actor iActor, eAttributes iType)
	{
		// Unlike the other element maps, None and MAX each select a pair here: None selects its
		// own combo pair, and MAX selects the combo pair without an element suffix.
		List<eSkillEffectTypeData> effectTypes = new List<eSkillEffectTypeData>();
		switch (iType)
		{
		case eAttributes.Dark:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Dark_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Dark_Per_Down);
			break;
		case eAttributes.Earth:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Earth_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Earth_Per_Down);
			break;
		case eAttributes.Fire:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Fire_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Fire_Per_Down);
			break;
		case eAttributes.Light:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Light_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Light_Per_Down);
			break;
		case eAttributes.Water:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Water_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Water_Per_Down);
			break;
		case eAttributes.Wind:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Wind_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Wind_Per_Down);
			break;
		case eAttributes.None:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_None_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_None_Per_Down);
			break;
		case eAttributes.MAX:
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Per_Up);
			effectTypes.Add(eSkillEffectTypeData.comboAddDmg_Per_Down);
			break;
		}
		// Any eAttributes value missing from the switch leaves the list empty, so the method
		// returns 0.
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, effectTypes);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> values = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						values.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		// Combo bonuses are summed, so entries of 0.1 and 0.05 give 0.15.
		return BattleFormula.Add_Formula(values);
	}

	/// <summary>
	/// 最終命中率
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_hit(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalHit = iActor.memberData.TotalHit;
		// Hit is purely additive: the member total plus the pre-set and current actorData hit
		// values, with no elite or level scaling.
		return totalHit + iActor.actorData.Hit_Pre + iActor.actorData.Hit;
	}

	/// <summary>
	/// 命中率提升%
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Hit_Per(Actor iActor)
	{
		// Percent hit entries are summed, not compounded.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.hit_Per_Up,
			eSkillEffectTypeData.hit_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 命中率提升固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Hit_Fixed(Actor iActor)
	{
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.hit_Up,
			eSkillEffectTypeData.hit_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		// Reaching this line means GetTargetEffect found effects, which it only does for a
		// non-null actor, so reading the level is covered. The summed points become a fraction
		// through Diminishing_Return_Formula: 500 points at level 1 give 500 / 1500 ≈ 0.333.
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終迴避率
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ddg(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalDDg = iActor.memberData.TotalDDg;
		// Dodge layers compound: a member total of 0.1, Dodge_Pre 0.2 and Dodge 0 give 1 - 0.9 ×
		// 0.8 × 1 = 0.28, so the stack stays below 1 while every layer is below 1.
		return 1f - (1f - totalDDg) * (1f - iActor.actorData.Dodge_Pre) * (1f - iActor.actorData.Dodge);
	}

	/// <summary>
	/// 迴避率提升%
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ddg_Per(Actor iActor)
	{
		// Percent dodge entries compound through Mulit_Add_Formula, while percent hit and crit
		// entries are summed.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.ddg_Per_Up,
			eSkillEffectTypeData.ddg_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Mulit_Add_Formula(perValues);
	}

	/// <summary>
	/// 迴避率提升固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ddg_Fixed(Actor iActor)
	{
		// Same flat-point path as Get_Hit_Fixed: an integer sum, then diminishing by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.ddg_Up,
			eSkillEffectTypeData.ddg_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 取得攻擊時真實命中與溢出的浮動命中
	/// </summary>
	public static float Get_RealHit(TimeToEffect iEffect, out float out_OverflowHit)
	{
		// out_OverflowHit is set to 0 before anything else, so it has a defined value on every
		// return path.
		out_OverflowHit = 0f;
		float fromHit = BattleFormula.Get_Final_hit(iEffect.FromActor);
		float targetHit = BattleFormula.Get_Final_hit(iEffect.TargetActor);
		// The hit margin is caster hit minus target hit and can be negative: 0.9 against 0.15
		// gives 0.75. iEffect itself must be non-null, while null actors count as 0 hit through
		// Get_Final_hit.
		return fromHit - targetHit;
	}

	/// <summary>
	/// 最終爆擊計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	/// <param name="out_OverflowCrit">溢出爆擊值</param>
	public static float Get_Final_crit(Actor iActor, float iOverflowHit, out float out_OverflowCrit)
	{
		// The out value is assigned first, so it is defined even when a null actor returns early.
		out_OverflowCrit = 0f;
		if (iActor == null)
		{
			return 0f;
		}
		float totalCrit = iActor.memberData.TotalCrit;
		float crit = 0f;
		// Crit adds the member total, both actorData crit values and the hit overflow passed in by
		// the caller.
		crit = totalCrit + iActor.actorData.Critcal_Pre + iActor.actorData.Critcal + iOverflowHit;
		return crit;
	}

	/// <summary>
	/// 最終爆擊提升%數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_crit_Per(Actor iActor)
	{
		// Percent crit entries are summed without compounding.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.crit_Per_Up,
			eSkillEffectTypeData.crit_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終爆擊提升固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_crit_Fixed(Actor iActor)
	{
		// Flat crit points go through the same integer sum and level diminishing as flat hit
		// points.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.crit_Up,
			eSkillEffectTypeData.crit_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終爆擊傷害提升數值
	/// </summary>
	/// <param name="iActor">目標</param>
	/// <param name="iOverflowCrit">溢出爆擊值</param>
	public static float Get_Final_critAmp(Actor iActor, float iOverflowCrit)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalCritAmp = iActor.memberData.TotalCritAmp;
		// Crit damage amp is additive and includes the crit overflow passed in. A null actor gives
		// 0.
		return totalCritAmp + iActor.actorData.CritAmp_Pre + iActor.actorData.CritAmp + iOverflowCrit;
	}

	/// <summary>
	/// 最終爆擊傷害提升%數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_critAmp_Per(Actor iActor)
	{
		// Sums the percent crit-damage entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.critAmp_Per_Up,
			eSkillEffectTypeData.critAmp_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終爆擊傷害提升固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_critAmp_Fixed(Actor iActor)
	{
		// Flat crit-damage points, diminished by the actor's level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.critAmp_Up,
			eSkillEffectTypeData.critAmp_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終格檔傷害減免計算公式
	/// </summary>
	/// <param name="iFinalDmg">最終傷害</param>
	/// <param name="iActor">目標</param>
	/// <param name="iOverflowBlk">溢出格檔值</param>
	public static int Get_Final_blockDmg(int iFinalDmg, float iOverflowBlk, Actor iActor)
	{
		// Block reduction divides the damage: blkRdc 0.25 turns 1000 into 1000 / 1.25 = 800, so
		// even a reduction of 1 only halves the hit.
		float blkRdc = BattleFormula.Get_Final_blkRdc(iActor, iOverflowBlk);
		// Exactly -1 would make the divisor zero, so in that case the input is returned untouched.
		// Values between -1 and 0 raise the damage.
		if (1f + blkRdc == 0f)
		{
			return iFinalDmg;
		}
		return BattleFormula.FloatToInt((float)iFinalDmg / (1f + blkRdc));
	}

	/// <summary>
	/// 最終格檔計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	/// <param name="out_OverflowBlk">溢出格檔值</param>
	public static float Get_Final_blk(Actor iActor, out float out_OverflowBlk)
	{
		// out_OverflowBlk is always set to 0 here. The block value itself is the additive sum of
		// the member total and the actorData block values.
		out_OverflowBlk = 0f;
		if (iActor == null)
		{
			return 0f;
		}
		float totalBlk = iActor.memberData.TotalBlk;
		return totalBlk + iActor.actorData.Blk_Pre + iActor.actorData.Blk;
	}

	/// <summary>
	/// 最終格檔提升%數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_blk_Per(Actor iActor)
	{
		// Sums the percent block entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.blk_Per_Up,
			eSkillEffectTypeData.blk_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終格檔提升固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_blk_Fixed(Actor iActor)
	{
		// Flat block points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.blk_Up,
			eSkillEffectTypeData.blk_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終格檔傷害減免數值
	/// </summary>
	/// <param name="iActor">目標</param>
	/// <param name="iOverflowBlk">溢出格檔值</param>
	public static float Get_Final_blkRdc(Actor iActor, float iOverflowBlk)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalBlkRdc = iActor.memberData.TotalBlkRdc;
		// A third of the block overflow is added, so an overflow of 0.3 adds 0.1 on top of the
		// member and actorData reductions.
		return totalBlkRdc + iActor.actorData.BlkRdc_Pre + iActor.actorData.BlkRdc + iOverflowBlk / 3f;
	}

	/// <summary>
	/// 最終格檔傷害減免 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_blkRdc_Per(Actor iActor)
	{
		// Sums the percent block-reduction entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.blkRdc_Per_Up,
			eSkillEffectTypeData.blkRdc_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終格檔傷害減免 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_blkRdc_Fixed(Actor iActor)
	{
		// Flat block-reduction points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.blkRdc_Up,
			eSkillEffectTypeData.blkRdc_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終治療量計算公式
	/// </summary>
	public static int Get_Final_heal(TimeToEffect iEffect, bool iIsReferenceOp)
	{
		// iEffect is dereferenced before the null checks, so it must not be null; the checks below
		// cover only the skill effect and the actors.
		SkillEffect skillEffect = iEffect.skillEffect;
		Actor fromActor = iEffect.FromActor;
		// iIsReferenceOp picks whose stat the heal scales from: normally the caster, or the target
		// when it is set. Heal amp always comes from the caster.
		Actor actor = (!iIsReferenceOp) ? iEffect.FromActor : iEffect.TargetActor;
		if (skillEffect == null || fromActor == null || actor == null)
		{
			return 0;
		}
		// depandBefore again passes iEffect.LastValue through, so a heal can scale from a value
		// carried on the effect.
		int referenceValue = BattleFormula.Get_Final_BaseValue((ePropertyTypeData)skillEffect.effectReference, actor, iEffect.LastValue);
		float baseHeal = (float)referenceValue * ((float)skillEffect.effectValuePercent / 10000f) + (float)skillEffect.effectValue;
		float mem = BattleFormula.Get_Final_healAmp(fromActor);
		float eliteRate = 1f;
		// The elite rate follows the same actor choice as the reference stat: the caster's
		// eliteHeal_per normally, or the target's when iIsReferenceOp is set. Missing or
		// non-positive values stay at 1.
		if (!iIsReferenceOp)
		{
			if (iEffect.FromActor != null && iEffect.FromActor.memberData.EliteData != null)
			{
				eliteRate = iEffect.FromActor.memberData.EliteData.eliteHeal_per / 10000f;
				if (eliteRate <= 0f)
				{
					eliteRate = 1f;
				}
			}
		}
		else if (iEffect.TargetActor != null && iEffect.TargetActor.memberData.EliteData != null)
		{
			eliteRate = iEffect.TargetActor.memberData.EliteData.eliteHeal_per / 10000f;
			if (eliteRate <= 0f)
			{
				eliteRate = 1f;
			}
		}
		// Example: a reference of 2000 with effectValuePercent 5000 and effectValue 100 gives
		// 1100. Heal amp 0.2 makes it 1320, elite rate 1 keeps it there, and the floor is applied
		// here, before the star bonus.
		int heal = BattleFormula.FloatToInt(baseHeal * (1f + mem) * eliteRate);
		float totalStarPlus = iEffect.FromActor.memberData.TotalStarPlus;
		// Writes the intermediate heal and the star bonus to the Unity console on every call.
		Debug.Log(string.Concat(new string[]
		{
			"Get_Final_heal, _realHealValue : ",
			heal.ToString(),
			", _starPlus : ",
			totalStarPlus.ToString()
		}));
		// The caster's star bonus is added last and the value is floored again: 1320 with
		// TotalStarPlus 0.1 becomes 1452.
		heal = BattleFormula.FloatToInt((float)heal + (float)heal * totalStarPlus);
		return heal;
	}

	/// <summary>
	/// 最終治療提升%數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_healAmp(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		// Heal amp is additive over the member total and both actorData values. Get_Final_heal and
		// Get_Final_ChangeWave_RestoreHP apply it as (1 + amp).
		return iActor.memberData.TotalHealAmp + iActor.actorData.HealAmp_Pre + iActor.actorData.HealAmp;
	}

	/// <summary>
	/// 最終治療提升 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_healAmp_Per(Actor iActor)
	{
		// Sums the percent heal-amp entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.healAmp_Per_Up,
			eSkillEffectTypeData.healAmp_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終治療提升 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_healAmp_Fixed(Actor iActor)
	{
		// Flat heal-amp points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.healAmp_Up,
			eSkillEffectTypeData.healAmp_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終MANA充能量
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_mana(int iMana, Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		// Example: iMana 100, mana amp 0.2, ManaQcr 5 and no elite data give (100 × 1.2 + 5) × 1 =
		// 125. ManaQcr is added after the percent amp, so it is not amplified, but the elite rate
		// does scale it.
		float manaAmp = BattleFormula.Get_Final_manaAmp(iActor);
		int manaQcr = iActor.actorData.ManaQcr;
		float eliteRate = 1f;
		if (iActor.memberData.EliteData != null)
		{
			eliteRate = iActor.memberData.EliteData.eliteManaAmp_per / 10000f;
		}
		// Missing EliteData leaves the rate at 1, and a stored rate of 0 or below is reset to 1,
		// so elite scaling never zeroes mana gain.
		eliteRate = ((eliteRate <= 0f) ? 1f : eliteRate);
		return BattleFormula.FloatToInt(((float)iMana * (1f + manaAmp) + (float)manaQcr) * eliteRate);
	}

	/// <summary>
	/// 最終MANA充能提升%數
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_manaAmp(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		// Mana amp is additive over the member total and both actorData values.
		// Get_Final_ChangeWave_RestoreMP uses it as well.
		return iActor.memberData.TotalManaAmp + iActor.actorData.ManaAmp_Pre + iActor.actorData.ManaAmp;
	}

	/// <summary>
	/// 最終MANA充能提升 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_manaAmp_Per(Actor iActor)
	{
		// Sums the percent mana-amp entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.manaAmp_Per_Up,
			eSkillEffectTypeData.manaAmp_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 最終MANA充能提升 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_manaAmp_Fixed(Actor iActor)
	{
		// Flat mana-amp points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.manaAmp_Up,
			eSkillEffectTypeData.manaAmp_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終MANA充能提升數值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_manaQcr(Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		// Only the single Mana effect type counts, and its effectValue entries are summed with no
		// diminishing.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.Mana
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(fixedValues);
	}

	/// <summary>
	/// 最終覺醒條MANA充能提升數值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static int Get_Final_awakeMana(Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		// Awakemana Up and Down entries are summed as flat integers.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.Awakemana_Up,
			eSkillEffectTypeData.Awakemana_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(fixedValues);
	}

	/// <summary>
	/// 最終BoomShield充能量
	/// </summary>
	/// <param name="iActor">產生者</param>
	/// <param name="iTargetActor">目標</param>
	public static int Get_Final_Barrier(Actor iActor, Actor iTargetActor)
	{
		// iActor is the barrier's creator and must be non-null, because its TotalStarPlus is read
		// before the helper's null check. The creator's star bonus is applied to the helper's
		// result, so 840 with TotalStarPlus 0.1 becomes 924.
		float totalStarPlus = iActor.memberData.TotalStarPlus;
		int barrier = BattleFormula.Get_Final_Barrier(iActor, iTargetActor, eSkillEffectTypeData.Barrier);
		return BattleFormula.FloatToInt((float)barrier + (float)barrier * totalStarPlus);
	}

	/// <summary>
	/// 最終HPBoomShield充能量
	/// </summary>
	/// <param name="iActor">產生者</param>
	/// <param name="iTargetActor">目標</param>
	public static int Get_Final_HpBarrier(Actor iActor, Actor iTargetActor)
	{
		// HP barrier variant: the same star bonus on top of Get_Final_HpBarrier, which applies no
		// elite multiplier.
		float totalStarPlus = iActor.memberData.TotalStarPlus;
		int barrier = BattleFormula.Get_Final_HpBarrier(iActor, iTargetActor, eSkillEffectTypeData.HpBarrier);
		return BattleFormula.FloatToInt((float)barrier + (float)barrier * totalStarPlus);
	}

	/// <summary>
	/// 最終PhyBoomShield充能量
	/// </summary>
	/// <param name="iActor">產生者</param>
	/// <param name="iTargetActor">目標</param>
	public static int Get_Final_PhyBarrier(Actor iActor, Actor iTargetActor)
	{
		// The physical barrier uses the elite-scaled helper with the PhyBarrier type.
		float totalStarPlus = iActor.memberData.TotalStarPlus;
		int barrier = BattleFormula.Get_Final_Barrier(iActor, iTargetActor, eSkillEffectTypeData.PhyBarrier);
		return BattleFormula.FloatToInt((float)barrier + (float)barrier * totalStarPlus);
	}

	/// <summary>
	/// 最終PhyHPBoomShield充能量
	/// </summary>
	/// <param name="iActor">產生者</param>
	/// <param name="iTargetActor">目標</param>
	public static int Get_Final_PhyHpBarrier(Actor iActor, Actor iTargetActor)
	{
		// The physical HP barrier uses the unscaled helper with the PhyHpBarrier type.
		float totalStarPlus = iActor.memberData.TotalStarPlus;
		int barrier = BattleFormula.Get_Final_HpBarrier(iActor, iTargetActor, eSkillEffectTypeData.PhyHpBarrier);
		return BattleFormula.FloatToInt((float)barrier + (float)barrier * totalStarPlus);
	}

	/// <summary>
	/// 最終MagicBoomShield充能量
	/// </summary>
	/// <param name="iActor">產生者</param>
	/// <param name="iTargetActor">目標</param>
	public static int Get_Final_MagicBarrier(Actor iActor, Actor iTargetActor)
	{
		// The magic barrier uses the elite-scaled helper with the MagicBarrier type.
		float totalStarPlus = iActor.memberData.TotalStarPlus;
		int barrier = BattleFormula.Get_Final_Barrier(iActor, iTargetActor, eSkillEffectTypeData.MagicBarrier);
		return BattleFormula.FloatToInt((float)barrier + (float)barrier * totalStarPlus);
	}

	/// <summary>
	/// 最終MagicHPBoomShield充能量
	/// </summary>
	/// <param name="iActor">產生者</param>
	/// <param name="iTargetActor">目標</param>
	public static int Get_Final_MagicHpBarrier(Actor iActor, Actor iTargetActor)
	{
		// The magic HP barrier uses the unscaled helper with the MagicHpBarrier type.
		float totalStarPlus = iActor.memberData.TotalStarPlus;
		int barrier = BattleFormula.Get_Final_HpBarrier(iActor, iTargetActor, eSkillEffectTypeData.MagicHpBarrier);
		return BattleFormula.FloatToInt((float)barrier + (float)barrier * totalStarPlus);
	}

	/// <summary>
	/// Effects are looked up on the target, but each entry's reference stat is read from the
	/// creator. Every entry is floored on its own before summing, and then the creator's
	/// eliteBarrier_per scales the total. A depandBefore reference reads 0 here, because 0 is
	/// passed as the carried value.
	/// </summary>
	private static int Get_Final_Barrier(Actor iActor, Actor iTargetActor, eSkillEffectTypeData iType)
	{
		if (iActor == null || iTargetActor == null)
		{
			return 0;
		}
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			iType
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iTargetActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> barrierValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						int referenceValue = BattleFormula.Get_Final_BaseValue((ePropertyTypeData)timeEffect.skillEffect.effectReference, iActor, 0);
						// Example: creator pDef 1000, effectValuePercent 3000 and effectValue 50
						// give 350 per entry. Two such entries sum to 700, and an elite rate of
						// 1.2 makes 840.
						barrierValues.Add(BattleFormula.FloatToInt((float)referenceValue * ((float)timeEffect.skillEffect.effectValuePercent / 10000f) + (float)timeEffect.skillEffect.effectValue));
					}
				}
			}
		}
		int barrier = BattleFormula.Add_Formula(barrierValues);
		float eliteRate = 1f;
		if (iActor != null && iActor.memberData.EliteData != null)
		{
			eliteRate = iActor.memberData.EliteData.eliteBarrier_per / 10000f;
			if (eliteRate <= 0f)
			{
				eliteRate = 1f;
			}
		}
		return BattleFormula.FloatToInt((float)barrier * eliteRate);
	}

	/// <summary>
	/// Same per-entry computation as Get_Final_Barrier, looked up on the target and read from the
	/// creator, but the sum is returned without elite scaling.
	/// </summary>
	private static int Get_Final_HpBarrier(Actor iActor, Actor iTargetActor, eSkillEffectTypeData iType)
	{
		if (iActor == null || iTargetActor == null)
		{
			return 0;
		}
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			iType
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iTargetActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> barrierValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						int referenceValue = BattleFormula.Get_Final_BaseValue((ePropertyTypeData)timeEffect.skillEffect.effectReference, iActor, 0);
						barrierValues.Add(BattleFormula.FloatToInt((float)referenceValue * ((float)timeEffect.skillEffect.effectValuePercent / 10000f) + (float)timeEffect.skillEffect.effectValue));
					}
				}
			}
		}
		return BattleFormula.Add_Formula(barrierValues);
	}

	/// <summary>
	/// 最終CD縮減比 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_CDHaste(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalCDHaste = iActor.memberData.TotalCDHaste;
		// Cooldown haste layers compound like dodge: 0.1, 0.2 and 0.1 give 1 - 0.9 × 0.8 × 0.9 =
		// 0.352.
		return 1f - (1f - totalCDHaste) * (1f - iActor.actorData.CD_Haste_Per) * (1f - iActor.actorData.CD_Haste);
	}

	/// <summary>
	/// CD縮減比 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_CDHaste_Per(Actor iActor)
	{
		// Percent haste entries compound through Mulit_Add_Formula.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.cdHaste_Per_Up,
			eSkillEffectTypeData.cdHaste_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Mulit_Add_Formula(perValues);
	}

	/// <summary>
	/// CD縮減比 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_CDHaste_Fixed(Actor iActor)
	{
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.cdHaste_Up,
			eSkillEffectTypeData.cdHaste_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> fixedValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add((float)timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		// Flat haste values are summed as floats and then diminished by level. A null actor never
		// reaches the level read, because GetTargetEffect returns null for it.
		float haste = BattleFormula.Add_Formula(fixedValues);
		haste = BattleFormula.Diminishing_Return_Formula(haste, iActor.memberData.Level);
		return haste;
	}

	/// <summary>
	/// 最終一輪攻擊次數
	/// </summary>
	public static float Get_Final_AttackCount(Actor iActor)
	{
		if (iActor == null)
		{
			// A null actor counts as one attack, not zero.
			return 1f;
		}
		float totalAtkSpeed = iActor.memberData.TotalAtkSpeed;
		float totalAtkAddSpeed = iActor.memberData.TotalAtkAddSpeed;
		// The two actorData speed values compound, and the member add-speed is added on top:
		// TotalAtkAddSpeed 0.1, AtkSpeed_Pre 0.2 and AtkSpeed_Fixed 0.1 give 0.1 + (1 - 0.8 × 0.9)
		// = 0.38.
		float speedAmp = totalAtkAddSpeed + (1f - (1f - iActor.actorData.AtkSpeed_Pre) * (1f - iActor.actorData.AtkSpeed_Fixed));
		float eliteRate = 1f;
		// The elite rate applies only when eliteAtkHaste_per is positive; 12000 means ×1.2.
		if (iActor.memberData.EliteData != null && iActor.memberData.EliteData.eliteAtkHaste_per > 0)
		{
			eliteRate = (float)iActor.memberData.EliteData.eliteAtkHaste_per / 10000f;
		}
		float atkSpeed = totalAtkSpeed * (1f + speedAmp) * eliteRate;
		// With a base of 1.0, the 0.38 above and no elite data, the result is 1.38. If the scaled
		// speed is 0 or negative, the unscaled member total is returned instead.
		return (atkSpeed <= 0f) ? totalAtkSpeed : atkSpeed;
	}

	/// <summary>
	/// 最終攻速次數提升 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_AttackCount_Per(Actor iActor)
	{
		// Percent attack-speed entries compound through Mulit_Add_Formula.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.atkSpd_Per_Up,
			eSkillEffectTypeData.atkSpd_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Mulit_Add_Formula(perValues);
	}

	/// <summary>
	/// 最終攻速次數提升 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_AttackCount_Fixed(Actor iActor)
	{
		// Flat attack-speed values are summed as floats and then diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.atkSpd_Up,
			eSkillEffectTypeData.atkSpd_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> fixedValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add((float)timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		float attackCount = BattleFormula.Add_Formula(fixedValues);
		attackCount = BattleFormula.Diminishing_Return_Formula(attackCount, iActor.memberData.Level);
		return attackCount;
	}

	/// <summary>
	/// 最終回合開始回復計算公式
	/// </summary>
	public static int Get_Final_ChangeWave_RestoreHP(int iFinalHp, Actor iActor)
	{
		if (iActor == null)
		{
			return 0;
		}
		float totalHPRcv = iActor.memberData.TotalHPRcv;
		float healAmp = BattleFormula.Get_Final_healAmp(iActor);
		// Recovered HP is iFinalHp × (member + pre + current recovery rates) × (1 + heal amp):
		// 10000 HP, rates summing to 0.05 and heal amp 0.2 give 600.
		return BattleFormula.FloatToInt((float)iFinalHp * (totalHPRcv + iActor.actorData.HPRcv_Pre + iActor.actorData.HPRcv) * (1f + healAmp));
	}

	/// <summary>
	/// 回合開始回覆血量提升 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ChangeWave_RestoreHP_Per(Actor iActor)
	{
		// Sums the percent HP-recovery entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.hpRcv_Per_Up,
			eSkillEffectTypeData.hpRcv_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 回合開始回覆血量提升 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ChangeWave_RestoreHP_Fixed(Actor iActor)
	{
		// Flat HP-recovery points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.hpRcv_Up,
			eSkillEffectTypeData.hpRcv_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終回合開始回覆MANA充能值公式
	/// </summary>
	public static int Get_Final_ChangeWave_RestoreMP(Actor iActor)
	{
		// The BaseManaCost setting is read from BattleCenter before the null check, so it is
		// fetched even when the actor is null and 0 is returned.
		float battleSettingValue = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
		if (iActor == null)
		{
			return 0;
		}
		float totalMPRcv = iActor.memberData.TotalMPRcv;
		float manaAmp = BattleFormula.Get_Final_manaAmp(iActor);
		// Example: BaseManaCost 100, recovery rates summing to 0.3 and mana amp 0.1 give 100 × 0.3
		// × 1.1 = 33.
		return BattleFormula.FloatToInt(battleSettingValue * (totalMPRcv + iActor.actorData.MPRcv_Pre + iActor.actorData.MPRcv) * (1f + manaAmp));
	}

	/// <summary>
	/// 回合開始回覆MANA充能值提升 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ChangeWave_RestoreMP_Per(Actor iActor)
	{
		// Sums the percent mana-recovery entries.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.mpRcv_Per_Up,
			eSkillEffectTypeData.mpRcv_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(perValues);
	}

	/// <summary>
	/// 回合開始回覆MANA充能值提升 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_ChangeWave_RestoreMP_Fixed(Actor iActor)
	{
		// Flat mana-recovery points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.mpRcv_Up,
			eSkillEffectTypeData.mpRcv_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終控場抵抗
	/// </summary>
	public static float Get_Final_CCRes(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalCCRdc = iActor.memberData.TotalCCRdc;
		float eliteRate = 1f;
		if (iActor.memberData.EliteData != null)
		{
			eliteRate = iActor.memberData.EliteData.eliteCcRes_per / 10000f;
		}
		// Missing elite data, or a rate of 0 or below, leaves the multiplier at 1.
		eliteRate = ((eliteRate <= 0f) ? 1f : eliteRate);
		// Unlike damage amp and reduction, the elite rate here multiplies the combined resistance
		// instead of dividing the part that passes. Layers of 0.2, 0.1 and 0 give 0.28, and an
		// elite rate of 1.5 makes it 0.42. No clamp follows, so a large elite rate can push the
		// value above 1.
		return (1f - (1f - totalCCRdc) * (1f - iActor.actorData.CC_Rdc_Pre) * (1f - iActor.actorData.CC_Rdc)) * eliteRate;
	}

	/// <summary>
	/// 控場抵抗提升 - 百分比
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_CCRes_Per(Actor iActor)
	{
		// Percent control-resistance entries compound through Mulit_Add_Formula.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.ccRes_Per_Up,
			eSkillEffectTypeData.ccRes_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<float> perValues = new List<float>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add((float)timeEffect.skillEffect.effectValuePercent / 10000f);
					}
				}
			}
		}
		return BattleFormula.Mulit_Add_Formula(perValues);
	}

	/// <summary>
	/// 控場抵抗提升 - 固定值
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_CCRes_Fixed(Actor iActor)
	{
		// Flat control-resistance points, diminished by level.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.ccRes_Up,
			eSkillEffectTypeData.ccRes_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		int fixedSum = BattleFormula.Add_Formula(fixedValues);
		return BattleFormula.Diminishing_Return_Formula((float)fixedSum, iActor.memberData.Level);
	}

	/// <summary>
	/// 最終控場時間抵抗
	/// </summary>
	public static float Get_Final_CCTimeRes(Actor iActor)
	{
		if (iActor == null)
		{
			return 0f;
		}
		float totalccTimeRes = iActor.memberData.TotalccTimeRes;
		// Only the member total is used; no actorData values, effects or elite rate affect this
		// value.
		return totalccTimeRes;
	}

	/// <summary>
	/// 加上世界王獎勵分數
	/// </summary>
	public static void AddGlobalScore(TimeToEffect iEffect)
	{
		if (iEffect == null)
		{
			return;
		}
		if (iEffect.skillEffect == null)
		{
			return;
		}
		// Outside a global fight the call returns without touching the score.
		if (!Singleton<BattleCenter>.Ins.IsGlobalFight)
		{
			return;
		}
		// wbAddScore_Up adds effectValue to the extra score, and every other effect type passed
		// here subtracts the same value.
		if (iEffect.ToEnum_SkillEffect() == eSkillEffectTypeData.wbAddScore_Up)
		{
			Singleton<BattleCenter>.Ins.AddGlobalScore_Extra(iEffect.skillEffect.effectValue);
		}
		else
		{
			Singleton<BattleCenter>.Ins.AddGlobalScore_Extra(-iEffect.skillEffect.effectValue);
		}
	}

	/// <summary>
	/// 最終世界王獎勵分數加倍% 計算公式
	/// </summary>
	/// <param name="iActor">目標</param>
	public static float Get_Final_Global_BonusRate(Actor iActor)
	{
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.wbAddScore_Per_Up,
			eSkillEffectTypeData.wbAddScore_Per_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0f;
		}
		// Percent values are summed as raw integers in ten-thousandths and divided once at the
		// end: 1500 and 2500 give 4000, which is 0.4.
		List<int> perValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						perValues.Add(timeEffect.skillEffect.effectValuePercent);
					}
				}
			}
		}
		int bonusRate = BattleFormula.Add_Formula(perValues);
		return (float)bonusRate / 10000f;
	}

	/// <summary>
	/// 提升MANA上限
	/// </summary>
	public static int Get_ManaExMax(Actor iActor)
	{
		// Flat Up and Down entries for the mana maximum are summed as stored integers.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.manaMax_Up,
			eSkillEffectTypeData.manaMax_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(fixedValues);
	}

	/// <summary>
	/// 提升MANA
	/// </summary>
	public static int Get_ManaValue(Actor iActor)
	{
		// Flat mana Up and Down entries are summed the same way as in Get_ManaExMax.
		List<eSkillEffectTypeData> iTargetEffect = new List<eSkillEffectTypeData>
		{
			eSkillEffectTypeData.mana_Up,
			eSkillEffectTypeData.mana_Down
		};
		Dictionary<eSkillEffectTypeData, List<TimeToEffect>> targetEffect = BattleFormula.GetTargetEffect(iActor, iTargetEffect);
		if (targetEffect == null || targetEffect.Count == 0)
		{
			return 0;
		}
		List<int> fixedValues = new List<int>();
		using (Dictionary<eSkillEffectTypeData, List<TimeToEffect>>.KeyCollection.Enumerator typeEnumerator = targetEffect.Keys.GetEnumerator())
		{
			while (typeEnumerator.MoveNext())
			{
				eSkillEffectTypeData effectType = typeEnumerator.Current;
				using (List<TimeToEffect>.Enumerator effectEnumerator = targetEffect[effectType].GetEnumerator())
				{
					while (effectEnumerator.MoveNext())
					{
						TimeToEffect timeEffect = effectEnumerator.Current;
						fixedValues.Add(timeEffect.skillEffect.effectValue);
					}
				}
			}
		}
		return BattleFormula.Add_Formula(fixedValues);
	}
}
