namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for in-app purchase, subscription and first-purchase birthday screens.
    /// </summary>
    public enum Iap
    {
        iap_again,          // 重複購買
        /// <summary>
        /// {0} is the diamond amount.
        /// </summary>
        become,             // 可兌換{0}鑽石
        hv_name,            // 減少幣值
        first_iap,          // 首次購{0}

        diamond_count,      // 鑽石{0}

        subscription_zone,  // 保月
        subscription_detail,// 保月會籍詳解
        have_subscription,  // 保月開始
        not_subscription,   // 保月主題
        go_bind,            // 立即綁定
        diamond_count_subscription,// 1美元立即獲得50鑽
        tip_lv_subscription,// VIP達到 {0}級 方可綁定"保月"會員
        tip_subscription,// "保月"未開啟綁定
        subscription_add,

        firstIAP_tip,       //未填寫生日的提示語(WebPlacardUI)

        contract_title,     // 立即訂閱
        go_subscription,    // 立即訂閱
        not_open,           // 暫時關閉
        not_open_diamond,   // 請聯絡客服 
        
        newIapTip,          //非常抱歉，您購買的宇宙袋貨幣，因為帳號後臺資料不完整，無法進行補發，請聯絡客服中心，並附上職業名稱進行諮詢。
        firstIAPName,		//新手商品獎勵名稱(WebPlacardUI)

		/// <summary>
		/// The birthday keys from here on feed the first-purchase age check.
		/// </summary>
		enter_birthday,		// 請輸入參加活動者之年月日 toast msg
		year,				// 在生日年份的輸入欄 text
		month,				// 在生日月份的輸入欄 textz
		day,				// 在生日日期的輸入欄 text

		check_message_title,		// 請確認所填寫的資料 popup title
		check_message,				// 未填寫時發送者本人的生日 popup message
		over_charge,				// popup message
		charge_failed,				// popup message
		player_too_young,			// popup message
		firstIAP_text,				// 新手禮包popup message
		diamond_total,				// 合計鑽石數 text
		firstIAP_add_text,			// 20year pop up seconde line in Japan after buy
		firstIAP_free_text,			// 第二句需輸入半形數字的輸入欄
		activity_tip,			    // 第一檔首購產品活動時間圖示顯示，點擊圖示打開優惠說明

		ruleBtnName1,				// WebPlacardUI BannerUI 活動名稱
		ruleBtnName2,				// WebPlacardUI BannerUI 活動名稱

		monthTip,                   // 寶石借用購買需開通月卡

		not_buy_subscription_tip,   // 保月功能，需購買後才開始贈送
        subscription_now_lv,        // 目前等級
        subscription_day_get,       // 能每天獲得
        subscription_check,         // 回家時可完成領獎
        subscription_success,       // 訂閱成功
        iap_warring_title,          // 訂閱失敗
        subscription_store_item,    // 商品內容
        subscription_gift,          // 購買後立即補齊
        subscription_gift_day,      // 購買的天數補齊和已經領取的金額有關
        subscription_value,         // 參與活動時，禮包內容不會重複獲取
        subscription_member,        // 訂閱會員

        iap_ad_product_tag,
        format_ad_reward_count,//{0}次

        count_have_been_used, //已使用次數
    }
}
