/*
 * Builds the home screen's object tree, adds the ad, leaderboard and screen components, wires the
 * homeenvio fields, then activates the objects and runs frames. It presses Play once with the
 * stored lives and prints the loaded scene and "Life", then sets "Life" to 0, presses again and
 * prints which screen is showing.
 */
using System;
using UnityEngine;

// The host's part for the home screen only: builds its objects with the game's classes, sets
// their fields, activates them, runs frames and presses Play, then prints what the game did.
class Program
{
	/// <summary>
	/// Objects start inactive so components can be added and fields set before Main activates them
	/// together.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static void Press(GameObject button)
	{
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
	}

	static void Main()
	{
		Host.Reset();
		var banner = Make("BannerAds");
		banner.AddComponent<BannerAdsManager>();
		var interstitial = Make("InterstitialAds");
		interstitial.AddComponent<InterstitialAdsManager>();
		var games = Make("GooglePlayGames");
		games.AddComponent<GPSDemo>().leaderboard = "best_times";

		var home = Make("HomeScreen");
		var main = Make("MainScreen", home);
		var zeroLife = Make("ZeroLifeScreen", home);
		var levelButton = Make("Levels", main);
		levelButton.AddComponent<Collider>();
		levelButton.AddComponent<Renderer>();
		var bonus = Make("DailyBonus", home);
		var bonusText = Make("BonusText", bonus);
		var play = Make("Play", main);
		play.AddComponent<Renderer>();
		play.AddComponent<MainScreen>();
		var screen = home.AddComponent<homeenvio>();
		screen.homescreenMain = main;
		screen.zeroLifeScreen = zeroLife;
		screen.levelButton = levelButton;
		screen.dailyBonus = bonus.transform;
		screen.bonusText = bonusText.transform;
		screen.stars = bonus.AddComponent<ParticleSystem>();

		// ZeroLifeScreen is left out, so it stays inactive unless the game turns it on; HomeScreen
		// comes last, so nothing under it is active in the hierarchy before then.
		foreach (var g in new[] { banner, interstitial, games, main, levelButton, bonus, bonusText, play, home }) g.SetActive(true);
		Host.Run(1);
		Press(play);
		Host.Run(0.5);
		Console.WriteLine("Scene loaded: " + Application.loadedLevelName);
		Console.WriteLine("Lives: " + PlayerPrefs.GetInt("Life"));

		PlayerPrefs.SetInt("Life", 0);
		Press(play);
		Host.Run(0.5);
		Console.WriteLine("At 0 lives the active screen is: " + (zeroLife.activeSelf && !main.activeSelf ? zeroLife.name : main.name));
	}
}
