namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for short failure and confirmation toasts.
    /// </summary>
    public enum HintTip
    {
        tip_sth_failure,    // 失敗
        tip_diamond_failure, //  鑽石不足
        tip_coin_failure, // "金幣不足"
        tip_text_failure, // 輸入的文字含有不允許的關鍵字
        tip_text_overstep,
        tip_text_cant_overstep,
        tip_input_keyword,
        tip_previous_LV_unlocked,   // 之前的關卡尚未攻破
        tip_no_keying,
        tip_at_least_sell_one,
        tip_cant_receive,
        tip_copy_invate_code,
        tip_app_quit,           // 確定要離開遊戲嗎？
        tip_user_cancel,			//closeExit  사용자 취소
		tip_ad_load_fail,			//광고를 불러오는 도중 문제가 발생했습니다.

    }
}
