/*
 * Internal contract for a native ad loader. LoadAd returns before any result is known. The outcome
 * arrives later as an event: OnCustomNativeTemplateAdLoaded with CustomNativeEventArgs, or
 * OnAdFailedToLoad with AdFailedToLoadEventArgs. Handlers therefore need to be attached before
 * LoadAd is called.
 */
namespace GoogleMobileAds.Common {
    using GoogleMobileAds.Api;
    using System;

    internal interface IAdLoaderClient {
        /// <summary>
        /// Raised when an ad is not returned by the network.  Provides arguments of type
        /// AdFailedToLoadEventArgs.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad is received. Provides arguments of type
        /// CustomNativeEventArgs.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads a native ad with the given ad request. This is an asynchronous operation.
        /// </summary>
        /// <param name="request">The circumstances under which to load the ad.</param>
        void LoadAd(AdRequest request);
    }
}
