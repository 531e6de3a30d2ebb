// Stand-in for the store's billing plug-in (OnePF): it prints what it is asked and answers on the
// next frame through OpenIABEventManager's events. Billing is supported; the inventory holds only
// the purchases a test's own call has recorded in OpenIAB.purchases, so a purchase here answers
// unpaid unless a test recorded it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public class Options
	{
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class Purchase
	{
		public string Sku;
		public override string ToString() { return "SKU:" + Sku; }
	}

	public class Inventory
	{
		List<Purchase> purchases = new List<Purchase>();
		internal Inventory(IEnumerable<string> skus) { foreach (string sku in skus) purchases.Add(new Purchase { Sku = sku }); }
		public bool HasPurchase(string sku) { return purchases.Exists(p => p.Sku == sku); }
		public override string ToString() { return "Inventory(" + string.Join(", ", purchases) + ")"; }
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
		public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
		public const int BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7;
	}

	public static class OpenIAB_iOS
	{
		public const string STORE = "appstore";
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void answerInit() { EngineHost.later(() => billingSupportedEvent?.Invoke()); }
		internal static void answerInventory(Inventory inventory) { EngineHost.later(() => queryInventorySucceededEvent?.Invoke(inventory)); }
		internal static void answerPurchase(string sku, bool paid)
		{
			if (paid) EngineHost.later(() => purchaseSucceededEvent?.Invoke(new Purchase { Sku = sku }));
			else EngineHost.later(() => purchaseFailedEvent?.Invoke(OpenIAB_Android.BILLING_RESPONSE_RESULT_USER_CANCELED, "not paid"));
		}
	}

	public static class OpenIAB
	{
		/// <summary>The products bought; only a test's own call adds to it.</summary>
		public static HashSet<string> purchases = new HashSet<string>();

		/// <summary>
		/// This stub ignores the mapping, so purchases and the inventory use the game's own SKU;
		/// the plug-in's mapSku registers the store-specific SKU for the named store.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { }

		public static void init(Options options)
		{
			Console.WriteLine("store: init, billing supported");
			OpenIABEventManager.answerInit();
		}

		public static void queryInventory()
		{
			Console.WriteLine("store: inventory [" + string.Join(", ", purchases) + "]");
			OpenIABEventManager.answerInventory(new Inventory(purchases));
		}

		/// <summary>
		/// The developerPayload is ignored here; the plug-in passes it to the store along with the
		/// purchase.
		/// </summary>
		public static void purchaseProduct(string sku, string developerPayload)
		{
			bool paid = purchases.Contains(sku);
			Console.WriteLine("store: purchase " + sku + (paid ? ", paid" : ", not paid"));
			OpenIABEventManager.answerPurchase(sku, paid);
		}
	}
}
