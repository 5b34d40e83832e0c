/// <summary>
/// BattleMap物件，地圖設定用統一封裝格式
/// </summary>
public class MapData
{
    /// <summary>
    /// 第幾張地圖
    /// </summary>
    public int index;
    /// <summary>
    /// Prefab名稱
    /// </summary>
    public string mapAssetID;
    /// <summary>
    /// 使用第幾張路徑
    /// </summary>
    public int usePathNum;

    /// <summary>
    /// Left null for world boss, co-battle and demo-tool maps, whose music is not set through this
    /// field.
    /// </summary>
    public string bgm;

}
