using System;

/// <summary>
/// One battle camera preset; BattleCameraCtrl copies it onto the SmoothFollow of the battle camera.
/// </summary>
[Serializable]
public class CustomSmoothFollowMember
{
    public float distance;
    public float distanceMin;
    public float distanceMax;
    public float height;
    public float heightMin;
    public float heightMax;
    public float heightDamping;
    public float MaxFOV;
    public float MinFOV;
    public float UnitFOV;
    public float ChangeAreaFOV;
    public float CameraZoomInSpeed;
    public float SkillTargetFOV;
    public bool canDragRotation;
}
