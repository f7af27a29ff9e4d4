using UnityEngine;
using Xunit;

public class HomeScreenTests : GameTest
{
	GameObject main, zero, levelButton, play;
	homeenvio home;

	/// <summary>
	/// Builds the home screen with its Main and ZeroLife panels; the one-second run lets startup
	/// finish before anything is pressed.
	/// </summary>
	void Home()
	{
		home = Add<homeenvio>("Home");
		main = Make("Main", home.gameObject);
		zero = Make("ZeroLife", home.gameObject);
		levelButton = Make("Levels", main);
		levelButton.AddComponent<Collider>();
		levelButton.AddComponent<Renderer>();
		play = Make("Play", main);
		play.AddComponent<Renderer>();
		play.AddComponent<MainScreen>();
		(home.homescreenMain, home.zeroLifeScreen, home.levelButton) = (main, zero, levelButton);
		home.dailyBonus = Make("Bonus").transform;
		home.bonusText = Make("BonusText").transform;
		home.stars = home.gameObject.AddComponent<ParticleSystem>();
		On(Add<GPSDemo>("GooglePlayGames"), levelButton.transform, play.transform, main.transform, home);
		Host.Run(1);
	}

	/// <summary>
	/// Play delays its scene load: nothing is loaded 0.2 s after the press, and the level is loaded
	/// by 0.4 s.
	/// </summary>
	string PlayLoads()
	{
		Application.loadedLevelName = null;
		Press(play);
		Host.Run(0.2);
		Assert.Null(Application.loadedLevelName);
		Host.Run(0.2);
		return Application.loadedLevelName;
	}

	[Fact]
	public void PlayLoadsTheSavedLevelAndZeroLivesShowTheZeroLifeScreen()
	{
		Home();
		Assert.Equal(10, PlayerPrefs.GetInt("Life"));
		Assert.Equal("Lvl1", PlayLoads());
		PlayerPrefs.SetString("curLevel", "Lvl7");
		Assert.Equal("Lvl7", PlayLoads());
		PlayerPrefs.SetString("curLevel", "Lvl15");
		// A saved "Lvl15" is not loaded itself; Play goes to "NLvlScreen" instead.
		Assert.Equal("NLvlScreen", PlayLoads());

		var back = Make("homeSwitch", zero);
		back.AddComponent<Collider>();
		back.AddComponent<Renderer>();
		back.AddComponent<UIButtons>();
		back.SetActive(true);
		// With zero lives Play swaps Main for the ZeroLife panel instead of loading, so the loaded
		// name stays "NLvlScreen".
		PlayerPrefs.SetInt("Life", 0);
		Press(play);
		Host.Run(0.5);
		Assert.True(zero.activeSelf);
		Assert.False(main.activeSelf);
		Assert.Equal("NLvlScreen", Application.loadedLevelName);
		Assert.Contains("NullReferenceException", log.ToString());
		Press(back);
		Assert.True(main.activeSelf);
		// Toggling the home object reruns its enable logic. With zero lives this greys out the
		// Levels button: collider off, alpha 0.5.
		home.gameObject.SetActive(false);
		home.gameObject.SetActive(true);
		Assert.False(levelButton.GetComponent<Collider>().enabled);
		Assert.Equal(0.5f, levelButton.GetComponent<Renderer>().material.color.a);
	}
}
