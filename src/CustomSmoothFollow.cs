using UnityEngine;

/// <summary>
/// The two battle camera presets the player chooses between (UIPreferecneModule.Battle_CameraSetting
/// 0 or 1), set on the battle camera prefab.
/// </summary>
public class CustomSmoothFollow : MonoBehaviour
{
    public CustomSmoothFollowMember Camera1_Setting = new CustomSmoothFollowMember();
    public CustomSmoothFollowMember Camera2_Setting = new CustomSmoothFollowMember();
}
