// Stand-in for the Soomla store plug-in, which needs a billing service: it keeps the goods and their
// balances, and hands a purchase to a billing service that answers unpaid here. The purchase fails
// and says why; the balance stays 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public class VirtualGood
    {
        public string ItemId { get; }
        public VirtualGood(string itemId) { ItemId = itemId; }
    }

    /// <summary>A good bought once and kept for ever, such as "no ads".</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string itemId) : base(itemId) { }
    }

    public interface IStoreAssets
    {
        VirtualGood[] GetGoods();
    }

    /// <summary>Takes the payment for one good: true when paid, else false with the reason.</summary>
    public interface IBillingService
    {
        bool Purchase(string itemId, out string failure);
    }

    internal class UnpaidBilling : IBillingService
    {
        public bool Purchase(string itemId, out string failure)
        {
            failure = "billing is not available on this device";
            return false;
        }
    }

    public static class SoomlaStore
    {
        internal static readonly Dictionary<string, VirtualGood> Goods = new Dictionary<string, VirtualGood>();
        public static IBillingService Billing { get; set; } = new UnpaidBilling();

        public static void Initialize(IStoreAssets assets)
        {
            foreach (var good in assets.GetGoods())
                Goods[good.ItemId] = good;
        }
    }

    public static class StoreEvents
    {
        public static event Action<VirtualGood, string> OnItemPurchased;
        public static event Action<string> OnPurchaseFailed;

        internal static void Purchased(VirtualGood good, string payload) => OnItemPurchased?.Invoke(good, payload);
        internal static void Failed(string reason) => OnPurchaseFailed?.Invoke(reason);
    }

    public static class StoreInventory
    {
        static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId) => balances.TryGetValue(itemId, out var n) ? n : 0;

        public static void BuyItem(string itemId, string payload)
        {
            if (!SoomlaStore.Billing.Purchase(itemId, out var failure))
                StoreEvents.Failed(failure);
            else
            {
                balances[itemId] = GetItemBalance(itemId) + 1;
                StoreEvents.Purchased(SoomlaStore.Goods[itemId], payload);
            }
        }
    }
}
