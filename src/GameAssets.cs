using Soomla.Store;

/// <summary>
/// The store's goods: one lifetime good that removes the ads.
/// </summary>
public class GameAssets : IStoreAssets
{
	public const string NoAdsProductId = "no_ads";

	public static LifetimeVG NO_ADS_LTVG = new LifetimeVG(NoAdsProductId);

	public VirtualGood[] GetGoods()
	{
		return new VirtualGood[] { NO_ADS_LTVG };
	}
}
