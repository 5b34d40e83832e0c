namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the long-press item and role detail tip.
    /// </summary>
    public enum LongPressTip
    {
        have_owned,//已擁有
        not_own,//未擁有
        locked,//已鎖定
        unlock,//未鎖定
        piece,//碎片
        own_num,//擁有數量
        error_id,//查無ID碼
        format_can_compose_amount,//可合成數量

        not_hold, //未持有
        have_held,//持有中

        have_been_equippied, //裝備中

        fate_role, //宿命角色
        tip_click_anyone,
        formate_role_element_type,//{0}屬性角色
    }
}
