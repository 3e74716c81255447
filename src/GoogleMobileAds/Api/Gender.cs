namespace GoogleMobileAds.Api
{
    using Common;

    /// <summary>
    /// Specifies gender for targeting purposes.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so it is the enum's default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
