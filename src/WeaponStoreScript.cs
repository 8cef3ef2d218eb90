/*
 * Sells one Soomla store item, "all_weapon", and hides lockObject once it is owned. Start
 * subscribes to store events before initializing the store, then sets the lock from the
 * PlayerPrefs "Purchased" flag. A market purchase, or a successful restore that finds a balance of
 * at least 1, sets the flag to 1 and hides the lock. RestoreTransactions first clears the flag and
 * shows the lock, so only a restore that finds the item unlocks it again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using Soomla.Store;

public class WeaponStoreScript : MonoBehaviour {
	 		
	[SerializeField]
	private Text debugLabel;
	
	private bool purchased;
	public GameObject lockObject;
	
	// Use this for initialization
	void Start () {
		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
		
		SoomlaStore.Initialize (new BananaStoreAssets());
		
		// A missing key reads as 0, so on first run the lock is shown.
		int isPurchased = PlayerPrefs.GetInt("Purchased");
		
		if (isPurchased == 1)
		{
			lockObject.SetActive (false);
		}
		else
		{
			lockObject.SetActive (true);
		}
	}
	
	public void PurchaseMessage () {
		// This flag is set only by the handlers below during this session; Start does not load it
		// from PlayerPrefs.
		if (!purchased) {
			try {
				StoreInventory.BuyItem ("all_weapon");
			} catch (System.Exception ex) {
				debugLabel.text = "Exception: " + ex.Message;
			}
		}
	}
	
	/** Event Handlers **/		
	
	public void OnSoomlaStoreInitialized()
	{
		// Start listening to the Google Play IAB service.
		SoomlaStore.StartIabServiceInBg();
	}
	
	void OnDestroy() {
		// Stop listening to the Google Play IAB service.
		SoomlaStore.StopIabServiceInBg();
	}
	
	public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> extra) {
		
		purchased = true;
		
		PlayerPrefs.SetInt("Purchased", 1);
		
		lockObject.SetActive (false);
	}
	
	public void RestoreTransactions()
	{
		PlayerPrefs.SetInt("Purchased", 0);
		lockObject.SetActive (true);
		
		SoomlaStore.RestoreTransactions();
	}
	
	public void OnRestoreTransactionsFinished(bool success) {
		if(success)
		{
			// A restore that succeeds without the item leaves the lock shown by
			// RestoreTransactions in place.
			if(StoreInventory.GetItemBalance("all_weapon") >= 1)
			{
				purchased = true;
				
				PlayerPrefs.SetInt("Purchased", 1);
				
				lockObject.SetActive (false);
					
			}
		}
	}
}
