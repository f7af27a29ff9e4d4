using UnityEngine;

/// <summary>
/// Price labels of the shop, filled by MoneyTaker from the store's inventory.
/// </summary>
public class ShopPanel : MonoBehaviour {

	public static ShopPanel instance;

	public TextMesh textBuyNoAds,text50LivesAndNoAds,text200LivesAndNoAds,text500LivesAndNoAds,textInfinteLives;

	void Awake(){
		instance = this;
	}
}
