namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the summoning screens. Each member's value is its position, so inserting above an
    /// existing key shifts every key after it.
    /// </summary>
    public enum DrawCardUI
    {
        drawcard_system,    // 召喚系統
        reward_preview,     // 獎勵率

        item_reward,        // 道具
        equip_reward,       // 裝備
        role_reward,        // 英雄

        //平台系
        drawbuy,            // 召喚確認
        drawbuyagain,

        //刷新系用語
        freedrawtimes,      // 免費N次
        freetimestip,       // 每日一次免費召喚

        //type錯誤提示用語
        actiontype_wrong_title,  // 卡池系統更新中
        actiontype_wrong_content,// 當前卡池活動已結束，請等多內容更新開啟新的卡池
        drawtype_wrong_title,    // 召喚失敗
        drawtype_wrong_content,  // 請選擇有效的召喚類型進行召喚
        
        conver_to_rolepiece,// 已擁有該角色碎片

        drawcard_bonus_tip,// 下次人氣提升機率
        draw_role_tip,// 角色召喚提示
        draw_equip_tip,// 武器召喚提示
        free_count_remain,// 剩餘次數
        free_count_current,// 每日剩餘免費次數

        bouns_draw_coin,// 獲得黃金
        bouns_draw_coin_for_draw,// 召喚額外獲得黃金

        /// <summary>
        /// Takes two arguments, a count as {0} and a reward as {1}.
        /// </summary>
        get_role_whole_for_times,// 成功召喚{0}次必定獲得{1}
        /// <summary>
        /// Its text uses only {1}, so callers must still pass a second argument or String.Format
        /// throws.
        /// </summary>
        get_role_shred_for_times,// 成功召喚{1}次可選擇角色:

        /// <summary>
        /// {0} is the percentage; the text adds the percent sign itself.
        /// </summary>
        probability_to_get,//{0}%機率得到
        countdown_time_to_free_draw,// 倒數免費召喚

        review,// 複習
        role_shred,// 角色碎片
        role_whole,// 全角色

        draw_Store,// 得到角色已死亡!將改獲得角色碎片!
        format_count_down, // 剩餘時間 00:00:00
        entire_role,       // 角色說明
        countdownTime_format, // 剩餘時間00:00:00
        get_activity_role,  // 限定角色
        activity_role,      // 活動角色
        activity_over,      // 活動結束
        drawmachineover,    // 轉蛋結束
        format_get_stone,   // 獲得 光芒碎片
        get,                // 獲得
        chanceList,			//機率提升清單
        loopDraw_Again,		//迴圈結束，重新轉蛋提示
        loopDraw_Confirm,   //迴圈確認
        got_something_wrong,// 武器新手10抽事件：請輸入濾過的名字
        got_magic_power,    // 武器新手10抽事件：得到魔力
        got_giant_power,    // 武器新手10抽事件：得到巨力
        drawmachineover_special,    // 轉蛋結束
    }
}
