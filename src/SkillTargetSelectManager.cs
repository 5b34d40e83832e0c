/*
 * Picks skill targets for an actor. SelectTargets builds an ActorSelect, which fetches candidates
 * from ActorController for the requester's team and the wanted target team. ActorSelect then hands
 * itself to its ActorSort, here always a SortByNormalType. Sort subclasses return the chosen
 * actors and can use SortDataList to rank scored candidates and keep the first ones needed.
 */
using System;
using System.Collections.Generic;

public class SkillTargetSelectManager : DataModuleBase
{
    public SkillTargetSelectManager()
    {
    }

    #region inherit
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    #endregion

    /// <summary>
    /// 挑選目標方式
    /// </summary>
    /// <param name="iRequester"></param>
    /// <param name="iTargetTema"></param>
    /// <param name="iTargetType"></param>
    /// <param name="iNeedCount"></param>
    /// <returns></returns>
    public Actor[] SelectTargets(Actor iRequester, eTargetTeam iTargetTema, SkillEnum.eTargetType iTargetType, 
        int iNeedCount)
    {
        ActorSelect actorSelect = new ActorSelect(iRequester, iTargetTema, iTargetType, iNeedCount);
        Actor[] targets = actorSelect.GetTargets();
        return targets;
    }
}
internal class ActorSelect
{
    public ActorSort TargetSort;
    public SkillEnum.eTargetType TargetType;
    public eTargetTeam TargetTema;
    public Actor Requester;
    public int NeedCount;
    public Actor[] Candidate;

    public ActorSelect(Actor iRequester, eTargetTeam iTargetTema, SkillEnum.eTargetType iType, int iNeedCount)
    {
        TargetSort = new SortByNormalType();
        
        TargetType = iType;
        Requester = iRequester;
        TargetTema = iTargetTema;
        NeedCount = iNeedCount;
        // Candidates are fetched once, at construction; RemoveDead filters them later on request.
        Candidate = Singleton<ActorController>.Ins.GetActorsByTeamType(iRequester.actorData.TeamType, iTargetTema, -1);
    }

    public Actor[] GetTargets()
    {
        return TargetSort.GetActors(this);
    }

    public void RemoveDead()
    {
        List<Actor> actors = new List<Actor>();
        if (Candidate == null)
        {
            return;
        }
        for(int i = 0; i < Candidate.Length; i++)
        {
            if (!Candidate[i].IsDead)
            {
                actors.Add(Candidate[i]);
            }
        }
        // Candidate is replaced by a new array of living actors; a null Candidate stays null.
        Candidate = actors.ToArray();
    }
}

internal abstract class ActorSort
{
    public enum SortType
    {
        Low = -1,
        High = 1,
    }

    protected ActorSort()
    {
    }

    /// <summary>
    /// 搜尋目標方法
    /// </summary>
    /// <param name="select"></param>
    /// <returns></returns>
    public abstract Actor[] GetActors(ActorSelect select);

    public Actor[] SortDataList(List<ActorSortData<float>> list, 
        ActorSort.SortType type, int iNeedCount)
    {
        List<Actor> actors = new List<Actor>();

        // 排序
        list.Sort((ActorSortData<float> x, ActorSortData<float> y) =>
        {
            int tempIndex = x.value.CompareTo(y.value);
            if (tempIndex == 0)
            {
                tempIndex = x.value2.CompareTo(y.value2);
            }
            // value decides first and value2 breaks ties. The factor -(int)type sorts High (1)
            // descending and Low (-1) ascending, so values 3, 7, 5 become 7, 5, 3 for High. The
            // caller's list is sorted in place.
            return -(int)type * tempIndex;
        });
        
        for(int i = 0; i < list.Count; i++)
        {
            // Keeps the first iNeedCount entries. Zero or a negative count yields an empty array,
            // and fewer candidates simply yield fewer actors.
            if (i < iNeedCount)
            {
                actors.Add(list[i].actor);
            }
            else
            {
                break;
            }
        }

        return actors.ToArray();
    }
}
