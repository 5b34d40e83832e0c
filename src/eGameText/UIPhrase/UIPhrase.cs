/*
 * Declares twenty-one enums of phrase identifiers, each member carrying an implicit int counted
 * from 0 in declaration order. The enums hold no state, have no methods, and share nothing besides
 * the namespace. Each enum is its own scope, so the same name can appear in several of them, as
 * sell does in Backpack and AstrolabeUI. References therefore have to be qualified by the enum
 * name, and same-named members generally have different values and different types.
 */
using UnityEngine;

namespace eGameText.UIPhrase
{   
	/// <summary>
	/// Eleven members, 0 to 10. SKJilTalk_1 to SKJilTalk_5 are 1 to 5 and SKAnTalk_1 to SKAnTalk_5
	/// are 6 to 10. The suffix digit is therefore not the value: SKAnTalk_3 is 8.
	/// </summary>
	public enum AI
	{
		ai_test,    
        SKJilTalk_1,
		SKJilTalk_2,
		SKJilTalk_3,
		SKJilTalk_4,
		SKJilTalk_5,
		SKAnTalk_1,
		SKAnTalk_2,
		SKAnTalk_3,
		SKAnTalk_4,
		SKAnTalk_5
	}

	/// <summary>
	/// 59 members, 0 to 58, so a member's value is its offset from game_version. For example, high,
	/// middle and low are 25, 26 and 27, and on and off are 30 and 31. The trailing comma after
	/// is_re_login_text lets a member be appended without editing that line.
	/// </summary>
	public enum AccountUI
	{
		game_version,
		no_alliance,
		player_info,
		system_settings,
        set_teamleader,
		battle_power,
		invite_code,
		showoff_text,
		game_music,
		game_sound,
		gift_code,
		services,
		game_protocal,
		change_player_name,
		game_Q_A,
        re_login,
		now_login,
		tip_day,
		bind,
		bind_first,
		bc,
		quality,
        exchangeCode,
        language,
		tip_exchangeCode,
		high,
		middle,
		low,
		copy,
		tip_keyin,
		on,
		off,
		subscriptionInfo,
		rule_teaching,
		show_social_Icon,
		CB_IAP_restore,
		join_line_at,				//顯示Line官方訊息
		join_right_now,						//顯示立即加入按鈕上的加入字
		show_my_social_Icon,
		replay,
		btn_other,
		btn_accountLink,
		join_code,						//加入按鈕上的加入
		join_title,						//綁定成功滑出來的Title
		enter_password,					//輸入密碼的提示
		password_rules,					//密碼規則
		login,							//重新登入按鈕上的登入
		help,
		join_success,					//綁定成功
		id,
		password,
		join_message,
		join_failed,
		join_failed_message,
		activity_btn,
        diamondInfo,
        op_animation,
        join_ig_text,
        is_re_login_text,
	}
    /// <summary>
    /// not_Medal is 0, which makes it default(AchievmentMedal). A field or array element of this
    /// type that was never assigned therefore reads as not_Medal.
    /// </summary>
    public enum AchievmentMedal
    {
        not_Medal,                      // 還沒有配戴勲章
        not_has_the_Medal,              // 還沒有取得該勲章
        Medal_IsUse,                    // 勲章已經被配戴的提示語
        ACHIEVEMENT,                    // 成就勲章上的小標題
        content,                        // 勲章取得條件的介紹
    }

	/// <summary>
	/// Five members, 0 to 4, with fb_share last at 4. everyday_deposit is the default value.
	/// </summary>
	public enum Activity
	{
		everyday_deposit,                   // 每日累儲
		everyday_consume,				    // 每日累花
		accumulate_deposit,					// 額外累儲
		accumulate_consume,				    // 額外累花
		fb_share,				            // 分享有禮
	}

    /// <summary>
    /// hv_level_require is the only member and is 0, the same as default(AllianceBox). Casting any
    /// other int to this type still compiles but yields an unnamed value for which Enum.IsDefined
    /// returns false.
    /// </summary>
    public enum AllianceBox
    {
        hv_level_require,
    }

	/// <summary>
	/// 38 members, 0 to 37, with shred last. The three format_use members sit together at 26, 27
	/// and 28, so adding a member before them renumbers all three.
	/// </summary>
	public enum Backpack
	{
		functional_item,
		streng_item,
		meteral_item,
		gemstone,
		item_name,
		selectfromleft,
		batchsell,
		sell,
		item_amount,
		use,
		open,
		combine,
		combinebook,
		sell_item,
		gain_money,
		item_info_title,
		Pack,
		combine_equip,
		get_item_way,
		item_describe,	
		sell_amount,
		sell_gain,
		gain_after_expense,
		gain_combine_equip,
		combine_item,
		gain_combine_item,		
		format_use,
		format_use_name,
		format_use_confirm,
		limit,
		sell_total_get,
		own,
		tip_repeat_gain_role,
        select_open_reward,
        not_select,
        select_one,
        compose_book,
        shred,
	}

