/*
 * Lists twenty text keys for buying and receiving VIP growth rewards, with error titles and
 * messages for each path. They are valued 0 through 19 in declaration order.
 */
namespace eGameText.UIPhrase
{
    public enum VIPGrownthUp
    {
        buy_now,
        buy_success_message,
        buy_success_title,
        ok,

        //受領レベル
        one_click_receive,
        receive,

        clear_all_mission,
        
        goto_iap,

        hv_not_enough,
        hv_not_enough_title,

        receive_error_title,
        receive_error_message,
        receive_error_buy_yet,
        receive_error_already,
        receive_error_empty,
        receive_error_less_lv,

        buy_error_title,
        buy_error_not_enough,
        buy_error_already,
        buy_error_less_vip,
    }
}
