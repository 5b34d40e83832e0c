/// <summary>
/// Soft-update settings of this edition: its language, whose files the soft-update list keeps (files
/// named "&lt;other language&gt;_..." are dropped), and where the version list is read from.
/// </summary>
public static class Config_callavo
{
    /// <summary>
    /// The languages whose names prefix language-bound files in the soft-update list; the same codes
    /// as eLanguageCode.
    /// </summary>
    public enum I18n
    {
        enus,
        inid,
        jajp,
        thth,
        zhcn,
        zhtw
    }

    public static I18n i18n = I18n.zhtw;

    public static string VersionInfoURL = RPS_ProjectSettings.softUpdateUrl + "/version_info.json";
}
