/*
 * Loads the saved language through SmartLocalization's LanguageManager and fills the shop's
 * ad-removal, lives, infinite and shop text meshes from its IAP keys whenever the language
 * changes. OnEnable subscribes before calling ChangeLanguage, so the handler is in place when that
 * change raises the event.
 */
using UnityEngine;

using SmartLocalization;
using UnityEngine.UI;

public class MyLocalization : MonoBehaviour {

	public TextMesh[] removeAds; // Different Purchase Texts
	public TextMesh[] lives; // lives
	public TextMesh _infinite;
	public TextMesh _shop;
  	public int lang;
	/// <summary>
	/// Indexed by the stored language number minus one, so 1 picks en-US and 6 picks ko-KR; lang
	/// must stay within 1 to 6.
	/// </summary>
	private string[] langCode = {"en-US","zh-CN","ja-JP","es-ES","ru-RU","ko-KR"};
	// Code of languages to load from resources
	
  	string remove_ads;
	string _lives;
	string infinite;
	string Shop;
  	void OnEnable(){
    	if(PlayerPrefs.HasKey("curlang")){
      		lang = PlayerPrefs.GetInt("curlang");
    	}
		else{
			lang = 1; 
			//using the english language as default language
	 	}
		LanguageManager languageManager = LanguageManager.Instance;
		// Subscribes on every enable and unsubscribes on disable.
		languageManager.OnChangeLanguage += OnChangeLanguage;

		languageManager.ChangeLanguage(langCode[lang - 1]);
  	}
	void OnDisable(){
		LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	}
	void OnChangeLanguage(LanguageManager thislanguagemanager){
    	remove_ads = thislanguagemanager.GetTextValue("IAP.noAds");
		_lives = thislanguagemanager.GetTextValue("IAP.lives");
		infinite = thislanguagemanager.GetTextValue("IAP.infinite");
		Shop = thislanguagemanager.GetTextValue("IAP.shop");
    	changeTextMesh();
  	}

	/// <summary>
	/// Each entry in removeAds and lives gets the same text.
	/// </summary>
	void changeTextMesh(){

		for(int i=0; i<removeAds.Length; i++){
			removeAds[i].text = remove_ads;
		}
		for (int i =0; i<lives.Length; i++){
			lives[i].text = _lives;
		}
		_infinite.text = infinite;
		_shop.text = Shop;
    }
}
