// Stand-in for the Heyzap ad network: no network and nothing shown. A fetch loads one ad at once
// while filling is on; showing an ad logs it and tells the listener what a watched ad would.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		/// <summary>Whether fetches are filled; only a test's own call turns it off.</summary>
		public static bool fill = true;

		/// <summary>Starts with no ad loaded.</summary>
		public static void Start(string publisherId, int flags)
		{
			HZInterstitialAd.loaded = false;
			HZIncentivizedAd.loaded.Clear();
			Debug.Log("ad network started");
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener;
		internal static bool loaded;

		public static void SetDisplayListener(AdDisplayListener l) => listener = l;
		public static bool IsAvailable() => loaded;

		public static void Fetch()
		{
			if (!HeyzapAds.fill)
			{
				Host.Later(() => listener?.Invoke("fetch_failed", "default"));
				return;
			}
			loaded = true;
			listener?.Invoke("available", "default");
		}

		public static void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("interstitial ad shown");
			listener?.Invoke("show", "default");
			listener?.Invoke("hide", "default");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		static AdDisplayListener listener;
		internal static readonly List<string> loaded = new List<string>();

		public static void SetDisplayListener(AdDisplayListener l) => listener = l;
		public static bool IsAvailable(string tag) => loaded.Contains(tag);

		public static void Fetch(string tag)
		{
			if (!HeyzapAds.fill)
			{
				Host.Later(() => listener?.Invoke("fetch_failed", tag));
				return;
			}
			if (!loaded.Contains(tag)) loaded.Add(tag);
			listener?.Invoke("available", tag);
		}

		/// <summary>Plays the loaded video, whatever tag fetched it.</summary>
		public static void Show()
		{
			if (loaded.Count == 0) return;
			string tag = loaded[0];
			loaded.RemoveAt(0);
			Debug.Log("rewarded video shown");
			listener?.Invoke("show", tag);
			listener?.Invoke("incentivized_result_complete", tag);
			listener?.Invoke("hide", tag);
		}
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_BOTTOM = "bottom";
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions options) => Debug.Log("banner ad shown at the " + options.Position);
	}
}
