using System.Linq;
using SmartLocalization;
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
	static GameObject[] G() => Enumerable.Range(0, 6).Select(i => new GameObject("x" + i)).ToArray();
	static string Act(GameObject[] g) => string.Concat(g.Select(x => x.activeSelf ? 1 : 0));
	static TextMesh T() => Make("t").AddComponent<TextMesh>();
	static string Shop(MyLocalization s) => string.Join("|", s.removeAds.Concat(s.lives).Append(s._infinite).Append(s._shop).Select(x => x.text));
	static string Times(TImeDisplayer d) => d.bestTime.text + "|" + d.curTime.text;

	/// <summary>
	/// Six menu entries and six title textures; one frame lets start logic apply the stored
	/// language.
	/// </summary>
	static langManager Lang()
	{
		var m = Add<langManager>("LangMgr");
		(m.titleMat, m.langMenu, m.TitleImage) = (new Material(), G(), Enumerable.Range(0, 6).Select(_ => new Texture()).ToArray());
		On(m);
		Host.Frame();
		return m;
	}

	[Fact]
	public void TapStoresTheLanguageShowsItsMenuAndTitleAndALaterStartRestoresIt()
	{
		var m = Lang();
		// With nothing stored the manager stores 1. "curlang" is one-based while menu and title
		// indices are zero-based, so 1 selects entry 0.
		Assert.Equal(1, PlayerPrefs.GetInt("curlang"));
		Assert.Equal("100000", Act(m.langMenu));
		Assert.Same(m.TitleImage[0], m.titleMat.mainTexture);
		var tap = Add<langTap>("Es");
		// lang_no 3 maps to menu entry and title index 2, giving "001000".
		tap.lang_no = 3;
		On(tap);
		Host.Frame();
		Press(tap.gameObject);
		Assert.Equal(3, PlayerPrefs.GetInt("curlang"));
		Assert.Equal("001000", Act(m.langMenu));
		Assert.Same(m.TitleImage[2], m.titleMat.mainTexture);
		// A fresh manager reads the stored 3 back rather than resetting to 1.
		m = Lang();
		Assert.Equal("001000", Act(m.langMenu));
		Assert.Same(m.TitleImage[2], m.titleMat.mainTexture);
		Assert.Equal(3, PlayerPrefs.GetInt("curlang"));
	}

	[Fact]
	public void ShopTimeAndHelpTextsFollowTheStoredLanguageAndItsChanges()
	{
		var goal = Add<EndOfLvl>("Goal");
		goal.thislvl = "Lvl2";
		// Time records are stored as "best~current", and the displayer splits them into its two
		// labels.
		PlayerPrefs.SetString("timerecLvl2", "01:10~01:20");
		var s = Add<MyLocalization>("Shop");
		(s.removeAds, s.lives, s._infinite, s._shop) = (new[] { T(), T() }, new[] { T(), T() }, T(), T());
		var d = Add<TImeDisplayer>("Times");
		(d.bestTime, d.curTime) = (T(), T());
		On(goal, s, d);
		var en = "Remove Ads|Remove Ads|Lives|Lives|Infinite Lives|Shop";
		Assert.Equal(en, Shop(s));
		Assert.Equal("Best Time : 01:10|Time : 01:20", Times(d));

		PlayerPrefs.SetInt("curlang", 4);
		var h = Add<Instructions>("Help");
		h.texts = G();
		// Deactivating first makes On rerun their enable logic, so they pick up "curlang" 4.
		foreach (var c in new Component[] { s, d }) c.gameObject.SetActive(false);
		On(s, d, h);
		Assert.Equal("Quitar anuncios|Quitar anuncios|Vidas|Vidas|Vidas infinitas|Tienda", Shop(s));
		Assert.Equal("Mejor tiempo : 01:10|Tiempo : 01:20", Times(d));
		Assert.Equal("000100", Act(h.texts));

		// Changing the LanguageManager language updates the shop texts at once. The time labels
		// still follow the stored "curlang", and a level with no record shows empty times.
		LanguageManager.Instance.ChangeLanguage("en-US");
		Assert.Equal(en, Shop(s));
		goal.thislvl = "Lvl9";
		foreach (var c in new Component[] { s, d }) c.gameObject.SetActive(false);
		On(d);
		Assert.Equal(en, Shop(s));
		Assert.Equal("Mejor tiempo : |Tiempo : ", Times(d));
	}
}
