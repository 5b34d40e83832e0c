namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the social share and invite code screen.
    /// </summary>
    public enum SocialShare
    {
        social_title,// 社群分享
        social_description,// 社群分享可以連結到游戏外面，并把你标记为我们的用戶，參加社群分享赢取游戏幣。
        my_invite_code,// 我的專屬邀請碼
        invite_number_text,// 邀請人數
        share_invite,// 邀請
    }
}
