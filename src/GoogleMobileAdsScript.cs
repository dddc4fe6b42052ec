using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Makes and loads the banner once, at the first scene, and hides it. StartUp.EnableAds shows it.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
	public static BannerView bannerView;

	private const string AdUnitId = "YOUR_AD_UNIT_ID";

	void Awake()
	{
		if (bannerView == null)
		{
			bannerView = new BannerView(AdUnitId, AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest());
			bannerView.Hide();
		}
	}
}
