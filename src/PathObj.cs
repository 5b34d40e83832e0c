/*
 * Scene root for a path stage that holds its fighting range, respawn and call-friend points, and
 * hero and NPC formations, and draws gizmo icons for the three points.
 */
using UnityEngine;

/// <summary>
/// 放在 Scene 上的物件最上層物件
/// </summary>
public class PathObj : MonoBehaviour {
    /// <summary>
    /// 戰鬥範圍 (結論就是戰鬥邊緣的限制)
    /// </summary>
    public GameObject FightingRange;
    // 路徑點小怪的復活點
    public Transform ReLifePoint_Player;
    // 呼叫小夥伴的原點
    public Transform CallFriendPoint;
    // 路徑點小怪的復活點
    public Transform ReLifePoint_Enemy;
    // Hero 隊伍的排列位置
    public BattleFormation CreatPoints;
    // NPC 隊伍的排列位置
    public BattleFormation NPCCreatPoints;

    // 是否要顯示 Gizmos ?
    public bool AlwayShow;

    private void OnDrawGizmos()
    {
        // With AlwayShow set, icons draw on every gizmo pass; otherwise they only appear through
        // OnDrawGizmosSelected.
        if (AlwayShow == true)
        {
            // Each point is optional; unassigned transforms are skipped, so a path without, say, a
            // call-friend point simply draws no icon for it.
            if (ReLifePoint_Player)
            {
                Gizmos.DrawIcon(ReLifePoint_Player.position, "reborn_hero_gizmos", false);
            }
            if (CallFriendPoint)
            {
                Gizmos.DrawIcon(CallFriendPoint.position, "friend_gizmos", false);
            }
            if (ReLifePoint_Enemy)
            {
                Gizmos.DrawIcon(ReLifePoint_Enemy.position, "reborn_enemy_gizmos", false);
            }
        }
    }
    void OnDrawGizmosSelected() {
        if (ReLifePoint_Player)
        {
            Gizmos.DrawIcon(ReLifePoint_Player.position, "reborn_hero_gizmos", false);
        }
        if (CallFriendPoint)
        {
            Gizmos.DrawIcon(CallFriendPoint.position, "friend_gizmos", false);
        }
        if (ReLifePoint_Enemy)
        {
            Gizmos.DrawIcon(ReLifePoint_Enemy.position, "reborn_enemy_gizmos", false);
        }

    }

}
