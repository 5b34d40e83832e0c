/*
 * Picks skill targets from an ActorSelect's candidate list. SortByNormalType switches on the
 * select's TargetType and either returns candidates directly, filters them by state, status
 * effect, job or sex, or ranks them through the inherited SortDataList. For types it does not
 * handle, it replaces the select's TargetSort with SortByDistance and calls GetTargets again.
 * SortByDistance hands anything other than Nearest or Farthest to SortByHp, which returns an empty
 * array for anything but the two HP types. All three sorters call RemoveDead first, and the
 * fallbacks work by changing the shared ActorSelect.
 */
using UnityEngine;
using System.Collections.Generic;

internal class SortByNormalType : ActorSort
{
	/// <summary>
	/// Most branches build their result in candidate order and stop once NeedCount actors are
	/// taken; the job and stat branches rank through SortDataList instead.
	/// </summary>
	public override Actor[] GetActors(ActorSelect iSelect)
	{
		List<Actor> selected = new List<Actor>();
		iSelect.RemoveDead();

        //如果按正常攻击处理
        if (iSelect.TargetType == SkillEnum.eTargetType.Normal)
        {
            // Normal returns every remaining candidate unchanged, ignoring NeedCount.
            return iSelect.Candidate;
        }

		//如果是己方,需要計算正常
		if (iSelect.TargetType == SkillEnum.eTargetType.Current)
		{
			// For the enemy team the requester's current attack target wins; for any other team
			// the requester picks itself.
			if (iSelect.TargetTema == eTargetTeam.Them)
			{
				if (iSelect.Requester != null && iSelect.Requester.AtkTagetActor != null && iSelect.Requester.AtkTagetActor.IsDead == false)
				{
					return new Actor[] { iSelect.Requester.AtkTagetActor };
				}
				else
				{
					// The sorter and the type are both replaced before GetTargets runs again, so
					// the rerun sorts by distance with Nearest. If Current were left as the type,
					// SortByDistance would pass it on to SortByHp, which returns nothing for
					// Current.
					iSelect.TargetSort = new SortByDistance();
					iSelect.TargetType = SkillEnum.eTargetType.Nearest;
					return iSelect.GetTargets();
				}
			}
			else
			{
				if (iSelect.Requester != null && iSelect.Requester.IsDead == false)
				{
					return new Actor[] { iSelect.Requester };
					
				}
				else
				{
					iSelect.TargetSort = new SortByDistance();
					iSelect.TargetType = SkillEnum.eTargetType.Nearest;
					return iSelect.GetTargets();
				}
			}
		}
        else if (iSelect.TargetType == SkillEnum.eTargetType.Random)
        {
            //如果是隨機判斷的選法,可以隨機取
            if (iSelect.NeedCount >= iSelect.Candidate.Length)
            {
                // Asking for at least as many actors as there are candidates returns them all, and
                // skips the shuffle.
                return iSelect.Candidate;
            }

            // The shuffle works on indices, not on Candidate, so the select's own array keeps its
            // order.
            List<int> index = new List<int>();

            //給選取的List順序
            for (int i = 0; i < iSelect.Candidate.Length; i++)
            {
                index.Add(i);
            }

            //將List順序變成亂數
            for (int i = 0; i < index.Count; i++)
            {
                //取得不會是自己的亂數
                int r = Random.Range(0, index.Count);
                // Swapping with itself would change nothing, so that draw is skipped.
                if (i == r) { continue; }

                //交換
                int temp = index[i];
                index[i] = index[r];
                index[r] = temp;
            }
            
            // Takes the first NeedCount shuffled indices. For example, with 5 candidates and
            // NeedCount 2, the indices 0 to 4 are shuffled, and the actors at the first two
            // positions are returned.
            for (int i = 0; i < index.Count; i++)
            {
                if (i < iSelect.NeedCount)
                {
                    selected.Add(iSelect.Candidate[index[i]]);
                }
                else
                {
                    break;
                }
            }

            return selected.ToArray();
        }
		else if (iSelect.TargetType == SkillEnum.eTargetType.Spelling)
		{
			for (int i = 0; i < iSelect.Candidate.Length; i++)
			{
				// A candidate counts as casting if its state is Spell, or if it is using a skill
				// whose keep time is still above zero.
				if (iSelect.Candidate[i].GetActorState() == eActorState.Spell)
				{
					if (selected.Count < iSelect.NeedCount)
					{
						selected.Add(iSelect.Candidate[i]);
						if (selected.Count >= iSelect.NeedCount)
						{
							break;
						}
					}
				}
				else if (iSelect.Candidate[i].GetNowUseSkillType() != SkillEnum.eSkillType.none)
				{
					if (iSelect.Candidate[i].SkillKeepTime > 0f)
					{
						if (selected.Count < iSelect.NeedCount)
						{
							selected.Add(iSelect.Candidate[i]);
							if (selected.Count >= iSelect.NeedCount)
							{
								break;
							}
						}
					}
				}
			}
			return selected.ToArray();
		}
		else if (iSelect.TargetType == SkillEnum.eTargetType.HightAtk)
		{
			List<ActorSortData<float>> avaliableList = new List<ActorSortData<float>>();
			for (int i = 0; i < iSelect.Candidate.Length; i++)
			{
                // Ranks by the final base auto_Atk value, highest first. The int result is stored
                // as the float sort key.
                int iValue = BattleFormula.Get_Final_BaseValue(ePropertyTypeData.auto_Atk, iSelect.Candidate[i], 0);
				avaliableList.Add(new ActorSortData<float>(iSelect.Candidate[i], iValue, 0));
			}
			return SortDataList(avaliableList, SortType.High, iSelect.NeedCount);
		}
        else if (iSelect.TargetType == SkillEnum.eTargetType.HighDef)
        {
            List<ActorSortData<float>> avaliableList = new List<ActorSortData<float>>();
            for (int i = 0; i < iSelect.Candidate.Length; i++)
            {
                int iValue = BattleFormula.Get_Final_BaseValue(ePropertyTypeData.mDef, iSelect.Candidate[i], 0);
                // Defence is ranked by the sum of mDef and pDef. For example, 30 mDef and 50 pDef
                // give a key of 80.
                iValue += BattleFormula.Get_Final_BaseValue(ePropertyTypeData.pDef, iSelect.Candidate[i], 0);
                avaliableList.Add(new ActorSortData<float>(iSelect.Candidate[i], iValue, 0));
            }
            return SortDataList(avaliableList, SortType.High, iSelect.NeedCount);
        }
		//創地獄型做出來的判斷方式
		//如果需要優先攻擊沒有生命力的前衛就只能這麼做........
		else if (iSelect.TargetType == SkillEnum.eTargetType.TankFirst ||
			iSelect.TargetType == SkillEnum.eTargetType.FrontRangeFirst ||
			iSelect.TargetType == SkillEnum.eTargetType.TargetFirst ||
			iSelect.TargetType == SkillEnum.eTargetType.SupFirst ||
			iSelect.TargetType == SkillEnum.eTargetType.RangeFirst)
		{
			// Each priority type maps to one job, and only candidates whose jobType enumNum equals
			// that job's GetHashCode are kept. Other jobs are dropped rather than placed after
			// them.
			int checkNameNum = -1;
			if (iSelect.TargetType == SkillEnum.eTargetType.TankFirst)
				checkNameNum = eJobData.solidier.GetHashCode();
			else if (iSelect.TargetType == SkillEnum.eTargetType.FrontRangeFirst)
				checkNameNum = eJobData.rogue.GetHashCode();
			else if (iSelect.TargetType == SkillEnum.eTargetType.TargetFirst)
				checkNameNum = eJobData.archer.GetHashCode();
			else if (iSelect.TargetType == SkillEnum.eTargetType.SupFirst)
				checkNameNum = eJobData.cleric.GetHashCode();
			else if (iSelect.TargetType == SkillEnum.eTargetType.RangeFirst)
				checkNameNum = eJobData.mage.GetHashCode();

			List<ActorSortData<float>> avaliableList = new List<ActorSortData<float>>();
			for (int i = 0; i < iSelect.Candidate.Length; i++)
			{
				if (iSelect.Candidate[i].memberData.RoleMain.InfoSetting.jobType.enumNum == checkNameNum)
				{
					//優先目標是該種類職業時候
					float HpValue = 1f;
					// The key is the HP fraction, lowest first, with raw Hp passed as value2. For
					// example, 300 of 1200 HP gives 0.25. A MaxHP of zero or less gives 0, which
					// avoids dividing by zero.
					if (iSelect.Candidate[i].actorData.MaxHP > 0)
					{
						HpValue = (float)iSelect.Candidate[i].actorData.Hp / (float)iSelect.Candidate[i].actorData.MaxHP;
					}
					else
					{
						HpValue = 0f; // 血量等於0不判斷
					}
					avaliableList.Add(new ActorSortData<float>(iSelect.Candidate[i], HpValue, iSelect.Candidate[i].actorData.Hp));
				}
			}
			return SortDataList(avaliableList, SortType.Low, iSelect.NeedCount);
		}
		else if (iSelect.TargetType == SkillEnum.eTargetType.Burn ||
					iSelect.TargetType == SkillEnum.eTargetType.Froze ||
					iSelect.TargetType == SkillEnum.eTargetType.Stone ||
					iSelect.TargetType == SkillEnum.eTargetType.Shock ||
					iSelect.TargetType == SkillEnum.eTargetType.Blooding)
		{
			List<eSkillEffectTypeData> TypeList = new List<eSkillEffectTypeData>();
			// Each status target type maps to its effect variants, for example the four BURN
			// sizes. Blooding has only one.
			switch (iSelect.TargetType)
			{
				case SkillEnum.eTargetType.Burn:
					TypeList = new List<eSkillEffectTypeData>{
						eSkillEffectTypeData.BURN_S,
						eSkillEffectTypeData.BURN_M,
						eSkillEffectTypeData.BURN_L,
						eSkillEffectTypeData.BURN_EL
					};
					break;
				case SkillEnum.eTargetType.Froze:
					TypeList = new List<eSkillEffectTypeData>{
						eSkillEffectTypeData.Freeze,
						eSkillEffectTypeData.Freeze_M,
						eSkillEffectTypeData.Freeze_L,
						eSkillEffectTypeData.Freeze_EL
					};	
					break;
				case SkillEnum.eTargetType.Stone:
					TypeList = new List<eSkillEffectTypeData>{
						eSkillEffectTypeData.STONE,
						eSkillEffectTypeData.STONE_M,
						eSkillEffectTypeData.STONE_L,
						eSkillEffectTypeData.STONE_EL
					};
					break;
				case SkillEnum.eTargetType.Shock:
					TypeList = new List<eSkillEffectTypeData>{
						eSkillEffectTypeData.SHOCK_S,
						eSkillEffectTypeData.SHOCK_M,
						eSkillEffectTypeData.SHOCK_L,
						eSkillEffectTypeData.SHOCK_EL
					};
					break;
				case SkillEnum.eTargetType.Blooding:
					TypeList = new List<eSkillEffectTypeData>{
						eSkillEffectTypeData.Blooding
					};
					break;
			}
			for (int i = 0; i < iSelect.Candidate.Length; i++)
			{
				Dictionary<eSkillEffectTypeData, List<TimeToEffect>> effectDatas = BattleFormula.GetTargetEffect(iSelect.Candidate[i], TypeList);
				// A candidate qualifies when GetTargetEffect returns a non-empty dictionary for
				// any listed effect. Candidates are taken in list order up to NeedCount.
				if (effectDatas != null && effectDatas.Count > 0)
				{
					if (selected.Count < iSelect.NeedCount)
					{
						selected.Add(iSelect.Candidate[i]);
						if (selected.Count >= iSelect.NeedCount)
						{
							break;
						}
					}
				}
			}
			return selected.ToArray();
		}
		else if (iSelect.TargetType == SkillEnum.eTargetType.FemaleFirst ||
					iSelect.TargetType == SkillEnum.eTargetType.MaleFirst)
		{
			// MaleFirst compares sex with 1, and FemaleFirst compares it with 2. All matches are
			// returned, ignoring NeedCount, and no other candidates are added.
			int checkSec = 1;
			if (iSelect.TargetType == SkillEnum.eTargetType.MaleFirst)
				checkSec = 1;
			else
				checkSec = 2;

			for (int i = 0; i < iSelect.Candidate.Length; i++)
			{
				if (iSelect.Candidate[i].memberData.RoleMain.InfoSetting.sex == checkSec)
				{
					selected.Add(iSelect.Candidate[i]);
				}
			}
			return selected.ToArray();
		}

		
		// TargetType is left as it is here, so Nearest and Farthest are settled by distance, the
		// HP types by SortByHp, and any other type ends in an empty array.
		iSelect.TargetSort = new SortByDistance();
		return iSelect.GetTargets();
	}

}



