/*
 * Wraps an EquipData setting, reports its equipID, and builds a preview from the player's equip
 * that EquipModule finds for that setting.
 */
using static RPSUtility;

public class Program_Eq : ComposeProgram<EquipData>
{
    public Program_Eq(EquipData iEquipSetting) : base(iEquipSetting) { }
    public override int GetSettingID()
    {
        return this.ToSetting<EquipData>().equipID;
    }
    public override PreviewModule.PreviewBase ToPrevieObjByOwned()
    {
        return Convert.ToPreviewEq(Singleton<EquipModule>.Ins.GetEquip(this.ToSetting<EquipData>()));
    }
}
