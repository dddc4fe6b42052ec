using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface definition for a client to listen for events from the Google
    /// Mobile Ads Plugin.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates an interstitial ad.
        /// <param name="adUnitId">Ad unit ID.</param>
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

         /// <summary>
        /// Loads an ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns whether an ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Displays the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
