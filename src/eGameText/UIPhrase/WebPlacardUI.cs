/*
 * Holds one text key, web_placard_title, whose implicit value is 0.
 */
namespace eGameText.UIPhrase
{
    public enum WebPlacardUI
    {
        web_placard_title,      // 游戏
    }
}
