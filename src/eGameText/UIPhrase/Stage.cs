namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for stage selection, sweeps and stage results.
    /// </summary>
    public enum Stage
    {
        sweep_count,                     //可掃蕩次數
        sweep_count_title,
        star,

        sweep_count_not_enough,
        extra_reward,
        sweep_again,
        sweep_energy_not_enough,

        daily_Team_condition,
        daily_time_condition,

        // 副本種類名稱
        SECTION,
        AREA,
        DAILY,

        today_total,                //今日通關次數
        level_lock,                 //鎖定等級
        level_lock_detail,         //未滿足等級條件

        level_get_time,             //挑戰次數
        day_get_time,               //副本挑戰次數

        // 關卡掉落種類
        drop_text,
        /// <summary>
        /// One drop label per weekday; special_Sat and special_Sun come later and sit beside the
        /// combined weekend key.
        /// </summary>
        special_Mon,
        special_Tue,
        special_Wed,
        special_Thu,
        special_Fri,
        special_SatSun,
        special_None,

        //關卡 尚未完成
        level_lock_section,

        special_Sat,
        special_Sun,

        //關卡-每日能挑戰
        dailyCanRecive,         //次數是否能挑戰提示

        // 難易度
        easy,
        normal,
        hard,
        newSection,
        tip_new,
        special_title,//特殊副本標題
        activity_reset_time,//重置時間
        activity_empty,// 请稍后再试
        activity_running_title,  // 當前活動
        activity_area_condition,// 當前區域全通關
        activity_area_spend_time,// 估计通關秒数
        daily_noCountPlay,// 沒有挑戰次數
        activity_noCountPlay,// 沒有挑戰次數
        prepareAutoBattle,//自動挑戰
        prepareAutoBattleTime,// 沒有挑戰次數
        reward_pass,//關卡獎勵
        leader,             //隊長

        get_reward,             //獲得獎勵
        advise,                 //推薦戰力
        next,                   //下個關卡

        // 전투 결과
        get_item,                   // 獲得道具
        get_exp,                    // 獲得經驗
        get_rank,                   // 排名獎勵
        teamstates,                 // 隊伍狀態

        tip_guide,
        sweep_over,                 // 掃蕩完成

        // 副本 說明--
        drop_info,                  // 掉落物
        

        // "{1}天{0}:{2}"
        format_stage_server_time,

        // Tip 珍貴
        drop_rarely,

        // 可挑戰該怪物的說明
        tip_what_is_pursuit,
        
        // {0} - {1}
        enemy_strength,
        sweep_need_key, sweep_need, title_key_get_max, title_material_get_max,
    }
}
