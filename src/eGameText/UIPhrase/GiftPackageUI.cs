/*
 * Names the text keys for the gift package screens. Each member takes an implicit int from 0 in
 * declaration order, and the comment above most keys gives the phrase it stands for.
 */
namespace eGameText.UIPhrase
{
    public enum GiftPackageUI
    {
        // 活動剩餘次數
        format_can_buy_count,

        // 已擁有該等級禮包
        have_been_bought,

        // 已達到購買該禮包上限
        tip_limit_times_to_buy,

        // 剩餘{0}天
        format_remain_days,

        // 需求VIP{0}
        format_need_vip_lv,

        // 需求人物等級{0}
        format_need_player_lv,

        // 活動期間: 2015年1/2019:59:59
        format_gift_package_activity_time,

        // 確認購買該禮包
        tip_sure_to_buy_gift_package,

        // 購買禮包
        buy_gift_package,

        // VIP還需要{0}「英靈」達到{1}成長贈禮
        tip_format_need_vip_lv,

        // 您不在需求角色等級階段
        tip_format_need_player_lv,

        // 禮包購買時間已截止
        tip_out_gift_package_activity_time,

        // 該禮包剩餘購買次數不足，無法購買
        tip_remain_count_not_enough_to_buy,
        
        // 矩陣地圖上的描述：有N種、有N項、
        package_content,

        // 剩餘天數倒數計時
        time_count,
        
        homeBtnName,
        timeup,
        close,
        
        buyone,//一次購入
        push_gift_package,//推薦優惠禮包
        choiceone,//請選擇禮包種類
        /// <summary>
        /// These four keys share one line but still number on from the list: format_lv_condition is
        /// 21 and tip_reject_current_vip_lv is 24.
        /// </summary>
        format_lv_condition, format_vip_condition, tip_reject_current_player_lv, tip_reject_current_vip_lv,
    }
}
