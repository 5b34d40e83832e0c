namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for month card purchase and status.
    /// </summary>
    public enum MonthCard
    {
        day,                //剩餘{0}天
        iapTip,             //月卡是否購買價格{0}？
        tip,                //贈送 "月卡" 之後的鑽石立即發放
        /// <summary>
        /// {0} holds the product price string in the store's currency.
        /// </summary>
        buy,                // {0}
        //"{0}" 型態是指定商品幣值

        // 獲取
        get,//獲取
        todayGet,
        time,
        level,
        monthcard_content,

        buy_iap,
        buy_non,    //未購買月卡線

        // 月卡尚需服務
        // {0}天
        use_days,
        // 您擁有{0}天
        own_days,

        //已動用額度
        buy_again,

        //免費日
        freeInfo,
    }
}