    /// <summary>
    /// Seven members. continue_fight, restart_fight and exit_fight are 3, 4 and 5, and pause is 6.
    /// </summary>
    public enum BattleEffectUI
    {
        interrupt_success,
        mine_attack_target,
        enemy_attack_target,
        continue_fight,
        restart_fight,
        exit_fight,
        pause,
    }

    /// <summary>
    /// The largest list in the document: 110 members, 0 to 109. Most members sit one per line, so a
    /// member's value is its position in that list counted from zero.
    /// </summary>
    public enum AllianceUI
    {
        rise_manager,
        rise_vice_manager,
        reduse_member,
        expel_alliance,
        modify_board,
        send,
        text_max_count,
        apply_condition,
        examine,
        auto_examine,
        ban_examine,
        sth_level,
        introdution_rule,
        leave_alliance,
        dismiss_alliance,
        dismiss_tip,
        rename_alliance,
        alliance_letter,
        letter_content,
        letter_length,
        manager,
        vice_manager,
        member,
        format_require_lv,
        alliance_name_length,
        not_join_alliance_yet,
        tip_alliance_name_overstep,
        tip_alliance_name,
        tip_donate_failure,
        condition,
        decarelative,
        scope,
        name_leader,
        badge,
        format_scope,
        format_recruit,
        donate,
        format_donate,
        exp,
        contribution,
        aggregate_contribution,
        vocation,
        format_send_player,
        receive,
        format_remain_time,
        format_remain_send_count,
        tip_cant_send_box,
        send_box_to_gain,
        send_box,
        one_key_receive,
        tip_click_empty_to_mine,
        send_invition,
        open_pit_chest,
        format_time_for_pit_chest,
        format_count_pit,
        create_alliance,
        auto_apply_alliance,
        alliance_sid,
        rank,
        announce,
        recruit_setting,
        title_announce_board,
        title_lobby,
        title_donate,
        title_battle,
        title_rank,
        title_store,
        title_mine_pit,
        title_box,
        recruit_limit_lv,
        into_join,
        into_search,
        tip_not_full_member,
        agree,
        reject,
        format_tip_need_hv,
        tip_send_msg_to_channel,
        tip_add_mining_pit,                 // 新增項目提示
        tip_promote_gain_grand_object,
        page_base_info,
        page_member,
        page_examine,
        page_log,
        alliance,
        tip_change_badge_by_manager,        // 老幹部改變名稱時的提示
        tip_not_in_mining_pit_list,         // 開啟礦坑位置時的提示
        page_contribution,
        page_rank,
        catalog_sum_exp,
        upgrade_info,
        lv,
        members,
        times_pit,
        one_key_agree,
        one_key_reject,                     // 一鍵拒絕
        tip_not_receive_pit_reward,         // 礦坑未有寶箱幫你能發送時
        name_search,
        search_name,
        research,
        search,
        create_require,
        create_cost,
        browse,
        apply,
        cancel_apply,
        pit_count_promote,
        reset_pit_count,
        alter,
        /// <summary>
        /// Two members declared on one line still take consecutive values, just as on separate
        /// lines: tip_bring_more_teammate is 108 and tip_click_to_mine is 109.
        /// </summary>
        tip_bring_more_teammate, tip_click_to_mine,
    }

    /// <summary>
    /// Three members, 0 to 2. The upper-case AREAN is simply another identifier and gets 0 like any
    /// first member.
    /// </summary>
    public enum AreanUI
    {
        AREAN,                        // PVP標題
        pvp_introduce,                // PVP排行簡介
        world_battle_introduce,       // 世界頭目簡介
    }

    /// <summary>
    /// 20 members, 0 to 19. sell here is 3, while Backpack.sell is 7. The two are different types,
    /// so comparing or mixing them needs an explicit cast, and even then their numbers do not
    /// match.
    /// </summary>
    public enum AstrolabeUI
    {
        launching,
        unlocked,
        locked,
        sell,
        astrolabe_LV_unlocked,
        evolution_done,
        gem_replaced,
        gem_overflow_exp,
        replaced,
        gem_unloaded,
        cost_unloaded,
        tip_sell_limit,
        tip_not_sell_gem,
        tip_gem_had_grown,
        tip_not_select_gem,
        tip_not_tone_gem,
        tip_not_stuff_gem,
        tip_not_evolution_gem,
        tip_strength_limit,
        tip_gem_lay_limit,
    }

