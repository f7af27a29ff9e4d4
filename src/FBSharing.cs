/*
 * Connects to the Facebook SDK and offers two ways to share the store page, a link share and a
 * feed dialog, both using the description and image set in Awake. Awake publishes the instance and
 * either starts SDK initialization or, if the SDK is already initialized, logs an app activation
 * at once; otherwise InitCallback does that activation when init finishes. Only the link share's
 * callback grants a reward; the feed share's callback just logs.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using System.Collections.Generic;

public class FBSharing : MonoBehaviour {

	/// <summary>
	/// Set in Awake, and the menu buttons reach sharing through it; a later instance replaces an
	/// earlier one.
	/// </summary>
	public static FBSharing fbshare;

	string desc;
	string photoURL;
	// Use this for initialization

	void Awake(){
		fbshare = this;
		desc = "Edge Balance 3D is a 3D puzzle, logic and arcade game. This game has combined elements of puzzle and arcade.";
		photoURL = "http://prinedex.com/appsicon/Edge_balance_3D.jpg";

		if(!FB.IsInitialized){
			FB.Init(InitCallback, OnHideUnity);
		}
		else{
			FB.ActivateApp();
		}
	}
	void Start () {

	}

	private void InitCallback(){
		if(FB.IsInitialized){
			FB.ActivateApp();
		}
		else{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
	/// <summary>
	/// Given to FB.Init as the hide handler: it stops game time while the SDK hides the game and
	/// sets the time scale back to 1 when the game is shown again.
	/// </summary>
	private void OnHideUnity(bool isGameShown){
		if(isGameShown == false){
			Time.timeScale = 0;
		}
		else{
			Time.timeScale = 1;
		}
	}

	public void FBLogin(){

		List<string> perms = new List<string>() {"public_profile","email","user_friends"};
		FB.LogInWithPublishPermissions(perms, AuthCallback);

	}

	/// <summary>
	/// Decides from FB.IsLoggedIn rather than from the result, then logs the user id and each
	/// permission held by the current access token.
	/// </summary>
	void AuthCallback(ILoginResult result){
		if(FB.IsLoggedIn){

			AccessToken at = AccessToken.CurrentAccessToken;
			Debug.Log(at.UserId);

			foreach(string entry in at.Permissions){
				Debug.Log(entry);
			}

		}
		else{
			Debug.Log("User cancelled login");
		}
	}

	public void shareOnfb(){
		FB.ShareLink(
			new System.Uri("https://play.google.com/store/apps/details?id=com.mivevio.edgebalance3d")
			,"Edge Balance 3D", desc, new Uri(photoURL) ,ShareCallback);
	}

	void ShareCallback(IShareResult result){
		// Cancellation and errors share one branch, so a cancelled share with no error text logs
		// an empty message and grants nothing.
		if(result.Cancelled || !string.IsNullOrEmpty(result.Error)){
			Debug.Log("ShareLink Error: "+result.Error);
		}
		else{
			if(!string.IsNullOrEmpty(result.PostId)){
				Debug.Log(result.PostId);
			}
			//post is successful
			Debug.Log("ShareLink success!");
			// The +10 reward applies only in life mode; it goes into PlayerPrefs "Life" first,
			// then into the live counter if the ball is active, e.g. 3 stored lives become 13.
			// With no ball (the home screen's zero-life screen) lives are limited.
			if(!forceToBall._instance || forceToBall._instance.isLife){
				int life = PlayerPrefs.GetInt("Life");
				life +=10;
				PlayerPrefs.SetInt("Life",life);
				if(forceToBall._instance && forceToBall._instance.isActiveAndEnabled){
					forceToBall._instance.life_of_player = life;
				}
				if(homeenvio._instance){
					homeenvio._instance.SetHomeScreen();
				}
			}


		}

	}                          


	//feed dialog

	public void shareOnFb2(){

		FacebookDelegate<IShareResult> callback = ShareCallback2;
		FB.FeedShare(string.Empty, new System.Uri(
			"https://play.google.com/store/apps/details?id=com.mivevio.edgebalance3d")
		             ,"Edge Balacnce 3D",string.Empty,desc,new Uri(photoURL),string.Empty
		             ,callback);
	}

	public void ShareCallback2(IShareResult result){
		if(result.Cancelled || !string.IsNullOrEmpty(result.Error)){
			Debug.Log("ShareLink Error: "+result.Error);
		}
		else{
			if(!string.IsNullOrEmpty(result.PostId)){
				Debug.Log(result.PostId);
			}
			//post is successful
			Debug.Log("ShareLink success!");
		}

	}

	                     
}
