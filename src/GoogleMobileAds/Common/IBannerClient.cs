/*
 * Internal contract for one banner ad view, used in order. CreateBannerView first sets the ad
 * unit, size and AdPosition. LoadAd then requests content asynchronously and reports the result
 * through OnAdLoaded or OnAdFailedToLoad. ShowBannerView and HideBannerView only change
 * visibility, with no new request. DestroyBannerView releases the view and the resources it holds.
 */
namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;
    using System;

    /// <summary>
    /// Three more events follow user interaction. OnAdOpening and OnAdClosed bracket full-screen
    /// content opened from the banner, and OnAdLeavingApplication is raised when a click takes the
    /// user out of the app. Every event passes plain EventArgs except the load failure, which
    /// carries AdFailedToLoadEventArgs.
    /// </summary>
    internal interface IBannerClient {
        /// <summary>
        /// Raised when an ad is successfully loaded. Provides arguments of type EventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Raised when an ad is not returned by the network.  Provides arguments of type
        /// AdFailedToLoadEventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when an ad opened full screen content. Provides arguments of type EventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Raised when the ad closed full screen content. Provides arguments of type EventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Raised when the ad click caused the user to leave the application. Provides
        /// arguments of type EventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates a new banner ad. Explicitly defining the size of the banner view using an
        /// AdSize object is recommended. Use the AdSize.Banner property for early prototyping.
        /// </summary>
        /// <param name="adUnitId">An ad unit ID.</param>
        /// <param name="adSize">The size of the banner view.</param>
        /// <param name="position">The position at which to place the banner view.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads a banner ad with the given ad request. When the ad finishes loading this
        /// method raises the OnAdLoaded event. This is an asynchronous operation.
        /// </summary>
        /// <param name="request">The circumstances under which to load the ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the <c>BannerView</c> if it was previously hidden using <c>Hide</c> or <c>HideBanner</c>
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the <c>BannerView</c> if it was previously shown or loaded.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the the configured <c>BannerView</c> and releases held resources
        /// </summary>
        void DestroyBannerView();

    }
}
