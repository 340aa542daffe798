/*
 * Native ad formats. CustomTemplate is the only member, so it is the default value.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// Describes the possible native ad formats.
    /// </summary>
    public enum NativeAdType {
        CustomTemplate
    }
}
