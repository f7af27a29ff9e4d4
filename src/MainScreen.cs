/*
 * Makes the object it sits on a button: pressing dims it, releasing brightens it and runs an
 * action chosen by the object's name. Scene loads are delayed 0.3 seconds with Invoke so the
 * release fade can show. Other actions call the sharing, leaderboard, level popup, shop and
 * purchase scripts through their static instances.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.Advertisements;

public class MainScreen : MonoBehaviour {



	public GameObject shopbg;
	string btn;

	Renderer buttonRenderer;

	int playerLife;


	// Use this for initialization
	void Start () {
		// The name is read once in Start, and a name with no matching case makes the button do
		// nothing.
		btn = gameObject.name;

		buttonRenderer = gameObject.GetComponent<Renderer>();

	}
	void OnMouseDown()
	{
		StartCoroutine(FadeIn());
	}
	
	void OnMouseUp()
	{
		StartCoroutine(FadeOut());
		ButtonAction();
	}

	void ButtonAction(){
		switch(btn){
		case "Play":
			// With no lives left, the play button stays on this scene and calls homeenvio's
			// setScreen instead of loading a level.
			int life = homeenvio._instance.getLifeNumber();
			if(life > 0){

				Invoke("GoToPlayArea",0.3f);
			}
			else{
				homeenvio._instance.setScreen();
			}
			break;
		case "Levels":
			Invoke("GoToLevelScreen",0.3f);
			break;
		case "Language":
			Invoke("GoToLanguage",0.3f);
			break;
		case "Fshare":
			FBSharing.fbshare.shareOnFb2();
			break;
		case "Like":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivevio.edgebalance3d");
			break;
		case "BackToMain":
			Invoke("BackToMainScreen",0.3f);
			break;
		case "More":
			GPSDemo._instance.OnShowLeaderBoard();
			break;
		case "NextBtn":
			LevelPopup._instance.NextPress();
			break;
		case "PrevBtn":
			LevelPopup._instance.PrevPress();
			break;
		case "RemoveAds":
     		shopbg.SetActive(true);
      		ShopMenuMgr.shop_handler.DisplayShop();
			break;
		case "CloseShop":
			shopbg.SetActive(false);
			ShopMenuMgr.shop_handler.CloseShop();
			break;
    	case "Help":
      		Application.LoadLevel("Help");
      		break;
		case "BuyNoAds":
			MoneyTaker._instance.BuyItem("com.mivevio.edgebalance3d.removeads");
			print("Remove Ads");
			break;
		case "50lives_and_noAds":
			MoneyTaker._instance.BuyItem("com.mivevio.edgebalance3d.removeads_50balls");
			print("50 Lives Purchase");
			break;
		case "200lives_and_noAds":
			MoneyTaker._instance.BuyItem("com.mivevio.edgebalance3d.removeads_200balls");
			break;
		case "500lives_and_noAds":
			MoneyTaker._instance.BuyItem("com.mivevio.edgebalance3d.removeads_500balls");
			break;
		case "Infinite_lives":
			MoneyTaker._instance.BuyItem("com.mivevio.edgebalance3d.unlimitedballs");
			break;
		}
	}

	/// <summary>
	/// Resumes at the saved level, but a save of Lvl15 opens the level screen instead; with no
	/// save, play starts at Lvl1.
	/// </summary>
	void GoToPlayArea(){
		if(PlayerPrefs.HasKey("curLevel")){
			string curLevel;
			curLevel = PlayerPrefs.GetString("curLevel");
			if(curLevel != "Lvl15"){
				Application.LoadLevel(curLevel);
			}
			else{
				Application.LoadLevel("NLvlScreen");
			}
		}
		else{
			Application.LoadLevel("Lvl1");
		}
	}

	void GoToLevelScreen(){
		Application.LoadLevel("NLvlScreen"); 

	}

	void BackToMainScreen(){
		Application.LoadLevel("HomeScreen");
	}

	void GoToLanguage(){     
		Application.LoadLevel("Lang_Menu"); 
	}


	IEnumerator FadeIn(){
		float alpha = 1;
		float t = 0;
		
		StopCoroutine(FadeOut());
		while (alpha > 0.6f) {
			t += Time.deltaTime;
			// Reaches 0.6 after 0.1 s (t*10); for example, at t 0.05 alpha is 0.8.
			alpha = Mathf.Lerp (1, 0.6f, t*10);
			buttonRenderer.material.color = new Color(1,1,1,alpha);
			yield return null;
		}
	}
	
	/// <summary>
	/// Ramps alpha from 0.6 back to 1 over 0.1 s; alpha starts at 0 only so the loop runs at least
	/// once.
	/// </summary>
	IEnumerator FadeOut(){
		float alpha = 0;
		float t = 0;
		
		StopCoroutine(FadeIn());
		while (alpha < 1) {
			t += Time.deltaTime;
			alpha = Mathf.Lerp (0.6f, 1, t*10);
			buttonRenderer.material.color = new Color(1,1,1,alpha);
			yield return null;
		}
	}



}
