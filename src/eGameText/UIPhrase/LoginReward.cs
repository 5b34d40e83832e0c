namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for daily, three-day and seven-day login rewards.
    /// </summary>
    public enum LoginReward
    {
        //Days
        content_title_days, // 單日登入奬勵
        content_title, // 12月成長獎勵

        //3day
        content_threedays_title, // 3日登入奬勵
        content_threedays,       // 輕鬆成長獎勵

        //7day
        content_sevendays_title, // 7日登入奬勵
        content_sevendays,       // 強力成長獎勵

        content_role,
        day_title,    //"{0}日"

        // 顯示時間
        content_time,
        content_day,

        // 該槽舍尚未開放
        stage_close,
    }
}
