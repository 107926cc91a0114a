// Stand-in for the Google Mobile Ads plug-in: an ad service, not rebuilt. An interstitial load
// succeeds at once, a show prints a line, and the banner prints when its visibility changes.
using System;
using UnionAssets.FLE;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd {
	public static EventDispatcher controller;

	public static void Init() {
		controller = new EventDispatcher();
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		return new GoogleMobileAdBanner();
	}

	public static void LoadInterstitialAd() {
		controller.dispatch("on_interstitial_ad_loaded");
	}

	public static void ShowInterstitialAd() {
		Console.WriteLine("interstitial ad shown");
	}
}

public class GoogleMobileAdBanner {
	bool visible;

	public void Show() {
		if (!visible) {
			Console.WriteLine("banner shown");
		}
		visible = true;
	}

	public void Hide() {
		if (visible) {
			Console.WriteLine("banner hidden");
		}
		visible = false;
	}
}
