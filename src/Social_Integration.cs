/*
 * Opens a feed-dialog URL in the browser, with the app id and six values from the caller as query
 * parameters.
 */
using UnityEngine;

public class Social_Integration : MonoBehaviour {

	public static Social_Integration _instance;

	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";

	void Start(){
		_instance = this;
	}

	/// <summary>
	/// Each argument is URL-escaped before it is appended, so spaces or '&amp;' in a caption can't
	/// split the query; _instance exists only after Start.
	/// </summary>
	public void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter){
		Application.OpenURL (
			FACEBOOK_URL
			+ "?app_id=" + FACEBOOK_APP_ID
			+ "&link=" + WWW.EscapeURL(linkParameter)		// Link to share
			+ "&name=" + WWW.EscapeURL(nameParameter)		// Headline 
			+ "&caption=" + WWW.EscapeURL(captionParameter)
			+ "&description=" + WWW.EscapeURL(descriptionParameter)
			+ "&picture=" + WWW.EscapeURL(pictureParameter)
			+ "&redirect_uri=" + WWW.EscapeURL(redirectParameter)
		);
	}
}
