/*
 * A completed purchase given to IDefaultInAppPurchaseProcessor.ProcessCompletedInAppPurchase. It
 * carries the product id, and FinishPurchase hands it to the billing plugin for consumption.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// A class to identify a successful in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult {
        /// <summary>
        /// Gets the product ID of this in-app purchase.
        /// </summary>
        /// <value>The product ID of this in-app purchase.</value>
        string ProductId {
            get;
        }

        /// <summary>
        /// Call to finish a purchase and have it consumed by your app's Google Play In-App Billing
        /// plugin.
        /// </summary>
        void FinishPurchase();
    }
}
