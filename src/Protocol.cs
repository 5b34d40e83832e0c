/// <summary>
/// CashItemListPacket.actionType, an int: 1 asks for the whole cash item list (as IAPStore_UIView
/// sends it), 5 only the grown-up list.
/// </summary>
public static class Protocol
{
    public static class ItemShowType
    {
        public const int ShowAll = 1;
    }
}
