namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the player-versus-player arena.
    /// </summary>
    public enum PvPUI
    {
        rule_introduction,              //活動介紹
        today_straight_wins,            //今日最高連勝
        today_wins,                     //今日{0}勝
        alliance,                       //無盟名

        // 獎勵內容
        // "成功取得第{0}名後{1}小時內發送給你"
        reward_content_straight_wins,           
        reward_content_wins,
        team_fight_power,        //隊伍戰力
        score,// 積分
        rank,// 名次  
        win,
        win_continue,// 連勝
        daily_challenge, // 日挑戰
        settlement_time, // 結算時間
        title_home_rank, // 本週排名
        worship,// 膜拜
        challengen,// 挑戰
        tip_cant_challenge,
        tip_challeng_count_full,   // 日挑戰次數已滿

        /// <summary>
        /// Two slots: the reward in {0} and the hours until it is mailed in {1}.
        /// </summary>
        tip_daily_reward_send_by_mail,          //恭喜您上週獲得全國第一，{0}積分獎勵將於{1}小時內發至您的信箱
        tip_week_reward_send_by_mail,          //恭喜您上週高排名，{0}獎勵將於{1}小時內發至您的信箱
		rank_region,	// 戰場
		atk_fight_power,        //進攻戰鬥力

        fail_message, //結算通知
    }
}
