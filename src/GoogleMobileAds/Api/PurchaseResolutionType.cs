/*
 * Outcomes passed to ICustomInAppPurchase.RecordResolution. Failure is the zero value and so the
 * default of an unset field. Declaration order fixes the numbers 0 to 3 when values are converted
 * to integers.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// Constants representing the possible outcomes of handling an in-app purchase request.
    /// In-app purchases from ads produce a dialog containing the product name and price.
    /// If Google Play In-App Billing is enabled for the current app, and configured
    /// properly in the Google Ads dashboard, the in-app purchase happens automatically upon
    /// accepting, and the value of this enum will be based on the successful return of a
    /// result code and a purchase authentication token.
    /// </summary>
    public enum PurchaseResolutionType {
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
