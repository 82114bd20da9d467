/*
 * Keeps one interstitial ad and one top banner in static fields. initAndRequest replaces any old
 * interstitial, hooks up its load, failure and close handlers, and starts loading. The handlers
 * keep interAdLoaded in step with load results, and closing an ad starts the next load. The banner
 * view is built once, with a size chosen from the screen size, and every ShowBarAd call loads a
 * new ad into it and shows it.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
	private static InterstitialAd s_interstitial;
	private static BannerView s_bannerView;

	static string interstitial_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	static string bar_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

	public static bool interAdLoaded = false;

 
	static void InitInterstitialAD()
	{
		// The old ad is destroyed before it is replaced, and the handlers are attached only to the
		// new one.
		if (s_interstitial != null) s_interstitial.Destroy ();
		s_interstitial = new InterstitialAd (interstitial_ID);
		s_interstitial.AdLoaded += HandleAdLoaded;
		s_interstitial.AdFailedToLoad += HandleAdFailedToLoad;
		s_interstitial.AdClosed += HandleAdClosed;
	}

	static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e) {
		interAdLoaded = false;
	}
	
	static void HandleAdLoaded(object sender, EventArgs e) {
		interAdLoaded = true;
	}
	
	static void HandleAdClosed(object sender, EventArgs e) {
		// Loading again on close gets an ad ready for the next ShowInterstitialAd call.
		initAndRequest ();
	}

	public static void initAndRequest() {
		interAdLoaded = false;
		InitInterstitialAD ();
		AdRequest request = new AdRequest.Builder ().Build ();
		s_interstitial.LoadAd (request);
	}

 	public static bool IsLoaded () {
		if (s_interstitial != null)
			return	s_interstitial.IsLoaded ();
		return false;
	}
	
	public static void ShowInterstitialAd() {
		// Nothing is shown until initAndRequest has run and the load has finished.
		if (s_interstitial != null && IsLoaded ()) {
			s_interstitial.Show ();
		}
	}

	public static void ShowBarAd() {
			if (s_bannerView == null) {
				AdSize adSize;
				// Worked cases: a screen 720 high gets Banner; 1080 high and 2048 wide gets
				// Leaderboard (2048 % 1024 == 0); 1080 high and 1920 wide gets IABBanner.
				if (Screen.height <= 750) {
					adSize = AdSize.Banner;
				}else if (Screen.width % 1024 == 0) { 
					adSize = AdSize.Leaderboard;
				}else {
					adSize = AdSize.IABBanner;
				}
				s_bannerView = new BannerView (bar_ID, adSize, AdPosition.Top);
				
			}
			AdRequest request = new AdRequest.Builder ().Build ();
			s_bannerView.LoadAd (request);
			s_bannerView.Show ();
	}
	
	public static void HideBarAd() {
		if (s_bannerView != null) {
			s_bannerView.Hide ();
		}
	}
}
