// Stand-in for the Heyzap ad SDK: no ads are fetched or drawn. Fetched ads become available once
// the SDK has started, showing one reports to its listener as an ad network would, and every ad
// shown is counted so a run can print it.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static bool started;
	public static int interstitialsShown;
	public static int rewardedShown;
	public static int bannersShown;
	internal static bool nextRewardedIncomplete;

	public static void start(string publisherId, int flags) {
		started = true;
	}

	public static void showMediationTestSuite() {
	}

	/// <summary>For tests only: the next rewarded view ends before its reward.</summary>
	public static void MakeNextRewardedIncomplete() {
		nextRewardedIncomplete = true;
	}

	/// <summary>For tests: not started, nothing fetched, counters at zero. Listeners stay.</summary>
	public static void ResetForTests() {
		started = false;
		interstitialsShown = rewardedShown = bannersShown = 0;
		nextRewardedIncomplete = false;
		HZInterstitialAd.ad.available.Clear();
		HZIncentivizedAd.ad.available.Clear();
	}
}

/// <summary>One kind of full-screen ad: the fetched tags and the listener that hears a show.</summary>
class AdKind {
	internal HashSet<string> available = new HashSet<string>();
	internal System.Action<string, string> listener;

	internal void Fetch(string tag) {
		if (HeyzapAds.started) available.Add(tag);
	}

	internal bool Show(string tag, params string[] states) {
		if (!available.Remove(tag)) return false;
		foreach (string state in states) if (listener != null) listener(state, tag);
		return true;
	}
}

public static class HZInterstitialAd {
	public delegate void AdDisplayListener(string state, string tag);
	internal static AdKind ad = new AdKind();

	public static void setDisplayListener(AdDisplayListener displayListener) {
		ad.listener = (state, tag) => displayListener(state, tag);
	}

	public static void fetch(string tag) {
		ad.Fetch(tag);
	}

	public static bool isAvailable(string tag) {
		return ad.available.Contains(tag);
	}

	public static void show(string tag) {
		if (ad.Show(tag, "show", "audio_starting", "audio_finished", "hide")) HeyzapAds.interstitialsShown++;
	}
}

public static class HZIncentivizedAd {
	public delegate void AdDisplayListener(string state, string tag);
	internal static AdKind ad = new AdKind();

	public static void setDisplayListener(AdDisplayListener displayListener) {
		ad.listener = (state, tag) => displayListener(state, tag);
	}

	public static void fetch(string tag) {
		ad.Fetch(tag);
	}

	public static bool isAvailable(string tag) {
		return ad.available.Contains(tag);
	}

	public static void show(string tag) {
		bool complete = !HeyzapAds.nextRewardedIncomplete;
		if (!ad.Show(tag, "show", "audio_starting", "audio_finished", complete ? "incentivized_result_complete" : "incentivized_result_incomplete", "hide")) return;
		HeyzapAds.rewardedShown++;
		HeyzapAds.nextRewardedIncomplete = false;
	}
}

public static class HZVideoAd {
	public delegate void AdDisplayListener(string state, string tag);

	// The game shows no plain video ads, so the listener would never be called.
	public static void setDisplayListener(AdDisplayListener displayListener) {
	}
}

public static class HZBannerAd {
	public delegate void AdDisplayListener(string state, string tag);
	public const string POSITION_BOTTOM = "bottom";
	static AdDisplayListener listener;

	public static void setDisplayListener(AdDisplayListener displayListener) {
		listener = displayListener;
	}

	/// <summary>Once the SDK has started, loads and shows a banner at position.</summary>
	public static void show(string position) {
		if (!HeyzapAds.started) return;
		HeyzapAds.bannersShown++;
		Report("loaded");
		Report("show");
	}

	public static void hide() {
		Report("hide");
	}

	static void Report(string state) {
		if (listener != null) listener(state, "default");
	}
}
