/*
 * Lists nine VIP honor text keys, valued 0 through 8 in order.
 */
namespace eGameText.UIPhrase
{
    public enum VipHonor
    {
        vipName,
        vipGift,
        highest,
        haveBuy, 
        buyNow,
        special,
        levelup,
        press,
        honorvip,
    }
}
