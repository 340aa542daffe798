/*
 * Gender targeting values. Unknown is zero, so it is the default value.
 */
namespace GoogleMobileAds.Api {
    /// <summary>
    /// Constants representing gender targetting for an ad.
    /// </summary>
    public enum Gender {
        Unknown,
        Male,
        Female,
    }
}
