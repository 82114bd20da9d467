// Stand-in for the Google Mobile Ads (AdMob) SDK, an ad service: loads succeed at once unless the host sets
// InterstitialAd.loadFails, a shown interstitial is closed by the player at once, and a banner keeps its size
// and whether it shows.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		public static bool loadFails;
		public static int shown;
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = !loadFails;
			if (loaded && AdLoaded != null)
				AdLoaded(this, EventArgs.Empty);
			if (!loaded && AdFailedToLoad != null)
				AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() { return loaded; }

		public void Destroy() { loaded = false; }

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			shown++;
			Debug.Log("AdMob shows interstitial " + adUnitId);
			if (AdClosed != null)
				AdClosed(this, EventArgs.Empty);
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize Leaderboard = new AdSize(728, 90);
		public static readonly AdSize IABBanner = new AdSize(468, 60);
		public readonly int Width, Height;
		AdSize(int width, int height) { Width = width; Height = height; }
	}

	public enum AdPosition { Top }

	public class BannerView
	{
		public static BannerView last;
		public readonly AdSize size;
		public bool showing;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			size = adSize;
			last = this;
		}

		public void LoadAd(AdRequest request) { }
		public void Show() { showing = true; }
		public void Hide() { showing = false; }
	}
}
