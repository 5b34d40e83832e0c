using UnityEngine;

/// <summary>
/// 存取角色身上的重要節點位置
/// </summary>
public class ActorRoots : MonoBehaviour
{
    /// <summary>
    /// 物件的腳下 Root 
    /// </summary>
    public Transform Main_Root;
    /// <summary>
    /// 角色身上的 Center Root
    /// </summary>
    public Transform Target_Root;
    /// <summary>
    /// 發射子彈的位置
    /// </summary>
    public Transform Bullet_Root;
    /// <summary>
    /// 角色的 Head Root
    /// </summary>
    public Transform Head_Root;
    /// <summary>
    /// 角色的 UI Root
    /// </summary>
    public Transform UI_Root;

    /// <summary>
    /// Phase colours default to black and the boss rim to red; set them per prefab in the
    /// Inspector.
    /// </summary>
    public Color Phase1_Color = Color.black;
    public Color Phase1_RimColor = Color.black;
    public Color Phase2_Color = Color.black;
    public Color Phase2_RimColor = Color.black;
    public Color Boss_RimColor = Color.red;
}
