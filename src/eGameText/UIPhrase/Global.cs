using System;

namespace eGameText.UIPhrase
{
    /// <summary>
    /// Shared keys used across many screens. With this many members, adding anywhere but the end
    /// renumbers a long tail of keys.
    /// </summary>
    public enum Global
    {
        // 聊天室等公用
        lv_text,
        colon,              // :
        dot,                // .

        //=================
        // 戰力介面用
        Slash,              // / 
        fight_Power,        // 戰力
        fraction,           // 分數  
        vip_text,           // VIP
        
        // 倍數
        multiply,           // x
        multiplyOne,        // {0}倍
        
        // 時間用
        date_text,          // 日
        time_text,          // 時

        //關卡模式
        general_Mode,       // 一般關卡
        subsist_Mode,       // 無盡關卡
        fight_Num,          // 戰鬥力  
        
        //職業
        Jop_text,           // 職業
        Confirm_text,       // 確定
        Cancel_text,        // 取消

        // 數字簡寫       
        max_text,           // 已滿
        /// <summary>
        /// Both plus keys hold the same +{0} pattern, so either gives "+5" for 5.
        /// </summary>
        plus_text,          // +{0}
        plusOne_text,       // +{0}

        //功用
        delete,             // 刪除

        // 行列，格數
        rang,

        //=================
        diamond,                           //鑽石
        coin,                             //{0}金幣
        free,                           //{0}免費

        // 道具類型
        equip,                 

        hero,
        skill,
        qualityup,
        item,
        //=======================
        // 一般迷用語
        level_not_enough,           // 等級未達
        open, 

        close,                          //關閉
        
        battle_value,//戰前面板_戰前數值 
        fighting_power,//戰力
        one_btn,//一鍵生成
        ninety_nine,
        
        // 幣值格式
        money_format,
        money_type_usd,

        // %
        percent,

        // 數名次
        ranking,
        ranking_outside,        // 數名次
        ranking_range,            // 數名次

        // 無名次
        no_ranking,
        
        // 購買次數不足
        times_not_enough,
        
        // +減
        minus,              // -{0}

        // 戰鬥片面出現的倒讀時間
        BattleTimeFormat,   // {00}:{00}
        BattleMiniTimeFormat,   // 00:00:00
        
        buy,//購入

        exp,// 經驗

        //戰鬥日誌=============
        online,             // 加入戰鬥
        before_x_minutes,//({0}分前)
        before_x_hours,//({0}時前)
        before_x_days,//({0}日前)
        before_one_month,//(約1個月前)
        x_month_y_day,//({0}月{1}日)
        /// <summary>
        /// Five slots in year, month, day, hour, minute order.
        /// </summary>
        journal_time_format,//{0}年{1}月{2}日{3}時{4}分
        rank,
        quality,//品質

        // 能量
        energy_max_colon,   // 活動體力最大值:
        energy_old_colon,   // 活動體力最大值:
        energy_new_colon,   // 活動體力最大值:

        gem,//寶石
        
        //=============뒤 구문은 char 타입으로 접근해야함
        PhyDmgSingle,
        MagDmgSingle,
        commaSingle,

        chat,//聊天

        // 系統推薦戰力
        suggestPower,
        
        attributeType_None,
		sexType_Male,
		sexType_Female,
		attributeType_Patk,
		attributeType_Matk,

        // 點擊任意處
        click_Anywhere,

        // 分支
        Branches,

        // 金幣不足
        coin_not_enough,

        // %02dm:%02ds
        formt_countdown_time,

        experience,

        //重置
        reset,

        atkRange_1,
        atkRange_2,
        atkRange_3,
        atkRange_4,


        //성공
        fight_Spell,

        //소멸
        fight_Counter,

        //견디기
        fight_HoldOn,

        //日、月、火、水、木、金、土
        dayTime,
        //暴擊暴
        cri,

        //hp格檔
        block,

        // 迴避
        miss,

        //комбо
        combo,

        //戰鬥數字 格檔
        battleNumberFram,
        battleNumberBlockFran,

        //---
        dashdash,

        plus_exp,

        none,

        //排序 遞增/遞減
        sort_rise,//排序的遞增
        sort_descend,//排序的遞減

        // 荊棘
        fight_Thorn,

        Filter_Sex,
        Filter_Attrubute,
        Filter_Hero,
        Filter_AtkType,
        Filter_Hero_Hero,
        Filter_Hero_NotHero,
        Filter_AtkType_Tank,
        Filter_AtkType_Sup,
        Filter_AtkType_Melee,
        Filter_AtkType_Target,
        Filter_AtkType_Range,

        // 時間詳細 (基礎戰說明)
        time_detail,

        // 購買次數
        buyTimes,

        // 傳奇
        legend,

        // 史詩
        epic,

        // 稀有
        rare,

        // 優秀
        great,

        // 平凡
        general,

        // 換行
        line_feed,



        // 增加 {0}%
        format_plus_percent,

        // 減少 {0}%
        format_minus_percent,

        // 增加 +0
        format_param_zero,

        // 增加 -1秒
        format_time_minus_sec,

        // -
        dash,

        // 抗性
        resistance,

        // (原本)+{0}
        format_origin_gain,

        // (原本{0})
        format_origin,



        infinity_format,
        format_focus,


        Filter_Ele,
        goto_banner,
        filter_all,
        fraction2,
        fraction3,
        Filter_UseSkillType,
        Filter_UST_Interup,
        Filter_UST_StartCombo,
        Filter_UST_EndCombo,

        tomorrow,
        two_day_later,
        three_day_later,

        /// <summary>
        /// The {0:0.#} format keeps at most one decimal place, so 1.25 shows as 1.3 and 2.0 as 2.
        /// </summary>
        format_recover_energy,  // {0:0.#}小時

        /// <summary>
        /// Written as printf style %.2f rather than a .NET {0} slot, so String.Format leaves it
        /// unchanged.
        /// </summary>
        format_sec,          // %.2f秒

        player_lv,          // "Lv{0}"
        first_team_fight_power, // 我的最佳戰鬥力({0})
        first_team,             // 我的最佳隊伍({0})

        format_board_tip, //「{0}」※需指派「{1}」執行
        received,               // 已領取
        receive,                // 領取
        today_not_show,         // 今日不再顯示
        
        /// <summary>
        /// {0} receives the input field's character limit.
        /// </summary>
        format_str_too_long,    // String.Format("最多{0}字", editer.characterLimit);
        format_bracket,         // String.Format("({0})", 內容)

        format_dont_own, // {0}不擁有
        can_ues_time, 						// 可用時間: 
        goto_,
        exit,                   // 離開
        new_tip,                //新的
        player_info,            //個人資訊

        JPMoneyUseType,         //日本指定幣值
        /// <summary>
        /// Two slots, so 3 and 7 give 3-7.
        /// </summary>
        format_between_dash, // {0}-{1}

        /// <summary>
        /// {0} is the reset hour, so 5 gives 5:00.
        /// </summary>
        reset_count_time,           // 每天{0}:00重置

        format_append_word,         //後{0}    // ex) 後起24 小時
        energy,
        benefit,
        unbenefit,
        format_free,
        user_law,
        privacy_law,
        format_lv, format_vip, Plus_number_text, Minus_number_text, receive_completed, Percnetage, Value, PercnetageWithPlus, ValueWithPlus,
        WEAPON_JOB_BONUS_PLUS, WEAPON_JOB_BONUS_MINUS, _118, _19, format_levelin_giftpackaage, format_vip_in_giftpackage,
    }
}
