// Stands in for the SWP time-scale plugin: the base of its timed objects, with the project's own fields
// (ControllerGroupID, TimeGroupController set by ActorController) worked out from their callers.
using UnityEngine;

/// <summary>
/// An object whose speed its time group sets: the group's controller calls SetSpeedPercent.
/// </summary>
public class SWP_InternalTimedGameObject : MonoBehaviour
{
    public int ControllerGroupID;
    public SWP_TimeGroupController TimeGroupController;

    /// <summary>
    /// The group speed now applied: 1 is normal speed, 0 is paused.
    /// </summary>
    public float fCurrentSpeedPercent = 1f;

    protected virtual void Start()
    {
        // The group and controller are set after AddComponent, so the group's speed is taken up here
        // (an object made while its group is paused starts paused).
        if (TimeGroupController != null)
        {
            SetSpeedPercent(TimeGroupController.GetGroupSpeed(ControllerGroupID), false);
        }
    }

    public virtual void SetSpeedPercent(float iSpeed, bool iKeepActorStill)
    {
        fCurrentSpeedPercent = iSpeed;
    }
}
