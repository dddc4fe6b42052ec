// Stand-in for the Mobile Ads plug-in, which needs the ad service: a banner view that forwards to a
// stand-in client keeping the banner's state for the player's screen. No ad is fetched.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest { }

    public class BannerView
    {
        readonly IGoogleMobileAdsBannerClient client = new StandInBannerClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => client.CreateBannerView(adUnitId, adSize, position);

        public void LoadAd(AdRequest request) => client.LoadAd(request);
        public void Show() => client.ShowBannerView();
        public void Hide() => client.HideBannerView();
    }
}

namespace GoogleMobileAds.Common
{
    internal class StandInBannerClient : IGoogleMobileAdsBannerClient
    {
        string banner;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) =>
            banner = string.Format("{0} {1}x{2} at the {3}", adUnitId, adSize.Width, adSize.Height, position.ToString().ToLowerInvariant());

        // A loaded banner shows at once, as the ad service's does.
        public void LoadAd(AdRequest request) => ShowBannerView();
        public void ShowBannerView() => Device.Show("banner", "shown: " + banner);
        public void HideBannerView() => Device.Show("banner", "hidden");
        public void DestroyBannerView() => Device.Lines.Remove("banner");
    }
}
