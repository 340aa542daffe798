/*
 * Flags that name native ad formats. All three are false in a new value, so each wanted format
 * must be set explicitly.
 */
namespace GoogleMobileAds.iOS {
    public struct NativeAdTypes {
        /// <summary>
        /// Represents a custom template native ad format.
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        ///  Represents a unified app install native ad format.
        /// </summary>
        public bool AppInstallAd;

        /// <summary>
        ///  Represents a unified content native ad format.
        /// </summary>
        public bool ContentAd;
    }
}
