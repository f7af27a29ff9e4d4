using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Banner ad on the "BannerAds" object, kept across scenes; ShopMenuMgr destroys it once ads are
/// bought off.
/// </summary>
public class BannerAdsManager : MonoBehaviour {

	public static BannerAdsManager _instance;

	public string placementId = "banner";

	void Awake(){
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowBannerAd(){
		Advertisement.Banner.Show(placementId);
	}

	public void HideBannerAd(){
		Advertisement.Banner.Hide();
	}
}
