/*
 * Shows and hides banner and interstitial ads, sending each request to an Android bridge,
 * AdManager or Chartboost depending on the runtime platform. The static flags are shared by all
 * instances. Awake clears enableAD and enableInterstitialAD once a noad prop has been bought, so a
 * purchase takes effect only after an instance has run Awake; the show and hide methods return
 * early while the flags are false. isBarADShowing records the last banner request that got past
 * those checks.
 */
using UnityEngine;
using System;
using ChartboostSDK;
public class Ad : MonoBehaviour
{
	
	
	public static bool isBarADShowing;
	public static bool SHOW_BAR_AD_ALL_THE_TIME;
	public static bool IsBarADShowing { get { return isBarADShowing; } }

	public static  bool enableAD=true;
	public static bool enableInterstitialAD = true;
	void Awake ()
	{
		// One bought noad prop is enough to switch off banners and interstitials.
		int count = PropManager.getBuyPropCount (PropManager.PropType.noad);
		if (count >= 1) {

			enableAD=false;
			enableInterstitialAD = false;
		}
		// Chartboost caching and AdManager setup run only on iPhone.
		if (enableAD&& Application.platform == RuntimePlatform.IPhonePlayer) {

			Chartboost.cacheInterstitial(CBLocation.Default);
			AdManager.initAndRequest();
		}
	}
	void Start(){

		if (!enableAD) {
			return;
		}

		// The bridge decides whether the banner stays up for this object's lifetime; OnDestroy
		// hides it again.
		SHOW_BAR_AD_ALL_THE_TIME = AndroidBridge.IfAndroidAwaysShowBarAD ();
		if (SHOW_BAR_AD_ALL_THE_TIME) {

			showBarAD ();
		}
	}
	private void OnDestroy(){

		if (!enableAD) {
			return;
		}
		
		hideBarAD ();
	}
	public static void showBarAD ()
	{

		if (!enableAD) {
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			AndroidBridge.init ();
			AndroidBridge.unityShowBanner ();
		} else {
			AdManager.ShowBarAd ();
		}
		isBarADShowing = true;
	}
	
		public static void hideBarAD ()
	{
		if (!enableAD) {
			return;
		}
		if (Application.platform == RuntimePlatform.Android) {
			AndroidBridge.unityHideBanner ();

			//call android to hide admob bar ad
			
		} else {
			AdManager.HideBarAd ();
		}
		isBarADShowing = false;
	}

	public static bool needShowRemoveAd ()
	{
		// True while the total noad count is zero or less, e.g. 0 gives true and 1 gives false.
		return PropManager.getTotalPropCount (PropManager.PropType.noad) <= 0;
	}

	public static void showInterstitialAD ()
	{

		if(GameManager.IS_TEACH_SCENE){
			return;
		}

		if (!enableAD) {
			return;
		}
		if (!enableInterstitialAD) {
			return;
		}

		// The counter goes up once per request that passes the checks above, whether or not an ad
		// is then shown.
		PlayerPrefs.SetInt ("ShowAdCount",PlayerPrefs.GetInt("ShowAdCount",0)+1);

		
		if (Application.platform == RuntimePlatform.Android) {
			
			//call android to show admob ad
			AndroidBridge.unityShowInter ();


		} else if (Application.platform == RuntimePlatform.IPhonePlayer) { 

			SettingJsonUtil settingjson=GameCommonVar.getAdJsonUtil();
			if(settingjson!=null)
			{
				SettingJsonUtil.AdType type=settingjson.getAdType();
				
				  
				// Order: the configured network if it has an ad ready, then the network named by
				// getRemaining if ready, else the game's own interstitial.
				if(type==SettingJsonUtil.AdType.admob&&AdManager.IsLoaded())
				{
					AdManager.ShowInterstitialAd();
				}
				else if((type==SettingJsonUtil.AdType.chartboost||type==SettingJsonUtil.AdType.facebook)&&Chartboost.hasInterstitial(CBLocation.Default))
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else if(SettingJsonUtil.getRemaining().Equals("admob")&&AdManager.IsLoaded())
				{
				AdManager.ShowInterstitialAd();
				}
				else if(SettingJsonUtil.getRemaining().Equals("chartboost")&&Chartboost.hasInterstitial(CBLocation.Default))
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else
				{
					InsertAdSelf insertad=GameCommonVar.getSelfInsertAd();
					if(insertad!=null)
					{
						insertad.ShowMyselfInsertAd();
					}
				}
				
			}
		} else {
			// On other platforms the game's own ad is shown first, then the configured network is
			// called without a readiness check.
			InsertAdSelf insertad=GameCommonVar.getSelfInsertAd();
			if(insertad!=null)
			{
				insertad.ShowMyselfInsertAd();
			}

			SettingJsonUtil settingjson=GameCommonVar.getAdJsonUtil();
			if(settingjson!=null)
			{
				SettingJsonUtil.AdType type=settingjson.getAdType();


				  
				if(type==SettingJsonUtil.AdType.admob)
				{
					AdManager.ShowInterstitialAd();
				}
				else if(type==SettingJsonUtil.AdType.chartboost)
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else if(type==SettingJsonUtil.AdType.facebook)
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
				else
				{
				}
			
			}
		}
	}

	public static void hideInterstitialAD ()
	{
		if (!enableAD) {
			return;
		}
		if (!enableInterstitialAD) {
			return;
		}
		// Only Android has a hide call.
		if (Application.platform == RuntimePlatform.Android) {
			
			//call android to hide admob ad
			AndroidBridge.unityHideInter ();
			
		} else {

		}
	}
}