internal class SortByDistance : ActorSort
{
    public override Actor[] GetActors(ActorSelect iSelect)
    {
        //移除死亡對象
        List<ActorSortData<float>> Avaliable = new List<ActorSortData<float>>();
        iSelect.RemoveDead();

        for (int i = 0; i < iSelect.Candidate.Length; i++)
        {
            // Candidates that are null, or whose gameObject is null, are left out of the distance
            // ranking. Requester must be set, because its position is read for every candidate.
            if (iSelect.Candidate[i] != null)
            {
                if (iSelect.Candidate[i].gameObject != null)
                {
                    Avaliable.Add(new ActorSortData<float>(iSelect.Candidate[i], Vector3.Distance(iSelect.Requester.GetPos(), iSelect.Candidate[i].GetPos()), 0));
                }
            }
        }

        if (iSelect.TargetType == SkillEnum.eTargetType.Nearest)
        {
            // Nearest ranks by ascending distance, and Farthest ranks by descending distance.
            return SortDataList(Avaliable, SortType.Low, iSelect.NeedCount);
        }
        else if (iSelect.TargetType == SkillEnum.eTargetType.Farthest)
        {
            return SortDataList(Avaliable, SortType.High, iSelect.NeedCount);
        }
        else
        {
            iSelect.TargetSort = new SortByHp();
            return iSelect.GetTargets();
        }
    }
}

