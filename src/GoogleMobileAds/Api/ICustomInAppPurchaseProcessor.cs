namespace GoogleMobileAds.Api {

    using GoogleMobileAds.Common;

    /// <summary>
    /// An interface for processing in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor {
        /// <summary>
        /// Processes the in-app purchase.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
