namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for history entries and achievement or level-up notices.
    /// </summary>
    public enum SpecialWord
    {
        adventure,// 歷程-關卡
        pvp, // 歷程-勇者挑戰
        hero,// 歷程-我方隊伍
        backpack,// 歷程-背包
        mission,// 歷程-任務
        store,// 歷程-商店
        summon,// 歷程-召俈
        achievement,// 歷程-成就
        fashion,// 歷程-時裝
        league,//歷程-聯盟
        goddess,//歷程-女神心情
        ranking,//歷程-排行
        activity,//歷程-活動
        value,//歷程-寶物
        carnival,//歷程-狂歡
        vip,//歷程-VIP
        sign,//歷程-每日簽到
        checkin,//歷程-登入獎勵
        friend,//歷程-友情幫忙
        mail,//歷程-郵件
        announcement,//歷程-公告
        campaign,//歷程-特惠活動
        daily,// 歷程-每日挑戰
        trial,// 歷程-勇者的試煉
        adv_activity, //歷程-箱表
        info, // 歷程-個人訊息
        equip, // 歷程-裝備
        skill,// 歷程-技能
        job,// 歷程-職業
        combination, //禁忌之封印
        level,//等級提升
        star,//星星升級
        combin_open,//齒輪開啟
        combin_close,//齒輪關閉
        mis_daily,// 歷程-每日挑戰
        mis_ch,// 歷程-成長
        store_normal,// 歷程-商店-商店
        store_pvp,  // 歷程-商店-勇者挑戰
        store_league,// 歷程-商店-聯盟
        store_summon,// 歷程-商店-召俈
        store_trial,// 歷程-商店-勇者的試煉
        store_world,// 歷程-商店-世界王
        pvp_pvp,// 歷程-勇者挑戰-勇者挑戰
        pvp_rule,//歷程-勇者挑戰-規則介紹
        pvp_ranking,//歷程-勇者挑戰-排行
        pvp_daily,// 歷程-勇者挑戰-日挑戰
        pvp_rank_reward_week,//歷程-勇者挑戰-排行獎勵/週
        pvp_rank_reward_daily, //歷程-勇者挑戰-排行獎勵/日
        pvp_defend, //歷程-勇者挑戰-防衛隊伍
        pvp_report, //歷程-勇者挑戰-戰鬥日誌
        pvp_amount, //歷程-勇者挑戰-挑戰券
        pvp_world, //歷程-勇者挑戰-世界王
        world_get, //歷程-勇者挑戰-進入世界王

        activity_train,//歷程-每日活動/訓練場
        train_list,//歷程-每日活動/訓練場-清單
        train_exp,//歷程-訓練場-訓練人偶/增加經驗值
        train_hr_easy,//歷程-訓練場-英雄丹/總時間/簡單
        train_hr_normal,//歷程-訓練場-英雄丹/總時間/普通
        train_hr_hard,//歷程-訓練場-英雄丹/總時間/困難
        train_choose,//歷程-訓練場-隊員/需要時間

        team, //歷程-我方隊伍-隊伍
        role_dress, //歷程-我方隊伍-角色/衣服

        newSystemOpen, // 等級提升，開啟新功能！
        /// <summary>
        /// {0} is the achievement name.
        /// </summary>
        getAchievement, // 恭喜達成成就:{0}
        congratulation,  // 恭喜
        sendToMail, //歷程-超出上限的道具寄送郵件通知
        mis_restrict, // 歷程-限時任務
    }
}
