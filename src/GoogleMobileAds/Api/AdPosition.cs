/*
 * Screen anchors passed to IBannerClient.CreateBannerView to place a banner.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// Ad placement positions for ad views.
    /// </summary>
    public enum AdPosition {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    };
}
