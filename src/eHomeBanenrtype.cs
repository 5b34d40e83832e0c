/// <summary>
/// HomeBannerClass.bannerType as ActivityArea_Banner_AutoController.HomeBanerType reads it:
/// a jump page opens a system, a picture is a banner only, a video banner links its activity area.
/// </summary>
public enum eHomeBanenrtype
{
    VIDEO = 1,
    JUMPPAGE = 2,
    PICURE = 3,
}
