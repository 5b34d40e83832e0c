namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for world boss ranking, rewards and battle timers.
    /// </summary>
    public enum WorldBoss
    {
        worldboss_description,      // 敘述說明
        help_error,                 // 【好友支援隊】: 請讓您的好友隔天在進攻
        WRank_TotalSocre,           // 積分
        WRank_TopScore,             // 最高積分
        WRank_UseRate,              // 使用率
        WRank_C_Rank,
        WRank_C_Name,

        WRank_C_Team,
        WRank_C_Score,
        WRank_C_Hero,
        WRank_C_Rate,
        WRank_Upgrade,

        WTeam,

        WB_Title,

        WB_ActivityError, // 時間外に進攻できません
        WB_RankTitle,
        WB_GetRankExp,

        LvLimit,

        defense,

        attack,

        // {0}前
        after,

        NoRankData,

        CanBattleCount,
        ChestActivityEnd,//玩法活動結算中

        change,

        timeSkill, // 時間技能
        bossSkill, // Boss技能
        
        noPlayerInfo, // 無效的角色

        reward,
        rankLv, // 名次獎勵
		rankDouble, // 雙倍

        singleHighest,
        rankNow, // 即時名次
		
		totalSocre_reward,  // 累積積分獎勵
		single_reward,      // 單場最高獎勵
        rank_reward,  // 即時名次獎勵
        
        roleName,         // 角色名稱
        roleIcon,           // 角色圖示
        actTime, // 活動時間
        restBox, // 剩餘時間
        reciprocal, // Boss攻擊倒數

        accumulateScore, // 累積積分

        longPressTip,  // 長按提示

        WB_StartTip1,
        WB_StartTip2,

        nowActivity, // 目前活動
        leaderChange, // 隊長已異動
        activityTimeCount,//還剩

    }
}
