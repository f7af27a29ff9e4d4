/*
 * Runs the shop panel and its purchases, all stored in PlayerPrefs. The panel opens and closes by
 * tweening shoptrans's scale. The 50, 200 and 500 packs add to "Life" and set "Ads" to 1. Removing
 * ads dims the button and destroys the ad objects found by name, while EnableAds sets "Ads" back
 * to 0. Bought buttons are greyed to half alpha with their colliders off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SmartLocalization;

public class ShopMenuMgr : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it is null until this object's Start has run.
	/// </summary>
	public static ShopMenuMgr shop_handler;
	public Transform shoptrans;
	public GameObject remove_adsBtn;
	public GameObject _50Lives,_200Lives,_500Lives,_infiniteLives;

	// Use this for initialization
	void Start () {
		shop_handler = this;
	}
	public void DisplayShop(){
		shoptrans.DOScale (Vector3.one, 0.2f);
	}
	public void CloseShop(){
		shoptrans.DOScale(Vector3.zero,0.2f);
	}
	public void RemoveAds(){
		
		remove_adsBtn.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
		remove_adsBtn.GetComponent<Collider> ().enabled = false;
		// The button needs at least two children; both are dimmed along with it.
		Renderer r1 = remove_adsBtn.transform.GetChild (0).GetComponent<Renderer> ();
		Renderer r2 = remove_adsBtn.transform.GetChild (1).GetComponent<Renderer> ();
		r1.material.color = new Color (1, 1, 1, 0.5f);
		r2.material.color = new Color (1, 1, 1, 0.5f);

		deleteAds ();
	}
	public void EnableAds(){
		
		remove_adsBtn.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 1);
		remove_adsBtn.GetComponent<Collider> ().enabled = true;
		PlayerPrefs.SetInt("Ads",0);
		print ("EnableAds Called");
	}
	public void buy_fifty_Lives(){
		// With no "Life" key yet, the pack plus 10 is stored (60, 210 or 510); otherwise the pack
		// is added to the saved count, e.g. 15 + 50 = 65.
		if (PlayerPrefs.HasKey ("Life")) {
			int life = PlayerPrefs.GetInt ("Life");
			life += 50;
			PlayerPrefs.SetInt ("Life", life);
		} else {
			PlayerPrefs.SetInt ("Life", 60);
		}
		PlayerPrefs.SetInt ("Ads", 1);
	}
	public void buy_twoHundred_lives(){
		if (PlayerPrefs.HasKey ("Life")) {
			int life = PlayerPrefs.GetInt ("Life");
			life += 200;
			PlayerPrefs.SetInt ("Life", life);
		} else {
			PlayerPrefs.SetInt ("Life", 200+10);
		}
		PlayerPrefs.SetInt ("Ads", 1);
	}

	public void buy_fiveHundred_lives(){
		if (PlayerPrefs.HasKey ("Life")) {
			int life = PlayerPrefs.GetInt ("Life");
			life += 500;
			PlayerPrefs.SetInt ("Life", life);
		} else {
			PlayerPrefs.SetInt ("Life", 500+10);
		}
		PlayerPrefs.SetInt ("Ads", 1);
	}

	public void buy_infinite_lives(){
		_infiniteLives.GetComponent<Collider> ().enabled = false;
		_infiniteLives.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
		Renderer r1 = remove_adsBtn.transform.GetChild (0).GetComponent<Renderer> ();
		Renderer r2 = remove_adsBtn.transform.GetChild (1).GetComponent<Renderer> ();
		r1.material.color = new Color (1, 1, 1, 0.5f);
		r2.material.color = new Color (1, 1, 1, 0.5f);
		// set_infinite_purchase repeats the collider and colour change without writing this flag.
		PlayerPrefs.SetInt ("InfiniteLives", 1);
	}
	public void set_infinite_purchase(){
		_infiniteLives.GetComponent<Collider> ().enabled = false;
		_infiniteLives.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
	}

	public void deleteAds(){
		
		GameObject banner = GameObject.Find ("BannerAds");
		GameObject interstitial = GameObject.Find ("InterstitialAds");
		// Written before the lookups, so the flag is saved even when neither ad object exists in
		// this scene.
		PlayerPrefs.SetInt ("Ads", 1);
		if (banner != null) {
			Destroy (banner);
			print ("BannerAd Destroyed");
		}
		if (interstitial != null) {
			Destroy (interstitial);
			print ("Interstitial Destroyed");
		}
	}
}
