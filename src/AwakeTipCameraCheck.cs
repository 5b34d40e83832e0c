/*
 * On Awake, stores this object's RawImage texture in BattleCenter as the player-side awake tip
 * texture, or the enemy-side one when IsEnemy is set. Nothing is stored without a RawImage or a
 * BattleCenter instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwakeTipCameraCheck : MonoBehaviour
{
    public bool IsEnemy = false; // 是否為抓進去的 RT 是否為敵人端

    void Awake()
    {
        RawImage mRawImage = this.GetComponent<RawImage>();
        if (mRawImage != null && Singleton<BattleCenter>.Ins != null)
        {
            if (IsEnemy == false)
            {
                Singleton<BattleCenter>.Ins.AwakeTipTexture = mRawImage.texture;
            }
            else
            {
                Singleton<BattleCenter>.Ins.AwakeTipTexture_Enemy = mRawImage.texture;
            }
        }
    }
}
