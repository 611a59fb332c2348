// Stand-in for the Heyzap ad SDK (an ad service, not rebuilt): a fetched ad becomes available and
// Show uses it up, unless the stand-in is set to have no fill; every call logs a line.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		internal static bool noFill;
		public static void Start(string publisherId, int flags) => Debug.Log("[ads] Heyzap started");
		public static void ShowMediationTestSuite() => Debug.Log("[ads] mediation test suite shown");
	}

	public static class HZVideoAd
	{
		internal static bool available;
		public static void Fetch() { available = !HeyzapAds.noFill; Debug.Log(available ? "[ads] video fetched" : "[ads] video fetch: no fill"); }
		public static bool IsAvailable() => available;
		public static void Show() { Debug.Log(available ? "[ads] video shown" : "[ads] no video to show"); available = false; }
	}

	public static class HZIncentivizedAd
	{
		internal static bool available;
		public static void Fetch() { available = !HeyzapAds.noFill; Debug.Log(available ? "[ads] rewarded video fetched" : "[ads] rewarded video fetch: no fill"); }
		public static bool IsAvailable() => available;
		public static void Show() { Debug.Log(available ? "[ads] rewarded video shown" : "[ads] no rewarded video to show"); available = false; }
	}

	public static class HZInterstitialAd
	{
		public static void Show() => Debug.Log(HeyzapAds.noFill ? "[ads] no interstitial to show" : "[ads] interstitial shown");
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions options) => Debug.Log("[ads] banner shown at " + options.Position);
		public static void Hide() => Debug.Log("[ads] banner hidden");
	}
}
