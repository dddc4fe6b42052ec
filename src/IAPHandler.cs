using UnityEngine;
using Soomla.Store;

/// <summary>
/// Shows the store's answer in the Settings scene. A completed purchase of the no-ads good turns
/// the ads off for good.
/// </summary>
public class IAPHandler : MonoBehaviour
{
	public static string errorMsg = string.Empty;

	private static bool isListening;

	void Awake()
	{
		// The store events are static, so the handlers are added once per run.
		if (!isListening)
		{
			StoreEvents.OnItemPurchased += OnItemPurchased;
			StoreEvents.OnPurchaseFailed += OnPurchaseFailed;
			isListening = true;
		}
	}

	private static void OnItemPurchased(VirtualGood good, string payload)
	{
		if (good.ItemId == GameAssets.NO_ADS_LTVG.ItemId)
		{
			PersistData.showAds = 0;
			PersistData.Save();
			GoogleMobileAdsScript.bannerView.Hide();
			errorMsg = "Ads removed. Thank you!";
		}
	}

	private static void OnPurchaseFailed(string reason)
	{
		errorMsg = "Purchase failed: " + reason;
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0, Screen.height * 0.9f, Screen.width, Screen.height * 0.1f), errorMsg);
	}
}
