/*
 * Drives the menu scripts through the GameTest host, which steps single frames or timed runs, and
 * checks player prefs, loaded level names, renderer colours, collider states and transforms. The
 * helpers build buttons that have a Collider and a Renderer, activate and press them, and record
 * which level a press loads and after how long. The tests cover the home-screen daily life bonus,
 * Escape and button navigation, level-popup paging and the swipe level picker. Prefs are written
 * before On(...) enables the scripts, so they are already set when the scripts start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Formats the date d days from today in the same form the scripts store in LastPlayed; for
	/// example, Day(-1) is yesterday.
	/// </summary>
	static string Day(int d) => System.DateTime.Today.AddDays(d).ToShortDateString();
	static int Life => PlayerPrefs.GetInt("Life");
	static string Loaded => Application.loadedLevelName;
	static GameObject[] Objs(int n) => Enumerable.Range(0, n).Select(_ => Make("o")).ToArray();
	/// <summary>
	/// Runs one frame after activation, so the object's scripts have started before the test
	/// presses it.
	/// </summary>
	static GameObject Up(GameObject g) { g.SetActive(true); Host.Frame(); return g; }
	static void Esc() { Input.keysDown.Add(KeyCode.Escape); Host.Frame(); }
	/// <summary>
	/// Gives every public Texture field a texture named after the field, so a test can tell which
	/// texture a script applied by reading mainTexture.name.
	/// </summary>
	static void Tex(MonoBehaviour b) { foreach (var f in b.GetType().GetFields()) if (f.FieldType == typeof(Texture)) f.SetValue(b, new Texture { name = f.Name }); }

	/// <summary>
	/// When T is Collider, the existing collider is reused rather than a second one being added.
	/// </summary>
	static GameObject B<T>(string name, GameObject parent = null) where T : Component, new()
	{
		var g = Make(name, parent);
		g.AddComponent<T>();
		if (!g.GetComponent<Collider>()) g.AddComponent<Collider>();
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>
	/// Clears the loaded level, presses g, and runs until 0.1s before wait. For a delayed load it
	/// asserts that nothing has loaded yet, then runs 0.12s more. For wait 0.3, it checks at 0.2s
	/// and reads the result at 0.32s. It returns null if nothing loaded.
	/// </summary>
	static string Load(GameObject g, double wait = 0)
	{
		Application.loadedLevelName = null;
		Press(Up(g)); Host.Run(wait - 0.1);
		// With wait 0 this asserts null on a literal null, so the early-load check applies only to
		// delayed buttons.
		Assert.Null(wait > 0 ? Loaded : null);
		Host.Run(0.12); return Loaded;
	}

	homeenvio Home(int life = 5)
	{
		var h = Add<homeenvio>("Home");
		(h.levelButton, h.dailyBonus, h.bonusText) = (B<Collider>("L"), Make("B").transform, Make("T").transform);
		h.stars = h.gameObject.AddComponent<ParticleSystem>();
		PlayerPrefs.SetInt("Life", life);
		On(Add<GPSDemo>("GooglePlayGames"), h);
		return h;
	}

	[Fact]
	public void DailyBonusOnce()
	{
		// Setting LastPlayed to yesterday makes the daily bonus due.
		PlayerPrefs.SetString("LastPlayed", Day(-1));
		var h = Home(0);
		Transform b = h.dailyBonus, t = h.bonusText;
		var c = h.levelButton.GetComponent<Collider>();
		var at = b.position = new Vector3(0, -4, 0);
		t.localPosition = Vector3.forward;
		// After 0.4s the bonus has not been granted and the level button is still disabled; by
		// 1.4s Life is 10, LastPlayed is today, the panel has risen above y=2 and the button is
		// enabled.
		Host.Run(0.4); Assert.Equal((0, false), (Life, c.enabled));
		Host.Run(1); Assert.Equal((10, Day(0), true, true), (Life, PlayerPrefs.GetString("LastPlayed"), b.position.y > 2, c.enabled));
		Host.Run(1.8); Assert.Equal((1.813f, 1.036f, true), (b.position.y, t.localPosition.x, h.stars.isPlaying));
		// Once the animation ends, both transforms return to where they started and Life stays at
		// 10, with no second award.
		Host.Run(1.5); Assert.Equal((at, Vector3.forward, 10), (b.position, t.localPosition, Life));
	}

	/// <summary>
	/// Columns: InfiniteLives flag, LastPlayed day offset (9 leaves the key unset), the expected
	/// Life after 3s and the expected LastPlayed offset.
	/// </summary>
	[Theory, InlineData(0, 1, -5, 0), InlineData(1, -3, 5, -3), InlineData(0, 9, 5, 0)]
	public void BonusBranches(int inf, int last, int life, int stamp)
	{
		PlayerPrefs.SetInt("InfiniteLives", inf);
		if (last != 9) PlayerPrefs.SetString("LastPlayed", Day(last));
		Home();
		Host.Run(3); Assert.Equal((life, Day(stamp)), (Life, PlayerPrefs.GetString("LastPlayed")));
	}

	[Fact]
	public void Navigation()
	{
		checkPointMgr._instance = Add<checkPointMgr>("CP");
		var nav = Add<NavMgrScript>("Nav");
		nav.isHomeScreen = true;
		On(nav, Add<NavMgrScript>("Nav2"));
		// A first Escape, then a second one after 0.3s, neither quits nor loads; two more Escapes
		// quit and load HomeScreen.
		Esc(); Host.Run(0.3);
		Esc(); Assert.Equal((false, null), (Application.quit, Loaded));
		Esc(); Esc(); Assert.Equal((true, "HomeScreen"), (Application.quit, Loaded));
		// Each name comes from pressing the button of that name; 0.3 marks buttons whose load must
		// not start before 0.2s.
		Assert.Equal("NLvlScreen Lang_Menu Help HomeScreen HomeScreen HomeScreen HomeScreen", string.Join(" ",
			Load(B<MainScreen>("Levels"), 0.3), Load(B<MainScreen>("Language"), 0.3), Load(B<MainScreen>("Help")), Load(B<MainScreen>("BackToMain"), 0.3),
			Load(B<gohome>("G")), Load(B<lvlScreenBtns>("Home")), Load(B<UIButtons>("Home"))));
		var like = Up(B<MainScreen>("Like"));
		var red = like.GetComponent<Renderer>().material;
		like.SendMessage("OnMouseDown");
		// Holding Like dims its material to alpha 0.6; releasing it restores 1 and opens a Play
		// Store URL.
		Host.Run(0.2); Assert.Equal(0.6f, red.color.a, 3);
		like.SendMessage("OnMouseUp");
		Host.Run(0.2); Assert.Equal((1f, true), (red.color.a, Application.openedURL.Contains("play.google.com")));
		var p = Up(Make("Panel"));
		Load(B<hideThisItem>("X", p));
		Assert.False(p.activeSelf);
	}

	[Fact]
	public void LevelPopupPages()
	{
		PlayerPrefs.SetString("curLevel", "Lvl8");
		var p = Add<LevelPopup>("Popup");
		var m = Add<lvlMgrScript>("Mgr");
		(p.BtnShield, p.page, p.btns, p.txts) = (Make("S"), Make("P").transform, Objs(5).Select(o => o.transform).ToArray(), Objs(5).Select(o => o.AddComponent<TextMesh>()).ToArray());
		var mat = p.txts[0].gameObject.AddComponent<Renderer>().material;
		// Five slot buttons; only the second one's level field is set.
		m.lvlButtons = Enumerable.Range(1, 5).Select(i => B<lvlButton>("L")).ToArray();
		m.lvlButtons[1].GetComponent<lvlButton>().level = 2;
		Tex(m);
		On(p, m);
		GameObject next = Up(B<MainScreen>("NextBtn")), prev = Up(B<MainScreen>("PrevBtn"));
		// Encodes each slot as the first letter of its texture name followed by 1 or 0 for its
		// collider, e.g. "u1" open and "l0" locked.
		string Open() => string.Concat(m.lvlButtons.Select(b => $"{b.GetComponent<Renderer>().material.mainTexture.name[0]}{(b.GetComponent<Collider>().enabled ? 1 : 0)}"));
		string Texts() => string.Join(" ", p.txts.Select(t => t.text));
		p.ShowLevelPopup();
		// On page 1, Prev leaves page_no at 1.
		Press(prev); Host.Run(0.4);
		Assert.Equal((1, -1f, "u1u1u1u1u1", new Vector3(6.586f, 9.398f, 1f)), (p.page_no, p.btns[0].localScale.x, Open(), p.transform.localScale));
		// Right after Next, the page is 2, the shield is up and the label alpha is 0; after 0.6s
		// the shield drops and the alpha is back to 1.
		Press(next); Assert.Equal((2, true, 0f), (p.page_no, p.BtnShield.activeSelf, mat.color.a));
		Host.Run(0.6); Assert.Equal((false, 1f, 1f, 0.0123f), (p.BtnShield.activeSelf, mat.color.a, p.btns[0].localScale.x, p.page.localPosition.x));
		// With curLevel Lvl8, page 2 shows 6–10, levels 6–8 are open, and the second slot loads
		// Lvl7.
		Assert.Equal(("6 7 8 9 10", "u1u1u1l0l0", "Lvl7"), (Texts(), Open(), Load(m.lvlButtons[1])));
		p.HideLevelPopup();
		Press(next); Press(next);
		// After hiding, the popup's scale is zero, and it ends on page 3 with labels 11–15, all
		// locked.
		Host.Run(0.6); Assert.Equal((3, "11 12 13 14 15", "l0l0l0l0l0", Vector3.zero), (p.page_no, Texts(), Open(), p.transform.localScale));
	}

	/// <summary>
	/// Presses at x=500 and releases at x=to, then lets the strip settle. The default 300 drags
	/// left; 700 drags right.
	/// </summary>
	static void Swipe(float to = 300, float y = 100)
	{
		(Input.mousePosition, Input.mouseButtonDown) = (new Vector2(500, y), true); Host.Frame();
		(Input.mousePosition, Input.mouseButtonUp) = (new Vector2(to, y), true);
		Host.Run(0.32);
	}

	[Fact]
	public void SwipePicker()
	{
		PlayerPrefs.SetString("curLevel", "Lvl7");
		Ads();
		BannerAdsManager._instance.ShowBannerAd();
		var g = Add<NLevelMgr>("Picker");
		var r = Objs(4).Select(o => o.AddComponent<Renderer>()).ToArray();
		(g.cam, g.trans, g.tickmarks, g.locks, g.Xmin) = (Make("Cam").AddComponent<Camera>(), Make("Strip").transform, Objs(15), Objs(15), -13 * 3.42f);
		(g.disp, g.front_BG, g.Back_BG, g.board, g.levelNo, g.playButon) = (r[0], r[1], r[2], r[3], Make("n").AddComponent<TextMesh>(), B<Collider>("Play"));
		(g.raydir = g.cam.transform).position = -10 * Vector3.forward;
		Tex(g);
		// Fourteen level colliders placed 3.42 apart along the strip, each with a background child
		// whose texture carries the level name.
		for (int n = 1; n < 15; n++)
		{
			var c = Up(B<Collider>("Lvl" + n, g.trans.gameObject));
			c.transform.localPosition = new Vector3((n - 1) * 3.42f, 0, 0);
			Make("bg", c).AddComponent<Renderer>().material.mainTexture = new Texture { name = c.name };
		}
		On(g, g.trans);
		Host.Run(0.7);
		// Starting the picker hides the banner that was shown and shows one ad.
		Assert.Equal((false, 1), (UnityEngine.Advertisements.Advertisement.Banner.isShowing, UnityEngine.Advertisements.Advertisement.shown));
		// With curLevel Lvl7, the first seven tickmarks are active and the last eight locks are
		// active.
		Assert.Equal("111111100000000000000011111111", string.Concat(g.tickmarks.Concat(g.locks).Select(t => t.activeSelf ? 1 : 0)));
		Swipe(700); Swipe();
		// The extra swipe runs only when the selection is still on Lvl1.
		if (g.lvlName == "Lvl1") Swipe();
		for (int n = 2; n < 15; n++)
		{
			if (n > 2) Swipe();
			// Expected skins: snow for 6–8, lava from 12, a water board for 9–11; Play is enabled
			// only below 8.
			var sky = n is >= 6 and <= 8 ? "snow" : n >= 12 ? "lava" : "normal";
			Assert.Equal($"{n} {n < 8} Lvl{n} {sky}_sky_front {sky}_sky_back board_{(n is >= 9 and <= 11 ? "water" : "normal")}",
				$"{g.levelNo.text} {g.playButon.GetComponent<Collider>().enabled} " + string.Join(" ", r.Select(e => e.material.mainTexture.name)));
		}
		Swipe(700); Swipe(700);
		if (g.lvlName == "Lvl13") Swipe(700);
		Assert.Equal("Lvl12", Load(B<lvlScreenBtns>("GoTo")));
		// A swipe at y=400 leaves the selection on Lvl12.
		Swipe(300, 400); Assert.Equal("Lvl12", g.lvlName);
		Swipe(); Swipe(); Swipe();
		// Swiping past the last level lets the strip settle at Xmin.
		Host.Run(3); Assert.Equal(g.Xmin, g.trans.position.x, 2);
		Swipe(700);
		if (g.lvlName == "Lvl14") Swipe(700);
		Assert.Equal("Lvl13", g.lvlName);
	}
}
