using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelEndTests : GameTest
{
	GameObject s, w, c;
	Rigidbody ball;
	TextMesh best, cur, life;

	TextMesh T() => Add<TextMesh>("t");
	bool Banner => Advertisement.Banner.isShowing;
	string P(string k) => PlayerPrefs.GetString(k);

	/// <summary>
	/// Builds a level under root s, plays it for secs seconds, then fires the goal trigger with the
	/// player's collider.
	/// </summary>
	void Level(string lvl, string next, int secs)
	{
		Application.loadedLevelName = lvl;
		s = new GameObject("s");
		var f = Add<forceToBall>("f", s);
		f.tag = "Player";
		ball = f.gameObject.AddComponent<Rigidbody>();
		f.con = Add<OnDown>("c", s).gameObject;
		var m = Add<checkPointMgr>("m", s);
		c = m.gameObject;
		(m.lifeNumber, m.timerDisplay, m.g, m.curLvl) = (T(), T(), f.gameObject, lvl);
		var e = Add<EndOfLvl>("e", s);
		w = e.levelCompleteScreen = Make("x", s);
		(e.thislvl, e.nextLevel) = (lvl, next);
		var td = w.AddComponent<TImeDisplayer>();
		(td.isgameOverScreen, td.bestTime, td.curTime) = (true, best = T(), cur = T());
		var rl = w.AddComponent<remainingLifes>();
		(rl.isGameOverScreen, rl.lifeText) = (true, life = T());
		foreach (var n in "NxtLvl,Start Game,Resume,Home".Split(','))
		{ var b = Add<UIButtons>(n, w).gameObject; b.AddComponent<Collider>(); b.AddComponent<Renderer>(); b.SetActive(true); }
		On(f.con.transform, f, m, e);
		Host.Run(secs);
		// Set just before the goal so that a reset on completion is observable.
		PlayerPrefs.SetInt("CheckPoint", 2);
		e.SendMessage("OnTriggerEnter", f.gameObject.AddComponent<Collider>());
	}

	string Go(string n, double t = 0)
	{
		Application.loadedLevelName = null;
		Press(GameObject.Find(n));
		Host.Run(t);
		return Application.loadedLevelName;
	}

	void Save(int n, int inf, string lvl)
	{
		PlayerPrefs.SetInt("Life", n);
		if (inf >= 0) PlayerPrefs.SetInt("InfiniteLives", inf);
		PlayerPrefs.SetString("curLevel", lvl);
	}

	void Ins() { var i = Add<Instructions>("i"); i.texts = new GameObject[0]; On(i); }

	[Fact]
	public void GoalSavesTimesUnlocksNextAndScreenLoads()
	{
		var gps = Ads();
		gps.leaderboard = "LB";
		Host.Frame();
		gps.LogIn();
		Save(4, -1, "Lvl3");
		Level("Lvl3", "Lvl4", 75);
		// A 75 s run saves "01:15~01:15" (best~current), unlocks the next level, resets the
		// checkpoint and freezes the ball.
		Assert.Equal(("01:15~01:15", "Lvl4", 0, true), (P("timerecLvl3"), P("curLevel"), PlayerPrefs.GetInt("CheckPoint"), ball.isKinematic));
		Assert.Equal(("Best Time : 01:15", "Time : 01:15", ":  4", false), (best.text, cur.text, life.text, Banner));
		// The interstitial is shown once within 0.7 s of completion.
		Host.Run(0.7);
		Assert.Equal((1, "Lvl4"), (Advertisement.shown, Go("NxtLvl")));
		// Start Game loads with a delay: nothing after 0.9 s, and "Lvl3" by 1.0 s.
		Assert.Null(Go("Start Game", 0.9));
		Host.Run(0.1);
		Assert.Equal(("Lvl3", "Lvl3", "HomeScreen"), (Application.loadedLevelName, Go("Resume", 1), Go("Home")));
		w.SetActive(false);
		// Hiding the completion screen brings the banner back.
		Assert.True(Banner);
		Object.Destroy(s);
		Level("Lvl3", "Lvl4", 100);
		// A slower 100 s run keeps the best of 01:15, records a current time of 01:40, and leaves
		// the checkpoint at 2.
		Assert.Equal(("01:15~01:40", "Lvl4", 2), (P("timerecLvl3"), P("curLevel"), PlayerPrefs.GetInt("CheckPoint")));
		Host.Run(0.5);
		Object.Destroy(s);
		Level("Lvl3", "Lvl4", 9);
		Host.Run(0.5);
		// The leaderboard gets the best time after each run: 75, then 75 again after the 100 s
		// run, then 9.
		Assert.Equal("75 75 9", string.Join(" ", Regex.Matches(log.ToString(), @"LB: (\d+)").Select(m => m.Groups[1].Value)));
	}

	[Fact]
	public void LevelShowsAndHidesBannerUntilDeleteAds()
	{
		Ads();
		Save(4, 0, "Lvl3");
		Level("Lvl3", "Lvl4", 1);
		w.SetActive(false);
		// The banner shows while the checkpoint manager is active. It hides when that manager is
		// disabled or when Instructions is enabled.
		c.SetActive(false);
		Assert.False(Banner);
		c.SetActive(true);
		Assert.True(Banner);
		Ins();
		Assert.False(Banner);
		Object.Destroy(s);
		// Removing ads destroys both ad objects and stores Ads = 1.
		Add<ShopMenuMgr>("p").deleteAds();
		Assert.Equal((null, null, 1), (GameObject.Find("BannerAds"), GameObject.Find("InterstitialAds"), PlayerPrefs.GetInt("Ads")));
		log.GetStringBuilder().Clear();
		Ins();
		// This run has zero lives, infinite lives set and ads removed. Expected: no banner logged,
		// no interstitial, an empty life text, a greyed Start Game, and NxtLvl from Lvl14 going to
		// "NLvlScreen".
		Save(0, 1, "Lvl14");
		Level("Lvl14", "Lvl15", 1);
		Host.Run(1);
		var g = GameObject.Find("Start Game");
		Assert.Equal((false, 0, "", false, 0.5f, "NLvlScreen"), (log.ToString().Contains("Banner"), Advertisement.shown, life.text, g.GetComponent<Collider>().enabled, g.GetComponent<Renderer>().material.color.a, Go("NxtLvl")));
	}
}
