// Stand-in for Google Play Games (GooglePlayGames), a sign-in and leaderboard service: no network.
// Authenticate signs a local player in, ReportScore keeps each board's best score (the smallest:
// the game's scores are times), and the leaderboard UI is logged.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		readonly Dictionary<string, long> best = new Dictionary<string, long>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate()
		{
			var platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated) best[board] = best.TryGetValue(board, out var b) ? Math.Min(b, score) : score;
			callback(authenticated);
		}

		public void ShowLeaderboardUI(string board) =>
			Debug.Log("Leaderboard " + board + ": " + (best.TryGetValue(board, out var b) ? b.ToString() : "no scores"));

		public void SignOut() => authenticated = false;
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { Success }
}

namespace GooglePlayGames.OurUtils
{
	public static class Logger { }
}
