using UnityEngine;

namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the dragon treasure exchange screens. Values follow declaration order, so appending
    /// is the only change that keeps existing numbers stable.
    /// </summary>
    public enum DragonTreasure
    {
        contribution,// 累積貢獻值
        activity_date,// 日期
        get_limit,// 每次兌換上限
        time_activity,// 轉蛋期間
        time_count,// 剩餘時間
        contribution_my,// 我的貢獻值
        coin_exchange,// 使用金幣兌換
        reward,// 累積貢獻值獎勵
        exchange_item,// 兌換物品
        exchange_reward,// 兌換獎勵
        exchange,// 兌換
        refresh_count,// 當日免費刷新
        refresh_get,// 刷新卡片
        refresh,// 刷新
        all_reward,// 活動獎勵內容
        rank_ontime,// 即時排名
        rank_reward,// 排行獎勵
        all_limit,// 累計兌換次數
        exchange_time,// 兌換剩餘
        all_reward_value,// 累積貢獻值
        rank,// 名次
        rank_icon,// 排行玩家
        name,// 名稱
        tip,// 活動說明
        update_tip,// 取得新的兌換次數，正在兌換後續項目
        reward_send,// 獎勵已發送至郵件
        tip_talk,// 對話
        activity_time_count,// 領獎倒數
        all_receive,// 已派發獎勵
        activity_time_out,// 領取期間截止
        promo_tip,// 推廣圖示特效：指引提示
        checkExchange,// 確認兌換次數達到上限提示
        reward_get,// 可領取獎勵提示
    }
}
