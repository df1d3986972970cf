using System;

namespace Soomla.Store.Engine
{
	[Serializable]
	public class InitStore
	{
		// The six chip packs, smallest first; the item ids are the market's product ids.
		public virtual void Start()
		{
			SoomlaStore.Initialize(new PurchasableVirtualItem[] {
				new PurchasableVirtualItem("eng1", "$0.99"),
				new PurchasableVirtualItem("eng2", "$4.99"),
				new PurchasableVirtualItem("eng3", "$9.99"),
				new PurchasableVirtualItem("eng4", "$19.99"),
				new PurchasableVirtualItem("eng5", "$49.99"),
				new PurchasableVirtualItem("eng6", "$99.99")
			});
		}

		public virtual string GetPrice(string itemId)
		{
			return StoreInfo.GetItemByItemId(itemId).Price;
		}

		public virtual void BuyItem(string itemId)
		{
			SoomlaStore.BuyMarketItem(itemId);
		}
	}
}