internal class SortByHp : ActorSort
{
    public override Actor[] GetActors(ActorSelect iSelect)
    {
        //移除死亡對象
        List<ActorSortData<float>> Avaliable = new List<ActorSortData<float>>();
        iSelect.RemoveDead();

        for (int i = 0; i < iSelect.Candidate.Length; i++)
        {
            // The key is Hp divided by MaxHP, with raw Hp as value2. For example, 50 of 200 HP
            // gives 0.25.
            Avaliable.Add(new ActorSortData<float>(iSelect.Candidate[i], (float)iSelect.Candidate[i].actorData.Hp / (float)iSelect.Candidate[i].actorData.MaxHP, iSelect.Candidate[i].actorData.Hp));
        }

        if (iSelect.TargetType == SkillEnum.eTargetType.Hp_Lowest)
        {
            return SortDataList(Avaliable, SortType.Low, iSelect.NeedCount);
        }
        else if (iSelect.TargetType == SkillEnum.eTargetType.Hp_Highest)
        {
            return SortDataList(Avaliable, SortType.High, iSelect.NeedCount);
        }
        else
        {
            // Any type other than Hp_Lowest or Hp_Highest ends the fallback chain with no targets.
            return new Actor[0];
        }
    }
}
/// <summary>
/// Pairs an actor with its sort key in value, plus a second value. The sorters here fill the second
/// value with raw Hp, or with 0.
/// </summary>
public class ActorSortData<T>
{
    public Actor actor;

    public T value;

    public T value2;

    public ActorSortData(Actor a, T v, T v2)
    {
        actor = a;
        value = v;
        value2 = v2;
    }
}
