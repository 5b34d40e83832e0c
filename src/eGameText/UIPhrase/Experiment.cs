namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the trial and training-event screens, declared in the order that fixes their
    /// values.
    /// </summary>
    public enum Experiment
    {
        PVEGROUP_SYSTEM,        // 系統尚未開啟
        DAILYACTIVITY,
        TODAYCOMPLETE,          // 年糕廚師等 今天已經養成完畢
        SECTIONPROGRESS,        // 年糕廚師等 1 - 1
        PERCENTAGE,             // 年糕廚師等 1%  
        EXPERIMENT,             // 試煉表現  
        LEVEL_UP_OPEN,          // 等級提升開啟
        ALL_RESET,              // 全體重置
        MUL,                    // 倍增棒 
        EXPERIMENT_SECTION,     // 經驗獲得
        EDITOR_EXPERIMENT,      // 試煉
        BATTLE_OVER_ONE,        // 至少一場試煉次數0
        BATTLE_ROLE_HP,         // 需要角色能克服試煉 
        NOT_EXPERIMENT_COUNT,   // 今日試煉已全數完成，無法在派出挑戰
        ROLE_IS_DEATH,          // 角色死亡
        BATTLETEAM_OVER_FIVE,   // 嘗試要1-5個角色
        BATTLENUMBER_INCLUDE,   // 代表角色不在這個編組中
        BATTLEFAIL_INFOERROR,   // 挑戰試煉本關 失敗
        INFOUPDATE,             // 育成：解鎖後隔天0點 更新
        SYSTEM_IS_CLOSE,        // 育成/活動：系統開啟
        SP,                     // 試煉活動：SP
        REWARD,                 // 試煉活動：填必要道具
        READY,                  // 派出
        ExperimentProgress,     // 試煉活動進度
        experiment_team,        // 出發試煉編組
        enery_all_sp,            // 留下sp
        restart_fight, // 試煉開始戰鬥
        EXPERIMENT_START, // 試練開始
    }
}
