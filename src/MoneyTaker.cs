/*
 * Connects the game to Google Play in-app billing. Awake sets up billing, Start asks for the five
 * product ids, and the handlers subscribed in OnEnable receive the results later. Prices from the
 * query fill the shop labels. Items already owned are granted again on every start. New purchases
 * go to the shop handler, and the ball packs are consumed so they can be bought again.
 */
using UnityEngine;
using SmartLocalization;
using Prime31;
using System;
using System.Collections.Generic;

public class MoneyTaker : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; if more than one instance wakes, the last one to run wins.
	/// </summary>
	public static MoneyTaker _instance = null;
	
	// Use this for initialization
	void Awake ()
	{
		_instance = this;

		string key = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

		// Unity runs Awake before Start, so billing is set up before the inventory query.
		GoogleIAB.init( key );
	}

	void Start()
	{
		// These ids must match the strings compared in both purchaseSucceededEvent and
		// queryInventorySucceededEvent. A new product has to be added in all three places.
		string[] skus = new string[] { "com.mivevio.edgebalance3d.removeads", "com.mivevio.edgebalance3d.removeads_50balls", "com.mivevio.edgebalance3d.removeads_200balls", "com.mivevio.edgebalance3d.removeads_500balls", "com.mivevio.edgebalance3d.unlimitedballs" };
		Debug.Log ("Query Inventory Called...");
		// The result arrives later through queryInventorySucceededEvent or
		// queryInventoryFailedEvent, so those handlers must be subscribed by then.
		GoogleIAB.queryInventory( skus );
	}


	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// The manager's events are static and would keep calling into this component after it is
	/// disabled or destroyed, unless they are unsubscribed here.
	/// </summary>
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void queryInventoryFailedEvent (string obj)
	{
		Debug.Log ("Query Inventory Failed...");
	}

	void billingNotSupportedEvent( string obj)
	{
		Debug.Log ("Billing not supported");
	}

	void billingSupportedEvent()
	{

	}
	
	void consumePurchaseFailedEvent( string s )
	{
	}

	/// <summary>
	/// Returns at once; the outcome arrives later through purchaseSucceededEvent or
	/// purchaseFailedEvent.
	/// </summary>
	public void BuyItem(string id)
	{
		GoogleIAB.purchaseProduct (id);
		print ("Trying to Purchase " + id);
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			if(purchase.productId.Equals( "com.mivevio.edgebalance3d.removeads" ) )
			{
				ShopMenuMgr.shop_handler.RemoveAds();
			}

			// Each product check is a separate if, so every purchase passes through all of them.
			// For example, a removeads purchase calls RemoveAds. Then, at each of the three ball
			// checks, it calls EnableAds if the stored "Ads" value is 0. Last it reaches
			// set_infinite_purchase.
			if(purchase.productId.Equals( "com.mivevio.edgebalance3d.removeads_50balls") )
			{
				ShopMenuMgr.shop_handler.buy_fifty_Lives();
				ShopMenuMgr.shop_handler.RemoveAds();
				// Consuming lets the same pack be bought again. removeads and unlimitedballs are
				// never consumed, so they stay owned and return through the inventory query.
				GoogleIAB.consumeProduct(purchase.productId);
			}
			else if (PlayerPrefs.GetInt("Ads") == 0 )
		 	{
				ShopMenuMgr.shop_handler.EnableAds();
		 	}

			if(purchase.productId.Equals("com.mivevio.edgebalance3d.removeads_200balls") )
			{
				ShopMenuMgr.shop_handler.buy_twoHundred_lives();
				GoogleIAB.consumeProduct(purchase.productId);
			}
			else if (PlayerPrefs.GetInt("Ads") == 0 )
		 	{
				ShopMenuMgr.shop_handler.EnableAds();
		 	}

			if( purchase.productId.Equals("com.mivevio.edgebalance3d.removeads_500balls"))
			{
				ShopMenuMgr.shop_handler.buy_fiveHundred_lives();
				GoogleIAB.consumeProduct(purchase.productId);
			}
			else if (PlayerPrefs.GetInt("Ads") == 0 )
		 	{
				ShopMenuMgr.shop_handler.EnableAds();
		 	}

			if(purchase.productId.Equals("com.mivevio.edgebalance3d.unlimitedballs") )
			{
				ShopMenuMgr.shop_handler.buy_infinite_lives();
			}
			else
			{
				ShopMenuMgr.shop_handler.set_infinite_purchase();
			}

		}



     }

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
	}
	
	void purchaseFailedEvent( string s )
	{
		Debug.Log("Purchase Failed" + s);
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log("Query Inventory Succeeded...");

		foreach (GoogleSkuInfo sku in skus) {
			// price is shown on the labels as-is, while priceAmountMicros holds the amount in
			// millionths of the currency unit.
			Debug.Log("GoogleIABManager:queryInventorySucceededEvent:  sku.productId:" + sku.productId + " sku.title:" + sku.title + " currencyCode:" + sku.priceCurrencyCode + " price:" + sku.price + " AmountMicros:" + sku.priceAmountMicros);
			if( sku.productId == "com.mivevio.edgebalance3d.removeads" ) ShopPanel.instance.textBuyNoAds.text = sku.price.ToString();
			else if( sku.productId == "com.mivevio.edgebalance3d.removeads_50balls" ) ShopPanel.instance.text50LivesAndNoAds.text = sku.price.ToString();
			else if( sku.productId == "com.mivevio.edgebalance3d.removeads_200balls" ) ShopPanel.instance.text200LivesAndNoAds.text = sku.price.ToString();
			else if( sku.productId == "com.mivevio.edgebalance3d.removeads_500balls" ) ShopPanel.instance.text500LivesAndNoAds.text = sku.price.ToString();
			else if( sku.productId == "com.mivevio.edgebalance3d.unlimitedballs" ) ShopPanel.instance.textInfinteLives.text = sku.price.ToString();
			else 	
			{
				// Reached for any returned id that is not one of the five queried.
				Debug.Log( "THERE MUST BE SOME ERROR, PLEASE CHECK IT OUT..."  );
			}
		}

		Debug.Log("Should show ads: "+PlayerPrefs.GetInt("Ads"));

		
		// Lists products the account still owns. This loop restores non-consumable items on each
		// start. A ball pack appears here only if it has not been consumed yet, and it calls
		// deleteAds rather than granting balls again.
		foreach (GooglePurchase item in purchases) {
			Debug.Log("GoogleIABManager:queryInventorySucceededEvent:  purchase.productId:"+ item.productId + " purchase.orderId:" + item.orderId);
			//CHECK IF IT IS THE PURCHASE OF NO ADS

			if(item.productId.Equals( "com.mivevio.edgebalance3d.removeads" ) )
			{
				ShopMenuMgr.shop_handler.RemoveAds();
			}


			if(	item.productId.Equals( "com.mivevio.edgebalance3d.removeads_50balls" ) || 
					item.productId.Equals( "com.mivevio.edgebalance3d.removeads_200balls" ) || 
					item.productId.Equals( "com.mivevio.edgebalance3d.removeads_500balls" ) )
			{
				ShopMenuMgr.shop_handler.deleteAds();
			}

			if(item.productId.Equals( "com.mivevio.edgebalance3d.unlimitedballs" ) )
			{
				ShopMenuMgr.shop_handler.buy_infinite_lives();
			}

		}
	}
}
