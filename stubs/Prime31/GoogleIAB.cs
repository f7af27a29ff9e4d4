// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager): it answers
// unpaid. No key is checked or made; the inventory query owns nothing and prices each sku asked;
// a purchase fails as unpaid. Only a test's own call can make a purchase succeed
// (GoogleIABManager.purchaseSucceeded) or put an owned purchase into the inventory (GoogleIAB.owned).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }
		public string productId, orderId;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo
	{
		public string productId, title, price, priceCurrencyCode;
		public long priceAmountMicros;
	}

	public static class GoogleIAB
	{
		public static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		public static void init(string publicKey) => GoogleIABManager.billingSupportedEvent?.Invoke();

		public static void queryInventory(string[] skus)
		{
			var info = skus.Select((sku, i) => new GoogleSkuInfo
			{
				productId = sku, title = sku.Substring(sku.LastIndexOf('.') + 1), priceCurrencyCode = "USD",
				price = "$" + (i + 0.99m), priceAmountMicros = (long)((i + 0.99m) * 1000000)
			}).ToList();
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.ToList(), info);
		}

		public static void purchaseProduct(string sku) => GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid: " + sku);

		public static void consumeProduct(string sku)
		{
			owned.RemoveAll(p => p.productId == sku);
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		}
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;

		/// <summary>What the store reports after a paid purchase; only a test's own call makes one.</summary>
		public static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
	}
}
