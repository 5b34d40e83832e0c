namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the friend list, requests and invitation codes.
    /// </summary>
    public enum FriendUI
    {
        // 好友UI
        search,             // 隊伍查詢
        have_been_apply,    // 已加入
        delelet_friend,     // 刪除好友
        confirm_delelet,     // 確認刪除

        // 基本字串
        friend_list,        // 朋友列表
        no_any_friends,     // 沒有任何朋友
        no_any_request,     // 沒有任何好友請求
        no_any_apply,       // 沒有任何好友請求

        // 提示
        tip_no_apply,       // 無此好友申請
        tip_cancel_apply,   // 請求已撤銷
        tip_sb_response,    // 某人已回應
        tip_have_been_applied,   // 已向某人發出邀請
        tip_have_been_cancelled,   // 已向某人取消邀請
        tip_limit_receive,    //此好友每天只能接受5名
        
        // 按鈕字串
        refuse,             // 拒絕
        agree,              // 加為好友
        Invitation_title,   // 邀請碼領獎
        Invitation_tip_user,// 提示: 輸入您好友的邀請碼
        Invitation_share,   // 分享
        Invitation_tip_enter,   // 兌換碼
        Invitation_enter,           // 輸入
        tip_have_bound_invite_code, //你已經綁定過邀請碼，每人只能綁定一次，快找你的朋友一起體驗遊戲吧！
        list_friend,        //列表
        application,        //申請
        recommend,          //推薦
        search_players,     //查詢好友
        wait,//等待
        tip_gain_receive_reset,//獲得贈送機會已重置，請下次再領取
        gift,//贈送
        receive,//領取
        apply,//申請
        cancel_apply,//取消
        allsend,//全部贈送
        all_receive,//全部領取
        name_search,//暱稱查詢
        enter_name_search,//輸入玩家名字
        invitation_search,//輸入邀請碼兌換
        enter_invitation_search,//先輸入邀請碼

        research,//重新查找
    }
}
