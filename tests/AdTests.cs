using System.IO;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// Bar ads, interstitials, the no-ads purchase and AdMob, through Ad on the level as the scene holds it.
public class AdTests
{
	/// <summary>
	/// A real file that one theory rewrites or deletes, so its shipped text is read first and
	/// written back in a finally block.
	/// </summary>
	static readonly string settingFile = Path.Combine(Application.streamingAssetsPath, "ad_setting.json");
	/// <summary>
	/// Its panel turning active is how the tests see that the game's own ad was shown.
	/// </summary>
	InsertAdSelf ownAd;

	public AdTests() { World.NewScene(); }

	GameManager Level(RuntimePlatform platform, int levelNum = 0)
	{
		Application.platform = platform;
		return World.Level(levelNum, levelBase => {
			levelBase.AddComponent<Ad>();
			ownAd = levelBase.AddComponent<InsertAdSelf>();
			ownAd.panel = World.Make("insertAd", levelBase);
			ownAd.panel.SetActive(false);
		});
	}

	[Fact]
	public void BarAdShowsWhenTheActivitySaysAlwaysAndHidesOnDestroy()
	{
		AndroidJavaObject.answers["IfAndroidAwaysShowBarAD"] = true;
		GameManager gm = Level(RuntimePlatform.Android);
		Engine.Tick(0.1f);
		Assert.Contains("unityShowBanner", AndroidJavaObject.calls);
		Assert.True(Ad.IsBarADShowing);

		Object.Destroy(gm.gameObject);
		Assert.Contains("unityHideBanner", AndroidJavaObject.calls);
		Assert.False(Ad.IsBarADShowing);
	}

	[Theory]
	[InlineData(640, 960, 320)]
	[InlineData(768, 1024, 728)]
	[InlineData(768, 1366, 468)]
	public void BarAdOffAndroidIsAnAdMobBannerSizedByTheScreen(int height, int width, int adWidth)
	{
		// Off Android the banner is AdMob's, its width picked from the screen, e.g. 640 by 960
		// gives 320; Screen is static, so its size is set back afterwards.
		Screen.height = height;
		Screen.width = width;
		Ad.showBarAD();
		Assert.Equal(adWidth, BannerView.last.size.Width);
		Assert.True(BannerView.last.showing);
		Ad.hideBarAD();
		Assert.False(BannerView.last.showing);
		Screen.height = 640;
		Screen.width = 960;
	}

	[Fact]
	public void InterstitialOnIPhoneIsAdMobWhenLoadedAndCounted()
	{
		Level(RuntimePlatform.IPhonePlayer);
		Ad.showInterstitialAD();
		Assert.Equal(1, InterstitialAd.shown);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowAdCount"));
		Assert.False(ownAd.panel.activeSelf);
	}

	// iPhone: the setting's network when it has an ad, then the "remaining" one, then the game's own ad.
	[Theory]
	[InlineData("admob", "chartboost", false, true, "chartboost")]
	[InlineData("facebook", "admob", true, true, "chartboost")]
	[InlineData("chartboost", "admob", true, false, "admob")]
	[InlineData("none", "chartboost", true, false, "own")]
	[InlineData(null, null, true, true, "nothing")]
	public void InterstitialOnIPhoneFallsBackBySetting(string adType, string remaining, bool admobLoads, bool chartboostCached, string shown)
	{
		// E.g. setting "admob" with a failing AdMob load and Chartboost cached gives "chartboost";
		// "none" with an empty Chartboost cache gives the own ad; a missing file shows nothing.
		string shipped = File.ReadAllText(settingFile);
		try {
			if (adType == null)
				File.Delete(settingFile);
			else
				File.WriteAllText(settingFile, "{\"ad_type\":\"" + adType + "\",\"remaining\":\"" + remaining + "\"}");
			InterstitialAd.loadFails = !admobLoads;
			Level(RuntimePlatform.IPhonePlayer);
			if (!chartboostCached)
				Chartboost.cached.Clear();
			// Chartboost.shown is static, so only shows past this count come from this call.
			int chartboostShown = Chartboost.shown.Count;
			Ad.showInterstitialAD();
			// Checked in order: any AdMob show, then a new Chartboost show, then an active own
			// panel.
			string result = InterstitialAd.shown > 0 ? "admob" : Chartboost.shown.Count > chartboostShown ? "chartboost" : ownAd.panel.activeSelf ? "own" : "nothing";
			Assert.Equal(shown, result);
		} finally {
			File.WriteAllText(settingFile, shipped);
		}
	}

	[Fact]
	public void InterstitialElsewhereIsTheOwnAdThenTheSettingsNetworkOnAndroidTheActivityAndNoneInTheTutorial()
	{
		Level(RuntimePlatform.LinuxPlayer);
		AdManager.initAndRequest();
		Ad.showInterstitialAD();
		Assert.True(ownAd.panel.activeSelf);
		Assert.Equal(1, InterstitialAd.shown);

		// ShowAdCount, 1 after the Linux show, counts the Android show too and reaches 2.
		Application.platform = RuntimePlatform.Android;
		Ad.showInterstitialAD();
		Ad.hideInterstitialAD();
		Assert.Equal(new[] { "unityShowInter", "unityHideInter" }, AndroidJavaObject.calls);
		Assert.Equal(2, PlayerPrefs.GetInt("ShowAdCount"));

		World.NewScene();
		// In the tutorial (-1) the checks expect no activity call and a ShowAdCount of 0 in the
		// fresh scene.
		Level(RuntimePlatform.Android, -1);
		Ad.showInterstitialAD();
		Assert.Empty(AndroidJavaObject.calls);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAdCount"));
	}

	[Fact]
	public void NoAdsPurchaseTurnsEveryAdOff()
	{
		Assert.True(Ad.needShowRemoveAd());
		PlayerPrefs.SetInt("prop_buy_noad", 1);
		PropManager.addProp(PropManager.PropType.noad, 1);
		Level(RuntimePlatform.IPhonePlayer);
		Ad.showInterstitialAD();
		Ad.showBarAD();
		Assert.Equal(0, InterstitialAd.shown);
		Assert.Null(BannerView.last);
		Assert.Empty(Chartboost.cached);
		Assert.False(ownAd.panel.activeSelf);
		Assert.False(Ad.needShowRemoveAd());
	}

	[Fact]
	public void AdMobInterstitialReloadsWhenClosedAndNotAfterAFailedLoad()
	{
		AdManager.initAndRequest();
		Assert.True(AdManager.IsLoaded());
		AdManager.ShowInterstitialAd();
		Assert.Equal(1, InterstitialAd.shown);
		Assert.True(AdManager.IsLoaded());

		// A failed load leaves nothing loaded, so the next show does nothing and the count stays
		// at 1.
		InterstitialAd.loadFails = true;
		AdManager.initAndRequest();
		AdManager.ShowInterstitialAd();
		Assert.False(AdManager.IsLoaded());
		Assert.False(AdManager.interAdLoaded);
		Assert.Equal(1, InterstitialAd.shown);
	}
}
