/*
 * Builds a home screen with GPSDemo and tests Facebook sharing and Google Play Games login,
 * leaderboard and sign-out. Button<T> makes a pressable object and runs one frame so it has
 * started before it is pressed. The first test tracks Life through shares that complete, are
 * cancelled or happen with the ball active or inactive. The second test checks the login timing,
 * delayed score reports, and that quitting with Escape signs the player out.
 */
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	homeenvio h;
	GPSDemo gps;

	void Home()
	{
		h = Add<homeenvio>("Home");
		h.levelButton = Make("L");
		h.levelButton.AddComponent<Collider>();
		h.levelButton.AddComponent<Renderer>();
		(h.homescreenMain, h.zeroLifeScreen, h.dailyBonus) = (Make("M"), Make("Z"), h.transform);
		gps = Add<GPSDemo>("GooglePlayGames");
		gps.leaderboard = "LB";
		On(gps, h);
	}

	GameObject Button<T>(string name) where T : Component, new()
	{
		var b = Add<T>(name).gameObject;
		b.AddComponent<Renderer>();
		On(b.transform);
		Host.Frame();
		return b;
	}

	/// <summary>
	/// Counts occurrences of s in the log.
	/// </summary>
	int N(string s) => log.ToString().Split(s).Length - 1;

	[Fact]
	public void CompletedShareAddsTenLivesCancelNone()
	{
		Home();
		Host.Run(1);
		var feed = Button<MainScreen>("Fshare");
		var share = Button<fShareCLick>("Share");
		var fb = Add<FBSharing>("FB");
		var play = Button<MainScreen>("Play");
		On(fb);
		PlayerPrefs.SetInt("Life", 0);
		Press(play);
		// With zero lives, Play opens the zero-life screen.
		Assert.True(h.zeroLifeScreen.activeSelf);
		Press(share);
		Press(play);
		Host.Run(0.4);
		// A completed share plus Play gives 10 lives, returns to the main screen and loads Lvl1.
		Assert.Equal((10, true, "Lvl1"), (PlayerPrefs.GetInt("Life"), h.homescreenMain.activeSelf, Application.loadedLevelName));
		var ball = Add<forceToBall>("Ball");
		On(ball);
		On(Add<FBSharing>("FB2"));
		Assert.Equal(2, N("app activated"));
		Assert.True(FB.IsInitialized);
		PlayerPrefs.SetInt("Life", 3);
		h.setScreen();
		Time.timeScale = 0.5f;
		Press(share);
		// With an active ball, a share adds 10 to both the prefs and the ball (3 → 13) and resets
		// timeScale from 0.5 to 1.
		Assert.Equal((13, 13, 1f), (PlayerPrefs.GetInt("Life"), ball.life_of_player, Time.timeScale));
		Assert.True(h.homescreenMain.activeSelf);
		FB.CancelNextShare = true;
		Press(share);
		Press(feed);
		// A cancelled share grants nothing; the feed button logs one feed share.
		Assert.Equal(13, PlayerPrefs.GetInt("Life"));
		Assert.Equal(1, N("feed share"));
		ball.gameObject.SetActive(false);
		Press(share);
		// With the ball inactive, only the prefs life rises, from 13 to 23.
		Assert.Equal((23, 13), (PlayerPrefs.GetInt("Life"), ball.life_of_player));
		FB.NextSharePostId = "p";
		Press(share);
		ball.isLife = false;
		Press(share);
		// Two more shares leave Life at 33, ten above 23.
		Assert.Equal(33, PlayerPrefs.GetInt("Life"));

		fb.FBLogin();
		Assert.Equal(1, N("local-player"));
		Assert.Equal(1, N("user_friends"));
		var si = Add<Social_Integration>("SI");
		On(si);
		si.ShareToFacebook("a b", "x&y", "c", "d", "p", "r");
		Assert.StartsWith("http://www.facebook.com/dialog/feed?app_id=", Application.openedURL);
		// The feed URL encodes a space as + and & as %26.
		Assert.Contains("&link=a+b&name=x%26y&caption=c", Application.openedURL, System.StringComparison.OrdinalIgnoreCase);
	}

	[Fact]
	public void LoginShowReportAndSignOutOnQuit()
	{
		Home();
		Host.Run(0.4);
		Assert.False(GPSDemo.isInited);
		Host.Run(0.2);
		// Sign-in completes between 0.4s and 0.6s after start.
		Assert.True(GPSDemo.isInited && Social.localUser.authenticated);
		Press(Button<MainScreen>("More"));
		Assert.Equal(1, N("Leaderboard LB: no scores"));
		gps.OnAddScoreToLeaderBorad(42);
		Host.Run(0.4);
		Assert.Equal(0, N("LB: 42"));
		Host.Run(0.2);
		// A submitted score is logged between 0.4s and 0.6s later.
		Assert.Equal(1, N("LB: 42"));

		var nav = Add<NavMgrScript>("Nav");
		nav.isHomeScreen = true;
		On(nav);
		for (int i = 0; i < 2; i++) { Input.keysDown.Add(KeyCode.Escape); Host.Frame(); }
		Assert.True(Application.quit);
		// Two Escapes on the home screen quit and sign the player out; scores sent afterwards log
		// neither a result nor a failure.
		Assert.False(Social.localUser.authenticated);
		gps.OnAddScoreToLeaderBorad(7);
		Host.Run(1);
		Assert.Equal(0, N("LB: 7") + N("Fail"));
	}
}
