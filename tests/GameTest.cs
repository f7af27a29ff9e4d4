using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset host and cleared game statics, with the log captured.</summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Host.Reset();
		foreach (var t in typeof(homeenvio).Assembly.GetTypes())
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Console.SetOut(log);
	}

	/// <summary>A new inactive object, as a scene holds it before it loads.</summary>
	protected static GameObject Make(string name, GameObject parent = null)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	protected static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

	protected static void On(params Component[] parts)
	{
		foreach (var c in parts) c.gameObject.SetActive(true);
	}

	protected static void Press(GameObject button)
	{
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
	}

	/// <summary>The persistent ad and "GooglePlayGames" objects as the home screen holds them.</summary>
	protected static GPSDemo Ads()
	{
		var g = Add<GPSDemo>("GooglePlayGames");
		On(Add<BannerAdsManager>("BannerAds"), Add<InterstitialAdsManager>("InterstitialAds"), g);
		return g;
	}
}
