/*
 * Tracks which actors are inside a skill's trigger area and hands them out as a filtered array.
 * Init or InitFlying collects the collider on this object and on its direct children, makes sure a
 * kinematic Rigidbody exists so trigger events fire, and enables those colliders. OnTriggerEnter
 * and OnTriggerExit keep InRangeActors in step with ActorDMGTrigger contacts. A per-actor enter
 * count means an actor with several trigger colliders is removed only when its last one exits. In
 * flying mode an enter can also run a callback, and GetInRangeActors turns the tracked list into
 * the result callers use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Generic;

public class SkillCheckChildObj : MonoBehaviour
{
    Rigidbody m_Rigi;
    List<Collider> m_colliders = new List<Collider>();
    public List<Actor> InRangeActors = new List<Actor>();
    /// <summary>
    /// Number of this actor's trigger colliders currently overlapping; the actor stays in
    /// InRangeActors until its last exit removes the entry.
    /// </summary>
    private Dictionary<Actor, int> m_EnterCount = new Dictionary<Actor, int>();

    /// <summary>
    /// Only read when mIsFly is set by InitFlying.
    /// </summary>
    SkillEnum.eDecideTarget mDecideType = SkillEnum.eDecideTarget.flying;

    private Actor m_FlyingTarget;
    private System.Action m_CallBack;
    private bool mIsFly;

    public void Init()
    {
        InitCollider();
        ChangeColliderState(true);
    }

    /// <summary>
    /// With flying, the callback runs once when iTarget's trigger enters, after all colliders are
    /// switched off. With through, it runs on every qualifying enter from any actor.
    /// </summary>
    public void InitFlying(Actor iTarget, System.Action iCallBack, SkillEnum.eDecideTarget iType = SkillEnum.eDecideTarget.flying)
    {
        mIsFly = true;
        mDecideType = iType;
        InitCollider();
        m_FlyingTarget = iTarget;
        m_CallBack = iCallBack;
        ChangeColliderState(true);
    }

    /// <summary>
    /// Living actors are returned and hidden NPCs are skipped. Dead actors serve only as a
    /// fallback: if no living actor counts for a side, the first dead T_Self or T_Enemy actor met
    /// is appended. For example, [dead enemy A, dead enemy B, living self C] gives [C, A]. The
    /// owner, if present, is moved to index 0.
    /// </summary>
    public Actor[]  GetInRangeActors(Actor iOwner = null,bool iNeedNpc = true,bool iIsPrint = false)
    {
        List<Actor> iAlist = new List<Actor>();
        Actor iDeadSelf = null;
        Actor iDeadTarget = null;
        int iSelfLiveNum = 0;
        int iTargetLiveNum = 0;
        foreach (Actor iActor in InRangeActors)
        {
            if(iIsPrint)
            {
                Debug.LogError("InRangeActors : " + iActor.Name);
            }
            if(iActor!=null)
            {
                if(iActor.actorData.TeamType == eBattleTeam.T_HidenNpc)
                {
                    continue;
                }
                if(!iActor.IsDead)
                {
                    if(!iNeedNpc)
                    {
                        if (iActor.actorData.TeamType != eBattleTeam.T_NPC)
                        {
                            iAlist.Add(iActor);
                        }
                        // NPCs are left out of the result here but still count as the target side,
                        // so a living NPC blocks the dead-enemy fallback.
                        if (iActor.actorData.TeamType == eBattleTeam.T_Self)
                        {
                            iSelfLiveNum++;

                        }
                        else
                        {
                            iTargetLiveNum++;
                        }
                    }
                    else
                    {
                        // When NPCs are wanted, they count with the own side.
                        if (iActor.actorData.TeamType == eBattleTeam.T_Self || iActor.actorData.TeamType == eBattleTeam.T_NPC)
                        {
                            iSelfLiveNum++;
                        }
                        else
                        {
                            iTargetLiveNum++;
                        }
                        iAlist.Add(iActor);
                    }
                   
                }
                else
                {
                    if(iActor.actorData.TeamType == eBattleTeam.T_Self)
                    {
                        if(iDeadSelf == null)
                        {
                            iDeadSelf = iActor;
                        }
                    }
                    else if(iActor.actorData.TeamType == eBattleTeam.T_Enemy)
                    {
                        if (iDeadTarget == null)
                        {
                            iDeadTarget = iActor;
                        }
                    }
                }
            }
        }
        if(iSelfLiveNum == 0 && iDeadSelf != null)
        {
            iAlist.Add(iDeadSelf);
        }

        if (iTargetLiveNum == 0 && iDeadTarget != null)
        {
            iAlist.Add(iDeadTarget);
        }
        if(iOwner!=null && iAlist.Contains(iOwner))
        {
            iAlist.Remove(iOwner);
            iAlist.Insert(0, iOwner);
        }
        return iAlist.ToArray();
    }

    /// <summary>
    /// Rebuilds the list from scratch and looks only one level down, so grandchildren's colliders
    /// are not included.
    /// </summary>
    void InitCollider()
    {
        m_colliders = new List<Collider>();
        Collider iCollider = null;
        iCollider = gameObject.GetComponent<Collider>();
        if (iCollider != null)
        {
            m_colliders.Add(iCollider);
        }
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            iCollider = gameObject.transform.GetChild(i).GetComponent<Collider>();
            if (iCollider != null)
            {
                m_colliders.Add(iCollider);
            }
        }
        CheckRigibody();
    }

    /// <summary>
    /// Null entries, such as destroyed colliders, are skipped.
    /// </summary>
    public void ChangeColliderState(bool iBool)
    {
        if (m_colliders != null)
        {
            foreach (Collider iCollider in m_colliders)
            {
                if (iCollider != null)
                {
                    iCollider.enabled = iBool;
                }
            }
        }
    }

    /// <summary>
    /// Unity needs a Rigidbody for trigger messages. A kinematic body without gravity satisfies
    /// this without letting physics move the object. A body is added only when colliders were
    /// found.
    /// </summary>
    void CheckRigibody()
    {
        m_Rigi = GetComponent<Rigidbody>();
        if (m_Rigi == null && m_colliders != null && m_colliders.Count > 0)
        {
            m_Rigi = gameObject.AddComponent<Rigidbody>();
        }
        if (m_Rigi != null)
        {
            m_Rigi.detectCollisions = false;
            m_Rigi.useGravity = false;
            m_Rigi.isKinematic = true;
            m_Rigi.detectCollisions = true;
        }
    }

    /// <summary>
    /// Unity still delivers trigger messages to a disabled component, so the enabled check is
    /// needed.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        ActorDMGTrigger iTrigger = other.gameObject.GetComponent<ActorDMGTrigger>();
        if (!enabled)
        {
            return;
        }
        if (iTrigger == null)
        {
            return;
        }
        if (!iTrigger.enabled)
        {
            return;
        }
        if(iTrigger.OwnerActor.actorData.TeamType == eBattleTeam.T_HidenNpc)
        {
            return;
        }
        if(mIsFly)
        {
            if(mDecideType == SkillEnum.eDecideTarget.flying)
            {
                // Colliders are switched off before the callback, so no further enters reach this
                // object from that contact.
                if (m_FlyingTarget != null && iTrigger.OwnerActor == m_FlyingTarget)
                {
                    ChangeColliderState(false);
                    if (m_CallBack != null)
                    {
                        m_CallBack();
                    }
                }
            }
            else if(mDecideType == SkillEnum.eDecideTarget.through)
            {
                if (m_CallBack != null)
                {
                    m_CallBack();
                }
            }
           
        }

        if (InRangeActors == null){
            InRangeActors = new List<Actor>();
        }
        int iEnterCount;
        // TryGetValue leaves 0 for an unseen actor, so its first enter stores 1. Counting comes
        // before the Contains check, so every collider enter is counted, including enters from
        // actors already listed.
        m_EnterCount.TryGetValue(iTrigger.OwnerActor, out iEnterCount);
        m_EnterCount[iTrigger.OwnerActor] = iEnterCount + 1;
        if (InRangeActors.Contains(iTrigger.OwnerActor))
        {
            return;
        }
        InRangeActors.Add(iTrigger.OwnerActor);
    }

    void OnTriggerExit(Collider other)
    {
        ActorDMGTrigger iTrigger = other.gameObject.GetComponent<ActorDMGTrigger>();
        if (!enabled)
        {
            return;
        }
        if (iTrigger == null)
        {
            return;
        }
        if (!iTrigger.enabled)
        {
            return;
        }
        Actor iOwner = iTrigger.OwnerActor;
        int iCount;
        // An actor with count 2 drops to 1 and stays listed. When it has no entry at all, it is
        // still removed from the list below.
        if (iOwner != null && m_EnterCount.TryGetValue(iOwner, out iCount))
        {
            if (iCount > 1)
            {
                m_EnterCount[iOwner] = iCount - 1;
                return;
            }
            m_EnterCount.Remove(iOwner);
        }
        if (InRangeActors.Contains(iTrigger.OwnerActor))
        {
            InRangeActors.Remove(iTrigger.OwnerActor);
        }
    }
}
