// Stands in for the SWP time-scale plugin: its timed GameObject, with the project's own IsActor flag
// worked out from its callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scales the Animators of its object and children by the group speed, keeping each one's own speed
/// to give back on resume.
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
}