    /// <summary>
    /// 18 members, 0 to 17, running from Last_Login_Time to BBQ_TITLE.
    /// </summary>
    public enum BBQ
    {
        Last_Login_Time,
        NO_Friend,
        Not_Your_Friend,
        Not_Invite,
        Is_Eated,
        Eat_Time_Over,
        Invite_The_Same_Friend,
        Get_Energy,
        Extra_Get_Energy,
        Eat_Time,
        Next_Eat_Time,
        NON_EATTIMENUMBER,
        QQBTIME,
        AllCancel,
        AllInvite,
        Eat,
        FreeEat,
        BBQ_TITLE,
    }

    /// <summary>
    /// Eleven members, 0 to 10. The digits in dialog_n_m do not give the value: dialog_1_1 is 1,
    /// dialog_2_3 is 6, dialog_3_1 is 7 and dialog_speed is 10.
    /// </summary>
    public enum BattleTeachDialog
    {
        achievment,                 // 截圖分享成就
        dialog_1_1,                 // 剛開始選的是木分身
        dialog_1_2,                 // 選的是傷害最高的
        dialog_1_3,                 // 當前不使用生命值最高能力者
        dialog_2_1,                 // 角色介紹
        dialog_2_2,                 // 技能介紹
        dialog_2_3,                 // 角色卡片分只有一個角色才播放
        dialog_3_1,                 // 當玩家需要打斷技能時播放的提醒
        msg_interup,                // 失敗對話
        msg_combo,                  // 勝利對話
        dialog_speed,
    }

    /// <summary>
    /// 21 members, 0 to 20. The first fourteen precede the run of day members.
    /// </summary>
    public enum CeremonyUI
    {
        CEREMONY,                   // 規則描述的標題
        tip_day_onLock,             // 第一個活動還有指定完成天數才開放的標題
        countdownTime_format,       // 活動結束倒數
        now_completed,              // 目前活動完成的進度
        completed_percentage,       // 小標題完成的進度Format
        now_receive,                // 開啟活動就能領取的獎勵的小標題文
        next_receive,               // 開啟活動"隔日"才能領取的獎勵的小標題文
        countdownTime,              // 排成行的活動倒數
        title_bonus_reward,         // 底部獎勵標題
        tip_bonus_reward_cant_receive,     // 底部獎勵未領取時提示
        tip_bonus_not_achieve_base,        // 底部獎勵未達標的提示
        tip_bonus_reward_be_received,      // 底部獎勵已領取的提示
        tip_mission_not_complete,          // 第二天活動尚未完成的提示
        countdown_extra,                   // 第二天目標尚未到達的提示
        /// <summary>
        /// The seven day members run consecutively from 14 (first_day) to 20 (seventh_day). A day
        /// number n therefore equals value 13 + n, but only while nothing is inserted above or
        /// between them.
        /// </summary>
        first_day,
        second_day,
        third_day,
        fourth_day,
        fiveth_day,
        sixth_day,
        seventh_day,
    }

