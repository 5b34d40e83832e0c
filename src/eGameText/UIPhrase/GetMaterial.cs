namespace eGameText.UIPhrase
{
    //===================================
    // 如何取得顯示介面
    public enum GetMaterial
    {
        GETMATERIAL,//如何取得
        HAVECOUNT,//擁有數量
        SPECIAL_WAY,//特殊取得方式
        HAVEGETCOUNT,//獲得次數
        GOGET,//前往取得
        SWEEP_ONE,//掃蕩一次
        SWEEP_TEN,//掃蕩全部
        RESET,
        UNLOCK,

    }
}
