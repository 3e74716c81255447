using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Native Custom Template Ad client interface.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the identifier for the ad's template.
        /// </summary>
        /// <returns>The ad template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Returns containing the image data for the ad's image asset identified by
        /// the key provided.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the list of available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text for the specified key.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click action for the asset identified by the key.
        /// This notifies the Google Mobile Ads SDK of a click so it can track it
        /// properly.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression with the Google Mobile Ads SDK (for ads which don't
        /// have the SDK rendering).
        /// </summary>
        void RecordImpression();
    }
}
