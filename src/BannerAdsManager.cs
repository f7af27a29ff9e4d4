using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Banner ad on the "BannerAds" object, kept across scenes; ShopMenuMgr destroys it once ads are
/// bought off, and the banner goes with it.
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

	// The service shows the banner apart from this object, so it is taken down when the object goes.
	void OnDestroy(){
		HideBannerAd();
	}
}
