using UnityEngine;


/// <summary>
/// 傭兵列表內 傭兵資料顯示
/// </summary>
public class EatFriendData
{
    #region Property

    /// <summary>
    /// 傭兵列表中_玩家ID
    /// </summary>
    public int playerID { get; private set; }

    /// <summary>
    /// 傭兵列表中_列表index
    /// </summary>
    public int iScrollIdx { get; private set; }

    /// <summary>
    /// 傭兵列表中_ICON物件名稱
    /// </summary>
    public string iIconObjName { get; private set; }

    /// <summary>
    /// 傭兵列表中_選取狀態
    /// </summary>
    public bool iSelectState { get; set; } 

    #endregion

    #region Secret function

    /// <summary>
    /// 傭兵列表中_資料初始化
    /// </summary>
    /// <param name="playerID"></param>
    public EatFriendData(int playerID, int iScrollIdx, string iIconObjName, bool iSelectState)
    {
        // Every field is fixed at construction except iSelectState, which stays publicly settable
        // so the list can toggle selection in place.
        this.playerID = playerID;
        this.iScrollIdx = iScrollIdx;
        this.iIconObjName = iIconObjName;
        this.iSelectState = iSelectState;
    }

    #endregion
}
