/*
 * Badge settings that sort by their numeric SettingID when compared or sorted.
 */
using System;

public class BadgeInfo : IComparable<BadgeInfo>
{
    public enum eBadgeType
    {
        Alliance
    }

    public int SettingID;
    public string Resource;

    public int CompareTo(BadgeInfo iBadgeInfo)
    {
        return SettingID.CompareTo(iBadgeInfo.SettingID);
    }
}
