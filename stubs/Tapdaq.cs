// Stand-in for the Tapdaq ad service, which is not rebuilt here: no ad is fetched; a banner is ready once
// requested, an interstitial once the example or a test loads one, and showing either prints a line.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
	public enum TDMBannerSize { STANDARD, LEADERBOARD }
	public enum TDBannerPosition { TOP, BOTTOM }

	public static class AdManager
	{
		static bool bannerReady;
		static readonly HashSet<string> interstitials = new HashSet<string>();

		public static void RequestBanner(TDMBannerSize size) => bannerReady = true;
		public static bool IsBannerReady() => bannerReady;
		public static void LoadInterstitial(string tag) => interstitials.Add(tag);
		public static bool IsInterstitialReady(string tag) => interstitials.Contains(tag);

		public static void ShowBanner(TDBannerPosition position)
		{
			if (bannerReady) Console.WriteLine("ad banner " + position);
		}

		public static void ShowInterstitial(string tag)
		{
			if (interstitials.Remove(tag)) Console.WriteLine("ad interstitial " + tag);
		}
	}
}
