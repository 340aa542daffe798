/*
 * Internal contract for a loaded custom template native ad. It gives the template id, looks up
 * assets by name as text or as raw image bytes, and reports clicks and impressions.
 */
namespace GoogleMobileAds.Common {
    using System.Collections.Generic;

    internal interface ICustomNativeTemplateClient {
        /// <summary>
        /// Retrieves the ID of the custom native template.
        /// </summary>
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
