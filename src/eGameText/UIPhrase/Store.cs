/*
 * Lists twelve store text keys, valued 0 through 11 in order; some trailing comments give a key's
 * phrase.
 */
namespace eGameText.UIPhrase
{
    public enum Store
    {
        own_product,
        buy_product,
        original_price,
        reset_buy_count,    //{0}後重置購買次數
        reset_time_text,    //刷新説明
        rest_time,          //剩餘時間
        haveBuy,            //已購買
        adLook,             //看廣告
        freeGet,            //免費領取

        soldOut,
        finish,

        tip,
    }
}
