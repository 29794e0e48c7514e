// Stand-in for Prime31's Google billing plugin: not the plugin. Answers on a later frame, as the
// store does. Products are priced from DIR/store.txt (productId=price lines; none there: no price).
// A purchase fails, unpaid, unless a test's own call has set GoogleIAB.testPurchasesPay. Prints
// "[billing] …".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() => "purchase " + productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string price;
		public override string ToString() => $"{productId} {price}";
	}

	public static class Utils
	{
		public static void logObject(object obj) =>
			Debug.Log(obj is System.Collections.IEnumerable list ? "[" + string.Join(", ", list.Cast<object>()) + "]" : obj?.ToString());
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		static GoogleIABManager() => Engine.ResetHooks += () =>
		{
			billingSupportedEvent = null; billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
			purchaseCompleteAwaitingVerificationEvent = null;
			purchaseSucceededEvent = null; purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
		};

		internal static void BillingSupported() => billingSupportedEvent?.Invoke();
		internal static void QuerySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) => queryInventorySucceededEvent?.Invoke(p, s);
		internal static void QueryFailed(string error) => queryInventoryFailedEvent?.Invoke(error);
		internal static void PurchaseSucceeded(GooglePurchase p) => purchaseSucceededEvent?.Invoke(p);
		internal static void PurchaseFailed(string error, int code) => purchaseFailedEvent?.Invoke(error, code);
		internal static void ConsumeSucceeded(GooglePurchase p) => consumePurchaseSucceededEvent?.Invoke(p);
		internal static void ConsumeFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
	}

	public static class GoogleIAB
	{
		/// <summary>A test's own switch: purchases are paid while it is set. Nothing else sets it.</summary>
		public static bool testPurchasesPay;
		/// <summary>
		/// owned lives only in memory and is cleared on reset, so a product bought before a restart
		/// can no longer be consumed. The store keeps unconsumed purchases across restarts.
		/// </summary>
		static readonly List<string> owned = new List<string>();

		static GoogleIAB() => Engine.ResetHooks += () => { testPurchasesPay = false; owned.Clear(); };

		static void Later(Action answer) => Engine.Later(0.1f, answer);

		/// <summary>
		/// Does nothing in this stub.
		/// </summary>
		public static void enableLogging(bool shouldEnable) { }

		/// <summary>
		/// Billing is always reported as supported, online or not, and with any key.
		/// billingNotSupportedEvent is never raised.
		/// </summary>
		public static void init(string publicKey) => Later(() =>
		{
			Engine.Print("[billing] billing supported");
			GoogleIABManager.BillingSupported();
		});

		public static void queryInventory(string[] skus) => Later(() =>
		{
			if (!Engine.Online) { GoogleIABManager.QueryFailed("offline"); return; }
			Dictionary<string, string> prices = Engine.ReadDataFile("store.txt") ?? new Dictionary<string, string>();
			var infos = skus.Select(s => new GoogleSkuInfo { productId = s, price = prices.GetValueOrDefault(s, string.Empty) }).ToList();
			Engine.Print("[billing] products: " + string.Join(", ", infos));
			// The purchase list is always empty, even after purchases in this run. The store's
			// inventory lists owned, unconsumed purchases.
			GoogleIABManager.QuerySucceeded(new List<GooglePurchase>(), infos);
		});

		public static void purchaseProduct(string sku) => Later(() =>
		{
			if (!testPurchasesPay || !Engine.Online)
			{
				Engine.Print($"[billing] purchase of {sku} failed: unpaid");
				GoogleIABManager.PurchaseFailed("unpaid", 6);
				return;
			}
			owned.Add(sku);
			Engine.Print($"[billing] purchase of {sku} paid");
			GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
		});

		public static void consumeProduct(string sku) => Later(() =>
		{
			if (!owned.Remove(sku)) { GoogleIABManager.ConsumeFailed("not owned: " + sku); return; }
			Engine.Print($"[billing] {sku} consumed");
			GoogleIABManager.ConsumeSucceeded(new GooglePurchase { productId = sku });
		});
	}
}
