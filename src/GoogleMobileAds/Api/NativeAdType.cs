namespace GoogleMobileAds.Api
{
    using Common;
    using UnityEngine;

    /// <summary>
    /// Native ad formats.
    /// </summary>
    public enum NativeAdType
    {
        // Native ad using a custom template ad format.
        CustomTemplate,
    }
}
