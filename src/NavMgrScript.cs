/*
 * Two Escape presses within 0.2 s quit the app on the home screen or load "HomeScreen" elsewhere;
 * each press schedules SetClickBack, which resets the count.
 */
using UnityEngine;

public class NavMgrScript : MonoBehaviour {
	public bool isHomeScreen;
	public int click;


	void Start(){
		click = 0;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Invoke ("SetClickBack", 0.2f);
			click++;

			if (click >= 2) {
				if (isHomeScreen) {
					Application.Quit ();
				} else {
					Application.LoadLevel ("HomeScreen");
				}
			}
		}
	}
	void SetClickBack(){
		click = 0;
	}
}
