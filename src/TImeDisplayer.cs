/*
 * Shows the best and current times for the level named by EndOfLvl, read from a "timerec" pref
 * stored as "best~current". On enable, it subscribes OnChangeLanguage to fill the two label
 * strings, requests the saved language and then writes both TextMeshes.
 */
using UnityEngine;
using SmartLocalization;
public class TImeDisplayer : MonoBehaviour {
	public TextMesh bestTime,curTime;
	public bool isgameOverScreen,isplayArea;
	public int lang;
	string TimeRecords,lang_time,lang_bestTime;
	string[] langCode = new string[] {"en-US","zh-CN","ja-JP","es-ES","ru-RU","ko-KR"};

	// Use this for initialization
	void Start () {
		
	}
	void OnEnable(){
		// The language index is 1-based: 1 picks "en-US" and 6 picks "ko-KR"; a missing key
		// defaults to 1.
		lang = PlayerPrefs.HasKey ("curlang") ? PlayerPrefs.GetInt ("curlang") : 1;
		string level = EndOfLvl._instance.thislvl;
		// A level with no record yet reads as an empty "best~current".
		TimeRecords = PlayerPrefs.HasKey ("timerec"+level) ? PlayerPrefs.GetString ("timerec"+level) : "~";
		LanguageManager languageManager = LanguageManager.Instance;
		// Subscribed on every enable and removed on disable.
		languageManager.OnChangeLanguage += OnChangeLanguage;
		languageManager.ChangeLanguage (langCode [lang - 1]);

		displayTimeInfo (TimeRecords);
	}
	void OnDisable(){
		LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	}
	void OnChangeLanguage(LanguageManager thislanguagemanager){
		lang_time =  thislanguagemanager.GetTextValue ("GP.Time");
		lang_bestTime = thislanguagemanager.GetTextValue ("GP.Btime");
	}
	void displayTimeInfo(string s){
		string PlayerLevel = PlayerPrefs.GetString ("curLevel");
		bestTime.text = lang_bestTime + " : "+s.Split ('~')[0];
		// On the game-over screen the current time comes from checkPointMgr rather than the
		// record; Split('~')[1] needs the separator, which the "~" default guarantees.
		curTime.text = isgameOverScreen ? lang_time + " : "+checkPointMgr._instance.timeRecord : lang_time + " : " +s.Split('~')[1];
		if (isplayArea) {
			// In the play area the best time is blank while the loaded scene is the saved current
			// level.
			bestTime.text = PlayerLevel.Equals (Application.loadedLevelName) ? string.Empty : lang_bestTime + " : "+s.Split ('~')[0];
		}
		print (PlayerLevel);
		print (Application.loadedLevelName);
	}

}
