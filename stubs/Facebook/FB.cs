// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and sharing service: no network. Init
// calls back, login signs the player in with the permissions asked, and a share completes with no
// PostId unless a test's own call gives one or asks for a cancel or an error. Its dialogs hide the
// game and show it again through the hide callback given to Init.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IShareResult : IResult
	{
		string PostId { get; }
	}

	class Result : ILoginResult, IShareResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string PostId { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken;
		public string UserId;
		public IEnumerable<string> Permissions;
	}

	public static class FB
	{
		static HideUnityDelegate onHide;
		public static bool IsInitialized, IsLoggedIn;
		/// <summary>Set by a test's own call: the next share is cancelled, fails with this error, or returns this post id.</summary>
		public static bool CancelNextShare;
		public static string NextShareError, NextSharePostId;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onHide = onHideUnity;
			onInitComplete();
		}

		public static void ActivateApp() => Debug.Log("FB: app activated");

		static void Dialog(Action done)
		{
			onHide?.Invoke(false);
			done();
			onHide?.Invoke(true);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => Dialog(() =>
		{
			IsLoggedIn = true;
			AccessToken.CurrentAccessToken = new AccessToken { UserId = "local-player", Permissions = permissions.ToList() };
			callback(new Result());
		});

		static void Share(string what, FacebookDelegate<IShareResult> callback) => Dialog(() =>
		{
			var result = new Result { Cancelled = CancelNextShare, Error = NextShareError, PostId = NextSharePostId };
			CancelNextShare = false;
			NextShareError = NextSharePostId = null;
			Debug.Log("FB: " + what);
			callback(result);
		});

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) =>
			Share("share link " + contentURL, callback);

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback) =>
			Share("feed share " + link, callback);
	}
}
