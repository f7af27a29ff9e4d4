/*
 * Activates Google Play Games as the social platform and handles sign-in, sign-out and score
 * reporting for one leaderboard id set in the inspector. Start keeps this object across scene
 * loads and destroys any other object named GooglePlayGames. A reported score opens the
 * leaderboard half a second after it succeeds, and quitting signs out.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

public class GPSDemo : MonoBehaviour {
	public static GPSDemo _instance;

	public string leaderboard;
	/// <summary>
	/// Static, so a successful LogIn stops later instances from activating the platform again.
	/// </summary>
	public static bool isInited;


	// Use this for initialization

	void Start () {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		GameObject leftover = GameObject.Find("GooglePlayGames");
		if(leftover != null && leftover!= gameObject){
			Destroy(leftover);
		}
		if(!isInited){
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
		}

	}
	public void LogIn(){
		Social.localUser.Authenticate((bool success) => {
			if(success){
				Debug.Log("Login Sucess");
				isInited = true;
			}
			else{
				Debug.Log("Login failed");
				isInited = false;
			}
		});
	}

	public void OnShowLeaderBoard(){
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
	}
	public void OnAddScoreToLeaderBorad(long time){
		if(Social.localUser.authenticated){
			Social.ReportScore(time,leaderboard,(bool success) => 
			                   {
				if(success){

					Invoke("OnShowLeaderBoard",0.5f);
				}
				else{
					Debug.Log("Update Score Fail");
				}
			});
		}
	}

	public void OnLogOut(){
		((PlayGamesPlatform)Social.Active).SignOut();
	}

	void OnApplicationQuit(){
		OnLogOut();
	}
}
