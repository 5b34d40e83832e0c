/// <summary>
/// HomeBannerPopUpSettingsClass.type; LoginReWardModule reads types 0 to 2 in order.
/// </summary>
public enum eLoginType
{
    Had_Login = 0,
    New_Login = 1,
    Not_Login = 2,
}
