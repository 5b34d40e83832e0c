// Stands in for the SWP time-scale plugin: its timed GameObject, with the project's own IsActor flag
// worked out from its callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scales the Animators of its object and children by the group speed, keeping each one's own speed
/// to give back on resume. An Animator below another timed object (a skill effect on its actor's root)
/// is that object's to scale.
/// </summary>
public class SWP_TimedGameObject : SWP_InternalTimedGameObject
{
    /// <summary>
    /// True on an actor's own model, whose animator a freeze or stone holds at 0.
    /// </summary>
    public bool IsActor;

    private readonly Dictionary<Animator, float> mOwnSpeeds = new Dictionary<Animator, float>();

    public override void SetSpeedPercent(float iSpeed, bool iKeepActorStill)
    {
        if (!(iKeepActorStill && IsActor) && iSpeed != fCurrentSpeedPercent)
        {
            foreach (Animator tAnimator in GetComponentsInChildren<Animator>(true))
            {
                if (NearestTimedObject(tAnimator.transform) != this)
                {
                    continue;
                }
                float tOwnSpeed;
                if (fCurrentSpeedPercent > 0f)
                {
                    tOwnSpeed = tAnimator.speed / fCurrentSpeedPercent;
                }
                else if (!mOwnSpeeds.TryGetValue(tAnimator, out tOwnSpeed))
                {
                    tOwnSpeed = tAnimator.speed;
                }
                mOwnSpeeds[tAnimator] = tOwnSpeed;
                tAnimator.speed = tOwnSpeed * iSpeed;
            }
        }
        base.SetSpeedPercent(iSpeed, iKeepActorStill);
    }

    /// <summary>
    /// Removed (a skill effect put back in its actor's pool), it scales its Animators no more: a paused
    /// one gets its own speed back, so that the effect plays when it is taken again.
    /// </summary>
    private void OnDestroy()
    {
        if (fCurrentSpeedPercent != 1f)
        {
            foreach (KeyValuePair<Animator, float> tOwn in mOwnSpeeds)
            {
                if (tOwn.Key != null)
                {
                    tOwn.Key.speed = tOwn.Value;
                }
            }
        }
    }

    private static SWP_TimedGameObject NearestTimedObject(Transform iTransform)
    {
        for (Transform t = iTransform; t != null; t = t.parent)
        {
            SWP_TimedGameObject tTimed = t.GetComponent<SWP_TimedGameObject>();
            if (tTimed != null)
            {
                return tTimed;
            }
        }
        return null;
    }
}
