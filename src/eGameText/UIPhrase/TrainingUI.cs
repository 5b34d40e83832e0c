namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the training room.
    /// </summary>
    public enum TrainingUI
    {
        tip_no_role_can_training,   // 尚未選擇角色
        tip_puppet_request_player_Lv,   // 玩家等級需求Lv.{0}
        /// <summary>
        /// Three slots for hours, minutes and seconds; {0:0} prints whole numbers with no padding,
        /// so 5 minutes shows as 5 rather than 05.
        /// </summary>
        form_countdown_time,        // 訓練完成時間{0:0}時{1:0}分{2:0}秒
        /// <summary>
        /// Three slots: player level, VIP level and recruit cost.
        /// </summary>
        form_unlock_Lv_Hv,          // 玩家等級到達Lv.{0} VIP到達{1}(募集消耗：{2}
        player_Lv,                  // Lv                   玩家功級
        unlock,                     // 開放
        hour,                       // 小時
        form_per_minute,            // {0}/分鐘
        form_training_type,         // {0}({1})
        gain_training_exp,          // 獲得訓練經驗
        complete_immediately,
        cant_accelerate,
        traning_room_list,          // 訓練場列表 在訓練地的各個人偶等級
        traning_completely,         // 訓練完成
        plz_choice_role,            // 請選擇隊員
        tip_accelerate_times,       // 減少加速訓練時間
        /// <summary>
        /// Two slots, remaining and total, so 2 and 5 give 2/5.
        /// </summary>
        remain_accelerate_times,     // 剩餘次數 {0}/{1}
        puppe_up,                   // 健身
        locked,                     // 未解鎖
        not_start_training,         // 未開始訓練
        remain_coundown_time,       // 訓練倒數
        puppet_lv,                  // 人偶等級
        puppet_exp,                 // 人偶經驗
        traning_get,                // 本次訓練獲得
        format_gain_exp_UI,         // n分鐘 + n經驗
        format_gain_exp_3D,         // + 訓練經驗 n
        format_fraction,            // n/n
        one_key_gain_exp,           // 快速選擇角色
        format_gain_exp_nextLv,     // 下一級含有+n經驗
        training_repeated,          // 已被選擇的隊員
        remain_to_canUse, vip_3_can_use,
    }
}
