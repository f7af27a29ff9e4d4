/*
 * Tests the Share component and the Webservice ad panel. Serve starts the Python ad service
 * script, reads its port from the first line it prints, and sends HTTP through it by setting
 * http_proxy. Again re-enables the ad object and polls the log until every "Post Called" is
 * matched by image data or an exception, giving up after 9s. Dispose kills the process, and a test
 * can call it part-way through to make the server unreachable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareAndAdsTests : GameTest, IDisposable
{
	/// <summary>
	/// The script is given the previous port and prints the one it uses, which replaces this value.
	/// </summary>
	static int port;
	static string D => Application.persistentDataPath;
	Process ads;
	GameObject panel;
	Image img;
	Webservice w;
	/// <summary>
	/// Milliseconds that enabling the ad object took; the test requires it to stay under a second.
	/// </summary>
	long held;

	/// <summary>
	/// Counts occurrences of s in the log: splitting on s yields one more piece than there are
	/// matches.
	/// </summary>
	int N(string s) => log.ToString().Split(s).Length - 1;

	// Starts the ad stand-in (same port every time: the proxy is read once) and enables the ad panel's Webservice.
	void Serve(string data = "")
	{
		var r = AppContext.BaseDirectory;
		while (!Directory.Exists(r + "/stubs")) r = Path.GetDirectoryName(r);
		ads = Process.Start(new ProcessStartInfo("python3", $"{r}/stubs/AdService/adservice.py {port} {data}") { RedirectStandardOutput = true, Environment = { ["ADSERVICE_DELAY"] = "2" } });
		port = int.Parse(ads.StandardOutput.ReadLine());
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		w = Add<Webservice>("Ads");
		(panel, img) = (Make("Panel"), Add<Image>("Img"));
		(w.customAdPanel, w.AdImage) = (panel, img.gameObject);
		Again();
	}

	// Enables the panel, then runs frames until each request it sent is answered or has failed.
	void Again()
	{
		w.gameObject.SetActive(false);
		var t = Stopwatch.StartNew();
		On(w);
		held = t.ElapsedMilliseconds;
		while (N("Post Called") > N("GetImageData") + N("Exc : ") && t.ElapsedMilliseconds < 9000) { Host.Frame(); Thread.Sleep(9); }
		Host.Run(0.1);
	}

	public void Dispose()
	{
		ads?.Kill();
		ads?.WaitForExit();
	}

	[Fact]
	public void ShareWritesTheScreenAsPngAndSendsIt()
	{
		var s = Add<Share>("Share");
		var g = s.gameObject.AddComponent<GUITexture>();
		g.enabled = false;
		On(s);
		s.SendMessage("OnMouseDown");
		Host.Frame();
		// A single timestamp-named PNG as tall as the screen, sent through an Android ACTION_SEND
		// intent; the GUITexture is enabled again afterwards.
		var f = Directory.GetFiles(D).Single();
		Assert.Matches(@"/\d{4}-\d\d-\d\d-\d{6}\.png$", f);
		Assert.Equal(Screen.height, StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(f)).Height);
		Assert.Contains($"startActivity: setAction(ACTION_SEND); putExtra(EXTRA_STREAM, android.net.Uri(file://{f})); putExtra(EXTRA_TEXT, ", log.ToString());
		Assert.Contains("setType(image/png)", log.ToString());
		Assert.True(g.enabled);
	}

	[Fact]
	public void AdsAreFetchedCachedShownAndOpened()
	{
		Serve();
		Assert.InRange(held, 0, 999);
		// Fetching caches two files whose names start with "com." in the data folder.
		Assert.Equal(2, Directory.GetFiles(D, "com.*").Length);
		Assert.True(panel.activeSelf);
		Assert.Equal(64, img.sprite.texture.width);
		w.OnAdClicked();
		Assert.Contains("play.google.com", Application.openedURL);
		Assert.False(panel.activeSelf);
		Dispose();
		// With the server killed, the panel still appears from the cache.
		Again();
		Assert.True(panel.activeSelf);
		w.CloseBtnClicked();
		Assert.False(panel.activeSelf);
		foreach (var f in Directory.GetFiles(D)) File.Delete(f);
		// With both the cache and the server gone, the panel stays hidden and an exception is
		// logged.
		Again();
		Assert.False(panel.activeSelf);
		Assert.Contains("Exc : ", log.ToString());
	}

	[Fact]
	public void AnAdNamedOutsideTheDataFolderIsSkipped()
	{
		// The ad list includes a package name that climbs out of the data folder; only "ok" may be
		// written.
		File.WriteAllText(D + "/l", "[{'PackageName':'../evil','ImageURL':'http://a.example/e'},{'PackageName':'ok','ImageURL':'http://a.example/o'}]".Replace('\'', '"'));
		Serve(D + "/l");
		Assert.Contains("Invalid PackageName : ../evil", log.ToString());
		Assert.False(File.Exists(D + "/../evil"));
		Assert.True(File.Exists(D + "/ok"));
	}
}
