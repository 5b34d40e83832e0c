/*
 * Declares the identifiers for guide and rule texts as a single enum with no methods or state.
 * Each identifier is a name paired with an implicit int.
 */
namespace eGameText
{
    /// <summary>
    /// The underlying type is int and no member sets a value, so each member takes its position
    /// counted from 0. test_1 is 0, TEST_2 is 1, rule_alliance is 2, and the 57 members end at
    /// iap_warring_context = 56. Inserting or removing a member shifts the number of every member
    /// after it, which matters wherever these are stored or exchanged as integers. Appending after
    /// the last member keeps all existing numbers.
    /// </summary>
    public enum GuideSentence
    {
        test_1,
        /// <summary>
        /// C# identifiers are case-sensitive, so TEST_2 is its own member with value 1. It does not
        /// clash with test_1 or with any differently cased spelling.
        /// </summary>
        TEST_2,
        rule_alliance,                       // 公會規則
        rule_PvP,                            // PVP規則
        rule_worldBoss,                      // 世界BOSS規則
        treasure_rank_condition,             // 寶庫排名條件
        treasure_reward_condition,           // 寶庫獎勵條件
        ceremony_rules,                      // 感謝祭規則
        ceremony_tip,                        // 感謝祭主題
        WB_Title_1,                          // 世界BOSS加成說明主題
        WB_Content_1,                        // 世界BOSS最後一擊加成說明
        WB_Title_2,                          // 世界BOSS參與獎說明標題
        WB_Content_2,                        // 世界BOSS參與獎條件說明
        WB_Title_3,                          // 世界BOSS額外說明標題
        WB_Content_3,                        // 世界BOSS編輯說明內容
        treasure_reset,                      // 寶庫重置條件
        role_Title_1,                        // 娃娃說明標題
        role_Content_1,                      // 娃娃說明內容
        rule_WB,                             // 世界BOSS規則
        reward_tip,                          // 離線獎勵說明
        rule_stage,                          // 作戰獎勵說明
        rule_Experiment,                     // 作戰實驗室規則
        subscription_title,                  // 訂閱規則-主題
        subscription_content_ios,            // 訂閱規則-內容(ios)
        subscription_content_android,        // 訂閱規則-內容(android)
        subscription_get_diamond,            // 訂閱規則-首次訂閱獲得鑽石數量
        subscription_get_gif_diamond,        // 訂閱規則-首次訂閱獲得紅利
        subscription_now,                    // 訂閱規則-當前訂閱提示
        subscription_up,                     // 訂閱規則-訂閱升級提示
        subscription_first_iap_tip,          // 訂閱規則-首次訂閱提示
        subscription_add_tip,                // 訂閱規則-追加訂閱
        nowIapTip,                           // 訂閱編號獎勵
        daily_material_jump,                 // 每日挑戰裝備和素材跳轉
        Coliseum_WB_Tip,                     // 世界頭目入場券說明 
        Coliseum_PVP_Tip,                    // 競技場挑戰券說明
        subscription_content_gameroom,       // 訂閱規則-內容(gameroom)
        role_library_Title_1,                // 圖鑑娃娃說明標題
        role_library_Content_1,              // 圖鑑娃娃說明內容
        wudou_Title,                         // 武道規則
        wudou_Content,                       // 武道會獎勵追加說明
        CharacterGrowth_EXPBook,             // 娃娃升級素材
        Coliseum_WuDouPVP_Tip,               // 競技場勇士挑戰卷說明
        rule_allianceLoby,                   // 公會大廳規則
        rule_allianceRank,                   // 公會排行規則
        rule_alliancePit,                    // 公會礦坑規則
        rule_allianceBox,                    // 公會寶箱規則
        rule_allianceDonate,                 // 公會捐贈規則
        /// <summary>
        /// The uncommented members from here on still follow the same counting: Coliseum_Yimo_Tip
        /// is 47 and story_tutorial is 53.
        /// </summary>
        Coliseum_Yimo_Tip,                   
        rule_Yimo,
        rule_monthCard_title,
        rule_monthCard,               
        rule_monthCard_tip_get,             
        rule_diamond_tip_get_detail,        
        story_tutorial,   // 導入說明                           
        rule_coBattle_settings_title,       
        rule_coBattle_settings,             
        /// <summary>
        /// As the last member, its value 56 equals the member count minus one. There is no trailing
        /// comma here, so a member appended after it needs a comma added on this line first.
        /// </summary>
        iap_warring_context

    }
}
