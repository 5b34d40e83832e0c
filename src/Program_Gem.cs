/*
 * Wraps a GemTypeData setting, reports its gemTypeID, and turns the gem that GemModule returns for
 * that setting into a preview object.
 */
using UnityEngine;
using static RPSUtility;

public class Program_Gem : ComposeProgram<GemTypeData>
{
    public Program_Gem(GemTypeData iGemSetting) : base(iGemSetting) {}
    public override int GetSettingID()
    {
        return this.ToSetting<GemTypeData>().gemTypeID;
    }
    public override PreviewModule.PreviewBase ToPrevieObjByOwned()
    {
        return Convert.ToPreviewGem(Singleton<GemModule>.Ins.GetGemBy(this.ToSetting<GemTypeData>()));
    }
}
