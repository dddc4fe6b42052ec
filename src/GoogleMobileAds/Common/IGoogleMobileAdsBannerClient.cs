using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    #region Unity Doc

    /// <summary>
    /// Google Mobile Ads Banner Client interface.
    /// </summary>

    #endregion
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        /// <param name="adUnitId">Ad unit ID.</param>
        /// <param name="adSize">Ad size.</param>
        /// <param name="position">Ad position.</param>
        void CreateBannerView(string adUnitId,
                              AdSize adSize,
                              AdPosition position);

        /// <summary>
        /// Loads an ad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows BannerView on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides BannerView from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
