/*
 * Wraps an ItemData setting; the owned item is looked up in ItemModule by its itemID, then
 * converted to a preview.
 */
using static RPSUtility;

public class Program_Item : ComposeProgram<ItemData>
{
    public Program_Item(ItemData iItemSetting) : base(iItemSetting) {}
    public override int GetSettingID()
    {
        return this.ToSetting<ItemData>().itemID;
    }
    public override PreviewModule.PreviewBase ToPrevieObjByOwned()
    {
        return Convert.ToPreviewItem(Singleton<ItemModule>.Ins.GetItem(this.GetSettingID()));
    }
}
