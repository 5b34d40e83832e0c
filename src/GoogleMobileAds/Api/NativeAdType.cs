namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The types of native ad to request.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// CustomTemplate is 0 and the only member, so default(NativeAdType) is CustomTemplate.
        /// </summary>
        CustomTemplate = 0,
    }
}
