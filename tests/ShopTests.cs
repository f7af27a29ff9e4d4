/*
 * Builds a shop scene of ShopMenuMgr buttons, ShopPanel price texts, MainScreen buttons named
 * after each product, RemoveAds, CloseShop, and a MoneyTaker billing object. Pay presses a product
 * button, takes the product id from the last "Trying to Purchase" log entry, stores it in id and
 * reports success through GoogleIABManager. The tests check prices, the open and close scaling,
 * that unpaid presses grant nothing, what each paid product grants, and the restoring of owned
 * products at start. The restore step looks up ids that earlier Pay calls recorded, so it must run
 * after them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	GameObject shop, bg, noAds, inf;
	TextMesh[] price;
	MoneyTaker mt;
	readonly Dictionary<string, string> id = new();
	/// <summary>
	/// Button names, listed in the same order as the price texts.
	/// </summary>
	static readonly string[] buys = { "BuyNoAds", "50lives_and_noAds", "200lives_and_noAds", "500lives_and_noAds", "Infinite_lives" };

	static GameObject Btn(string n, GameObject p)
	{
		var g = new GameObject(n);
		g.AddComponent<Collider>();
		g.AddComponent<Renderer>();
		g.transform.parent = p.transform;
		return g;
	}

	static int Pref(string k) => PlayerPrefs.GetInt(k);
	static GameObject F(string n) => GameObject.Find(n);

	void Scene()
	{
		var m = Add<ShopMenuMgr>("Shop");
		shop = m.gameObject;
		// The shop starts at zero scale, meaning closed.
		shop.transform.localScale = Vector3.zero;
		noAds = Btn("NoAds", shop);
		Btn("a", noAds);
		Btn("b", noAds);
		inf = Btn("Inf", shop);
		(m.shoptrans, m.remove_adsBtn, m._infiniteLives) = (shop.transform, noAds, inf);
		var p = Add<ShopPanel>("Panel");
		price = buys.Select(b => p.gameObject.AddComponent<TextMesh>()).ToArray();
		(p.textBuyNoAds, p.text50LivesAndNoAds, p.text200LivesAndNoAds, p.text500LivesAndNoAds, p.textInfinteLives) = (price[0], price[1], price[2], price[3], price[4]);
		bg = Make("ShopBg");
		foreach (var n in buys.Append("RemoveAds").Append("CloseShop"))
		{
			var b = Make(n);
			b.AddComponent<Renderer>();
			b.AddComponent<MainScreen>().shopbg = bg;
			b.SetActive(true);
		}
		On(m, p, mt = Add<MoneyTaker>("IAB"));
		Ads();
		Host.Run(0.1);
	}

	void Pay(string b)
	{
		Press(F(b));
		// Records the button-to-product-id mapping that the later restore step needs.
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = id[b] = Regex.Matches(log.ToString(), @"Trying to Purchase (\S+)").Last().Groups[1].Value });
	}

	void AdsRemoved()
	{
		Assert.False(noAds.GetComponent<Collider>().enabled);
		// Removed ads show as a disabled collider and half-transparent renderers on the button and
		// its children.
		Assert.All(noAds.GetComponentsInChildren<Renderer>(), r => Assert.Equal(0.5f, r.material.color.a));
		Assert.Equal(1, Pref("Ads"));
		Assert.False(F("BannerAds") || F("InterstitialAds") || UnityEngine.Advertisements.Advertisement.Banner.isShowing);
	}

	[Fact]
	public void ShopOpensShowsPricesAndUnpaidPurchasesGrantNothing()
	{
		Scene();
		Assert.Equal(new[] { "$0.99", "$1.99", "$2.99", "$3.99", "$4.99" }, price.Select(t => t.text));
		Press(F("RemoveAds"));
		Assert.True(bg.activeSelf);
		Host.Run(0.1);
		Assert.InRange(shop.transform.localScale.x, 0.3f, 0.7f);
		Host.Run(0.12);
		Assert.Equal(Vector3.one, shop.transform.localScale);
		// Every product is pressed without payment; the last press, made with MoneyTaker disabled,
		// logs no failure, so exactly five failed ids appear.
		foreach (var b in buys) Press(F(b));
		mt.enabled = false;
		Press(F("BuyNoAds"));
		Assert.Equal(new[] { "removeads", "removeads_50balls", "removeads_200balls", "removeads_500balls", "unlimitedballs" },
			Regex.Matches(log.ToString(), @"Purchase Failed.*\.(\w+)").Select(m => m.Groups[1].Value));
		Assert.False(PlayerPrefs.HasKey("Life") || Pref("Ads") + Pref("InfiniteLives") > 0 || !F("BannerAds"));
		Assert.True(noAds.GetComponent<Collider>().enabled && inf.GetComponent<Collider>().enabled);
		Press(F("CloseShop"));
		Assert.False(bg.activeSelf);
		Host.Run(0.22);
		Assert.Equal(Vector3.zero, shop.transform.localScale);
	}

	[Fact]
	public void PaidPurchasesGrantTheirProductsAndOwnedOnesAreRestoredAtStart()
	{
		Scene();
		Pay("200lives_and_noAds");
		// Starting with no Life key, the 200 pack gives 210 lives; after the 500 and 50 packs the
		// total is 210 + 500 + 50 = 760.
		Assert.Equal((210, 1), (Pref("Life"), Pref("Ads")));
		Assert.True(F("BannerAds") && noAds.GetComponent<Collider>().enabled);
		Pay("500lives_and_noAds");
		Pay("50lives_and_noAds");
		Assert.Equal(760, Pref("Life"));
		AdsRemoved();
		Pay("Infinite_lives");
		Assert.Equal(1, Pref("InfiniteLives"));

		// Reset clears prefs and objects so the next scenario starts fresh; the id map is kept.
		Host.Reset();
		Scene();
		BannerAdsManager._instance.ShowBannerAd();
		Pay("BuyNoAds");
		AdsRemoved();
		Pay("50lives_and_noAds");
		Assert.Equal(60, Pref("Life"));

		Host.Reset();
		GoogleIAB.owned.AddRange(new[] { "500lives_and_noAds", "Infinite_lives" }.Select(b => new GooglePurchase { productId = id[b] }));
		Scene();
		Assert.False(PlayerPrefs.HasKey("Life") || F("BannerAds") || inf.GetComponent<Collider>().enabled);
		// Owned products restore the ads and infinite-lives flags, remove the banner and disable
		// the infinite button, but grant no lives.
		Assert.Equal((1, 1), (Pref("Ads"), Pref("InfiniteLives")));
	}
}
