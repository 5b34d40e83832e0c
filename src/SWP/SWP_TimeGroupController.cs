// Stands in for the SWP time-scale plugin: its time group controller, with the project's own additions
// (PauseAllGroupExceptMe, PauseAllGroupForRPS, ResumeAllGroupTimeForRPS, ResumeGroupTimeForRPS) worked out from their callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One controller for every battle time group. Each group's speed (1 runs, 0 is paused) is kept as an
/// SWP_InternalTimedClass; a group's timed objects are those BattleCenter keeps in BattleTimeGroup.
/// </summary>
public class SWP_TimeGroupController : MonoBehaviour
{
    private readonly List<SWP_InternalTimedClass> mGroupSpeeds = new List<SWP_InternalTimedClass>();

    /// <summary>
    /// The actor whose PauseAllGroupExceptMe holds the other groups; only it (or a call without an
    /// actor) lifts that pause.
    /// </summary>
    private Actor mPauseHolder;

    /// <summary>
    /// The speed set for the group, 1 for a group never paused.
    /// </summary>
    public float GetGroupSpeed(int iGroupID)
    {
        SWP_InternalTimedClass tGroup = mGroupSpeeds.Find(g => g.GroupID == iGroupID);
        return tGroup != null ? tGroup.NewSpeed : 1f;
    }

    /// <summary>
    /// Pauses every group but the actor's own (a skill cut-in).
    /// </summary>
    public void PauseAllGroupExceptMe(Actor iActor)
    {
        mPauseHolder = iActor;
        foreach (int tGroupID in new List<int>(Singleton<BattleCenter>.Ins.BattleTimeGroup.Keys))
        {
            SetGroupSpeed(tGroupID, tGroupID == iActor.actorData.TimeGroupID ? 1f : 0f, false);
        }
    }

    /// <summary>
    /// Pauses every group.
    /// </summary>
    public void PauseAllGroupForRPS()
    {
        foreach (int tGroupID in new List<int>(Singleton<BattleCenter>.Ins.BattleTimeGroup.Keys))
        {
            SetGroupSpeed(tGroupID, 0f, false);
        }
    }

    /// <summary>
    /// Resumes every group. With an actor, only when that actor made the pause that holds now.
    /// </summary>
    public void ResumeAllGroupTimeForRPS(Actor iActor = null)
    {
        if (iActor != null && mPauseHolder != iActor)
        {
            return;
        }
        mPauseHolder = null;
        foreach (int tGroupID in new List<int>(Singleton<BattleCenter>.Ins.BattleTimeGroup.Keys))
        {
            SetGroupSpeed(tGroupID, 1f, false);
        }
    }

    /// <summary>
    /// Resumes one group. iKeepActorStill leaves the actor's own animator as it is (a frozen or stoned
    /// actor stays still while its group's time runs again).
    /// </summary>
    public void ResumeGroupTimeForRPS(int iGroupID, bool iKeepActorStill = false)
    {
        SetGroupSpeed(iGroupID, 1f, iKeepActorStill);
    }

    private void SetGroupSpeed(int iGroupID, float iSpeed, bool iKeepActorStill)
    {
        SWP_InternalTimedClass tGroup = mGroupSpeeds.Find(g => g.GroupID == iGroupID);
        if (tGroup == null)
        {
            mGroupSpeeds.Add(new SWP_InternalTimedClass(iGroupID, iSpeed));
        }
        else
        {
            tGroup.NewSpeed = iSpeed;
        }

        List<SWP_InternalTimedGameObject> tObjs;
        if (Singleton<BattleCenter>.Ins.BattleTimeGroup.TryGetValue(iGroupID, out tObjs) && tObjs != null)
        {
            foreach (SWP_InternalTimedGameObject tObj in tObjs)
            {
                // Objects destroyed since they joined the pool compare equal to null.
                if (tObj != null)
                {
                    tObj.SetSpeedPercent(iSpeed, iKeepActorStill);
                }
            }
        }
    }
}
