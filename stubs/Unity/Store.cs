// Stand-in for the store plug-in (Soomla.Store) and the app store behind it: billing is not rebuilt.
// It holds the items that the game sets up and their prices, and answers every purchase unpaid
// (OnMarketPurchaseCancelled). Only a test's own call of StoreEvents.OnMarketPurchase makes one paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public string ItemId;
		public string Price;

		public PurchasableVirtualItem(string itemId, string price)
		{
			ItemId = itemId;
			Price = price;
		}
	}

	public class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, object> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action OnMarketItemsRefreshFinished;
	}

	public class StoreInfo
	{
		internal static readonly Dictionary<string, PurchasableVirtualItem> items = new Dictionary<string, PurchasableVirtualItem>();

		public static PurchasableVirtualItem GetItemByItemId(string itemId) { return items[itemId]; }
	}

	public static class SoomlaStore
	{
		/// <summary>Sets the store up once; the market's items are then refreshed.</summary>
		public static void Initialize(IEnumerable<PurchasableVirtualItem> items)
		{
			if (StoreInfo.items.Count > 0) {
				return;
			}
			foreach (PurchasableVirtualItem item in items) {
				StoreInfo.items[item.ItemId] = item;
			}
			StoreEvents.OnMarketItemsRefreshFinished?.Invoke();
		}

		/// <summary>No payment can be made here: the purchase is cancelled.</summary>
		public static void BuyMarketItem(string itemId)
		{
			Debug.Log("Store: purchase of " + itemId + " not paid");
			StoreEvents.OnMarketPurchaseCancelled?.Invoke(StoreInfo.GetItemByItemId(itemId));
		}
	}
}
