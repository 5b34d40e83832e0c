using UnityEngine;

/// <summary>
/// On the opening camera move of a battle ("BattleRoomInCamera"). The move ends with the animation
/// event CameraRoomInOver, or sooner when BattleCenter skips it on a key press: the move's camera is
/// hidden and the battle starts.
/// </summary>
public class RoomInCameraCtrl : MonoBehaviour
{
    public void CameraRoomInOver()
    {
        // Only the first call counts: the event may still come after a skip.
        if (!gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
        Singleton<BattleCenter>.Ins.ChangeBattleState(BattleState.StartBattle);
    }
}
