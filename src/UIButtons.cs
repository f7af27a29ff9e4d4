/*
 * Gives a 3D object button behaviour: pressing scales it to 110%, and releasing restores the size
 * and acts on the GameObject's name. "Start Game" and "Resume" load the checkPointMgr level read
 * on enable, after a 1 s delay.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIButtons : MonoBehaviour {
	Vector3 scl;
	string btnName;
	public string level;
	GameObject inter;

	static Dictionary<string,int> mj;
	void Awake(){
		int ad = PlayerPrefs.GetInt ("Ads");
		if (ad == 1) {
		}
	}
	void Start(){

		// Taken once, so repeated presses don't compound the 1.1 factor.
		scl = transform.localScale;
		btnName = gameObject.name;
		if (inter != null) {
			Destroy (inter);
		}
		SetResume ();
	}
	void OnEnable(){
		level = checkPointMgr._instance.curLvl;
	}
	void OnMouseDown(){
		transform.localScale = scl * 1.1f;
	}
	void OnMouseUp(){
		transform.localScale = scl;
		btnAction ();
	}
	void btnAction(){
		switch (btnName) {
		case "Start Game": {
				Invoke ("StartGame", 1f);
			}break;
		case "Resume": {
				Invoke ("BackToGame", 1f);
			}break;
		case "Home":{
				Application.LoadLevel ("HomeScreen");
			}break;
		case "homeSwitch":{
				homeenvio._instance.SetHomeScreen();
			}break;
		case "NxtLvl":{
				string s = EndOfLvl._instance.nextLevel;
				// A next level of "Lvl15" loads the "NLvlScreen" scene instead.
				s = s.Equals ("Lvl15") ? "NLvlScreen" : s;
				Application.LoadLevel (s);
			}break;
		}
	}
	void StartGame(){
		Application.LoadLevel (level);
	}
	void BackToGame(){
		Application.LoadLevel (level);
	}
	void SetResume(){
		int life = PlayerPrefs.GetInt ("Life");
		// With zero or fewer lives, Start Game is greyed to half alpha with its collider off;
		// every other button is forced enabled and opaque.
		if (btnName.Equals ("Start Game") && life <= 0) {
			gameObject.GetComponent<Collider> ().enabled =  false;
			gameObject.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 0.5f);
		} else {
			gameObject.GetComponent<Collider> ().enabled =  true;
			gameObject.GetComponent<Renderer> ().material.color = new Color (1, 1, 1, 1f);
		}
	}
}
