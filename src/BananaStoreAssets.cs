/*
 * Lists the store's one good, whose ItemId is all_weapon.
 */
using Soomla.Store;

public class BananaStoreAssets : IStoreAssets {

	public PurchasableVirtualItem[] GetGoods () {
		return new PurchasableVirtualItem[] { new PurchasableVirtualItem { ItemId = "all_weapon" } };
	}
}
