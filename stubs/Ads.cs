// Stand-in for the ad SDKs: Google Mobile Ads (InterstitialAd, AdRequest, BannerView) and AppLovin.
// No ad server is reached: a requested ad is loaded at once and shown ones are counted.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest(); }
		}
	}

	public class BannerView {}

	public class InterstitialAd
	{
		/// <summary>
		/// Stand-in only: interstitials shown in this run.
		/// </summary>
		public static int shown;

		bool loaded;

		public InterstitialAd (string adUnitId) {}

		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show ()
		{
			if (!loaded) return;
			loaded = false;
			shown++;
		}
	}
}

/// <summary>
/// One interstitial is preloaded at start and another 30 s of real time after each one shown.
/// </summary>
public static class AppLovin
{
	/// <summary>
	/// Stand-in only: interstitials shown in this run.
	/// </summary>
	public static int shown;

	static bool preloaded = true;
	static float readyAt;

	public static bool HasPreloadedInterstitial ()
	{
		if (!preloaded && Time.realtimeSinceStartup >= readyAt) preloaded = true;
		return preloaded;
	}

	public static void ShowInterstitial ()
	{
		if (!HasPreloadedInterstitial()) return;
		preloaded = false;
		readyAt = Time.realtimeSinceStartup + 30;
		shown++;
	}

	internal static void Reset ()
	{
		shown = 0;
		preloaded = true;
	}
}
