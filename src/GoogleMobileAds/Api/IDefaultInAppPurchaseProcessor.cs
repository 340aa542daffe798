namespace GoogleMobileAds.Api {
    /// <summary>
    /// Processes in-app purchases using Google Play's In-App Billing.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor {
        /// <summary>
        /// Processes the completed in-app purchase.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Checks whether a sku is a valid purchase.
        /// </summary>
        /// <returns><c>true</c>, if the sku is a valid purchase, <c>false</c> otherwise.
        /// </returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get; }
    }
}
