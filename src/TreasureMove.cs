/*
 * Moves the object in fixed 8-unit steps toward a local target point and, once a step leaves it
 * farther away than the last frame, counts a battle reward and destroys itself.
 */
using UnityEngine;

public class TreasureMove : MonoBehaviour
{
    Vector3 target = new Vector3(-355, 280, 0);

    private float preDis;
    
    private float MoveSpeed = 8f;


    void Update()
    {
        var targetDis = Vector3.Distance(target, transform.localPosition);
        if (targetDis > preDis && preDis != 0)
        {
            Singleton<BattleCenter>.Ins.battleRewardCount++;
            Destroy(this.gameObject);
        }
        else
        {
            var dir = (target - transform.localPosition);
            transform.localPosition += dir / targetDis * MoveSpeed;
        }
        preDis = targetDis;
    }
}
