namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Assets are addressed by string key, and GetAvailableAssetNames lists the asset names.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the custom template id for this ad.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image asset for the specified key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets all available asset names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the string asset for the specified key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs the click action for the asset with the specified key.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression event with the underlying ad network.
        /// </summary>
        void RecordImpression();
    }
}
