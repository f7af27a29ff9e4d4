using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Interstitial ad on the "InterstitialAds" object, kept across scenes; shows only while "Ads" is
/// 0, since the purchase that removes ads sets it to 1.
/// </summary>
public class InterstitialAdsManager : MonoBehaviour {

	public static InterstitialAdsManager _instance;

	public string placementId = "video";

	void Awake(){
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowInterstitial(){
		if(PlayerPrefs.GetInt("Ads") == 0){
			Advertisement.Show(placementId);
		}
	}
}