    /// <summary>
    /// 130 members, 0 to 129, listed mostly one per line.
    /// </summary>
    public enum CharacterGrowth
    {
        equip_all,
        equip_head,
        equip_body,
        equip_leg,
        equip_necklace,
        equip_weapon,
        equip_gauntlet,
        equip_equip,
        equip_unload,
        equip_breakdown,
        equip_equipbreakdown,
        equip_equipstren,
        role_transfer,
        role_transfer_lv,
        role_after_trans,
        role_transfull,
        open_quality,
        quality_text,
        skill_recover_tip_text,
        /// <summary>
        /// The @ prefix makes this a verbatim identifier. The member's name is when, so ToString
        /// returns when, and its value is 19.
        /// </summary>
        @when, 
        when_equip,
        party_together,
        not_open,
        selected_equip,
        powder_cost,
        equiping,
        own_number,
        select_equip_from_scroll,
        equip_break_tip,            // 娃娃分解時的提示
        gain_number,                // 粉塵數量
        strengthen,                 // 強化裝備
        transfer_preview,
        ability,                    // 能力値
        fate,                       // 羈絆
        story,                      // 故事
        equip_rank_up,              // 進化
        select_rank_up_equip,       // 進化裝備條件
        rank_up,                    // 進化標題
        rank_up_max,                // 角色進化條件的最大
        improve_max,                // 總突破
        improve_to_limit_lv,        // 達到限制突破
        hero_mood_refreshed,        // 娃娃的心情已刷新
        hero_promote_format,        // 娃娃的心情已刷新提示語
        skilltag_active,            // 主動技能標籤
        skilltag_loop,              // 循环技能（娃娃圖鑑）
        skilltag_passive,           // 被动标签
        skilltag_awake,             // 觉醒技能（娃娃圖鑑）
        recover_countdown,          // 回復倒數
        tip_cant_breakdown,         
        tip_exp_book_failure,
        role_title_on_transfer,     // 娃娃傳送標題
        skill_point_not_enough,
        sort_type_level,
        sort_type_fighting,
        sort_type_star,
        sort_type_quality,
        cost_sp,                    // 消耗點數
        affect_target,              // 影響目標
        current,                    // 當前
        transfer_need,              // 傳送需要
        transfer_need_item,
        open_after_transfer,
        select_role_lv_self,
        improve_role_lv_to,
        wear_eq_to_link,            // 穿羈絆裝備能力値強化
        review_fate_eq,
        can_eq,                     // 可裝備的羈絆裝備才能觸發
        more,                       // 更多
        basic_value,
        fate_role,
        fate_eq,
        role_job,
        role_element,
        tip_click_to_gain_exp,
        one_key_one_lv,             // 一鍵強化一級經驗
        one_key_full_lv,            // 一鍵強化最大經驗
        cv,
        review_transfer,
        rank,
        sift,
        one_key_to_best,
        one_key_improve,
        imporve_need_item,          // 突破材料
        quality,
        part,
        breakdown_batch,            // 一鍵分解不可取回警告
        tip_pick_breakdown_quality,          
        format_star,
        promote_need_item,          // 升星材料
        one_key_equip,              // 一件穿戴
        one_key_unload,             // 一件卸下
        format_require_star,
        reach_max_star,             // 到達星值最大
        reach_max_lv,               // 到達等級最大
        reach_max_quality,          // 擁有該類型裝備得到最大值
        flash_start,                // 龍星塔
        guidance,                   // 指引
        singing,                    // 詠唱
        counter_attack,             // 反撃
        thorns,                     // 反弾
        passive,                    // 被動
        format_role_type,
        format_job_type,
        role_quality,
        format_tip_max_lv,
        tip_cant_find_quality,      // 找不到品質的提示
        format_loop_skill,          // 處理循環技能的文字
        main_property,              // 主要屬性
        none_attach_skill,          // 未有主要屬性        
        rarity,                     
        tip_will_be_lost,           // 該選擇將不可復原的話
        tip_plz_choose_eq,          // 請選羈絆的提示
        /// <summary>
        /// The six rarity members are adjacent, from rarity_N at 112 to rarity_UR at 117. Comparing
        /// them with &lt; follows N, R, SR, SSR, LR, UR only as long as they stay adjacent and in
        /// this order.
        /// </summary>
        rarity_N,                   // N
        rarity_R,                   // R
        rarity_SR,                  // SR
        rarity_SSR,                 // SSR
        rarity_LR,                  // LR
        rarity_UR,                  // UR
        tip_cant_chosse_equipped,   // 不能選擇已配戴的裝備當作羈絆
        title_plz_choose_eq,
        tip_lv_limit,
        tip_not_wear_eq,
        promote_eq_need_item,       // 裝備強化材料
        have_been_choice_eq,        // 已經選擇好的積層裝備
        tip_can_long_press_to_imporve,  // 提示，請長壓娃娃會一直突破
        skill_point,                
        one_key_to_team,
        upgrade,
        already_in_team,
        max_lv,
    }

    /// <summary>
    /// 17 members, 0 to 16. The channel names system, world, alliance, organize, team and privates
    /// occupy 6 to 11.
    /// </summary>
    public enum ChatroomUI
    {
        tip_unlock_toSend,          // 公會大廳上滑解鎖提示
        tip_unlock_toReview,        // 聊天室往上滑56定位之後顯示提示
        too_much_chatroom,          // 聊天室太多的提示
        no_alliance_no_chat,        // 沒有加入公會
        system_no_chat,             // 系統提示不能聊天
        no_player_no_chat,          // 更新的時候角色玩家資料錯誤
        system,                     // 系統
        world,                      // 世界
        alliance,                   // 公會
        organize,                   // 部隊
        team,                       // 隊伍
        privates,                   // 密聊
        keyRule,                    // 密聊的說明
        tip_lock,                   // 未解鎖聊天系統
        tip_friendList,             // 請先加入某聊天室以查看自身好友列表
        tip_worldBoss,              // 世界頭目內需要另外輸入關鍵字
        make_friend,
    }

