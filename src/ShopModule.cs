/// <summary>
/// HomeBannerClass.value of the fake server's player shop banners.
/// </summary>
public static class ShopModule
{
    public enum ePlayerShopType
    {
        GRADE1 = 1,
        GRADE2 = 2,
    }
}
