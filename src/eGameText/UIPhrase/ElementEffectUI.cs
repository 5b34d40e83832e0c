namespace eGameText.UIPhrase
{
    //===================================
    // 屬性相剋類型,
    public enum ElementEffectUI
    {
        tutorial,//教學屬性相生相剋
        /// <summary>
        /// These seven keep one line so the element names stay together in this order.
        /// </summary>
        fire, water, earth, wind, holy, dark, none,//get element_Type
        element_buff_nerf,//屬性強弱關係
    }
}
