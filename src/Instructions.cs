/*
 * Hides the banner ad and shows only the text for the stored language number, so language 1 shows
 * texts[0]; with no stored number, GetInt gives 0 and all texts are hidden.
 */
using UnityEngine;

public class Instructions : MonoBehaviour {

	public GameObject playButton;

	public GameObject[] texts;

	// Use this for initialization
	void OnEnable(){
		if(BannerAdsManager._instance){
			BannerAdsManager._instance.HideBannerAd();
		}
		int i = PlayerPrefs.GetInt("curlang");
		for(int j=0; j<texts.Length; j++){
			if(i - 1 == j){
				texts[j].SetActive(true);
			}
			else{
				texts[j].SetActive(false);
			}
		}

	}
	void OnDisable(){

	}

}
