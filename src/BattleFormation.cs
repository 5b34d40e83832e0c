/*
 * Scene root holding formation slot transforms and drawing numbered gizmo icons on them, always
 * when AlwayShow is set and otherwise only while selected.
 */
using UnityEngine;

/// <summary>
/// 放在 Scene 上的物件最上層物件
/// </summary>
public class BattleFormation : MonoBehaviour {
    public enum TeamType {
        hero=0 ,enemy=1 ,npc=2
    }

    // 放在 Scene 上的物件最上層物件的 子物件放上 Actor時會被角色吸去Position
    public Transform[] Points;

    // 是否要顯示 Gizmos ?
    public bool AlwayShow;
    public TeamType TypeForEditor;


    private void OnDrawGizmos()
    {
        if (AlwayShow == true)
        {
            for (int i = 0; i < Points.Length; i++)
            {
                // Icon names are built from team, 1-based slot number and suffix, e.g. enemy slot
                // index 0 gives enemy_1_gizmos.
                Gizmos.DrawIcon(Points[i].position, TypeForEditor.ToString() + "_" + (i + 1).ToString() + "_gizmos", false);
            }
        }
    }
    void OnDrawGizmosSelected()
    {
        for (int i = 0; i < Points.Length; i++)
        {
            Gizmos.DrawIcon(Points[i].position, TypeForEditor.ToString() + "_" + (i + 1).ToString() + "_gizmos", false);
        }
    }

}
