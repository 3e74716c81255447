namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Mobile ads client interface.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">The App Id.</param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application's volume as a multiplier between 0.0f (silent) and 1.0f (full volume).
        /// </summary>
        /// <param name="volume">The volume of all sounds in the app. This should be a value between 0.0f and 1.0f.
        /// </param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether the application's audio should be muted.
        /// Note: You should pause your game using Time.timeScale = 0 when an interstitial is shown and restore it
        /// once the interstitial is closed.
        /// </summary>
        /// <param name="muted">If set to <c>true</c> all sounds in the app will be muted.</param>
        void SetApplicationMuted(bool muted);

        // Sets whether the iOS app pauses while an ad is in the background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
