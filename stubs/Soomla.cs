// Stand-in for the Soomla store, a billing service that is not rebuilt here: it answers unpaid unless a test's own call sets it to pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		PurchasableVirtualItem[] GetGoods();
	}

	public class PurchasableVirtualItem
	{
		public string ItemId;
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
	}

	public static class SoomlaStore
	{
		internal static bool billingRuns;

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInventory.goods = storeAssets.GetGoods().ToDictionary(g => g.ItemId);
			StoreInventory.balances.Clear();
			StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void StartIabServiceInBg() { billingRuns = true; }
		public static void StopIabServiceInBg() { billingRuns = false; }

		public static void RestoreTransactions()
		{
			StoreEvents.OnRestoreTransactionsFinished(billingRuns);
		}
	}

	public static class StoreInventory
	{
		internal static Dictionary<string, PurchasableVirtualItem> goods = new Dictionary<string, PurchasableVirtualItem>();
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
		// Only a test's own call sets this; nothing else makes a purchase go through.
		internal static bool paysForTests;

		public static void BuyItem(string itemId)
		{
			if (!goods.TryGetValue(itemId, out var item))
				throw new ArgumentException("no virtual item " + itemId);
			if (!paysForTests)
				return;
			balances[itemId] = GetItemBalance(itemId) + 1;
			StoreEvents.OnMarketPurchase(item, Guid.NewGuid().ToString(), new Dictionary<string, string>());
		}

		public static int GetItemBalance(string itemId)
		{
			balances.TryGetValue(itemId, out int balance);
			return balance;
		}
	}
}
