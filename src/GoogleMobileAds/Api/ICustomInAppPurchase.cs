/*
 * One in-app purchase produced by an ad click. It exposes a read-only product id and a call that
 * records how handling ended, using a PurchaseResolutionType such as Success or Cancelled.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents a purchase returned from the Google Mobile Ads SDK in response to a
    /// paid ad click through an in-app purchase ad.
    /// </summary>
    public interface ICustomInAppPurchase {
        /// <summary>
        /// Gets the product ID of this in-app purchase.
        /// </summary>
        /// <value>The product ID of this in-app purchase.</value>
        string ProductId {
            get;
        }

        /// <summary>
        /// Records the outcome of handling an in-app purchase.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
