/*
 * Decides through the OpenIAB plugin whether the player owns the "full_version" product, and calls
 * adsManager.disableAds when they do. status is the result the game reads. internalStatus is a
 * state machine that Update advances only while the network is connected and the machine is not
 * yet in FULL_VERSION or FREE_VERSION. The usual path is Init, VERIFY, WAITING, INITIALIZING, then
 * INITIALIZED after billingSupportedEvent, then QUERY_INVENTORY, and the inventory callback ends
 * in SetFullVersion or SetFreeVersion. Ownership is cached in the PlayerPrefs key "iab" as a
 * SHA-512 hash of the device id placed between a fixed prefix and suffix.
 */
using UnityEngine;
using OnePF;

public class OpenIABInterface : MonoBehaviour {

	public enum STATUS {
		UNDETERMINED,
		FULL_VERSION,
		FREE_VERSION
	};

	public enum INTERNAL_STATUS
	{
		OFFLINE,
		VERIFY,
		RESET,
		WAITING,
		INITIALIZING,
		INITIALIZED,
		INITIALIZE_FAILED,
		QUERY_INVENTORY,
		PURCHASING,
		FULL_VERSION,
		FREE_VERSION
	}

	/// <summary>
	/// The same id is mapped as the product id on both the Google and iOS stores.
	/// </summary>
	private const string SKU_PROVERSION = "full_version";

	public AdsManager adsManager;

	private bool debug = false;

	public static STATUS status;
	public static INTERNAL_STATUS internalStatus = INTERNAL_STATUS.OFFLINE;
	public static OpenIABInterface instance;

	string m_PublicKey_Base64 = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	void OnEnable() {

		OpenIABEventManager.billingSupportedEvent		+= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent	+= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent+= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent	+= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent		+= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent			+= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent+= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent	+= consumePurchaseFailedEvent;

		OpenIABEventManager.transactionRestoredEvent 	+= OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent 		+= OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent  		+= OnRestoreFailed;
	}

	void OnDisable() {

		OpenIABEventManager.billingSupportedEvent 		-= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent 	-= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent-= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent 	-= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent 		-= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent 		-= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent-= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent 	-= consumePurchaseFailedEvent;

		OpenIABEventManager.transactionRestoredEvent 	-= OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent 		-= OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent  		-= OnRestoreFailed;
	}

	void Awake () {
		// Assigned directly, so the last instance to wake becomes the shared reference.
		instance = this;

		OpenIAB.mapSku(SKU_PROVERSION, OpenIAB_Android.STORE_GOOGLE, SKU_PROVERSION);
		OpenIAB.mapSku(SKU_PROVERSION, OpenIAB_iOS.STORE, SKU_PROVERSION);

		//CHECK IF USER HAS FULL VERSION FLAG
		string hashedFlag = Encoder.CalculateSHA512Hash("@lkk" + SystemInfo.deviceUniqueIdentifier + "x%*d");
		// At startup status comes only from the cached flag. internalStatus stays OFFLINE until
		// Init is called, so the store is not contacted before then.
		if(PlayerPrefs.GetString("iab", string.Empty) == hashedFlag)
			status = STATUS.FULL_VERSION;
		else
			status = STATUS.FREE_VERSION;

		internalStatus = INTERNAL_STATUS.OFFLINE;
	}

	public void Init() {

		// Once a final state is reached, Init does nothing, so calling it again does not query the
		// store a second time.
		if(internalStatus == INTERNAL_STATUS.FREE_VERSION || internalStatus == INTERNAL_STATUS.FULL_VERSION)
			return;

		internalStatus = INTERNAL_STATUS.VERIFY;
	}

	public void CheckFullVersion() {

		internalStatus = INTERNAL_STATUS.QUERY_INVENTORY;

		if(debug) Debug.Log("CheckFullVersion();");
		
		OpenIAB.queryInventory();
	}

	public void BuyProVersion() {

		// Ignores repeated taps while a purchase is in progress, and skips buying once the full
		// version is owned.
		if(internalStatus == INTERNAL_STATUS.PURCHASING || internalStatus == INTERNAL_STATUS.FULL_VERSION)
			return;
		
		internalStatus = INTERNAL_STATUS.PURCHASING;
		OpenIAB.purchaseProduct(SKU_PROVERSION, string.Empty);
	}

	/// <summary>
	/// On the next connected frame, Update sees INITIALIZED and queries the inventory.
	/// </summary>
	void billingSupportedEvent() {

		internalStatus = INTERNAL_STATUS.INITIALIZED;

		if(debug) Debug.Log("billingSupportedEvent");
	}

	void billingNotSupportedEvent(string error) {

		internalStatus = INTERNAL_STATUS.INITIALIZE_FAILED;
		
		if(debug) Debug.Log("billingNotSupportedEvent: " + error);
		SetFreeVersion();
	}

	void queryInventorySucceededEvent(Inventory inventory) {		
		
		if(debug) Debug.Log("queryInventorySucceededEvent");
		
		// A null inventory, or one that lists neither form of the product id, falls through to the
		// free version and clears the cached flag.
		if (inventory != null)
		{
			if(debug) Debug.Log("Receive: " + inventory.ToString());
		
			//Check if user purchased the pro version
			if (inventory.HasPurchase(SKU_PROVERSION) || inventory.HasPurchase("SKU:full_version"))
			{
				if(debug) Debug.Log("Pro Version already purchased!");
				SetFullVersion();
				return;
			}
		}

		if(debug) Debug.Log("No Full Version purchase");
		SetFreeVersion();
	}

