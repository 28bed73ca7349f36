// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager). It answers
// unpaid: nothing is bought through it. Only a test's own RecordPurchase can record a purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
		public override string ToString() => "GooglePurchase " + productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public override string ToString() => "GoogleSkuInfo " + productId;
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void Succeeded(GooglePurchase p) => purchaseSucceededEvent?.Invoke(p);
		internal static void Failed(string error, int code) => purchaseFailedEvent?.Invoke(error, code);
		internal static void Inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) => queryInventorySucceededEvent?.Invoke(p, s);
	}

	public static class GoogleIAB
	{
		static readonly HashSet<string> bought = new HashSet<string>();

		// For tests only: the store's record that this product was paid for.
		public static void RecordPurchase(string sku) => bought.Add(sku);
		public static void ClearPurchases() => bought.Clear();

		public static void init(string publicKey) { }

		/// <summary>
		/// The stub raises queryInventorySucceededEvent at once, inside this call; the real plug-in
		/// raises it later, when the store replies.
		/// </summary>
		public static void queryInventory(string[] skus) => GoogleIABManager.Inventory(
			skus.Where(bought.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
			skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (bought.Contains(sku))
				GoogleIABManager.Succeeded(new GooglePurchase { productId = sku });
			else
				GoogleIABManager.Failed("unpaid: the billing stand-in sells nothing", 1);
		}
	}

	public static class Utils
	{
		public static void logObject(object o)
		{
			if (o is System.Collections.IEnumerable list)
				foreach (var item in list)
					UnityEngine.Debug.Log(item);
		}
	}
}
