namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the goddess wish pool event.
    /// </summary>
    public enum GoddessWishPool
    {
        wish_reward,// 許願獎勵
        wish_count_down, // 許願倒數
        wish_last_day, // 剩餘天數{0}天
        message,// 活動說明
        best_reward,// 最高獎勵為
        last_chance,// 最後機會
        wish,// 許願

        wish_title,// 祈願確認，
        wish_error_title,// 許願失敗
        wish_error_message,// 是否使用 x20 2000鑽石許願？
        wish_error_finished,// 已達最大次數
        wish_error_not_enough,// 道具數量不足
        wish_error_empty,// 道具未選擇
        wish_last_day_only,// 以上為本日可能獲得之獎勵，請點選p製作道具 進行祈願。
        wish_last_time,// 最後一次祈願機會。

        wished,// 祈願完成
    }
}
