// Stand-in for the ad service SDK (UnityEngine.Advertisements): a banner that shows and hides and
// an interstitial that shows; nothing is fetched, the state is recorded and logged.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static int shown;

		public static void Show(string placementId)
		{
			shown++;
			Debug.Log("Ad shown: " + placementId);
		}

		public static class Banner
		{
			public static bool isShowing;

			public static void Show(string placementId)
			{
				isShowing = true;
				Debug.Log("Banner shown: " + placementId);
			}

			public static void Hide()
			{
				isShowing = false;
				Debug.Log("Banner hidden");
			}
		}
	}
}