	/// <summary>
	/// The next connected Update deletes the flag and then goes through WAITING to set up the store
	/// again. This works even after a final state, because RESET is not one.
	/// </summary>
	public void Reset() {

		internalStatus = INTERNAL_STATUS.RESET;
	}

	void queryInventoryFailedEvent(string error) {

		SetFreeVersion();

		if(debug) Debug.Log("queryInventoryFailedEvent: " + error);
	}

	
	void purchaseSucceededEvent(Purchase purchase) {
		
		if(debug) Debug.Log("purchaseSucceededEvent: " + purchase);
		
		// A purchase counts as the full version when its text form contains the product id.
		if (purchase.ToString().Contains(SKU_PROVERSION)) {
			if(debug) Debug.Log("Purchased OK!");

			SetFullVersion();
		}else
		{
			// For any other product, the machine returns to the final state that matches the
			// current status, so Update stops polling.
			if(status == STATUS.FREE_VERSION)
				internalStatus = INTERNAL_STATUS.FREE_VERSION;
			else
				internalStatus = INTERNAL_STATUS.FULL_VERSION;

			if(debug) Debug.Log("Purchased Failed!");
		}
	}

	void purchaseFailedEvent(int errorCode, string errorMessage) {
		
		if(debug) Debug.Log("purchaseFailedEvent: " + errorCode + "(" + errorMessage + ")");

		// An already-owned error counts as ownership. Any other failure, including a cancel, ends
		// polling but leaves status and the cached flag unchanged.
		if(errorCode == OpenIAB_Android.BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED)
		{
			if(debug) Debug.Log("already purchased!");
			SetFullVersion();
		}else
		{
			internalStatus = INTERNAL_STATUS.FREE_VERSION;
		}
	}

	void consumePurchaseSucceededEvent(Purchase purchase) {

		if(debug) Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	
	void consumePurchaseFailedEvent(string error) {
		
		if(debug) Debug.Log("consumePurchaseFailedEvent: " + error);
	}

	void OnTransactionRestored (string sku) {
		if(debug) Debug.Log("Transaction restored: " + sku);
	}

	void OnRestoreSucceeded() {

		// After a restore, the inventory query decides between the full and free versions.
		OpenIAB.queryInventory();
		if(debug) Debug.Log("Transactions restored successfully");
	}

	void OnRestoreFailed (string error) {

		if(debug) Debug.Log("Transaction restore failed: " + error);
		SetFreeVersion();
	}

	void Update() {

		if(internalStatus == INTERNAL_STATUS.FULL_VERSION || internalStatus == INTERNAL_STATUS.FREE_VERSION)
			return;

		// While offline, the current state is held rather than dropped, and it resumes once the
		// connection returns.
		if(NetworkInterface.status != NetworkInterface.STATUS.CONNECTED)
			return;

		// States not listed here wait for something outside Update: OFFLINE waits for Init, while
		// INITIALIZING, QUERY_INVENTORY and PURCHASING wait for plugin callbacks.
		switch(internalStatus)
		{
		case INTERNAL_STATUS.RESET:

			PlayerPrefs.DeleteKey("iab");
			PlayerPrefs.Save();

			internalStatus = INTERNAL_STATUS.WAITING;

			break;
		case INTERNAL_STATUS.VERIFY:

			// A matching cached flag grants the full version without contacting the store.
			string hashedFlag = Encoder.CalculateSHA512Hash("@lkk" + SystemInfo.deviceUniqueIdentifier + "x%*d");
			if(PlayerPrefs.GetString("iab", string.Empty) == hashedFlag)
				SetFullVersion();
			else
				internalStatus = INTERNAL_STATUS.WAITING;

			break;
		case INTERNAL_STATUS.WAITING:

			// InitOpenIAB moves the state to INITIALIZING at once, so the plugin is set up once
			// per pass.
			InitOpenIAB();
			break;

		case INTERNAL_STATUS.INITIALIZED:
			// CheckFullVersion sets QUERY_INVENTORY, so the query is sent only once.
			CheckFullVersion();
			break;
		}
	}

	public void InitOpenIAB() {
		if(debug) Debug.Log("InitOpenIAB();");
		
		Options o = new Options();
		o.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		
		// Transmit your Base64-encoded RSA public key here. Never check public key into your code.
		o.storeKeys = new System.Collections.Generic.Dictionary<string, string>{
			{OpenIAB_Android.STORE_GOOGLE, m_PublicKey_Base64}
		};
		OpenIAB.init(o);

		internalStatus = INTERNAL_STATUS.INITIALIZING;
	}

	/// <summary>
	/// Saves the flag so that later launches start as the full version from Awake. adsManager must
	/// be assigned, or the disableAds call fails.
	/// </summary>
	public void SetFullVersion() {

		status = STATUS.FULL_VERSION;
		internalStatus = INTERNAL_STATUS.FULL_VERSION;
		
		string hashedFlag = Encoder.CalculateSHA512Hash("@lkk" + SystemInfo.deviceUniqueIdentifier + "x%*d");
		PlayerPrefs.SetString("iab", hashedFlag);
		PlayerPrefs.Save();

		adsManager.disableAds();
	}

	/// <summary>
	/// Clears the flag so a previously cached full version is dropped; ads are not turned back on
	/// here.
	/// </summary>
	public void SetFreeVersion() {
		status = STATUS.FREE_VERSION;
		internalStatus = INTERNAL_STATUS.FREE_VERSION;
		
		PlayerPrefs.DeleteKey("iab");
		PlayerPrefs.Save();
	}
}