    /// <summary>
    /// 19 members, 0 to 18, with attackTime as the default and killSpeed last.
    /// </summary>
    public enum CoBattle
    {
        attackTime,
        attackNum,
        killTime,
        title,
        bossDie,
        bossShow,
        openTimeTip,
        openTime,
        countText,
        dayText,
        openText,
        fightPeople,
        lable_role,
        lable_combined,
        easyHard,
        level,
        randomReward,
        killReward,
        killSpeed,
    }

    public enum ComposeUI
    {
        general,
        rare,
        equip,
        RoleTransfer,
        Imporve,
        compose_info, 
        compose_resource,
        compose_count,
        compose,
        tip_selected_equip,
        tip_need_get,
        tip_dont_choose_resource,
        tip_resource_not_enough,
        tip_compose_pogram,
        /// <summary>
        /// Both members on this line continue the count: no_resource_change is 14 and
        /// no_resource_choose is 15.
        /// </summary>
        no_resource_change, no_resource_choose,
    }

    /// <summary>
    /// Two members. achievment is 0 here and also 0 in BattleTeachDialog, but the two are separate
    /// types, so that shared number does not make them equal without casts.
    /// </summary>
    public enum CongratulateUI
    {
        achievment,            // 成就勲章的提示
        cost_diamond_to_upgrade_puppet, // 花費鑽石突破娃娃
    }

    /// <summary>
    /// 16 members, 0 to 15, with equipment last at 15. The blank line before the closing brace adds
    /// no member.
    /// </summary>
    public enum CostumesUI
    {
        costume,
        costume_heros,
        nocostume,
        wardrobe,
        gain_hero_unlock,      //娃娃满足解锁条件才有的专属服装。
        quality_up_unlock,     //娃娃进化解锁
        condition_for_costume,     //"解锁条件"
        costume_all_list,           // 該娃娃files 底下還有多少衣服
        filter,             
        sale,                   // 販賣服裝
        new_tip,                // 新取得服裝提示
        condition_not_finished,
        take_off,                   // 脫下
        have_then_add_ability,      // 擁有服裝，提升能力
        purchase,                   // 購買提示
        equipment,
        
    }

    /// <summary>
    /// Nine members, 0 to 8. The three count-down formats FORMAT_COUNT_DOWN_DAY,
    /// FORMAT_COUNT_DOWN_HOUR and FORMAT_COUNT_DOWN_MINUTE are 5, 6 and 7.
    /// </summary>
    public enum DailyMissionUI
    {
        NOT_COMPLETE,               // 未完成提示
        NOT_EXIST,                  // 該活動不存在
        TIP_RESET,                  // 重設活動提示
        ACTIVITY_COUNT_DOWN,        // 活動倒數
        ACTIVITY,
        FORMAT_COUNT_DOWN_DAY,      // 倒數格式天
        FORMAT_COUNT_DOWN_HOUR,     // 倒數格式小時
        FORMAT_COUNT_DOWN_MINUTE,   // 倒數格式分鐘
        TIP_NO_REMINE_TIME,         // 沒有剩餘的時間才能開啟隔日才能開啟的活動的提示
    }

    /// <summary>
    /// 14 members, 0 to 13. The four _Reward members follow the same order as the first four
    /// members of Activity but sit at 3 to 6 rather than 0 to 3. A plain cast between the two enums
    /// would therefore not pair them up.
    /// </summary>
    public enum Deposit
    {
        Not_Activity_Number,            // 活動沒找到
        Not_Receive_Standard,           // XXX儲值/累儲不足未能領取
        Not_In_Time,                    // 未在活動期間內
        EveryDayDeposit_Reward,         // 目前總儲值/目標代幣
        EveryDayConsume_Reward,         // 目前總消耗/目標代幣
        AccumulateDeposit_Reward,       // 目前總儲值/目標代幣
        AccumulateConsume_Reward,       // 目前總消耗/目標代幣
        TimeTextName,
        NowSpend,                       // XX:XX:XX
        GetGif,                         // 目標同意
        Is_Receive,                     // 已領取
        NowIap,                         // 當前編號
        NowCountIap,
        /// <summary>
        /// NowCountSpend is last at 13. The trailing comma allows appending a member without
        /// touching this line.
        /// </summary>
        NowCountSpend,
    }
        
}
