using UnityEngine;

public class PathObjForDisplayNpc : MonoBehaviour
{
    //使用注意 這裡一定是 5 個物件 ,為什 為什麼 5個 因為佈陣陣型 5個 : 中 上下 前後

    //NPC 戰鬥開始時的排列位置
    public BattleFormation[] NpcDisplayPos;
}
