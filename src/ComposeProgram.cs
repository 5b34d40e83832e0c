
/// <summary>
/// Base for compose materials; Count holds the quantity the recipe expects, separate from what the
/// player owns.
/// </summary>
public abstract class ComposeProgram
{
    public int Count;//原本該有的數量
    protected ComposeProgram(){}
    public abstract bool IsData<S>();
    /// <summary>
    /// 取得 ComposeProgram 對應的 SettingID (GemTypeData, ItemData, EquipData...)
    /// </summary>
    /// <returns>The setting identifier.</returns>
    public abstract int GetSettingID();
    /// <summary>
    /// Convert ComposeProgram To 內有自己本身的 DataModule.Preview... PreviewModule.Preview Object,
    /// tips : 創建出來的物件等同於玩家在 DataModule.Preiv.. 抓取到的東西有一樣的Data
    /// </summary>
    /// <returns>The preview object by owned.</returns>
    public abstract PreviewModule.PreviewBase ToPrevieObjByOwned();
    protected abstract object GetSetting();
    /// <summary>
    /// Returns null when the wrapped setting is not a T, so a wrong type argument shows up as a
    /// null instead of a cast exception.
    /// </summary>
    public T ToSetting<T>() where T : class
    {
        return GetSetting() as T;
    }
}

public abstract class ComposeProgram<T> : ComposeProgram
{
    T m_setting;
    protected ComposeProgram(T iSetting) : base()
    {
        this.m_setting = iSetting;
    }
    protected override object GetSetting()
    {
        return this.m_setting;
    }
    /// <summary>
    /// Also false when the wrapped setting is null, because "is" never matches null.
    /// </summary>
    public override bool IsData<S>()
    {
        return this.m_setting is S;
    }
}
