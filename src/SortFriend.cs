using System.Collections.Generic;
using com.teldatia.game.protobuf;

/// <summary>
/// Comparer for FriendClass lists; a and b are dereferenced without checks, so null entries throw.
/// </summary>
public class SortFriend : IComparer<FriendClass>
{
    #region Secret function

    /// <summary>
    /// 好友列表排序
    /// V > Lv > 時間
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public int Compare(FriendClass a, FriendClass b)
    {
        // Sorts descending: higher VIP first, then higher player level, then the most recent
        // last_login_time first.
        if (a.vip_lv > b.vip_lv)
            return -1;
        if (a.vip_lv < b.vip_lv)
            return 1;
        if (a.player_lv > b.player_lv)
            return -1;
        if (a.player_lv < b.player_lv)
            return 1;
        // Returns 0 when all keys are equal; List.Sort may then
        // order ties arbitrarily.
        if (a.last_login_time > b.last_login_time)
            return -1;
        else if (a.last_login_time < b.last_login_time)
            return 1;
        else
            return 0;
    }

    #endregion
}
